// The host's part: the objects the game scene holds, under the names the scripts look up. The art
// is blank placeholders: named sprites and clips, and objects with nothing to draw.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game scene under the object names the scripts look up. Start resets the engine, calls
/// Build and runs two frames. Build first makes the prefabs: bears, themes, the cake layer,
/// particles and the unlock note. It then creates each scene root inactive and fills the
/// controllers' fields in the setters passed to Add. All roots are activated together in one loop
/// at the end. Get and Find let the commands reach the built objects by type or by a slash path.
/// </summary>
public static class GameScene
{
    // A fresh scene, activated, and run until every script has started: the bear that
    // gameController builds in its Start starts in the second frame.
    public static void Start()
    {
        Engine.Reset();
        Build();
        Engine.Frame();
        Engine.Frame();
    }

    /// <summary>
    /// Searches every object's hierarchy from Engine.All and throws when no component of type T
    /// exists.
    /// </summary>
    public static T Get<T>() => Engine.All().SelectMany(g => g.GetComponentsInChildren<T>()).First();

    /// <summary>
    /// A path is a root name, optionally followed by a slash and a path below it, as in
    /// "GameUI/MenuUI". Null comes back when either the root or the child is missing.
    /// </summary>
    public static GameObject Find(string path)
    {
        var parts = path.Split('/', 2);
        var root = Engine.Roots.FirstOrDefault(g => g.name == parts[0]);
        return parts.Length == 1 || root == null ? root : root.transform.Find(parts[1])?.gameObject;
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        // Parenting comes before SetActive, so a child set active is still not active in the
        // hierarchy while its root is inactive.
        if (parent != null) g.transform.SetParent(parent.transform);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// The setter runs right after the component is added, which lets Build fill a controller's
    /// fields while its root is still inactive.
    /// </summary>
    static T Add<T>(GameObject g, Action<T> set = null) where T : Component, new()
    {
        var c = g.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    static Image Img(string name, GameObject parent, bool active = true) => Add<Image>(Obj(name, parent, active));
    static BoxCollider Box(GameObject g, Vector3 center, Vector3 size, bool trigger) =>
        Add<BoxCollider>(g, b => { b.center = center; b.size = size; b.isTrigger = trigger; });
    static AudioClip[] Clips(params string[] names) => names.Select(n => new AudioClip(n)).ToArray();

    static GameObject BearPrefab(string name)
    {
        var bear = Engine.Prefab(Obj(name));
        Add<playerController>(bear);
        var animator = Add<Animator>(bear);
        animator.events.Add(("dead", 1f, "deadEnd"));
        animator.endStates.Add("dead");
        Add<Rigidbody>(bear);
        // The body first: a layer that reaches a standing bear hits the body before the feet.
        Box(Obj("body", bear), new Vector3(0, 0.55f, 0), new Vector3(0.5f, 0.7f, 0.5f), false).gameObject.tag = "bearBody";
        Box(Obj("bottom", bear), new Vector3(0, 0.1f, 0), new Vector3(0.3f, 0.2f, 0.3f), false).gameObject.tag = "bearBottom";
        var faces = Obj("faces", bear);
        // Creates one child per BearFace name, with only PRESET active.
        // gameController.changeBearFace switches faces by matching these names.
        foreach (var face in Enum.GetNames(typeof(gameController.BearFace))) Obj(face, faces, face == "PRESET");
        return bear;
    }

    static GameObject Particle(string name)
    {
        var p = Engine.Prefab(Obj(name));
        Add<ParticleSystem>(p);
        Add<jumpParticleSpecialDespawnHandle>(p);
        return p;
    }

    static GameObject Button(string name, GameObject parent, params string[] children)
    {
        var b = Img(name, parent).gameObject;
        // The "inforbg" and "outline" children start hidden; every other child starts active.
        foreach (var c in children) Img(c, b, c != "inforbg" && c != "outline");
        return b;
    }

    static GameObject LevelArrow(string name, GameObject parent)
    {
        var b = Button(name, parent, "Icon");
        Add<AnimatedButton>(b);
        return b;
    }

    public static void Build()
    {
        var defaultBear = BearPrefab("Bear");
        var bears = new[] { "Panda", "Polar", "Brown", "Koala" }.Select(BearPrefab).ToArray();
        var themes = new[] { "Candy", "Forest", "Space" }.Select(n => Engine.Prefab(Obj(n + "Theme"))).ToArray();

        var stack = Engine.Prefab(Obj("Stack"));
        Add<stackController>(stack);
        // The trigger box spans y 0 to 0.3 of the unscaled layer. gameController.creatStack places
        // the next layer at its bounds top.
        Box(stack, new Vector3(0, 0.15f, 0), new Vector3(1, 0.3f, 1), true);
        Add<MeshRenderer>(stack).material.color = new Color(1, 0.8f, 0.85f);

        var perfectTxt = Engine.Prefab(Obj("PerfectTxt"));
        Add<TextMeshPro>(perfectTxt);
        Add<jumpPerfectTxtController>(perfectTxt);

        var note = Engine.Prefab(Obj("UnlockNote"));
        Img("bearIcon", note);
        Img("themepic", Obj("Biscuit", Obj("themeIcon", note, false)));
        Add<TextMeshProUGUI>(Obj("unlockDesTxt", note));

        // The scene's roots are built inactive and activated last, as a scene loads.
        var manager = Obj("GameManager", null, false);
        var camera = Obj("Main Camera", null, false);
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 1.5f, -6);
        Add<Camera>(camera);
        var aroundPoint = Obj("aroundPoint", null, false);
        // With aroundPoint at z 5 and CakeBase at z 0, creatStack's radius is 5, so layers start
        // at x = -5 or x = 5.
        aroundPoint.transform.position = new Vector3(0, 0, 5);
        var cakeBase = Obj("CakeBase", null, false);
        // The box spans y -1 to 0, so the first layer starts at height 0.
        Box(cakeBase, new Vector3(0, -0.5f, 0), new Vector3(1.2f, 1, 1.2f), false);
        // This bear and the environment below only give a starting pose. gameController.Start
        // reads the bear's position and rotation, then creatBear and createBaseEnvironment replace
        // both at that pose.
        var bear = UnityEngine.Object.Instantiate(defaultBear, Vector3.zero, Quaternion.identity, null);
        var environment = UnityEngine.Object.Instantiate(themes[0], Vector3.zero, Quaternion.identity, null);
        var audio = Obj("EffectAudio", null, false);
        Add<AudioSource>(audio);
        var iap = Obj("IapManager", null, false);
        Add<jumpIapPurcher>(iap);
        var ads = Obj("AdsManager", null, false);
        var admob = Add<jumpAdmobAds>(ads);

        var ui = Obj("GameUI", null, false);
        var menu = Obj("MenuUI", ui);
        Obj("PlayButton", menu);
        var shopButton = Button("ShopButton", menu, "inforbg");
        var levelButton = Obj("LevelButton", menu);
        var removeAds = Obj("RemoveAdsButton", menu);
        var scoreText = Add<Text>(Obj("ScoreText", ui, false));
        var tourial = new[] { Obj("Tourial1", ui, false), Obj("Tourial2", ui, false) };
        var gameOver = Obj("GameOverUI", ui, false);
        var lines = new[] { "AverageScoreLine", "HighestScoreLine", "HighScoreFlag" }.Select(n => Obj(n, null, false)).ToArray();
        // Only x is set here; playGameBtn later moves these markers in y to the saved heights.
        foreach (var l in lines) l.transform.position = new Vector3(1, 0, 0);

        var levelUI = Obj("LevelUI", ui, false);
        var levels = Obj("Levels", Obj("Sweet Levels", levelUI));
        foreach (var mode in new[] { "SpaceLevel", "HighLevel", "PerfectLevel" })
        {
            var modeObj = Obj(mode, levels);
            // Makes ten buttons per mode, matching the ten finished flags per mode that
            // gameController keeps and saves.
            for (int i = 1; i <= 10; i++) Button("Level" + i, modeObj, "Biscuit (1)", "PlayButton", "Biscuit");
        }
        var levelGroup = Obj("LevelGroup", levelUI);
        Add<Animator>(levelGroup);
        var prev = LevelArrow("PrevButton", levelUI);
        var next = LevelArrow("NextButton", levelUI);
        var levelText = Add<Text>(Obj("LevelText", levelUI), t => t.text = "In Space");
        var pause = Obj("PauseLevelUI", ui, false);
        var mask = Obj("BgMask", ui, false);
        var levelScene = Obj("LevelSceneUI", ui, false);
        Obj("PauseButton", levelScene);

        var shop = Obj("ShopUI", ui, false);
        var charView = Obj("CharacterScrollview", shop);
        // Makes one shop button per bear prefab, so the button indexes line up with
        // gameController.bearConstruct.
        var charButtons = bears.Select((b, i) => Button("Character" + i, charView, "inforbg", "peticon", "Biscuit", "mask", "Lock")).ToArray();
        var defaultButtons = new[] { Button("RandomCharButton", charView, "Biscuit"), Button("DefaultCharButton", charView, "Biscuit") };
        var themeView = Obj("ThemesScrollview", shop, false);
        var randomTheme = Button("RandomThemeButton", themeView, "outline");
        // Makes one button per theme prefab, so the indexes line up with ThemesConstruct.
        var themeButtons = themes.Select((t, i) => Button("Theme" + i, themeView, "Lock", "mask", "inforbg", "outline")).ToArray();
        var unlockInfor = Obj("UnlockCharInfor", ui, false);
        Add<Animator>(unlockInfor);
        Img("bearProfile", unlockInfor);
        Img("Mask", unlockInfor);
        Add<TextMeshProUGUI>(Obj("processTxt", unlockInfor));
        Add<TextMeshProUGUI>(Obj("UnlockInfor", unlockInfor));
        var uiBg = Obj("UIBg", ui, false);
        var unlockFX = Obj("UnlockFX", ui, false);
        var gift = Obj("GiftParticle", ui, false);
        Add<ParticleSystem>(gift);
        Add<stgCommonParticle>(gift);
        var giftImage = Obj("GiftUIimage", ui, false);

        var uiController = Obj("UIController", null, false);
        var levelUi = Add<jumpLevelUiController>(uiController, c =>
        {
            c.prevLevelButton = prev; c.nextLevelButton = next; c.levelGroup = levelGroup; c.levelText = levelText;
            c.levelUI = levelUI; c.pauseLevelUI = pause; c.bgMask = mask; c.levelSceneUI = levelScene; c.yellowBite = new Sprite("yellowBite");
        });
        var shopController = Add<jumpShopController>(uiController, c =>
        {
            c.shopUI = shop; c.shopCharacterButtons = charButtons; c.shopdefaultCharButtons = defaultButtons;
            c.randomThemeButton = randomTheme; c.themesButtons = themeButtons;
            c.biscateYellow = new[] { new Sprite("biscuit"), new Sprite("biscuitYellow") };
            c.unlockCharInfor = unlockInfor; c.unlockFX = unlockFX; c.giftParticle = gift; c.giftUIimage = giftImage;
            c.unlockInforUiPrefab = note; c.gameUICanvas = ui; c.characterScrollview = charView; c.themesScrollview = themeView;
            c.shopFuncButton = shopButton; c.levelFuncButton = levelButton; c.IapManager = iap; c.removeAdsButto = removeAds;
        });

        Add<jumpLevelController>(manager);
        Add<gameController>(manager, c =>
        {
            // Bear i unlocks when ways[i] reaches needs[i]. The Panda unlocks after one endless
            // game, the Polar at a best score of 20, the Brown after 10 perfect jumps, and the
            // Koala once two characters are unlocked. Only the Panda also unlocks a theme, index
            // 1, Forest.
            var ways = new[] { gameController.BearGotWayType.PLAY_TIMES, gameController.BearGotWayType.HIGHEST_SCORE,
                gameController.BearGotWayType.PERFECT_JUMPS, gameController.BearGotWayType.UNLOCKED_NUM };
            var needs = new[] { 1, 20, 10, 2 };
            c.bearConstruct = bears.Select((b, i) => new gameController.BearConstruct
            {
                bearPrefab = b, characterIcon = new Sprite(b.name + "Icon"), bearGotType = ways[i], bearGotNeedsNum = needs[i],
                unlockedThemeIndex = i == 0 ? 1 : 0, unlockedThemeIcon = new Sprite("ForestIcon")
            }).ToArray();
            // gameController.Awake marks theme 0, Candy, unlocked before it reads the saved flags.
            c.ThemesConstruct = themes.Select(t => new gameController.ThemeConstruct { themePrefab = t }).ToArray();
            c.defaultBearPrefab = defaultBear;
            c.currentBear = bear; c.currentEnvironment = environment; c.aroundPoint = aroundPoint; c.cakeBase = cakeBase;
            // There is a single prefab, so creatStack's random pick always takes it.
            c.stackPrefabs = new[] { stack };
            c.highlightColor = new Color(1, 0.9f, 0.3f);
            c.effectAudioMg = audio;
            c.jumpingSound = Clips("jump1", "jump2");
            c.normalJumpSound = Clips("normal1", "normal2");
            c.perfectJumpSound = Clips("perfect1", "perfect2", "perfect3");
            c.failedSound = Clips("fail1", "fail2");
            c.perfectParticles = new[] { Particle("PerfectSmall"), Particle("PerfectMiddle"), Particle("PerfectBig") };
            c.perfectTxt = perfectTxt;
            c.AverageScoreLine = lines[0]; c.HighestScoreLine = lines[1]; c.HighScoreFlag = lines[2];
            c.UIBg = uiBg; c.menuUI = menu; c.gameOverUI = gameOver; c.tourialUI = tourial; c.scoreText = scoreText;
            c.gameOverScoreText = Add<Text>(Obj("Score", gameOver));
            c.gameOverBestText = Add<Text>(Obj("Best", gameOver));
            Obj("SaveMeButton", gameOver);
            Obj("RestartButton", gameOver);
            c.levelUiController = levelUi; c.shopController = shopController; c.admobAds = admob;
        });

        // Roots are activated only here, after every setter has run. gameController.Awake indexes
        // ThemesConstruct and reads bearConstruct, so both must be filled by then.
        foreach (var root in new[] { manager, camera, aroundPoint, cakeBase, audio, iap, ads, ui, uiController })
            root.SetActive(true);
    }
}
