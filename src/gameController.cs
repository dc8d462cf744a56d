/*
 * Runs the cake-stacking game. Awake loads the saved counters, finished levels and shop choices
 * from PlayerPrefs. Start records the camera's and bear's starting poses, then swaps in the chosen
 * bear and theme. While a game runs, Update schedules creatStack through Invoke, one layer at a
 * time. The public callbacks move the camera, change the bear's face, end or resume the game, and
 * reset it through startAgain. Endless games and passed levels raise counters, which
 * checkUnlockCharacters compares with each character's need to unlock that character and its
 * theme.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's manager on "GameManager": it starts the endless game and the levels, sends the cake
/// layers, keeps the progress and the shop's choices in PlayerPrefs and unlocks the characters.
/// </summary>
public class gameController : MonoBehaviour
{
    public enum GameMode
    {
        MENU_MODE,
        ENDLESS_MODE,
        SPACE_LEVEL_MODE,
        HIGH_LEVEL_MODE,
        PERFECT_LEVEL_MODE
    }
    public enum BearFace
    {
        PRESET,
        CHEERING,
        COMEDY,
        CRY,
        ANGRY
    }
    public enum BearGotWayType
    {
        PLAY_TIMES,
        HIGHEST_SCORE,
        LEVEL_FINISHED,
        NORMAL_JUMPS,
        PERFECT_JUMPS,
        PLAY_AGAIN,
        PLAY_DAYS,
        TOTAL_SCORE,
        UNLOCKED_NUM
    }

    [System.Serializable]
    public class GameModeData
    {
        public GameMode currentGameMode;
        public int currentGameLevel;
    }
    [System.Serializable]
    public class BearConstruct
    {
        public GameObject bearPrefab;
        public Sprite characterIcon;
        public bool characterUnlockInfor;
        public bool hasBeenUsed;
        public BearGotWayType bearGotType;
        public int bearGotNeedsNum;
        public int unlockedThemeIndex;
        public Sprite unlockedThemeIcon;
    }
    [System.Serializable]
    public class ThemeConstruct
    {
        public GameObject themePrefab;
        public bool isUnlocked;
        public bool isBeenUsed;
    }

    public GameModeData currGameModeData;
    /// <summary>
    /// Rows are layers in send order. Column 0 is the delay before that layer is sent and column 1
    /// its extra height; Update and creatStack read them.
    /// </summary>
    public float[,] currentGameLevel;
    public BearConstruct[] bearConstruct;
    public ThemeConstruct[] ThemesConstruct;
    public GameObject defaultBearPrefab;

    public GameObject currentBear;
    public GameObject currentEnvironment;
    public GameObject aroundPoint;
    public GameObject cakeBase;
    public GameObject[] stackPrefabs;
    public float stackSpeed = 60f;
    public float stackDelay = 0.5f;
    public Color highlightColor = Color.white;
    public GameObject effectAudioMg;
    public AudioClip[] jumpingSound;
    public AudioClip[] normalJumpSound;
    public AudioClip[] perfectJumpSound;
    public AudioClip[] failedSound;
    public GameObject[] perfectParticles;
    public GameObject perfectTxt;

    public GameObject AverageScoreLine;
    public GameObject HighestScoreLine;
    public GameObject HighScoreFlag;
    public GameObject UIBg;
    public GameObject menuUI;
    public GameObject gameOverUI;
    public GameObject[] tourialUI;
    public Text scoreText;
    public Text gameOverScoreText;
    public Text gameOverBestText;
    public jumpLevelUiController levelUiController;
    public jumpShopController shopController;
    public jumpAdmobAds admobAds;

    public bool gameStart, isGameOver, isGamePaused, isGameLevelFinished, isGameLevelCreatFinished;
    public bool isFirstTourialFinished, isNotifyShop, isRandomChar, isRandomTheme, isRemovedAds;
    public bool[] isSpaceLevelFinished = new bool[10];
    public bool[] isHighLevelFinished = new bool[10];
    public bool[] isPerfectLevelFinished = new bool[10];
    public int currentScore, perfectScore, perfectTimesMax = 1, heighestScore, wholeScoles;
    public int normalJumpTimes, perfectJumpTimes, playGameTimes, playAgainTimes, playGameDays;
    public int levelFinishedNum, unlockCharacterNums, bearLevelFinishedStacks, tourialStep, saveMeRecoryCount;
    /// <summary>
    /// While this holds 8888, creatBear keeps the default bear prefab.
    /// </summary>
    public int lastPlayerBearIndex = 8888, lastPlayerSceneIndex;
    public float currentCakeHeight, averageCakeHeight, highestCakeHeight;
    public BearFace currBearfaceType;
    /// <summary>
    /// movingStacks must be empty before Update sends another layer. cakeStacks holds every layer
    /// of the current game in send order, and its last entry is what saveMeBtn removes.
    /// </summary>
    public List<GameObject> movingStacks = new List<GameObject>();
    public List<GameObject> perfectStatcs = new List<GameObject>();
    public List<GameObject> cakeStacks = new List<GameObject>();
    public Transform lastGameStack;

    /// <summary>
    /// Holds each highlighted layer's color from before highlighting, so stopHighlightStacks can
    /// restore it.
    /// </summary>
    private Dictionary<GameObject, Color> stackColors = new Dictionary<GameObject, Color>();
    private Vector3 oriCameraPos, oriBearPos;
    private Quaternion oriBearRotation;
    /// <summary>
    /// Flipped before each layer is placed, so the first layer after this controller is created
    /// comes from the left (false becomes true).
    /// </summary>
    private bool isStackFromLeft;

    #region Awake,Start

    void Awake()
    {
        isFirstTourialFinished = getBool("isFirstTourialFinished", false);
        heighestScore = PlayerPrefs.GetInt("heighestScore");
        highestCakeHeight = PlayerPrefs.GetFloat("highestCakeHeight");
        averageCakeHeight = PlayerPrefs.GetFloat("averageCakeHeight");
        wholeScoles = PlayerPrefs.GetInt("wholeScoles");
        normalJumpTimes = PlayerPrefs.GetInt("normalJumpTimes");
        perfectJumpTimes = PlayerPrefs.GetInt("perfectJumpTimes");
        playGameTimes = PlayerPrefs.GetInt("playGameTimes");
        playAgainTimes = PlayerPrefs.GetInt("playAgainTimes");

        levelFinishedNum = PlayerPrefs.GetInt("levelFinishedNum");
        for (int i = 0; i < 10; i++)
        {
            isSpaceLevelFinished[i] = getBool("isSpaceLevelFinished" + i, false);
            isHighLevelFinished[i] = getBool("isHighLevelFinished" + i, false);
            isPerfectLevelFinished[i] = getBool("isPerfectLevelFinished" + i, false);
        }

        // Theme 0 is marked unlocked before the loop below, so its default when nothing is saved
        // is unlocked.
        ThemesConstruct[0].isUnlocked = true;
        for (int i = 0; i < bearConstruct.Length; i++)
        {
            // The field's current value is the default, so a key never saved keeps what the scene
            // set.
            bearConstruct[i].characterUnlockInfor = getBool("characterUnlockInfor" + i, bearConstruct[i].characterUnlockInfor);
            bearConstruct[i].hasBeenUsed = getBool("hasBeenUsed" + i, bearConstruct[i].hasBeenUsed);
        }
        for (int i = 0; i < ThemesConstruct.Length; i++)
        {
            ThemesConstruct[i].isUnlocked = getBool("isUnlocked" + i, ThemesConstruct[i].isUnlocked);
            ThemesConstruct[i].isBeenUsed = getBool("isBeenUsed" + i, ThemesConstruct[i].isBeenUsed);
        }
        lastPlayerBearIndex = PlayerPrefs.GetInt("lastPlayerBearIndex", 8888);
        lastPlayerSceneIndex = PlayerPrefs.GetInt("lastPlayerSceneIndex");
        isRandomChar = getBool("isRandomChar", false);
        isRandomTheme = getBool("isRandomTheme", false);
        isNotifyShop = getBool("isNotifyShop", false);
        isRemovedAds = getBool("isRemovedAds", false);
        unlockCharacterNums = PlayerPrefs.GetInt("unlockCharacterNums");
        playGameDays = PlayerPrefs.GetInt("playGameDays");
        string today = DateTime.Today.ToString("yyyy-MM-dd");
        // playGameDays rises once for each calendar day the game is started, found by comparing
        // the stored date string with today's.
        if (PlayerPrefs.GetString("lastPlayDay") != today)
        {
            playGameDays++;
            PlayerPrefs.SetInt("playGameDays", playGameDays);
            PlayerPrefs.SetString("lastPlayDay", today);
        }
    }

    void Start()
    {
        // These poses are taken before creatBear replaces the bear. moveUpCamera, moveDeadCamera
        // and startAgain all measure from them.
        oriCameraPos = Camera.main.transform.position;
        oriBearPos = currentBear.transform.position;
        oriBearRotation = currentBear.transform.rotation;
        creatBear();
        createBaseEnvironment();
    }

    #endregion

    #region Update,creatStack

    void Update()
    {
        // Counts down once per frame from the 30 that saveMeBtn sets.
        if (saveMeRecoryCount > 0)
            saveMeRecoryCount--;
        // One layer moves at a time: the next is sent once the last one has stopped.
        if (gameStart && !isGameOver && !isGamePaused && !isGameLevelCreatFinished && isFirstTourialFinished
            && movingStacks.Count == 0 && !IsInvoking("creatStack"))
        {
            // IsInvoking keeps only one call pending during the delay. In a level, the row index
            // is the number of layers already sent: with two layers sent, row 2 gives the delay.
            if (currGameModeData.currentGameMode == GameMode.ENDLESS_MODE)
                Invoke("creatStack", stackDelay);
            else
                Invoke("creatStack", currentGameLevel[cakeStacks.Count, 0]);
        }
    }

    /// <summary>
    /// The layer stands on the last one (on the cake's base for the first) and starts on the
    /// circle around aroundPoint, on alternating sides of x = 0. The bear stands in front of
    /// aroundPoint, so a layer from x &lt; 0 turns by a negative angle to reach it.
    /// </summary>
    void creatStack()
    {
        if (!gameStart || isGameOver || isGameLevelCreatFinished)
            return;
        // The start height is the top of the last layer's box, or of the cake base's box for the
        // first layer.
        GameObject lastStack = cakeStacks.Count > 0 ? cakeStacks[cakeStacks.Count - 1] : cakeBase;
        // With aroundPoint at z 5 and the base at z 0, the radius is 5, so the layer starts at x =
        // -5 or 5 in aroundPoint's z plane.
        float radius = aroundPoint.transform.position.z - cakeBase.transform.position.z;
        isStackFromLeft = !isStackFromLeft;
        Vector3 startPos = new Vector3(aroundPoint.transform.position.x + (isStackFromLeft ? -radius : radius),
            lastStack.GetComponent<BoxCollider>().bounds.max.y, aroundPoint.transform.position.z);
        GameObject stack = Instantiate(stackPrefabs[UnityEngine.Random.Range(0, stackPrefabs.Length)], startPos, Quaternion.identity, null);
        if (currGameModeData.currentGameMode != GameMode.ENDLESS_MODE)
        {
            Vector3 scale = stack.transform.localScale;
            // A value of 5 in column 1 makes the layer 1.5 times as tall.
            stack.transform.localScale = new Vector3(scale.x, 1 + currentGameLevel[cakeStacks.Count, 1] / 10, scale.z);
        }
        stackController stackCtrl = stack.GetComponent<stackController>();
        stackCtrl.isCurrentStackDirection = isStackFromLeft;
        // The speed's sign follows the side: a layer starting on the left moves at -stackSpeed,
        // which is -60 by default.
        stackCtrl.currentStackSpeed = isStackFromLeft ? -stackSpeed : stackSpeed;
        // The first layer gets no layer to compare against, although it sits on the base.
        stackCtrl.lastCompareStack = cakeStacks.Count > 0 ? lastStack.transform : null;
        cakeStacks.Add(stack);
        movingStacks.Add(stack);
        // Once the layer count reaches the level's row count, Update sends no more layers.
        if (currGameModeData.currentGameMode != GameMode.ENDLESS_MODE && cakeStacks.Count == currentGameLevel.GetLength(0))
            isGameLevelCreatFinished = true;
    }

    #endregion

    #region endless game

    public void playGameBtn()
    {
        currGameModeData.currentGameMode = GameMode.ENDLESS_MODE;
        gameStart = true;
        float baseTop = cakeBase.GetComponent<BoxCollider>().bounds.max.y;
        // The markers sit at the saved average and best cake heights above the base top. Until a
        // game has been counted, they stay hidden.
        AverageScoreLine.transform.position = new Vector3(AverageScoreLine.transform.position.x, baseTop + averageCakeHeight, AverageScoreLine.transform.position.z);
        HighestScoreLine.transform.position = new Vector3(HighestScoreLine.transform.position.x, baseTop + highestCakeHeight, HighestScoreLine.transform.position.z);
        AverageScoreLine.SetActive(playGameTimes > 0);
        HighestScoreLine.SetActive(playGameTimes > 0);
        HighScoreFlag.SetActive(heighestScore > 0);
        menuUI.SetActive(false);
        scoreText.text = currentScore.ToString();
        scoreText.gameObject.SetActive(true);
    }

    public void startTourial(int step)
    {
        // Steps count from 1, so step 1 opens tourialUI[0].
        tourialUI[step - 1].SetActive(true);
    }

    public void finishTourial(int step)
    {
        tourialUI[step - 1].SetActive(false);
        // Finishing step 2 marks the tutorial done and saves it; Update sends no layers until
        // then.
        if (step == 2)
        {
            isFirstTourialFinished = true;
            saveBool("isFirstTourialFinished", true);
        }
    }

    public void moveUpCamera()
    {
        // The camera follows only the bear's rise: with the bear 2 above its start, the camera is
        // 2 above its own start.
        Camera.main.transform.position = oriCameraPos + new Vector3(0, currentBear.transform.position.y - oriBearPos.y, 0);
        scoreText.text = currentScore.ToString();
    }

    public void highlightStacks()
    {
        foreach (GameObject stack in perfectStatcs)
        {
            Material material = stack.GetComponent<MeshRenderer>().material;
            // Only the first color is kept, so highlighting again does not record the highlight
            // color as the original.
            if (!stackColors.ContainsKey(stack))
                stackColors[stack] = material.color;
            material.color = highlightColor;
        }
    }

    public void stopHighlightStacks()
    {
        // Restores only the layers still listed in perfectStatcs, so it must run before that list
        // is cleared.
        foreach (GameObject stack in perfectStatcs)
        {
            if (stackColors.ContainsKey(stack))
                stack.GetComponent<MeshRenderer>().material.color = stackColors[stack];
        }
        stackColors.Clear();
    }

    public void changeBearFace(BearFace face)
    {
        currBearfaceType = face;
        // Exactly one child of "faces" stays active: the one named like the face.
        foreach (Transform faceObj in currentBear.transform.Find("faces"))
            faceObj.gameObject.SetActive(faceObj.name == face.ToString());
    }

    public void showCheeringEffectHigherAverage()
    {
        AverageScoreLine.SetActive(false);
        cheer();
    }

    public void showCheeringEffectHigherHighest()
    {
        HighScoreFlag.SetActive(false);
        cheer();
    }

    public void showCheeringEffectNewHeight()
    {
        HighestScoreLine.SetActive(false);
        cheer();
    }

    void cheer()
    {
        currentBear.GetComponent<Animator>().SetTrigger("cheer");
        changeBearFace(BearFace.CHEERING);
    }

    /// <summary>
    /// Called by the bear's dead(). Only the endless game keeps scores and heights.
    /// </summary>
    public void saveHeighestScore()
    {
        if (currGameModeData.currentGameMode != GameMode.ENDLESS_MODE)
            return;
        if (currentScore > heighestScore)
            heighestScore = currentScore;
        if (currentCakeHeight > highestCakeHeight)
            highestCakeHeight = currentCakeHeight;
        // Keeps a running average over all counted games. An average of 4 over 3 games and a
        // height of 8 give (12 + 8) / 4 = 5. playGameTimes rises only afterwards.
        averageCakeHeight = (averageCakeHeight * playGameTimes + currentCakeHeight) / (playGameTimes + 1);
        playGameTimes++;
        PlayerPrefs.SetInt("heighestScore", heighestScore);
        PlayerPrefs.SetFloat("highestCakeHeight", highestCakeHeight);
        PlayerPrefs.SetFloat("averageCakeHeight", averageCakeHeight);
        PlayerPrefs.SetInt("wholeScoles", wholeScoles);
        PlayerPrefs.SetInt("normalJumpTimes", normalJumpTimes);
        PlayerPrefs.SetInt("perfectJumpTimes", perfectJumpTimes);
        PlayerPrefs.SetInt("playGameTimes", playGameTimes);
        // The counters are updated first, so a PLAY_TIMES need of 1 is met right after the first
        // endless game.
        checkUnlockCharacters();
    }

    public void moveDeadCamera()
    {
        float cakeHeight = currentBear.transform.position.y - oriBearPos.y;
        // The camera rises by half the cake's height and backs off by its full height: a cake of 4
        // moves it up 2 and back 4.
        Camera.main.transform.position = oriCameraPos + new Vector3(0, cakeHeight / 2, -cakeHeight);
        gameOverScoreText.text = currentScore.ToString();
        gameOverBestText.text = heighestScore.ToString();
        gameOverUI.SetActive(true);
    }

    /// <summary>
    /// Save Me: the layer that hit the bear goes, and the bear stands again where it last landed.
    /// </summary>
    public void saveMeBtn()
    {
        playAgainTimes++;
        PlayerPrefs.SetInt("playAgainTimes", playAgainTimes);
        // The layer removed is the last one sent, and it comes out of both lists.
        GameObject hitStack = cakeStacks[cakeStacks.Count - 1];
        cakeStacks.Remove(hitStack);
        movingStacks.Remove(hitStack);
        Destroy(hitStack);
        playerController player = currentBear.GetComponent<playerController>();
        currentBear.transform.position = player.lastSuccessfulJumpPos;
        currentBear.transform.rotation = player.lastSuccessfulJumpRotation;
        standBear();
        gameOverUI.SetActive(false);
        moveUpCamera();
        // The count then runs down over 30 frames in Update.
        saveMeRecoryCount = 30;
        isGameOver = false;
    }

    void standBear()
    {
        Rigidbody body = currentBear.GetComponent<Rigidbody>();
        // Kinematic, without gravity and frozen, the body stays where it was put until these
        // settings change.
        body.isKinematic = true;
        body.useGravity = false;
        body.constraints = RigidbodyConstraints.FreezeAll;
        currentBear.GetComponent<Animator>().Play("idle");
        changeBearFace(BearFace.PRESET);
    }

    public void startAgain()
    {
        // Cancelled first, so no pending creatStack stays scheduled for the cleared game.
        CancelInvoke("creatStack");
        // Runs before the lists are cleared, because it restores the colors of the layers in
        // perfectStatcs.
        stopHighlightStacks();
        foreach (GameObject stack in cakeStacks)
            Destroy(stack);
        cakeStacks.Clear();
        movingStacks.Clear();
        perfectStatcs.Clear();
        currentScore = 0;
        perfectScore = 0;
        perfectTimesMax = 1;
        currentCakeHeight = 0;
        currGameModeData.currentGameMode = GameMode.MENU_MODE;
        gameStart = false;
        isGameOver = false;
        isGamePaused = false;
        isGameLevelFinished = false;
        isGameLevelCreatFinished = false;
        Time.timeScale = 1;
        currentBear.transform.position = oriBearPos;
        currentBear.transform.rotation = oriBearRotation;
        // The bear's last landing is reset too, so a later Save Me does not return the bear to the
        // previous game's pose.
        currentBear.GetComponent<playerController>().lastSuccessfulJumpPos = oriBearPos;
        currentBear.GetComponent<playerController>().resetJump();
        standBear();
        Camera.main.transform.position = oriCameraPos;
        gameOverUI.SetActive(false);
        scoreText.gameObject.SetActive(false);
        levelUiController.levelSceneUI.SetActive(false);
        levelUiController.levelUI.SetActive(false);
        menuUI.SetActive(true);
    }

    #endregion

    #region level modes

    public void changeToLevelScene()
    {
        // The mode is kept here because startAgain sets it to MENU_MODE.
        GameMode mode = currGameModeData.currentGameMode;
        startAgain();
        currGameModeData.currentGameMode = mode;
        menuUI.SetActive(false);
        jumpLevelController levelController = GetComponent<jumpLevelController>();
        // Any mode other than space or high uses the perfect configs.
        jumpLevelController.LevelConstruct[] levels = mode == GameMode.SPACE_LEVEL_MODE ? levelController.levelSpaceConfig
            : mode == GameMode.HIGH_LEVEL_MODE ? levelController.levelHighConfig : levelController.levelPerfectConfig;
        // currGameModeData.currentGameLevel picks the level, counting from 0.
        currentGameLevel = levels[currGameModeData.currentGameLevel].levelData;
        bearLevelFinishedStacks = 0;
        gameStart = true;
        currentBear.GetComponent<playerController>().resetJump();
        levelUiController.levelSceneUI.SetActive(true);
    }

    public void showCheeringEffectFinishLevel()
    {
        isGameLevelFinished = true;
        isGameLevelCreatFinished = true;
        GameMode mode = currGameModeData.currentGameMode;
        bool[] levelFinished = mode == GameMode.SPACE_LEVEL_MODE ? isSpaceLevelFinished
            : mode == GameMode.HIGH_LEVEL_MODE ? isHighLevelFinished : isPerfectLevelFinished;
        int level = currGameModeData.currentGameLevel;
        // Each level counts once toward levelFinishedNum, however often it is passed.
        if (!levelFinished[level])
        {
            levelFinished[level] = true;
            saveBool((mode == GameMode.SPACE_LEVEL_MODE ? "isSpaceLevelFinished" : mode == GameMode.HIGH_LEVEL_MODE ? "isHighLevelFinished" : "isPerfectLevelFinished") + level, true);
            levelFinishedNum++;
            PlayerPrefs.SetInt("levelFinishedNum", levelFinishedNum);
        }
        cheer();
        checkUnlockCharacters();
        // The level scene closes 1.5 seconds after the cheer starts, and openLevelUI returns to
        // the level list.
        Invoke("closeLevelScene", 1.5f);
    }

    public void failCurrLevelScene()
    {
        closeLevelScene();
    }

    void closeLevelScene()
    {
        levelUiController.levelSceneUI.SetActive(false);
        levelUiController.openLevelUI();
    }

    #endregion

    #region shop

    public void creatBear()
    {
        GameObject bearPrefab = defaultBearPrefab;
        // The random pick is drawn from the default bear and every unlocked character.
        if (isRandomChar)
        {
            List<GameObject> unlockedBears = new List<GameObject> { defaultBearPrefab };
            foreach (BearConstruct bear in bearConstruct)
            {
                if (bear.characterUnlockInfor)
                    unlockedBears.Add(bear.bearPrefab);
            }
            bearPrefab = unlockedBears[UnityEngine.Random.Range(0, unlockedBears.Count)];
        }
        else if (lastPlayerBearIndex != 8888)
            bearPrefab = bearConstruct[lastPlayerBearIndex].bearPrefab;
        // The new bear takes the old one's pose and parent. The face is set again because a prefab
        // starts with PRESET active.
        GameObject newBear = Instantiate(bearPrefab, currentBear.transform.position, currentBear.transform.rotation, currentBear.transform.parent);
        Destroy(currentBear);
        currentBear = newBear;
        changeBearFace(currBearfaceType);
        PlayerPrefs.SetInt("lastPlayerBearIndex", lastPlayerBearIndex);
        saveBool("isRandomChar", isRandomChar);
    }

    public void createBaseEnvironment()
    {
        int themeIndex = lastPlayerSceneIndex;
        if (isRandomTheme)
        {
            List<int> unlockedThemes = new List<int>();
            for (int i = 0; i < ThemesConstruct.Length; i++)
            {
                if (ThemesConstruct[i].isUnlocked)
                    unlockedThemes.Add(i);
            }
            themeIndex = unlockedThemes[UnityEngine.Random.Range(0, unlockedThemes.Count)];
        }
        GameObject newEnvironment = Instantiate(ThemesConstruct[themeIndex].themePrefab, currentEnvironment.transform.position, currentEnvironment.transform.rotation, currentEnvironment.transform.parent);
        Destroy(currentEnvironment);
        currentEnvironment = newEnvironment;
        PlayerPrefs.SetInt("lastPlayerSceneIndex", lastPlayerSceneIndex);
        saveBool("isRandomTheme", isRandomTheme);
    }

    public void saveThemesStatus()
    {
        for (int i = 0; i < ThemesConstruct.Length; i++)
        {
            saveBool("isUnlocked" + i, ThemesConstruct[i].isUnlocked);
            saveBool("isBeenUsed" + i, ThemesConstruct[i].isBeenUsed);
        }
        for (int i = 0; i < bearConstruct.Length; i++)
        {
            saveBool("characterUnlockInfor" + i, bearConstruct[i].characterUnlockInfor);
            saveBool("hasBeenUsed" + i, bearConstruct[i].hasBeenUsed);
        }
        saveBool("isNotifyShop", isNotifyShop);
    }

    /// <summary>
    /// After each endless game and each passed level: every locked character whose counter has
    /// reached its need unlocks, with the theme it names.
    /// </summary>
    void checkUnlockCharacters()
    {
        bool isUnlocked = false;
        for (int i = 0; i < bearConstruct.Length; i++)
        {
            BearConstruct bear = bearConstruct[i];
            // Characters already unlocked are skipped; each of the others compares its counter
            // with its need.
            if (bear.characterUnlockInfor || getUnlockProgress(bear.bearGotType) < bear.bearGotNeedsNum)
                continue;
            bear.characterUnlockInfor = true;
            bear.hasBeenUsed = false;
            // This count rises inside the loop, so a later UNLOCKED_NUM character can unlock in
            // the same pass. A need of 2 is met right after the second unlock.
            unlockCharacterNums++;
            // Index 0 means no theme comes with the character.
            if (bear.unlockedThemeIndex > 0)
            {
                ThemesConstruct[bear.unlockedThemeIndex].isUnlocked = true;
                ThemesConstruct[bear.unlockedThemeIndex].isBeenUsed = false;
            }
            // The indexes are queued for the shop, and startUnlockFx runs once per call, however
            // many characters unlocked.
            shopController.unlockMenuIndexList.Add(i);
            isNotifyShop = true;
            isUnlocked = true;
        }
        // The count and all flags are saved even when nothing unlocked.
        PlayerPrefs.SetInt("unlockCharacterNums", unlockCharacterNums);
        saveThemesStatus();
        if (isUnlocked)
            shopController.startUnlockFx();
    }

    int getUnlockProgress(BearGotWayType type)
    {
        switch (type)
        {
            case BearGotWayType.PLAY_TIMES: return playGameTimes;
            case BearGotWayType.HIGHEST_SCORE: return heighestScore;
            case BearGotWayType.LEVEL_FINISHED: return levelFinishedNum;
            case BearGotWayType.NORMAL_JUMPS: return normalJumpTimes;
            case BearGotWayType.PERFECT_JUMPS: return perfectJumpTimes;
            case BearGotWayType.PLAY_AGAIN: return playAgainTimes;
            case BearGotWayType.PLAY_DAYS: return playGameDays;
            case BearGotWayType.TOTAL_SCORE: return wholeScoles;
            // UNLOCKED_NUM, and any type not listed above, uses the count of unlocked characters.
            default: return unlockCharacterNums;
        }
    }

    public void closeUnlockInforBtn()
    {
        foreach (GameObject note in shopController.unlockMenuNoteInforList)
            Destroy(note);
        shopController.unlockMenuNoteInforList.Clear();
        UIBg.SetActive(false);
        shopController.giftParticle.SetActive(false);
    }

    public void removeAds()
    {
        isRemovedAds = true;
        saveBool("isRemovedAds", true);
        admobAds.hideAds();
        shopController.disableAdsButton();
    }

    #endregion

    bool getBool(string key, bool defaultValue)
    {
        // A missing key reads as the default.
        return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
    }

    void saveBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }
}
