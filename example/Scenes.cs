/*
 * Registers the five scene builders with EngineHost by build index and sets the starting compass
 * vector. Every builder except XRDemo calls Common first, which makes the save managers, services,
 * fade and message pop-up and returns a plain canvas object for the builder's UI. Menu assembles
 * its panels with the help of Shop and Bonus, and records each lock overlay in Kit.Overlays so
 * that Commands.Click refuses a button while its overlay is active. Builders only create objects
 * and set fields; the click handlers are bound as Button listeners through Kit.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TELROLIX.XR;

// The scene files of the build list, written as code: each builder makes the scene's objects and
// inspector values (the engine wakes them once the builder returns).
public static class Scenes
{
    /// <summary>
    /// Build indexes 0 to 4 are registered here, and Program loads index 3, the splash, unless a
    /// --scene argument is given. Indexes 1 and 2 differ only in the mode they pass to
    /// GameScene.Build.
    /// </summary>
    public static void RegisterAll()
    {
        EngineHost.RegisterScene(0, "Menu", Menu);
        EngineHost.RegisterScene(1, "Challenges", () => GameScene.Build(GameMode.challenges));
        EngineHost.RegisterScene(2, "TimeAttack", () => GameScene.Build(GameMode.timeattack));
        EngineHost.RegisterScene(3, "Splash", Splash);
        EngineHost.RegisterScene(4, "XRDemo", XRDemo);
        // The phone starts in the headset's resting magnetic field.
        EngineHost.SetCompassRawVector(Commands.RestField);
    }

    // What every scene of the game holds: the saves, the services, the fade and the message pop-up.
    // Returns the scene's canvas.
    internal static Transform Common()
    {
        GameObject save = Kit.Obj("SaveManager");
        // Two SaveManager components from different namespaces share one object.
        save.AddComponent<TELROLIX.XR.SaveManager>();
        save.AddComponent<TELROLIX.Data.SaveManager>();
        GameObject services = Kit.Obj("Services");
        services.AddComponent<Analytics>();
        services.AddComponent<Leaderboard>();
        services.AddComponent<AdManager>();

        // The canvas is a plain object with no canvas component; Menu adds its scalers itself.
        Transform canvas = Kit.Obj("Canvas").transform;
        Kit.Add<FadeManager>("FadeManager").fadeImage = Kit.NewImage("FadeImage", canvas);
        DisplayMessage message = Kit.Add<DisplayMessage>("DisplayMessage");
        message.infoGo = Kit.Obj("MessagePanel", canvas);
        message.infoTxt = Kit.NewText("InfoText", message.infoGo.transform);
        // The message panel starts hidden.
        message.infoGo.SetActive(false);
        return canvas;
    }

    // A text that is also a button, e.g. "CLAIM".
    static GameObject Label(string name, Transform parent, string text, UnityAction onClick)
    {
        // Kit.Bind adds the Button to the text's own object, so the command "click NAME" finds it
        // by the label's name.
        Text t = Kit.NewText(name, parent, text);
        Kit.Bind(t.gameObject, onClick);
        return t.gameObject;
    }

    static AudioSource Sound(GameObject go, string clip)
    {
        AudioSource source = go.AddComponent<AudioSource>();
        // Each source gets a new clip that carries only the given name.
        source.clip = new AudioClip { name = clip };
        return source;
    }

    // Build index 3: the splash waits 3 s and fades to the menu.
    static void Splash()
    {
        Transform canvas = Common();
        Kit.NewText("SplashText", canvas, "LANE HOP");
        // The scene number of the LoadScene object points at build index 0, the menu.
        Kit.Add<LoadScene>("LoadScene").sceneNumber = 0;
        PlayScene play = Kit.Add<PlayScene>("PlayScene");
        Kit.NewButton("MenuSceneButton", canvas, play.MenuScene);
        Kit.NewButton("GameSceneButton", canvas, play.GameScene);
        Kit.NewButton("MoreGamesButton", canvas, play.MoreGames);
    }

    // Build index 0: play modes and challenges, profile, shop, bonus gems, lives, locks, view switch.
    static void Menu()
    {
        Transform canvas = Common();
        canvas.gameObject.AddComponent<UnityEngine.UI.CanvasScaler>();
        // Both a UnityEngine.UI CanvasScaler and a TELROLIX.UI CanvasScaler go on the canvas;
        // Commands.Show prints the match value of the UnityEngine.UI one.
        canvas.gameObject.AddComponent<TELROLIX.UI.CanvasScaler>();

        // The menu camera is a child of a head object at (0, 1, −10) and is tagged MainCamera. The
        // view switch below receives both the head and the camera.
        GameObject head = Kit.Obj("Head", null, new Vector3(0, 1, -10));
        Camera cam = Kit.Add<Camera>("MainCamera", head.transform);
        cam.gameObject.tag = "MainCamera";
        Kit.Add<Rotator>("MenuCube", null).axisSpeed = new Vector3(0, 45, 0);

        // This is the same level list as the game scene's, as a separate array.
        Kit.Add<Objectives>("Objectives").objectives = GameScene.Levels();

        MenuManager menu = Kit.Add<MenuManager>("MenuManager");
        menu.playModesPanel = Kit.Obj("PlayModesPanel", canvas);
        menu.careerTagText = Kit.NewText("CareerTag", menu.playModesPanel.transform);
        menu.timeAttackTagText = Kit.NewText("TimeAttackTag", menu.playModesPanel.transform);
        // The two mode buttons set playMode directly, to 0 for challenges and 1 for time attack,
        // before PlayButton is pressed.
        Kit.NewButton("ChallengesMode", menu.playModesPanel.transform, () => menu.playMode = 0);
        Kit.NewButton("TimeAttackMode", menu.playModesPanel.transform, () => menu.playMode = 1);
        Kit.NewButton("PlayButton", menu.playModesPanel.transform, menu.OnClickPlay);
        menu.objectivesPanel = Kit.Obj("ObjectivesPanel", canvas);
        menu.titleText = Kit.NewText("TitleText", menu.objectivesPanel.transform);
        menu.levelTaskText = new Text[6];
        // This makes six task texts, Task1 to Task6, under the objectives panel.
        for (int i = 0; i < 6; i++)
            menu.levelTaskText[i] = Kit.NewText("Task" + (i + 1), menu.objectivesPanel.transform);
        Kit.NewButton("ObjectivesPlay", menu.objectivesPanel.transform, menu.OnClickObjectivesPlay);
        Kit.NewButton("ObjectivesBack", menu.objectivesPanel.transform, menu.OnClickObjectivesBack);
        Kit.NewButton("LeaderboardButton", canvas, menu.OnClickLeaderboard);

        TELROLIX.Data.SetProfileValues profile = Kit.Add<TELROLIX.Data.SetProfileValues>("Profile", canvas);
        profile.gemsText = Kit.NewText("GemsText", profile.transform);
        profile.lifeText = Kit.NewText("LifeText", profile.transform);
        profile.levelText = Kit.NewText("LevelText", profile.transform);
        profile.careerHighScoreText = Kit.NewText("CareerHighScore", profile.transform);
        profile.timeAttackHighScoreText = Kit.NewText("TimeAttackHighScore", profile.transform);

        LifeManager life = Kit.Add<LifeManager>("LifeManager", canvas);
        // The timer text and reward sound are set through Kit.Set because LifeManager's fields may
        // be non-public.
        Kit.Set(life, "timerText", Kit.NewText("TimerText", life.transform));
        Kit.Set(life, "rewardSound", Sound(life.gameObject, "reward"));

        CharacterSelection shop = Shop(canvas);
        Transform s = shop.transform;
        // The first character's select label is not in any lock array and has no overlay.
        Label("Character0Select", s, "SELECT", () => shop.SelectCharacter(0));

        // Each lock overlay lies over its item: the booster's upgrade, the character's card.
        LockUnlockItems locks = Kit.Add<LockUnlockItems>("Locks");
        locks.scoreBoosterLock = Kit.NewText("ScoreBoosterLock", s, "Unlocks At Level 3").gameObject;
        locks.gemBoosterLock = Kit.NewText("GemBoosterLock", s, "Unlocks At Level 6").gameObject;
        locks.char2Lock = new GameObject[] { Kit.NewText("Character1Lock", s, "Unlocks At Level 7").gameObject,
            Label("Character1Select", s, "SELECT", () => shop.SelectCharacter(1)) };
        locks.char3Lock = new GameObject[] { Kit.NewText("Character2Lock", s, "Unlocks At Level 9").gameObject,
            Label("Character2Select", s, "SELECT", () => shop.SelectCharacter(2)) };
        // Each key is a button object and each value is the overlay that covers it. For example,
        // while ScoreBoosterLock is active, "click ScoreBoosterUpgrade" prints "no active button
        // ScoreBoosterUpgrade" instead of invoking the handler. unlockButtons[0] has no entry, so
        // nothing ever blocks it.
        Kit.Overlays[shop.scoreBoosterUpdateButton] = locks.scoreBoosterLock;
        Kit.Overlays[shop.gemBoosterUpdateButton] = locks.gemBoosterLock;
        Kit.Overlays[shop.unlockButtons[1]] = locks.char2Lock[0];
        Kit.Overlays[shop.unlockButtons[2]] = locks.char3Lock[0];

        Bonus(canvas);

        // The VR/gyro switch is a button with its own icon, as in the game scene.
        ViewModeSelect view = Kit.Add<ViewModeSelect>("ViewButton", canvas);
        view.head = head;
        view.mainCamera = cam;
        // The only non-VR object in the menu is the "GYRO VIEW" text.
        view.nonVRObjects = new GameObject[] { Kit.NewText("GyroViewText", canvas, "GYRO VIEW").gameObject };
        view.vrNvrSprites = new Sprite[] { new Sprite { name = "VRIcon" }, new Sprite { name = "GyroIcon" } };
        view.vrGyroBtnImage = view.gameObject.AddComponent<Image>();
        Kit.Bind(view.gameObject, view.OnClickVRGyroButton);

        ShareManager share = Kit.Add<ShareManager>("ShareButton", canvas);
        // The menu's share passes "menu" and a fixed 0, where the game-over share passes the
        // player's level.
        Kit.Bind(share.gameObject, () => share.Share("menu", 0));
        MoreGames more = Kit.Add<MoreGames>("MoreGames");
        Kit.NewButton("MoreGamesButton", canvas, more.DevPage);
        Kit.NewButton("AboutButton", canvas, more.About);
    }

    // The shop: character unlocks, the common boosters and the two characters' own power-ups.
    static CharacterSelection Shop(Transform canvas)
    {
        CharacterSelection shop = Kit.Add<CharacterSelection>("Shop", canvas);
        Transform s = shop.transform;
        // updateCost and powerUpTimeLane each have six entries, and index i of one pairs with
        // index i of the other.
        shop.updateCost = new int[] { 0, 500, 1000, 1500, 2000, 2500 };
        shop.powerUpTimeLane = new int[] { 7, 10, 15, 20, 25, 30 };
        shop.soundSource = Sound(shop.gameObject, "unlock");
        shop.unlockButtons = new GameObject[3];
        for (int i = 0; i < 3; i++)
            shop.unlockButtons[i] = Label("UnlockCharacter" + i, s, "UNLOCK 2000", shop.OnClickUnlockCharacter);

        shop.scoreBoosterUpdateLevText = Kit.NewText("ScoreBoosterLevel", s);
        shop.scoreBoosterUpdateFillImg = Kit.NewImage("ScoreBoosterFill", s);
        shop.scoreBoosterUpdateInfoText = Kit.NewText("ScoreBoosterInfo", s);
        shop.scoreBoosterUpdateButton = Kit.NewButton("ScoreBoosterUpgrade", s, shop.OnClickUpdateScoreBooster).gameObject;
        shop.scoreBoosterUpdateCostText = Kit.NewText("ScoreBoosterCost", shop.scoreBoosterUpdateButton.transform);
        shop.gemBoosterUpdateLevText = Kit.NewText("GemBoosterLevel", s);
        shop.gemBoosterUpdateFillImg = Kit.NewImage("GemBoosterFill", s);
        shop.gemBoosterUpdateInfoText = Kit.NewText("GemBoosterInfo", s);
        shop.gemBoosterUpdateButton = Kit.NewButton("GemBoosterUpgrade", s, shop.OnClickUpdateGemBooster).gameObject;
        shop.gemBoosterUpdateCostText = Kit.NewText("GemBoosterCost", shop.gemBoosterUpdateButton.transform);

        // Index 0 (the first character) has no power-up of its own.
        string[] power = { null, "PauseTime", "Invincible" };
        // These arrays hold three slots, but only slots 1 and 2 are filled; slot 0 stays null.
        shop.updateLevTexts = new Text[3];
        shop.updateFillImgs = new Image[3];
        shop.updateCostTexts = new Text[3];
        shop.updateInfoTexts = new Text[3];
        shop.updateButtons = new GameObject[3];
        for (int i = 1; i < 3; i++)
        {
            shop.updateLevTexts[i] = Kit.NewText(power[i] + "Level", s);
            shop.updateFillImgs[i] = Kit.NewImage(power[i] + "Fill", s);
            shop.updateInfoTexts[i] = Kit.NewText(power[i] + "Info", s);
            // Both character power-up buttons are bound to the same handler.
            shop.updateButtons[i] = Kit.NewButton(power[i] + "Upgrade", s, shop.OnClickUpdateCharPowerUp).gameObject;
            shop.updateCostTexts[i] = Kit.NewText(power[i] + "Cost", shop.updateButtons[i].transform);
        }
        return shop;
    }

    // Bonus gems: six lifetime-stat tracks of five levels each.
    static void Bonus(Transform canvas)
    {
        BonusGems bonus = Kit.Add<BonusGems>("BonusGems", canvas);
        // Each track has five thresholds. bonusGemsCount holds the five rewards, with index i
        // pairing with threshold index i.
        bonus.lifetimeScores = new float[] { 10, 50, 200, 500, 1000 };
        bonus.gemsCollected = new float[] { 5, 25, 100, 250, 500 };
        bonus.powerupsCollected = new float[] { 1, 5, 15, 30, 50 };
        bonus.totalHops = new float[] { 10, 50, 200, 500, 1000 };
        bonus.trainsCrossed = new float[] { 1, 5, 15, 30, 50 };
        bonus.hoverboardsCrossed = new float[] { 1, 5, 15, 30, 50 };
        bonus.bonusGemsCount = new int[] { 100, 200, 300, 400, 500 };

        string[] track = { "Score", "Gems", "Powerups", "Hops", "Trains", "Hoverboards" };
        // The entries of track and claim are index-aligned, so the claim label of row i calls
        // claim[i]. For example, "BonusHopsClaim" calls OnClickTotalHopsGemClaim.
        UnityAction[] claim = { bonus.OnClickLifetimeScoreGemClaim, bonus.OnClickGemsCollectedGemClaim, bonus.OnClickPowerupsCollectedGemClaim,
            bonus.OnClickTotalHopsGemClaim, bonus.OnClickTrainCrossedGemClaim, bonus.OnClickHoverboardCrossedGemClaim };
        bonus.levelTexts = new Text[6];
        bonus.gemsTexts = new Text[6];
        bonus.countTexts = new Text[6];
        bonus.fillImages = new Image[6];
        bonus.claimButtons = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            Transform t = Kit.Obj("Bonus" + track[i], bonus.transform).transform;
            bonus.levelTexts[i] = Kit.NewText("Bonus" + track[i] + "Level", t);
            bonus.gemsTexts[i] = Kit.NewText("Bonus" + track[i] + "Reward", t);
            bonus.countTexts[i] = Kit.NewText("Bonus" + track[i] + "Count", t);
            bonus.fillImages[i] = Kit.NewImage("Bonus" + track[i] + "Fill", t);
            bonus.claimButtons[i] = Label("Bonus" + track[i] + "Claim", t, "CLAIM", claim[i]);
        }
        // The GemsToClaim notice sits directly on the canvas, outside any track row.
        bonus.gemsToClaimGo = Kit.NewText("GemsToClaim", canvas, "GEMS TO CLAIM!").gameObject;
    }

    // Build index 4: the XR demo, its camera turned by the head; one walker by head pitch, one by joystick.
    static void XRDemo()
    {
        // XRDemo skips Common, so this scene has no save managers, services, fade or message
        // pop-up. The camera stands at a height of 1.6.
        Camera cam = Kit.Add<Camera>("MainCamera", null);
        cam.gameObject.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 1.6f, 0);
        Transform canvas = Kit.Obj("Canvas").transform;

        Kit.Add<ChangeViewExample>("ChangeView").infoText = Kit.NewText("DeviceText", canvas);
        Kit.Add<MagnetTriggerExample>("MagnetTrigger").text = Kit.NewText("MagnetText", canvas, "Pull the magnet");
        Test accel = Kit.Add<Test>("Accelerometer");
        accel.xText = Kit.NewText("AccelX", canvas);
        accel.yText = Kit.NewText("AccelY", canvas);
        accel.zText = Kit.NewText("AccelZ", canvas);

        GameObject walker = Kit.Obj("Walker");
        // Tagging the walker Player lets Commands.Show report it as "player" in this scene.
        walker.tag = "Player";
        walker.AddComponent<Rigidbody>();
        walker.AddComponent<AccelerometerWalk>().head = cam.gameObject;
        // Commands.Show looks up "JoystickWalker" by this exact name. The joystick walker starts 3
        // units to the side of the first walker.
        GameObject stick = Kit.Obj("JoystickWalker", null, new Vector3(3, 0, 0));
        stick.AddComponent<Rigidbody>();
        stick.AddComponent<JoystickControl>().head = cam.gameObject;
    }
}
