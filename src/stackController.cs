/*
 * Controls one cake stack that circles around the controller's aroundPoint until it stops at x = 0
 * or the bear lands on it. Unity trigger events route the bear's "bearBottom" collider to landing
 * logic and its "bearBody" collider to death. A landing counts as perfect when the stack's x is
 * within 0.01 of lastCompareStack. All shared state lives on the game controller: the movingStacks
 * list, the perfect-streak counters, the scores, the perfectStatcs highlight list and
 * bearLevelFinishedStacks. In endless mode landings add score and streak bonuses. In other modes,
 * stacks are counted until the count matches the level's length, which finishes the level.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using DarkTonic.CoreGameKit;

public class stackController : MonoBehaviour
{
    private gameController gameController;
    public bool isStackMoving;
    /// <summary>
    /// Moving is set in Start and lets Update rotate the stack. AutoStop means the stack reached x
    /// = 0 on its own. TouchStop means the bear has landed on it, so later contacts neither score
    /// nor kill. None is never assigned here.
    /// </summary>
    public enum StackStaus
    {
        None,
        Moving,
        AutoStop,
        TouchStop
    }
    public StackStaus currStatus;
    /// <summary>
    /// Picks which crossing of x = 0 stops the stack. When true, the stack stops once x rises to 0
    /// or above. When false, it stops once x falls to 0 or below.
    /// </summary>
    public bool isCurrentStackDirection;
    /// <summary>
    /// The stack below, used to test alignment. When it is null, no perfect is possible and the
    /// landing counts as a normal one.
    /// </summary>
    public Transform lastCompareStack;
    public int cakeScoreNum = 1;
    /// <summary>
    /// Degrees per second about the world Y axis, passed to RotateAround. The sign sets the
    /// direction of travel.
    /// </summary>
    public float currentStackSpeed;
    #region Start

    void Start()
    {
        isStackMoving = true;
         currStatus = StackStaus.Moving;
        gameController = GameObject.Find("GameManager").GetComponent<gameController>();
    }

    #endregion

    private void Update()
    {
        // The status check means that auto-stopped and landed stacks no longer move.
        if(!gameController.isGameOver && currStatus == StackStaus.Moving  && !gameController.isGameLevelFinished)
        {
            // The step is scaled by deltaTime to stay frame-rate independent. For example, a speed
            // of 90 at 0.02 s per frame turns the stack 1.8 degrees per frame.
            transform.RotateAround(gameController.aroundPoint.transform.position, new Vector3(0f, 1f, 0f), currentStackSpeed * Time.deltaTime);
            if(isCurrentStackDirection)
            {
                // A single frame can step past 0. For example, x can go from -0.03 to 0.02, so the
                // position is snapped to exactly x = 0 below.
                if (transform.position.x >= 0)
                {
                    isStackMoving = false;
                    currStatus = StackStaus.AutoStop;
                    // In level modes an auto-stopped stack counts toward level completion right
                    // away. The landing code skips AutoStop stacks so they are not counted twice.
                    if(gameController.currGameModeData.currentGameMode != gameController.GameMode.ENDLESS_MODE)
                    {
                        gameController.bearLevelFinishedStacks += 1;
                    }
                    transform.position = new Vector3(0, transform.position.y, transform.position.z);
                    gameController.movingStacks.Remove(this.gameObject);
                }
            }
            else if(!isCurrentStackDirection)
            {
                if (transform.position.x <= 0)
                {
                    isStackMoving = false;
                    currStatus = StackStaus.AutoStop;
                    if(gameController.currGameModeData.currentGameMode != gameController.GameMode.ENDLESS_MODE)
                    {
                        gameController.bearLevelFinishedStacks += 1;
                    }
                    transform.position = new Vector3(0, transform.position.y, transform.position.z);
                    gameController.movingStacks.Remove(this.gameObject);
                }
            }    
        }
    }

    #region  OnTriggerEnter,showPerfectTxt

    private void OnTriggerEnter(Collider c)
    {
        // All contacts are ignored once the game is over or the level is finished.
        if(!gameController.isGameOver && !gameController.isGameLevelFinished)
        {
            if (c.CompareTag("bearBottom"))
            {
                if(gameController.currGameModeData.currentGameMode == gameController.GameMode.ENDLESS_MODE)
                {
                    // Only the first landing on a stack is processed. The status becomes TouchStop
                    // afterwards, so repeated trigger entries do nothing.
                    if (currStatus == StackStaus.Moving || currStatus == StackStaus.AutoStop)
                    {
                        gameController.currentBear.GetComponent<playerController>().lastSuccessfulJumpPos = gameController.currentBear.transform.position;
                        gameController.currentBear.GetComponent<playerController>().lastSuccessfulJumpRotation = gameController.currentBear.transform.rotation;
                        isStackMoving = false;
                        if(lastCompareStack != null)
                        {                    
                            // A landing is perfect when the x positions differ by at most 0.01
                            // world units.
                            if(Mathf.Abs(lastCompareStack.position.x - this.transform.position.x) <= 0.01 )
                            {
                                gameController.perfectScore ++;
                                gameController.perfectJumpTimes++;
                                // Streak tiers work like this. perfectScore counts perfects within
                                // the current tier, and tier n needs n + 1 perfects to advance.
                                // For example, after a miss the tier is 1, so the first perfect
                                // keeps tier 1 and the second raises it to 2. Tier 2 then needs
                                // three more perfects to reach tier 3.
                                if(gameController.perfectScore <= gameController.perfectTimesMax)
                                {

                                }
                                else
                                {
                                    gameController.perfectScore = 0;
                                    gameController.perfectTimesMax++;
                                }
                                showPerfectTxt(gameController.perfectTimesMax);
                                // The tier is added as a bonus on top of cakeScoreNum below. For
                                // example, a tier-2 perfect with cakeScoreNum 1 gives +3 in total.
                                gameController.currentScore += gameController.perfectTimesMax;
                                Transform particle;
                                // Tiers above 4 spawn the third particle on the bear and switch to
                                // the comedy face. Tiers 2 to 4 spawn the second particle. Every
                                // perfect also spawns the first particle on the stack.
                                if(gameController.perfectTimesMax > 4)
                                {
                                    particle = PoolBoss.Spawn(gameController.perfectParticles[2].transform, new Vector3(0f,0f,0f), gameController.perfectParticles[2].transform.rotation,gameController.currentBear.transform);
                                    particle.localPosition = Vector3.zero;
                                    if(gameController.currBearfaceType != gameController.BearFace.COMEDY)
                                        gameController.changeBearFace(gameController.BearFace.COMEDY);

                                }
                                    
                                else if(gameController.perfectTimesMax > 1)
                                {
                                    particle = PoolBoss.Spawn(gameController.perfectParticles[1].transform, new Vector3(0f,0f,0f), gameController.perfectParticles[1].transform.rotation,gameController.currentBear.transform);
                                    particle.localPosition = Vector3.zero;
                                }
                                    

                                particle = PoolBoss.Spawn(gameController.perfectParticles[0].transform, new Vector3(0f,0f,0f), gameController.perfectParticles[0].transform.rotation,transform);
                                // World collider height divided by local Y scale converts the
                                // height to local units, so the particle sits at the stack's
                                // height in the stack's frame. For example, a 0.6 world height at
                                // scale 3 gives a localPosition y of 0.2.
                                float sizeY = (this.gameObject.GetComponent<BoxCollider>().bounds.size.y) / (this.gameObject.transform.localScale.y);
                                particle.localPosition = new Vector3(0f, (sizeY), 0f);
                                // The sound index cycles through the clips. For example, with 4
                                // clips, tier 1 plays index 0, tier 4 plays index 3 and tier 5
                                // plays index 0 again.
                                int perfectSoundIndex = (gameController.perfectTimesMax -1) % gameController.perfectJumpSound.Length;
                                gameController.effectAudioMg.GetComponent<AudioSource>().PlayOneShot(gameController.perfectJumpSound[perfectSoundIndex]);
                                // Stacks without a MeshRenderer on the root are highlighted
                                // through their child named "body".
                                if(this.gameObject.GetComponent<MeshRenderer>() == null)
                                    gameController.perfectStatcs.Add(this.gameObject.transform.Find("body").gameObject);
                                else
                                    gameController.perfectStatcs.Add(this.gameObject);

                                // A count below 2 means this is the first perfect of a new run, so
                                // the stack below is added as well and both get highlighted.
                                if(gameController.perfectStatcs.Count < 2)
                                {
                                    if(lastCompareStack.gameObject.GetComponent<MeshRenderer>() == null)
                                        gameController.perfectStatcs.Add(lastCompareStack.Find("body").gameObject);
                                    else
                                         gameController.perfectStatcs.Add(lastCompareStack.gameObject);
                                }
                                gameController.highlightStacks();
                            }
                            else
                            {
                                // On a miss the tier drops back to 1 and the highlight run is
                                // cleared, so the next perfect starts a new pair.
                                gameController.perfectScore = 0;
                                gameController.perfectTimesMax = 1;
                                int randomNumber = UnityEngine.Random.Range(0, gameController.normalJumpSound.Length);
                                gameController.effectAudioMg.GetComponent<AudioSource>().PlayOneShot(gameController.normalJumpSound[randomNumber]);
                                CancelInvoke("stopHighlightStacks");
                                gameController.stopHighlightStacks();
                                gameController.perfectStatcs.Clear();
                            }
                        }
                        else
                        {
                            gameController.perfectScore = 0;
                            gameController.perfectTimesMax = 1;
                            int randomNumber = UnityEngine.Random.Range(0, gameController.normalJumpSound.Length);
                            gameController.effectAudioMg.GetComponent<AudioSource>().PlayOneShot(gameController.normalJumpSound[randomNumber]);
                        }

                        // normalJumpTimes counts every endless landing, perfect or not.
                        gameController.normalJumpTimes++;
                        currStatus = StackStaus.TouchStop;

                        gameController.movingStacks.Remove(this.gameObject);
                        gameController.currentScore += cakeScoreNum;
                        gameController.wholeScoles += cakeScoreNum;

                        // The world-space collider height adds to the tower's total height, which
                        // is compared against the average and highest markers below.
                        float cakeHeight = this.gameObject.GetComponent<BoxCollider>().bounds.size.y;
                        gameController.currentCakeHeight += cakeHeight;

                        // Each cheering effect is checked only while its marker object is active.
                        if(gameController.currentCakeHeight >= gameController.averageCakeHeight && gameController.AverageScoreLine.activeSelf)
                        {
                            gameController.showCheeringEffectHigherAverage();
                        }

                        if(gameController.currentScore > gameController.heighestScore && gameController.HighScoreFlag.activeSelf)
                        {
                            gameController.showCheeringEffectHigherHighest();
                        }     

                        if(gameController.currentCakeHeight > gameController.highestCakeHeight&& gameController.HighestScoreLine.activeSelf)
                        {
                            gameController.showCheeringEffectNewHeight();
                        }

                        //change the camera
                        gameController.currentBear.GetComponent<playerController>().jumpOnNewStack();
                    }
                }
                else
                {
                    // Level modes do not score. A perfect always plays the first perfect clip.
                    if (currStatus == StackStaus.Moving || currStatus == StackStaus.AutoStop)
                    {
                        isStackMoving = false;
                        if(lastCompareStack != null)
                        {
                            if (Mathf.Abs(lastCompareStack.position.x - transform.position.x) <= 0.01)
                            {
                                gameController.effectAudioMg.GetComponent<AudioSource>().PlayOneShot(gameController.perfectJumpSound[0]);

                                if(this.gameObject.GetComponent<MeshRenderer>() == null)
                                    gameController.perfectStatcs.Add(this.gameObject.transform.Find("body").gameObject);
                                else
                                    gameController.perfectStatcs.Add(this.gameObject);
                                if(gameController.perfectStatcs.Count < 2)
                                {
                                    if(lastCompareStack.gameObject.GetComponent<MeshRenderer>() == null)
                                        gameController.perfectStatcs.Add(lastCompareStack.Find("body").gameObject);
                                    else
                                        gameController.perfectStatcs.Add(lastCompareStack.gameObject);
                                }

                                gameController.highlightStacks();
                                // An AutoStop stack was already counted in Update, so only stacks
                                // that were still moving are counted here.
                                if(currStatus != StackStaus.AutoStop)
                                    gameController.bearLevelFinishedStacks += 1;
                            }
                            else
                            {
                                int randomNumber = UnityEngine.Random.Range(0, gameController.normalJumpSound.Length);
                                gameController.effectAudioMg.GetComponent<AudioSource>().PlayOneShot(gameController.normalJumpSound[randomNumber]);
                                CancelInvoke("stopHighlightStacks");
                                gameController.stopHighlightStacks();
                                gameController.perfectStatcs.Clear();

                                // In perfect-level mode, any landing that is not perfect kills the
                                // bear and ends the level.
                                if(gameController.currGameModeData.currentGameMode == gameController.GameMode.PERFECT_LEVEL_MODE)
                                {
                                    gameController.currentBear.GetComponent<playerController>().dead();
                                    gameController.isGameLevelCreatFinished = true;
                                    gameController.isGameLevelFinished = true;
                                }
                                else
                                {
                                    if(currStatus != StackStaus.AutoStop)
                                        gameController.bearLevelFinishedStacks += 1;
                                }
                            }
                        }
                        else
                        {
                            int randomNumber = UnityEngine.Random.Range(0, gameController.normalJumpSound.Length);
                            gameController.effectAudioMg.GetComponent<AudioSource>().PlayOneShot(gameController.normalJumpSound[randomNumber]);
                            if(currStatus != StackStaus.AutoStop)
                                gameController.bearLevelFinishedStacks += 1;
                        }

                    
                        currStatus = StackStaus.TouchStop;
                        gameController.movingStacks.Remove(this.gameObject);

                        //change the camera
                        gameController.currentBear.GetComponent<playerController>().jumpOnNewStack();
                        // The level is complete when the finished count equals the first dimension
                        // of currentGameLevel. For example, with 10 rows, the 10th counted stack
                        // triggers the finish.
                        if(gameController.bearLevelFinishedStacks == gameController.currentGameLevel.GetLength(0))
                        {
                            gameController.showCheeringEffectFinishLevel();
                        }
                    }
                }       
            }
            else if (c.CompareTag("bearBody"))
            {
                // A stack the bear has not landed on that touches the bear's body kills it. In
                // endless mode the stack below is kept as lastGameStack before the game over.
                if(gameController.currGameModeData.currentGameMode == gameController.GameMode.ENDLESS_MODE)
                {
                    if(currStatus != StackStaus.TouchStop)
                    {
                        gameController.lastGameStack = lastCompareStack;
                        gameController.currentBear.GetComponent<playerController>().dead();
                        gameController.isGameOver = true;
                    }
                }
                else
                {
                    if(currStatus != StackStaus.TouchStop)
                    {
                        gameController.currentBear.GetComponent<playerController>().dead();
                        gameController.isGameLevelCreatFinished = true;
                        gameController.isGameLevelFinished = true;
                    }
                }
            }
        }
        
    }

    /// <summary>
    /// Spawns a pooled, unparented text object offset by half the collider's width and height from
    /// the stack's pivot, and shows "+" followed by the tier. For example, tier 3 shows "+3".
    /// </summary>
    void showPerfectTxt(int score)
    {
        Transform perfectText = PoolBoss.Spawn(gameController.perfectTxt.transform, new Vector3(transform.position.x + 0.5f * this.gameObject.GetComponent<BoxCollider>().bounds.size.x, transform.position.y + 0.5f *this.gameObject.GetComponent<BoxCollider>().bounds.size.y, transform.position.z), gameController.perfectTxt.transform.rotation,null);
        perfectText.gameObject.GetComponent<TextMeshPro>().SetText("+"+score.ToString());
    }

#endregion
}
