/*
 * Drives a level-select screen with three mode pages, a pause overlay and the launch of a chosen
 * level. The previous/next handlers move a page index, play a slide clip on levelGroup's Animator
 * and dim whichever arrow sits at an end. SetLevelText turns the page into a label and
 * currentLevelMode, which chooseLevelButton later writes, with the tapped level number, into the
 * shared gameController's mode data. refreshLevelUI reads that controller's finished-level arrays
 * to mark cleared levels. The gameController reference is only found in Start, so no handler that
 * uses it may run before then.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.CoreGameKit;

public class jumpLevelUiController : MonoBehaviour {
    /// <summary>
    /// Page count; both navigation handlers clamp the index to 0..2.
    /// </summary>
    private const int numLevelIndexes = 3;
    private int m_currentLevelIndex;//0,1,2

    public GameObject prevLevelButton;
    public GameObject nextLevelButton;
    public GameObject levelGroup;
    public Text levelText;

    private Animator m_animator;

    public GameObject levelUI;
    public GameObject pauseLevelUI;
    public GameObject bgMask;
    public GameObject levelSceneUI;
    private gameController gameController;
    public Sprite yellowBite;
    /// <summary>
    /// Written only by SetLevelText and read by chooseLevelButton; the start value 1 matches page
    /// index 0.
    /// </summary>
    int currentLevelMode = 1;//1:SpaceMode,2:HighMode,3:PerfectMode

    void Awake () {
        m_animator = levelGroup.GetComponent<Animator> ();
    }

    // Use this for initialization
    void Start () {
        gameController = GameObject.Find ("GameManager").GetComponent<gameController> ();
    }

    public void ShowPreviousLevels()
    {
        m_currentLevelIndex--;
        // Clamping keeps a press on the first page harmless: the index stays 0 and case 0 runs
        // again.
        if (m_currentLevelIndex < 0) 
        {
            m_currentLevelIndex = 0;
        }

        SetLevelText (m_currentLevelIndex + 1);
        // After the decrement and clamp the index can only be 0 or 1, so the default branch does
        // nothing here.
        switch (m_currentLevelIndex) {
        case 0:
            // The IsName check stops a clip that is already the current state from restarting on a
            // repeated press.
            if(!m_animator.GetCurrentAnimatorStateInfo(0).IsName("Animation4")){
                m_animator.Play("Animation4");
            } 

            DisablePrevLevelButton();
            break;
        case 1:
            if(!m_animator.GetCurrentAnimatorStateInfo(0).IsName("Animation3")){
                m_animator.Play("Animation3");
            }

            EnablePrevLevelButton();
            EnableNextLevelButton();
            break;
        default:
            break;
        }

    }

    public void ShowNextLevels()
    {
        m_currentLevelIndex ++;

        // Example: on page index 2, a press gives 3, which is reset to 2, so the label stays
        // "Perfect Jump" and case 2 runs again.
        if (m_currentLevelIndex == numLevelIndexes) 
        {
            m_currentLevelIndex = numLevelIndexes -1;
        }

        SetLevelText (m_currentLevelIndex + 1);
 
        // The index is 1 or 2 after the increment and clamp, so no case for 0 is needed.
        switch (m_currentLevelIndex) {
        case 1:
            if(!m_animator.GetCurrentAnimatorStateInfo(0).IsName("Animation1")){
                m_animator.Play("Animation1");
            }

            EnablePrevLevelButton();
            EnableNextLevelButton();
            break;
        case 2:
            if(!m_animator.GetCurrentAnimatorStateInfo(0).IsName("Animation2")){
                m_animator.Play("Animation2");
            }

            DisableNextLevelButton();
            break;
        default:
            break;
        }
    }

    public void EnablePrevLevelButton()
    {
        // Relies on child order: index 1 is taken as the arrow graphic and index 0 as the button
        // background, so the object needs at least two Image components. 255f/255f is full
        // opacity.
        Image animationColor = prevLevelButton.GetComponentsInChildren<Image>()[1];
        Color tempColor = animationColor.color;
        tempColor.a = 255f/255f;
        animationColor.color = tempColor;

        Image buttonColor = prevLevelButton.GetComponentsInChildren<Image>()[0];
        Color buttonTempColor = buttonColor.color;
        buttonTempColor.a = 255f/255f;
        buttonColor.color = buttonTempColor;

        // Clickability is switched together with the fade so the look and the behaviour match.
        prevLevelButton.GetComponent<AnimatedButton>().interactable = true;
    }

    public void DisablePrevLevelButton()
    {
        Image animationColor = prevLevelButton.GetComponentsInChildren<Image>()[1];
        Color tempColor = animationColor.color;
        // 40/255 is about 0.16, leaving the arrow faint, while the background alpha of 0 hides it
        // fully.
        tempColor.a = 40f/255f;
        animationColor.color = tempColor;

        Image buttonColor = prevLevelButton.GetComponentsInChildren<Image>()[0];
        Color buttonTempColor = buttonColor.color;
        buttonTempColor.a = 0;
        buttonColor.color = buttonTempColor;

        prevLevelButton.GetComponent<AnimatedButton>().interactable = false;
    }

    public void EnableNextLevelButton()
    {
        Image animationColor = nextLevelButton.GetComponentsInChildren<Image>()[1];
        Color tempColor = animationColor.color;
        tempColor.a = 255f/255f;
        animationColor.color = tempColor;

        Image buttonColor = nextLevelButton.GetComponentsInChildren<Image>()[0];
        Color buttonTempColor = buttonColor.color;
        buttonTempColor.a = 255f/255f;
        buttonColor.color = buttonTempColor;

        nextLevelButton.GetComponent<AnimatedButton>().interactable = true;
    }

    public void DisableNextLevelButton()
    {
        Image animationColor = nextLevelButton.GetComponentsInChildren<Image>()[1];
        Color tempColor = animationColor.color;
        tempColor.a = 40f/255f;
        animationColor.color = tempColor;

        Image buttonColor = nextLevelButton.GetComponentsInChildren<Image>()[0];
        Color buttonTempColor = buttonColor.color;
        buttonTempColor.a = 0;
        buttonColor.color = buttonTempColor;

        nextLevelButton.GetComponent<AnimatedButton>().interactable = false;
    }

    /// <summary>
    /// Maps page number 1..3 to the label and the mode; any other value leaves both unchanged.
    /// </summary>
    private void SetLevelText(int level)
    {
        if(level==1)
        {
            levelText.text = "In Space";
            currentLevelMode = 1;
        }
         else if (level==2)
        {
            levelText.text = "High Speed";
            currentLevelMode = 2;
        }
        else if (level==3)
        {
            levelText.text = "Perfect Jump";
            currentLevelMode = 3;
        }
    }

    public void openLevelUI()
    {
        levelUI.SetActive(true);
        // Refreshing on every open shows levels finished since the last time the panel was shown.
        refreshLevelUI();
    }
    public void closeLevelUI()
    {
        // Outside menu mode, closing restarts through startAgain and does not hide the panel here.
        if(gameController.currGameModeData.currentGameMode!=gameController.GameMode.MENU_MODE)
        {
            gameController.startAgain();
        }
        else
        {
            levelUI.SetActive(false);
        }
        

    }

	public void pauseLevelBtn()
    {
        pauseLevelUI.SetActive(true);
        bgMask.SetActive(true);
        // A timeScale of 0 halts everything driven by scaled deltaTime; the flag lets
        // gameController know the game is paused.
        Time.timeScale = 0;
        gameController.isGamePaused=true;
    }
	public void resumeLevelBtn()
    {
        pauseLevelUI.SetActive(false);
        bgMask.SetActive(false);
        Time.timeScale = 1;
        gameController.isGamePaused=false;
    }
	public void backToLevelChooseBtn()
    {
        pauseLevelUI.SetActive(false);
        bgMask.SetActive(false);
        levelSceneUI.SetActive(false);
        // Time must be restored to 1 here, or the select screen would open with the game still
        // frozen.
        Time.timeScale = 1;
        // Both flags are set to mark the running level as over before the select panel returns;
        // the bear is put back to its idle clip.
        gameController.isGameLevelFinished = true;
        gameController.isGameLevelCreatFinished = true;
        gameController.currentBear.GetComponent<Animator>().Play("idle");
        levelUI.SetActive(true);
    }

    /// <summary>
    /// levelIndex is stored unchanged. If currentLevelMode is outside 1..3 the mode data keeps its
    /// old values, but the scene change still happens.
    /// </summary>
    public void chooseLevelButton(int levelIndex)
    {
        if(currentLevelMode==1)
        {
            gameController.currGameModeData.currentGameMode=gameController.GameMode.SPACE_LEVEL_MODE;
            gameController.currGameModeData.currentGameLevel = levelIndex;
        }
        else if (currentLevelMode==2)
        {
            gameController.currGameModeData.currentGameMode=gameController.GameMode.HIGH_LEVEL_MODE;
            gameController.currGameModeData.currentGameLevel = levelIndex;
        }
        else if(currentLevelMode==3)
        {
            gameController.currGameModeData.currentGameMode=gameController.GameMode.PERFECT_LEVEL_MODE;
            gameController.currGameModeData.currentGameLevel = levelIndex;
        }

        gameController.changeToLevelScene();
        levelUI.SetActive (false);
    }
	    
    public void refreshLevelUI()
    {
        // Assumes ten levels per mode, so each finished array needs at least ten entries. Marking
        // is one way: a level that is no longer finished is not reset.
        for (int i = 0; i < 10; i++) 
        {
            if(gameController.isSpaceLevelFinished[i])
            {
                // Example: isSpaceLevelFinished[0] true builds the path
                // ".../SpaceLevel/Level1/Biscuit (1)"; that child and PlayButton are hidden and
                // the Biscuit image gets the yellowBite sprite.
                levelUI.transform.Find("Sweet Levels/Levels/SpaceLevel/Level"+(i+1).ToString()+"/Biscuit (1)").gameObject.SetActive(false);
                levelUI.transform.Find("Sweet Levels/Levels/SpaceLevel/Level"+(i+1).ToString()+"/PlayButton").gameObject.SetActive(false);
                levelUI.transform.Find("Sweet Levels/Levels/SpaceLevel/Level"+(i+1).ToString()+"/Biscuit").gameObject.GetComponent<Image>().sprite=yellowBite;
            }
            if(gameController.isHighLevelFinished[i])
            {
                levelUI.transform.Find("Sweet Levels/Levels/HighLevel/Level"+(i+1).ToString()+"/Biscuit (1)").gameObject.SetActive(false);
                levelUI.transform.Find("Sweet Levels/Levels/HighLevel/Level"+(i+1).ToString()+"/PlayButton").gameObject.SetActive(false);
                levelUI.transform.Find("Sweet Levels/Levels/HighLevel/Level"+(i+1).ToString()+"/Biscuit").gameObject.GetComponent<Image>().sprite=yellowBite;
            }
            if(gameController.isPerfectLevelFinished[i])
            {
                levelUI.transform.Find("Sweet Levels/Levels/PerfectLevel/Level"+(i+1).ToString()+"/Biscuit (1)").gameObject.SetActive(false);
                levelUI.transform.Find("Sweet Levels/Levels/PerfectLevel/Level"+(i+1).ToString()+"/PlayButton").gameObject.SetActive(false);
                levelUI.transform.Find("Sweet Levels/Levels/PerfectLevel/Level"+(i+1).ToString()+"/Biscuit").gameObject.GetComponent<Image>().sprite=yellowBite;
            }
        }
    }


}
