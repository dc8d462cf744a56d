/*
 * Plays the level modes through the level chooser. It covers a passed space level, a failed
 * perfect-jump level, paging, pause and resume, and high-level layer timing. It checks the
 * chooser's panels, the controller's level state, and what survives NewStart.
 */
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest
{
    /// <summary>
    /// Set by Choose, or directly in the paging test, to reach the chooser's panels and sprites.
    /// </summary>
    jumpLevelUiController chooser;

    /// <summary>
    /// Marks the tutorial done, opens the level UI, pages forward `page` times and picks a level by
    /// index. The asserted modes and titles show page 0 as space, page 1 as high levels and page 2
    /// as perfect jump.
    /// </summary>
    void Choose(int page, int level)
    {
        gc.isFirstTourialFinished = true;
        chooser = GameScene.Get<jumpLevelUiController>();
        Run("click jumpLevelUiController.openLevelUI");
        for (int i = 0; i < page; i++) Run("click jumpLevelUiController.ShowNextLevels");
        Run("click jumpLevelUiController.chooseLevelButton " + level);
    }

    /// <summary>
    /// Path to the first level's child under a mode group, e.g. SpaceLevel/Level1/PlayButton.
    /// </summary>
    GameObject LevelButton(string mode, string child) =>
        GameScene.Find("GameUI/LevelUI/Sweet Levels/Levels/" + mode + "/Level1/" + child);

    [Fact]
    public void APassedLevelIsMarkedCountedAndSaved()
    {
        Choose(0, 0);
        Assert.Equal(gameController.GameMode.SPACE_LEVEL_MODE, gc.currGameModeData.currentGameMode);
        Assert.True(chooser.levelSceneUI.activeSelf);
        // Five 30-frame landings and three seconds complete space level 0. Its play button then
        // hides and its biscuit takes the yellow sprite.
        for (int i = 0; i < 5; i++) Jump(30);
        Run("wait 3");
        Assert.True(gc.isSpaceLevelFinished[0]);
        Assert.Equal(1, gc.levelFinishedNum);
        Assert.True(chooser.levelUI.activeSelf);
        Assert.False(LevelButton("SpaceLevel", "PlayButton").activeSelf);
        Assert.Equal(chooser.yellowBite, LevelButton("SpaceLevel", "Biscuit").GetComponent<UnityEngine.UI.Image>().sprite);
        // NewStart shows that the finished flag and count were saved.
        NewStart();
        Assert.True(gc.isSpaceLevelFinished[0]);
        Assert.Equal(1, gc.levelFinishedNum);
    }

    [Fact]
    public void ALandingThatIsNotPerfectFailsAPerfectJumpLevel()
    {
        Choose(2, 0);
        // A 48-frame tap counts as a finished stack. The 30-frame tap that follows ends the level
        // without marking it finished.
        Jump(48);
        Assert.Equal(1, gc.bearLevelFinishedStacks);
        Jump(30);
        Assert.True(gc.isGameLevelFinished);
        // After 1.5 seconds the chooser is back and the play button is still shown.
        Run("wait 1.5");
        Assert.False(chooser.levelSceneUI.activeSelf);
        Assert.True(chooser.levelUI.activeSelf);
        Assert.False(gc.isPerfectLevelFinished[0]);
        Assert.True(LevelButton("PerfectLevel", "PlayButton").activeSelf);
    }

    [Fact]
    public void TheChooserPagesAndALevelPausesResumesAndGoesBack()
    {
        chooser = GameScene.Get<jumpLevelUiController>();
        var prev = chooser.prevLevelButton.GetComponent<AnimatedButton>();
        var next = chooser.nextLevelButton.GetComponent<AnimatedButton>();
        // Two next clicks reach the last page, Perfect Jump, where next is disabled. Two previous
        // clicks return to In Space, where previous is disabled.
        Run("click jumpLevelUiController.ShowNextLevels\nclick jumpLevelUiController.ShowNextLevels");
        Assert.Equal("Perfect Jump", chooser.levelText.text);
        Assert.False(next.interactable);
        Assert.True(prev.interactable);
        Run("click jumpLevelUiController.ShowPreviousLevels\nclick jumpLevelUiController.ShowPreviousLevels");
        Assert.Equal("In Space", chooser.levelText.text);
        Assert.False(prev.interactable);
        Assert.True(next.interactable);

        Choose(1, 3);
        Assert.Equal(gameController.GameMode.HIGH_LEVEL_MODE, gc.currGameModeData.currentGameMode);
        // Pausing sets timeScale to 0, so two seconds of waiting spawn no layer. After resuming,
        // one layer appears within 1.1 seconds.
        Run("click jumpLevelUiController.pauseLevelBtn\nwait 2");
        Assert.Equal(0, Time.timeScale);
        Assert.True(gc.isGamePaused);
        Assert.Empty(gc.cakeStacks);
        Run("click jumpLevelUiController.resumeLevelBtn\nwait 1.1");
        Assert.Equal(1, Time.timeScale);
        Assert.Single(gc.cakeStacks);
        // Going back keeps the spawned layer, and closing the chooser returns to menu mode.
        Run("click jumpLevelUiController.backToLevelChooseBtn\nwait 2");
        Assert.True(chooser.levelUI.activeSelf);
        Assert.False(chooser.levelSceneUI.activeSelf);
        Assert.Single(gc.cakeStacks);
        Run("click jumpLevelUiController.closeLevelUI");
        Assert.False(chooser.levelUI.activeSelf);
        Assert.True(gc.menuUI.activeSelf);
        Assert.Equal(gameController.GameMode.MENU_MODE, gc.currGameModeData.currentGameMode);
    }

    [Fact]
    public void ALayerThatStoppedByItselfCountsOnceAndRowsSetDelayAndHeight()
    {
        Choose(1, 0);
        int frames = 0;
        // Counts frames until the first layer appears, expected to be 60 to 62.
        for (; gc.cakeStacks.Count == 0; frames++) Engine.Frame();
        Assert.InRange(frames, 60, 62);
        Assert.Equal(1.5f, gc.cakeStacks[0].transform.localScale.y);
        // Tapping 1.08 seconds on and waiting 0.45 finds the layer already stopped by itself and
        // counted once. 0.3 seconds later it is TouchStop, and the count is still 1.
        Run("wait 1.08\ntap\nwait 0.45");
        var layer = gc.cakeStacks[0].GetComponent<stackController>();
        Assert.Equal(stackController.StackStaus.AutoStop, layer.currStatus);
        Assert.Equal(1, gc.bearLevelFinishedStacks);
        Run("wait 0.3");
        Assert.Equal(stackController.StackStaus.TouchStop, layer.currStatus);
        Assert.Equal(1, gc.bearLevelFinishedStacks);
        Assert.Equal(0.45f, gc.currentBear.transform.position.y, 1);
    }
}
