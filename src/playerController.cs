/*
 * Drives the player character's tap-to-jump behaviour. Update runs only while the game
 * controller's state flags allow play, and it calls ClickMove, which counts taps since the last
 * landing in JumpingNum. The first tap starts a DOTween hop back to the spot where the tap
 * happened. A second tap kills that tween mid-air, adds a random spin and hops again to the same
 * spot. The stack script ends a jump cycle by calling jumpOnNewStack on landing or dead on a side
 * hit, and both reset the tap count. resetJump matches the tween and animator speed to the current
 * game mode.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DarkTonic.CoreGameKit;
using DG.Tweening;

public class playerController : MonoBehaviour
{
    public int petNO = 9999;
    public bool isAlive;
    /// <summary>
    /// lastSuccessfulJumpPos is overwritten by the stack script on each endless-mode landing.
    /// oriJumpPos stays at the spawn position and is used by the tutorial check in Update.
    /// </summary>
    public Vector3 lastSuccessfulJumpPos, oriJumpPos;
    public Quaternion lastSuccessfulJumpRotation;
    Sequence sequence;
    private gameController gameController;
    private Vector3 firstJumpEndPosition = Vector3.zero;
    /// <summary>
    /// Taps since the last landing or reset. Only the first two start a jump, but later taps still
    /// increment it.
    /// </summary>
    int JumpingNum;
    /// <summary>
    /// Multiplies every tween duration, so a larger value means a slower jump. It is set in
    /// resetJump.
    /// </summary>
    private float jumpSpeedRate = 1;
    #region Start

    void Start()
    {
        // Requires a scene object named "GameManager" that carries a gameController. Update
        // dereferences this reference every frame.
        gameController = GameObject.Find("GameManager").GetComponent<gameController>();
        JumpingNum = 0;
        lastSuccessfulJumpPos = transform.position;
        oriJumpPos = this.transform.position;
        lastSuccessfulJumpRotation = transform.rotation;
        jumpSpeedRate = 1f;
    }

    #endregion

    #region ClickMove

    void ClickMove()
    {
        if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began))
        {
            // Taps over UI are dropped before JumpingNum is incremented, so pressing buttons never
            // counts as a jump.
            if (EventSystem.current.IsPointerOverGameObject())
                return;
            JumpingNum++;
            if (gameController.currBearfaceType == gameController.BearFace.CHEERING)
                gameController.changeBearFace(gameController.BearFace.PRESET);
            
            // Only the first tap records the landing target, so the double jump lands back where
            // the first jump began rather than where the bear is in mid-air.
            if (JumpingNum <= 1)
            {
                firstJumpEndPosition = transform.position;
            }

            if (JumpingNum <= 2)
            {
                if(JumpingNum == 2)
                {
                    transform.gameObject.GetComponent<Animator>().Play("idle");
                    transform.gameObject.GetComponent<Animator>().SetTrigger("jump");
                    int randomNumber = UnityEngine.Random.Range(0, gameController.jumpingSound.Length);
                    gameController.effectAudioMg.GetComponent<AudioSource>().PlayOneShot(gameController.jumpingSound[randomNumber]);

                    // Stops the running first jump without completing it, so the new DOJump starts
                    // from the current mid-air position.
                    sequence.Kill(false);
                    // This is a 50/50 choice between a forward flip about local X and a spin about
                    // local Y, each adding 360 degrees over 0.5 * jumpSpeedRate seconds.
                    float randomNum = UnityEngine.Random.Range(0f,1f);
                    if(randomNum > 0.5f)
                        transform.DOLocalRotate(new Vector3(360,0,0),0.5f * jumpSpeedRate,RotateMode.LocalAxisAdd);
                    else
                        transform.DOLocalRotate(new Vector3(0,360,0),0.5f * jumpSpeedRate,RotateMode.LocalAxisAdd);
                }
                else
                {
                    transform.gameObject.GetComponent<Animator>().SetTrigger("jump");
                    int randomNumber = UnityEngine.Random.Range(0, gameController.jumpingSound.Length);
                    gameController.effectAudioMg.GetComponent<AudioSource>().PlayOneShot(gameController.jumpingSound[randomNumber]);
                }
                // One hop of height 0.6 lasting jumpSpeedRate seconds. For example, it takes 2 s
                // in space mode and 0.67 s in high mode.
                sequence = DOTween.Sequence();
                sequence.Append(transform.DOJump(firstJumpEndPosition, 0.6f, 1, 1f * jumpSpeedRate,false));
            }
        }
    }

    #endregion

#region Update

    void Update()
    {
        // Input and tutorial logic are frozen unless the game has started and is not over, paused,
        // finished or counting a save-me recovery.
        if (!gameController.isGameOver && gameController.gameStart && gameController.saveMeRecoryCount == 0 && !gameController.isGameLevelFinished && !gameController.isGamePaused)
        {
            // During the first tutorial, a bear that has jumped and come back to its spawn point,
            // which means it landed on nothing, ends the attempt through finishjump.
            if(!gameController.isFirstTourialFinished && oriJumpPos == transform.position && JumpingNum > 0)
            {
                finishjump();
            }
            ClickMove();
            if(!gameController.isFirstTourialFinished)
            {
                // Tutorial step 0 moves to step 1 after the first tap, and step 1 moves to step 2
                // once a second tap has been made.
                if(JumpingNum == 1 && gameController.tourialStep == 0)
                {
                    gameController.startTourial(1);
                }
                else if(JumpingNum >= 2 && gameController.tourialStep == 1)
                {
                    gameController.startTourial(2);
                }
            }
        }    
    }

#endregion

    #region  finish
    /// <summary>
    /// Resets the tap count and advances the tutorial by one step, passing the new step number to
    /// finishTourial.
    /// </summary>
    public void finishjump()
    {
        JumpingNum = 0;
        gameController.tourialStep++;
        gameController.finishTourial(gameController.tourialStep);
    }

    /// <summary>
    /// Animator speed and jumpSpeedRate are set as near-inverse pairs (0.5/2, 1.5/0.67, 1/1), so
    /// the jump animation roughly spans the tween's duration.
    /// </summary>
    public void resetJump()
    {
        if(sequence != null)
            sequence.Kill(false);

        if(gameController.currGameModeData.currentGameMode == gameController.GameMode.SPACE_LEVEL_MODE)
        {
            transform.gameObject.GetComponent<Animator>().speed = 0.5f;
            jumpSpeedRate = 2f;
        }   
        else if(gameController.currGameModeData.currentGameMode == gameController.GameMode.HIGH_LEVEL_MODE)
        {
            transform.gameObject.GetComponent<Animator>().speed = 1.5f;
            jumpSpeedRate = 0.67f;
        }   
        else
        {
            transform.gameObject.GetComponent<Animator>().speed = 1f;
            jumpSpeedRate = 1f;
        }   

        JumpingNum = 0;
    }
    
    public void jumpOnNewStack()
    {
        // Called by the stack script on landing. It stops the hop so the bear stays on the new
        // stack.
        sequence.Kill(false);
        // A perfect streak above tier 4 plays a cheer. Any lower tier returns to idle.
        if(gameController.perfectTimesMax > 4)
        {
            transform.gameObject.GetComponent<Animator>().SetTrigger("cheer");
        }  
        else
            transform.gameObject.GetComponent<Animator>().SetTrigger("idle");

        gameController.moveUpCamera();
        // Resetting the count lets the next tap start a fresh first jump from the new height.
        JumpingNum = 0;
    }

    public void dead()
    {
        // The score is saved before the death effects play.
        gameController.saveHeighestScore();
        sequence.Kill(false);
        transform.gameObject.GetComponent<Animator>().Play("dead");
        int randomNumber = UnityEngine.Random.Range(0, gameController.failedSound.Length);
        gameController.effectAudioMg.GetComponent<AudioSource>().PlayOneShot(gameController.failedSound[randomNumber]);
        // Releasing the rigidbody from kinematic mode, its constraints and no gravity lets physics
        // make the bear fall.
        gameObject.GetComponent<Rigidbody>().isKinematic = false;
        gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        gameObject.GetComponent<Rigidbody>().useGravity = true;
        float randomNum = UnityEngine.Random.Range(0f, 1f);
        if(randomNum > 0.5f)
            gameController.changeBearFace(gameController.BearFace.CRY);
        else
            gameController.changeBearFace(gameController.BearFace.ANGRY);
        JumpingNum = 0;
    }

    #endregion
    public void deadEnd()
    {
        //change to fail speed or game over
        if(gameController.currGameModeData.currentGameMode == gameController.GameMode.ENDLESS_MODE)
            gameController.moveDeadCamera();
        else
            gameController.failCurrLevelScene();
    }
}
