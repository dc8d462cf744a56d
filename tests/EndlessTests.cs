/*
 * Drives endless mode through scripted taps, waits and clicks, and checks the game controller, its
 * UI objects and PlayerPrefs. The areas covered are score, the tutorial, game over, continue,
 * cheer marks, pooled effects, perfect streaks and the double jump. Each test starts from cleared
 * PlayerPrefs and a freshly started scene, so saved counts such as playGameTimes begin at zero.
 * Jump(50) and Jump(32) are the two landing kinds used throughout: a tap fifty or thirty-two
 * frames after a layer appears.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EndlessTests : SceneTest
{
    /// <summary>
    /// Finds a UI object by its path below the GameUI root.
    /// </summary>
    GameObject Ui(string path) => GameScene.Find("GameUI/" + path);

    [Fact]
    public void LandingsScoreAndAHitEndsTheGameAndSavesTheBest()
    {
        PlayEndless();
        Jump(50);
        Assert.Equal(1, gc.currentScore);
        // Score trace: the first landing gives 1. This one adds 1 plus a perfect bonus of 1,
        // making 3. The 32-frame landing below adds 1, making 4.
        Jump(50);
        Assert.Equal(3, gc.currentScore);
        Assert.Equal(1, gc.perfectJumpTimes);
        Jump(32);
        Assert.Equal(4, gc.currentScore);
        Assert.Equal(3, gc.normalJumpTimes);
        // Three seconds with no tap end the game, and the best score, cake height and play count
        // are written.
        Run("wait 3");
        Assert.True(gc.isGameOver);
        // The saved best is this game's 4, since PlayerPrefs started empty.
        Assert.Equal(4, PlayerPrefs.GetInt("heighestScore"));
        Assert.Equal(gc.currentCakeHeight, PlayerPrefs.GetFloat("highestCakeHeight"));
        Assert.Equal(1, PlayerPrefs.GetInt("playGameTimes"));
        Assert.Equal("4", Ui("GameOverUI/Best").GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void TheTutorialTeachesATapThenADoubleJumpBeforeLayersCome()
    {
        // Unlike PlayEndless, this leaves isFirstTourialFinished unset, so the first tap after
        // play opens the first tutorial panel.
        Run("click gameController.playGameBtn\ntap");
        Assert.True(Ui("Tourial1").activeSelf);
        Run("wait 1.1");
        Assert.False(Ui("Tourial1").activeSelf);
        // Two taps 0.2 seconds apart form the double jump that opens the second panel.
        Run("tap\nwait 0.2\ntap");
        Assert.True(Ui("Tourial2").activeSelf);
        Run("wait 1.3");
        Assert.False(Ui("Tourial2").activeSelf);
        // Finishing the second panel saves the tutorial as done, and no layer exists until 0.6
        // seconds later.
        Assert.Equal(1, PlayerPrefs.GetInt("isFirstTourialFinished"));
        Assert.Empty(gc.cakeStacks);
        Run("wait 0.6");
        Assert.Single(gc.movingStacks);
    }

    [Fact]
    public void GameOverThenSaveMeContinuesAndStartAgainReturnsToTheMenu()
    {
        // The camera start is captured before play so it can be checked moving back in z at game
        // over and restored by startAgain.
        var camera = Camera.main.transform;
        var cameraStart = camera.position;
        PlayEndless();
        Jump(50);
        Run("wait 3");
        Assert.True(gc.isGameOver);
        Assert.True(Ui("GameOverUI").activeSelf);
        Assert.True(camera.position.z < cameraStart.z);

        // saveMe continues the same game. It counts a play-again, keeps the one landed layer, and
        // puts the bear back at its last successful jump, kinematic, with the preset face.
        Run("click gameController.saveMeBtn");
        Assert.Equal(1, PlayerPrefs.GetInt("playAgainTimes"));
        Assert.Single(gc.cakeStacks);
        Assert.False(gc.isGameOver);
        Assert.True(gc.currentBear.transform.position == gc.currentBear.GetComponent<playerController>().lastSuccessfulJumpPos);
        Assert.True(gc.currentBear.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(gameController.BearFace.PRESET, gc.currBearfaceType);
        Jump(50);
        // The score continues from 1: this perfect landing adds 1 plus a bonus of 1, making 3.
        Assert.Equal(3, gc.currentScore);

        // startAgain returns to the menu with layers cleared, score zero, the bear at the origin
        // and the camera at its start.
        Run("click gameController.startAgain");
        Assert.Empty(gc.cakeStacks);
        Assert.Equal(0, gc.currentScore);
        Assert.Equal(gameController.GameMode.MENU_MODE, gc.currGameModeData.currentGameMode);
        Assert.False(gc.gameStart);
        Assert.True(Ui("MenuUI").activeSelf);
        Assert.True(gc.currentBear.transform.position == Vector3.zero);
        Assert.True(camera.position == cameraStart);
    }

    [Fact]
    public void EachCheerFiresOnceAGameWhenItsMarkIsPassed()
    {
        // Saved stats seeded before NewStart raise the average line, high-score flag and highest
        // line as marks. The highest line sits at the saved 0.5 cake height.
        PlayerPrefs.SetInt("playGameTimes", 1);
        PlayerPrefs.SetInt("heighestScore", 1);
        PlayerPrefs.SetFloat("averageCakeHeight", 0.2f);
        PlayerPrefs.SetFloat("highestCakeHeight", 0.5f);
        NewStart();
        PlayEndless();
        var marks = new[] { gc.AverageScoreLine, gc.HighScoreFlag, gc.HighestScoreLine };
        Assert.All(marks, m => Assert.True(m.activeSelf));
        Assert.Equal(0.5f, gc.HighestScoreLine.transform.position.y, 3);
        // The first landing passes the average mark, hiding its line and switching the bear to the
        // cheering face. The second passes the rest.
        Jump(50);
        Assert.False(gc.AverageScoreLine.activeSelf);
        Assert.True(gc.HighScoreFlag.activeSelf);
        Assert.Equal(gameController.BearFace.CHEERING, gc.currBearfaceType);
        Assert.True(gc.currentBear.transform.Find("faces/CHEERING").gameObject.activeSelf);
        Jump(50);
        Assert.All(marks, m => Assert.False(m.activeSelf));
    }

    [Fact]
    public void PerfectTextAndParticlesArePooledAndDespawn()
    {
        PlayEndless();
        Jump(50);
        Jump(50);
        // Single proves that only one instance of each effect exists after the perfect landing.
        var text = Engine.All().Single(g => g.name == "PerfectTxt(Clone)");
        var small = Engine.All().Single(g => g.name == "PerfectSmall(Clone)");
        Assert.True(text.activeSelf);
        Assert.Equal("+1", text.GetComponent<TMPro.TextMeshPro>().text);
        Assert.True(small.GetComponent<ParticleSystem>().isPlaying);
        Run("wait 0.9");
        Assert.False(text.activeSelf);
        Assert.False(small.activeSelf);
        Assert.False(small.GetComponent<ParticleSystem>().isPlaying);
        // After a restart and another perfect, the same objects are reactivated, and no second
        // text clone is made.
        Run("click gameController.startAgain");
        PlayEndless();
        Jump(50);
        Jump(50);
        Assert.True(small.activeSelf);
        Assert.True(small.GetComponent<ParticleSystem>().isPlaying);
        Assert.True(text.activeSelf);
        Assert.Single(Engine.All(), g => g.name == "PerfectTxt(Clone)");
        // The text rises over its life, by more than 0.4 units in half a second.
        float y = text.transform.position.y;
        Run("wait 0.5");
        Assert.True(text.transform.position.y > y + 0.4f);
    }

    [Fact]
    public void PerfectsInARowRaiseTheTierAndANormalLandingResetsIt()
    {
        PlayEndless();
        // The first landing is not perfect, so the loop measures bonuses from the second landing
        // onward.
        Jump(50);
        var bonuses = new List<int>();
        for (int i = 0; i < 5; i++)
        {
            int before = gc.currentScore;
            Jump(50);
            // Each landing adds 1, so the bonus is the score gain minus 1.
            bonuses.Add(gc.currentScore - before - 1);
        }
        // Five perfects in a row give bonuses 1, 2, 2, 2, 3: the tier steps up after the first and
        // again at the fifth.
        Assert.Equal(new[] { 1, 2, 2, 2, 3 }, bonuses);
        var lit = gc.perfectStatcs.ToList();
        Assert.Equal(6, lit.Count);
        Assert.All(lit, s => Assert.Equal(gc.highlightColor, s.GetComponent<MeshRenderer>().material.color));
        // A normal landing empties the perfect list and takes the highlight off every lit layer.
        Jump(32);
        Assert.Equal(1, gc.perfectTimesMax);
        Assert.Empty(gc.perfectStatcs);
        Assert.All(lit, s => Assert.NotEqual(gc.highlightColor, s.GetComponent<MeshRenderer>().material.color));
    }

    [Fact]
    public void ASecondTapInTheAirIsADoubleJumpAndAThirdIsNot()
    {
        var audio = gc.effectAudioMg.GetComponent<AudioSource>();
        PlayEndless();
        Run("tap\nwait 0.3");
        float high = gc.currentBear.transform.position.y;
        // The second tap, in the air, lifts the bear above the first jump's height and rotates it.
        // The third tap plays no jump clip, so two are counted.
        Run("tap\nwait 0.2\ntap\nwait 0.3");
        Assert.True(gc.currentBear.transform.position.y > high);
        Assert.NotEqual(Quaternion.identity, gc.currentBear.transform.rotation);
        Assert.Equal(2, audio.played.Count(c => c.name.StartsWith("jump")));
    }
}
