/*
 * Exercises the shop and purchase paths: character and theme picks, lock progress, and unlocks
 * earned by playing. It also covers the remove-ads purchase, whose payment Store.pays switches,
 * along with restore purchases, the banner, and the day counter. Picks take effect when the shop
 * closes, which rebuilds the bear or environment. NewStart is used to check what survives as saved
 * state. Counters are set by reflection on public gameController fields by name.
 */
using System;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests : SceneTest
{
    jumpShopController Shop => gc.shopController;
    GameObject Ui(string path) => GameScene.Find("GameUI/" + path);
    /// <summary>
    /// Reads the banner through the command registry. It is null after a remove-ads NewStart.
    /// </summary>
    BannerView Banner => (BannerView)Commands.Get("jumpAdmobAds.bannerView");

    [Fact]
    public void PickedCharactersAndThemesAreRebuiltOnCloseAndKept()
    {
        // Unlocking index 2 in both lists first lets the picks below succeed.
        gc.bearConstruct[2].characterUnlockInfor = true;
        gc.ThemesConstruct[2].isUnlocked = true;
        Run("click jumpShopController.openShop\nclick jumpShopController.clickPet 2\nclick jumpShopController.closeShop");
        Assert.Equal("Brown(Clone)", gc.currentBear.name);
        Assert.Single(Engine.All(), g => g.GetComponent<playerController>() != null);
        // Per the asserts, 8888 selects the plain Bear and 9999 a random unlocked character. 6666
        // gives a random theme.
        Run("click jumpShopController.openShop\nclick jumpShopController.clickPet 8888\nclick jumpShopController.closeShop");
        Assert.Equal("Bear(Clone)", gc.currentBear.name);
        Run("click jumpShopController.openShop\nclick jumpShopController.clickPet 9999\nclick jumpShopController.closeShop");
        Assert.True(gc.isRandomChar);
        Assert.Contains(gc.currentBear.name, new[] { "Bear(Clone)", "Brown(Clone)" });
        Run("click jumpShopController.openShop\nclick jumpShopController.clickTheme 2\nclick jumpShopController.closeShop");
        Assert.Equal("SpaceTheme(Clone)", gc.currentEnvironment.name);
        Run("click jumpShopController.openShop\nclick jumpShopController.clickTheme 6666\nclick jumpShopController.closeShop");
        Assert.True(gc.isRandomTheme);
        Assert.Contains(gc.currentEnvironment.name, new[] { "CandyTheme(Clone)", "SpaceTheme(Clone)" });

        // NewStart shows that the random flags, theme index 6666 and the unlock were saved.
        NewStart();
        Assert.True(gc.isRandomChar && gc.isRandomTheme);
        Assert.Equal(6666, gc.lastPlayerSceneIndex);
        Assert.True(gc.bearConstruct[2].characterUnlockInfor);
    }

    [Fact]
    public void ALockedCharacterShowsItsUnlockProgressUntilClosed()
    {
        // With 3 perfect jumps, picking locked character 2 shows progress 3/10 against its need of
        // 10.
        gc.perfectJumpTimes = 3;
        Run("click jumpShopController.openShop\nclick jumpShopController.clickPet 2");
        Assert.True(Ui("UnlockCharInfor").activeSelf);
        Assert.Equal("3/10", Ui("UnlockCharInfor/processTxt").GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.Equal("You have to complete 10 perfect jumps.", Ui("UnlockCharInfor/UnlockInfor").GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.Equal("BrownIcon", Ui("UnlockCharInfor/bearProfile").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Run("click jumpShopController.closeUnlockCharInfor");
        Assert.False(Ui("UnlockCharInfor").activeSelf);
        // Closing the panel leaves the picked index at 8888, so the locked pick was not applied.
        Assert.Equal(8888, gc.lastPlayerBearIndex);
    }

    [Fact]
    public void AGameUnlocksACharacterAndItsThemeWithTheGiftAndANote()
    {
        // A game with no taps ends within two seconds and meets bear 0's requirement. It unlocks
        // with theme 1, not yet used, queued for the gift, and flagged for the shop badge and in
        // PlayerPrefs.
        PlayEndless();
        Run("wait 2");
        Assert.True(gc.isGameOver);
        Assert.True(gc.bearConstruct[0].characterUnlockInfor);
        Assert.False(gc.bearConstruct[0].hasBeenUsed);
        Assert.True(gc.ThemesConstruct[1].isUnlocked);
        Assert.Equal(1, gc.unlockCharacterNums);
        Assert.Equal(new[] { 0 }, Shop.unlockMenuIndexList);
        Assert.True(Shop.giftUIimage.activeSelf);
        Assert.True(Shop.shopFuncButton.transform.Find("inforbg").gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("characterUnlockInfor0"));
        Assert.Equal(1, PlayerPrefs.GetInt("isNotifyShop"));

        // 1.6 seconds later the queue has become one note with the play-count text and a theme
        // icon.
        Run("wait 1.6");
        Assert.True(Shop.giftParticle.activeSelf);
        Assert.Empty(Shop.unlockMenuIndexList);
        var note = Assert.Single(Shop.unlockMenuNoteInforList);
        Assert.Equal("You have played the game 1 times.", note.transform.Find("unlockDesTxt").GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.True(note.transform.Find("themeIcon").gameObject.activeSelf);

        // Closing the note destroys it and hides the backdrop and particles.
        Run("click gameController.closeUnlockInforBtn");
        Assert.Empty(Shop.unlockMenuNoteInforList);
        Assert.Null(Ui("UnlockNote(Clone)"));
        Assert.False(gc.UIBg.activeSelf);
        Assert.False(Shop.giftParticle.activeSelf);
    }

    [Fact]
    public void RemoveAdsStaysWhenUnpaidAndOnAPaidPurchaseHidesTheAdsForGood()
    {
        // With Store.pays false the purchase fails, logging OnPurchaseFailed, and nothing changes.
        var text = Output("click jumpShopController.removeAdsButton");
        Assert.Contains("OnPurchaseFailed", text);
        Assert.False(gc.isRemovedAds);
        Assert.False(Banner.hidden);
        Assert.True(Shop.removeAdsButto.activeSelf);

        // A paid purchase sets the flag and hides the banner and the button. After NewStart no
        // banner is created at all.
        Store.pays = true;
        Run("click jumpShopController.removeAdsButton");
        Assert.True(gc.isRemovedAds);
        Assert.True(Banner.hidden);
        Assert.False(Shop.removeAdsButto.activeSelf);

        NewStart();
        Assert.True(gc.isRemovedAds);
        Assert.Null(Banner);
        Assert.False(Shop.removeAdsButto.activeSelf);
    }

    [Fact]
    public void RestorePurchasesIsNotSupportedOffApplePlatforms()
    {
        // The test platform reports LinuxPlayer, where restore is not supported.
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = LinuxPlayer",
            Output("click jumpIapPurcher.RestorePurchases"));
    }

    [Fact]
    public void TheBannerIsLoadedAtStart()
    {
        Assert.True(Banner.loaded);
        Assert.False(Banner.hidden);
    }

    [Theory]
    [InlineData(gameController.BearGotWayType.PLAY_TIMES, "playGameTimes")]
    [InlineData(gameController.BearGotWayType.HIGHEST_SCORE, "heighestScore")]
    [InlineData(gameController.BearGotWayType.LEVEL_FINISHED, "levelFinishedNum")]
    [InlineData(gameController.BearGotWayType.NORMAL_JUMPS, "normalJumpTimes")]
    [InlineData(gameController.BearGotWayType.PERFECT_JUMPS, "perfectJumpTimes")]
    [InlineData(gameController.BearGotWayType.PLAY_AGAIN, "playAgainTimes")]
    [InlineData(gameController.BearGotWayType.PLAY_DAYS, "playGameDays")]
    [InlineData(gameController.BearGotWayType.TOTAL_SCORE, "wholeScoles")]
    [InlineData(gameController.BearGotWayType.UNLOCKED_NUM, "unlockCharacterNums")]
    public void EachUnlockWayCountsItsOwnCounter(gameController.BearGotWayType way, string counter)
    {
        // Every bear except index 1 is unlocked, so only that one can change. It gets the way
        // under test and a need of 50.
        foreach (var bear in gc.bearConstruct) bear.characterUnlockInfor = true;
        var locked = gc.bearConstruct[1];
        locked.characterUnlockInfor = false;
        locked.bearGotType = way;
        locked.bearGotNeedsNum = 50;
        var field = typeof(gameController).GetField(counter);
        // The game over itself adds one game played.
        field.SetValue(gc, way == gameController.BearGotWayType.PLAY_TIMES ? 48 : 49);
        PlayEndless();
        Run("wait 2");
        // One short after the first game, the bear stays locked. With the counter set to 50, the
        // next game over unlocks it.
        Assert.False(locked.characterUnlockInfor);
        field.SetValue(gc, 50);
        Run("click gameController.startAgain");
        PlayEndless();
        Run("wait 2");
        Assert.True(locked.characterUnlockInfor);
    }

    [Fact]
    public void ClosingTheShopClearsTheBadgesOfNewUnlocksAndANewDayCountsOnce()
    {
        PlayEndless();
        // Four seconds end the game and unlock bear 0, and the shop is then opened from the menu.
        Run("wait 4\nclick gameController.startAgain\nclick jumpShopController.openShop");
        var badge = Shop.shopCharacterButtons[0].transform.Find("inforbg").gameObject;
        Assert.True(badge.activeSelf);
        // Closing clears both badges, marks the new bear and theme used, and saves that.
        Run("click jumpShopController.closeShop");
        Assert.False(badge.activeSelf);
        Assert.False(Shop.shopFuncButton.transform.Find("inforbg").gameObject.activeSelf);
        Assert.True(gc.bearConstruct[0].hasBeenUsed && gc.ThemesConstruct[1].isBeenUsed);
        Assert.Equal(0, PlayerPrefs.GetInt("isNotifyShop"));
        Assert.Equal(1, PlayerPrefs.GetInt("hasBeenUsed0"));

        Assert.Equal(1, gc.playGameDays);
        // Moving the saved last play day back one day makes the next start count a new day. A
        // second start on the same day does not.
        PlayerPrefs.SetString("lastPlayDay", DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"));
        NewStart();
        Assert.Equal(2, gc.playGameDays);
        NewStart();
        Assert.Equal(2, gc.playGameDays);
    }
}
