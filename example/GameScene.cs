/*
 * Builds the game scene's objects in code. Build first calls Scenes.Common for the shared objects,
 * then makes the rule object and HUD, the player with its camera head and character models, the
 * view switch, the start lane and scenery, and the level creator, whose templates Prefabs fills
 * in. BuildGameOver runs last because it wires the game-over panel to the HUD, first lane and
 * start gems made earlier. The helpers Lane, Row, Road, Vehicle and Gem each make a tagged object
 * through Kit.Obj and give it a trigger BoxCollider through Box.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

// The game scene (build index 1 challenges, 2 time attack), built in code as the engine's scene file would be.
public static class GameScene
{
    // One entry per player level; the last one is free play. The menu shows the same list.
    public static GameObjectives[] Levels()
    {
        // Each call returns a new array, so the game's Objectives and the menu's Objectives never
        // share an instance. There are twelve entries. For example, index 3 asks for 30 forward
        // hops and 2 river crossings and sets no coin count; index 11 sets no counts at all.
        return new GameObjectives[]
        {
            new GameObjectives { collectCoins = 3, forwardHops = 15 },
            new GameObjectives { collectCoins = 5, forwardHops = 25 },
            new GameObjectives { collectCoins = 8, forwardHops = 30 },
            new GameObjectives { forwardHops = 30, crossRivers = 2 },
            new GameObjectives { collectCoins = 10, crossRivers = 3 },
            new GameObjectives { collectCoins = 15, forwardHops = 50 },
            new GameObjectives { forwardHops = 60, crossRivers = 5 },
            new GameObjectives { collectCoins = 15, cross3LaneRoads = 2 },
            new GameObjectives { forwardHops = 80, crossRivers = 5, cross3LaneRoads = 3 },
            new GameObjectives { collectCoins = 20, crossTrainTracks = 2 },
            new GameObjectives { crossTrainTracks = 3, crossFastLaneRoads = 2 },
            new GameObjectives(),
        };
    }

    /// <summary>
    /// Scenes registers this builder for build index 1 with GameMode.challenges and for index 2
    /// with GameMode.timeattack. The mode is the only input.
    /// </summary>
    public static void Build(GameMode mode)
    {
        Scenes.Common();

        // Rules and HUD
        GameObject hud = Kit.Obj("HUD");
        GameController gc = Kit.Add<GameController>("GameController");
        gc.gameMode = mode;
        gc.scoreText = Kit.NewText("ScoreText", hud.transform, "0");
        gc.gemsText = Kit.NewText("GemsText", hud.transform, "0");
        gc.timeText = Kit.NewText("TimeText", hud.transform, "");
        // The time text is created in both modes so that gc.timeText is never null; it is only
        // shown in time attack.
        gc.timeText.gameObject.SetActive(mode == GameMode.timeattack);
        gc.powerupSource = Kit.Add<AudioSource>("PowerupSound", gc.transform);
        // Objectives and InGameObjectives sit on the same object as GameController, and the level
        // list comes from Levels.
        gc.gameObject.AddComponent<Objectives>().objectives = Levels();
        gc.gameObject.AddComponent<InGameObjectives>();
        GameObject screenHud = Kit.Obj("ScreenHUD");
        Kit.NewText("HintText", screenHud.transform, "Swipe or press I J L to hop").gameObject
            .AddComponent<DisableAfterTime>().time = 5;


        // Player with head, sounds and character
        GameObject player = Kit.Obj("Player", null, new Vector3(0, 0.8f, 5));
        // Commands.Show finds the player by this tag to print its position.
        player.tag = "Player";
        player.AddComponent<Rigidbody>();
        // The player's collider is a half-unit trigger cube centred on the player.
        Box(player, Vector3.zero, new Vector3(0.5f, 0.5f, 0.5f));
        PlayerMovement pm = player.AddComponent<PlayerMovement>();
        GameObject head = Kit.Obj("Head", player.transform, new Vector3(0, 0.5f, 0));
        // This head object is the camera and is shared by reference with PlayerMovement,
        // MagneticTriggerWalk and ViewModeSelect, so all three act on the same transform.
        head.tag = "MainCamera";
        Camera cam = head.AddComponent<Camera>();
        pm.head = head;
        player.AddComponent<TELROLIX.XR.MagneticTriggerWalk>().head = head;
        pm.footstepSource = Kit.Add<AudioSource>("Footsteps", player.transform);
        pm.sfxSource = Kit.Add<AudioSource>("Sfx", player.transform);
        pm.failClip = Clip("fail");
        pm.gameOverClip = Clip("gameOver");
        pm.waterSplashClip = Clip("waterSplash");
        pm.gemCollect = Clip("gemCollect");
        // The two snapshots are created in this order: "Paused" first, then "Normal".
        pm.vehiclesAudioMixerSnapshots = new[] { new AudioMixerSnapshot { name = "Paused" }, new AudioMixerSnapshot { name = "Normal" } };
        pm.swipeControl = Kit.Add<SwipeControl>("SwipeControl");
        string[] powerUpNames = { "ScoreBooster", "GemBooster", "PauseTime", "Invincible" };
        GameObject powerUpPanel = Kit.Obj("PowerUps", hud.transform);
        pm.powerUpObjects = new GameObject[4];
        pm.powerUpBars = new Image[4];
        // For each index i, powerUpObjects[i] and powerUpBars[i] belong to the same power-up, in
        // the order of powerUpNames. Each bar is a child of its icon, and every icon starts
        // hidden.
        for (int i = 0; i < 4; i++)
        {
            pm.powerUpObjects[i] = Kit.Obj(powerUpNames[i] + "Icon", powerUpPanel.transform);
            pm.powerUpBars[i] = Kit.NewImage(powerUpNames[i] + "Bar", pm.powerUpObjects[i].transform);
            pm.powerUpObjects[i].SetActive(false);
        }

        GameObject character = Kit.Obj("Character", player.transform);
        GameObject characters = Kit.Obj("Characters", character.transform);
        // This makes the three models Character1 to Character3 under one Characters parent.
        // CharacterDead treats that whole parent as the alive model.
        for (int i = 1; i <= 3; i++)
            Kit.Obj("Character" + i, characters.transform);
        GameObject deadModel = Kit.Obj("DeadModel", character.transform);
        deadModel.SetActive(false);
        CharacterDead dead = character.AddComponent<CharacterDead>();
        dead.aliveModel = characters;
        dead.deadModel = deadModel;
        LevelCharacter lc = character.AddComponent<LevelCharacter>();
        // The value is set by reflection through Kit.Set because the field may be non-public.
        // Kit.Set throws ArgumentException if LevelCharacter has no such field.
        Kit.Set(lc, "characterListMain", characters);
        lc.mat = new Material { name = "CharacterMaterial" };
        lc.textures = new Texture[] { new Texture { name = "Skin1" }, new Texture { name = "Skin2" }, new Texture { name = "Skin3" } };

        TELROLIX.XR.ViewModeSelect view = Kit.Add<TELROLIX.XR.ViewModeSelect>("ViewButton");
        view.head = head;
        view.mainCamera = cam;
        // The screen HUD is the only object listed as a non-VR object here.
        view.nonVRObjects = new[] { screenHud };
        view.vrNvrSprites = new[] { new Sprite { name = "VRIcon" }, new Sprite { name = "GyroIcon" } };
        view.vrGyroBtnImage = view.gameObject.AddComponent<Image>();
        // Kit.Bind adds a Button to the view object, so the object can be clicked by the name
        // "ViewButton".
        Kit.Bind(view.gameObject, view.OnClickVRGyroButton);

        // Start area, scenery and the lanes ahead
        GameObject firstLane = Kit.Obj("FirstLane");
        firstLane.tag = "Lane";
        firstLane.AddComponent<Lanes>().numberOfLanes = 1;
        // The box is centred at z 3 and is 5 deep, so it spans z 0.5 to 5.5; the player, placed at
        // z 5, therefore starts inside the first lane's trigger.
        Box(firstLane, new Vector3(0, 0.5f, 3), new Vector3(40, 1, 5));
        GameObject firstLaneGems = Kit.Obj("FirstLaneGems", firstLane.transform);
        // The two start gems sit at x −2 and +2 at the player's height, and their parent is what
        // GameOver receives as firstLaneCoins.
        Gem("StartGem1", firstLaneGems.transform, new Vector3(-2, 0.8f, 5));
        Gem("StartGem2", firstLaneGems.transform, new Vector3(2, 0.8f, 5));
        Kit.Obj("Sign", null, new Vector3(3, 1.5f, 3)).AddComponent<LookAt>().target = player;
        Kit.Obj("Clouds", null, new Vector3(-20, 12, 20)).AddComponent<Translate>().axis = new Vector3(0.5f, 0, 0);

        LevelCreator world = Kit.Add<LevelCreator>("World");
        world.player = player.transform;
        // Prefabs fills every template field of the level creator before the engine wakes the
        // scene.
        Prefabs(world);

        // This must come after the HUD and first lane exist, because the game-over panel keeps
        // references to them.
        BuildGameOver(hud, firstLane, firstLaneGems);
    }

    /// <summary>
    /// Builds the game-over panel under a root that carries GameOver and RotateWithCamera, and
    /// fills GameOver's fields with the panel's texts, images, task rows, unlock display and
    /// buttons.
    /// </summary>
    static void BuildGameOver(GameObject hud, GameObject firstLane, GameObject firstLaneGems)
    {
        GameObject root = Kit.Obj("GameOver");
        GameOver go = root.AddComponent<GameOver>();
        root.AddComponent<TELROLIX.XR.RotateWithCamera>();
        Transform panel = Kit.Obj("GameOverPanel", root.transform).transform;
        go.gameOverGo = panel.gameObject;
        go.inGameGo = new[] { hud };
        go.firstLane = firstLane;
        go.firstLaneCoins = firstLaneGems;
        go.statusImage = Kit.NewImage("StatusImage", panel);
        // The two status colours are a red, at index 0, and a green, at index 1.
        go.statusColor = new[] { new Color(0.9f, 0.2f, 0.2f), new Color(0.2f, 0.8f, 0.3f) };
        go.statusText = Kit.NewText("StatusText", panel, "GAME OVER");
        go.levelText = Kit.NewText("LevelText", panel);
        go.gemsText = Kit.NewText("FinalGemsText", panel);
        go.highscoreText = Kit.NewText("HighscoreText", panel);
        go.scoreText = Kit.NewText("FinalScoreText", panel);

        go.taskObj = Kit.Obj("Tasks", panel);
        go.taskTexts = new Text[6];
        go.taskStatus = new Image[6];
        // This makes six task rows. taskTexts[i] and taskStatus[i] belong to the same row, named
        // Task(i+1).
        for (int i = 0; i < 6; i++)
        {
            go.taskTexts[i] = Kit.NewText("Task" + (i + 1), go.taskObj.transform);
            go.taskStatus[i] = Kit.NewImage("Task" + (i + 1) + "Status", go.taskObj.transform);
        }
        go.itemUnlockObj = Kit.Obj("ItemUnlock", panel);
        go.newItemTitleText = Kit.NewText("NewItemTitle", go.itemUnlockObj.transform);
        go.newItemInfoText = Kit.NewText("NewItemInfo", go.itemUnlockObj.transform);
        go.newItemImg = Kit.NewImage("NewItemImage", go.itemUnlockObj.transform);
        // Ten sprites are created, and sprite i carries the name items[i].
        string[] items = { "SpaceBus", "ScoreBooster", "HoverboardLane", "TimeAttack", "GemBooster",
            "Character2", "TripleLaneRoad", "Character3", "Train", "PoliceLane" };
        go.newItemSprites = new Sprite[items.Length];
        for (int i = 0; i < items.Length; i++)
            go.newItemSprites[i] = new Sprite { name = items[i] };
        go.itemUnlockObj.SetActive(false);

        // Continue is shown by GameOver when a challenge fails with continues left.
        go.continueBtn = Kit.NewButton("ContinueButton", panel, go.OnClickContinue);
        go.continueBtn.gameObject.AddComponent<Pulsate>();
        // The life text is a child of the continue button, so it hides and shows with the button.
        go.lifeText = Kit.NewText("LifeText", go.continueBtn.transform);
        go.continueBtn.gameObject.SetActive(false);
        Kit.NewButton("MenuButton", panel, go.OnClickMenu);
        // The message names the player's level, as the panel's LEVEL does.
        ShareManager share = Kit.Add<ShareManager>("ShareButton", panel);
        // The lambda reads the player level at click time, not at build time, so the shared level
        // is the current one.
        Kit.Bind(share.gameObject, () => share.Share("gameover", TELROLIX.Data.SaveManager.Instance.state.playerLevel));
    }

    // Lane, vehicle, plank and pickup templates, kept under an inactive holder so they never wake.
    static void Prefabs(LevelCreator world)
    {
        Transform holder = Kit.Obj("Prefabs").transform;
        // Deactivating the holder makes every template below it inactive in the hierarchy.
        holder.gameObject.SetActive(false);

        // The arguments are length, speed and on-time. The car is 1.6 long at speed 1 with on-time
        // 10; the police car has the same length at speed 3.5 with on-time 3; the train is 10 long
        // at speed 5.
        GameObject car = Vehicle("Car", holder, 1.6f, 1, 10);
        GameObject truck = Vehicle("Truck", holder, 2.5f, 1, 10);
        GameObject bus = Vehicle("SpaceBus", holder, 3.5f, 1, 10);
        GameObject police = Vehicle("PoliceCar", holder, 1.6f, 3.5f, 3);
        GameObject train = Vehicle("Train", holder, 10, 5, 3);
        GameObject board = Kit.Obj("Hoverboard", holder);
        board.tag = "Plank";
        Box(board, new Vector3(0, 0.5f, 0), new Vector3(3, 1, 0.9f));
        board.AddComponent<PlankMovement>();

        GameObject safe = Lane("SafeLane", holder, 1);
        Row(safe, "Score", "LaneTrigger", 0);
        world.safeLane = safe;

        world.road = Lane("Road", holder, 1);
        Road(world.road, 0, "LaneTrigger", new[] { car, truck, bus });

        // Two river lanes are built. Index 0 spawns planks from the left. Each has a Score row and
        // a Water row, both at z 0, so the two triggers overlap.
        world.hoverboardLanes = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject river = Lane(i == 0 ? "HoverboardLaneLeft" : "HoverboardLaneRight", holder, 1);
            Row(river, "Score", "RiverTrigger", 0);
            Row(river, "Water", "Water", 0);
            SpawnPlank sp = Kit.Add<SpawnPlank>("Spawner", river.transform);
            Kit.Set(sp, "planks", new[] { board });
            sp.leftSpawn = i == 0;
            world.hoverboardLanes[i] = river;
        }

        // The triple road has rows at z 0, 1 and 2, each with its own spawner and arrow. The Cross
        // trigger is centred at z 1 and 3 deep, so it spans z −0.5 to 2.5 and covers all three
        // rows.
        world.tripleRoad = Lane("TripleRoad", holder, 3);
        for (int z = 0; z < 3; z++)
            Road(world.tripleRoad, z, "LaneTrigger", new[] { car, truck, bus });
        GameObject cross = Kit.Obj("Cross", world.tripleRoad.transform);
        cross.tag = "3LaneTrigger";
        Box(cross, new Vector3(0, 0.5f, 1), new Vector3(40, 1, 3));

        world.trainTrack = Lane("TrainTrack", holder, 1);
        Row(world.trainTrack, "Score", "TrackTrigger", 0);
        SpawnTrain st = Kit.Add<SpawnTrain>("Spawner", world.trainTrack.transform);
        Kit.Set(st, "myVehicles", new[] { train });
        Kit.Set(st, "trainSound", Kit.Add<AudioSource>("TrainSound", world.trainTrack.transform));
        st.roadArrow = RoadArrow(world.trainTrack, 0);

        world.policeLane = Lane("PoliceLane", holder, 1);
        // The police lane's row is tagged FLaneTrigger rather than LaneTrigger. Its spawner keeps
        // the vehicles' own speed and uses an on-time of 3.
        SpawnVehicles pv = Road(world.policeLane, 0, "FLaneTrigger", new[] { police });
        pv.setVehicleSpeed = false;
        pv.onTime = 3;

        world.gem = Gem("Gem", holder, Vector3.zero);
        world.powerUps = new GameObject[4];
        string[] names = { "ScoreBoosterPowerUp", "GemBoosterPowerUp", "PauseTimePowerUp", "InvinciblePowerUp" };
        // Each power-up reuses Gem and is then retagged PowerUp. powerupIndex runs from 1 to 4, in
        // the order of names.
        for (int i = 0; i < 4; i++)
        {
            GameObject p = Gem(names[i], holder, Vector3.zero);
            p.tag = "PowerUp";
            p.AddComponent<Powerup>().powerupIndex = i + 1;
            world.powerUps[i] = p;
        }
    }

    /// <summary>
    /// The box is centred at z (rows−1)/2 and is rows deep, so it covers row positions 0 to rows−1.
    /// For example, 3 rows give centre 1 and depth 3, which spans z −0.5 to 2.5.
    /// </summary>
    static GameObject Lane(string name, Transform holder, int rows)
    {
        GameObject lane = Kit.Obj(name, holder);
        lane.tag = "Lane";
        lane.AddComponent<Lanes>().numberOfLanes = rows;
        Box(lane, new Vector3(0, 0.5f, (rows - 1) / 2f), new Vector3(40, 1, rows));
        return lane;
    }

    static void Row(GameObject lane, string name, string tag, float z)
    {
        GameObject row = Kit.Obj(name, lane.transform, new Vector3(0, 0, z));
        row.tag = tag;
        Box(row, new Vector3(0, 0.5f, 0), new Vector3(40, 1, 1));
    }

    /// <summary>
    /// The row and spawner names carry z, which keeps the triple road's three rows distinct.
    /// </summary>
    static SpawnVehicles Road(GameObject lane, int z, string tag, GameObject[] vehicles)
    {
        Row(lane, "Score" + z, tag, z);
        SpawnVehicles sv = Kit.Add<SpawnVehicles>("Spawner" + z, lane.transform);
        Kit.Set(sv, "myVehicles", vehicles);
        // The cast to float matters because FieldInfo.SetValue does not convert a boxed int into a
        // float field; it throws ArgumentException instead.
        Kit.Set(sv, "zPosition", (float)z);
        sv.roadArrow = RoadArrow(lane, z);
        return sv;
    }

    // The spawner turns the arrow to the traffic's way; its sign slides that way.
    static GameObject RoadArrow(GameObject lane, int z)
    {
        // The arrow sits just above the lane surface, at the row's z.
        GameObject arrow = Kit.Obj("RoadArrow" + z, lane.transform, new Vector3(0, 0.05f, z));
        ArrowEffect effect = Kit.Add<ArrowEffect>("ArrowSign", arrow.transform);
        effect.startPos = -1;
        effect.endPos = 1;
        effect.speed = 2;
        // An empty array is given rather than null, so code that loops over this field finds
        // nothing to disable.
        effect.objsToDisableOnBackward = new GameObject[0];
        return arrow;
    }

    static GameObject Vehicle(string name, Transform holder, float length, float speed, float onTime)
    {
        GameObject v = Kit.Obj(name, holder);
        v.tag = "Vehicle";
        // The vehicle's length runs along x, across the 40-wide lane, and the vehicle is 0.8 deep.
        Box(v, new Vector3(0, 0.5f, 0), new Vector3(length, 1, 0.8f));
        VehicleMovement vm = v.AddComponent<VehicleMovement>();
        vm.speed = speed;
        vm.OnTime = onTime;
        return v;
    }

    static GameObject Gem(string name, Transform parent, Vector3 position)
    {
        GameObject gem = Kit.Obj(name, parent, position);
        gem.tag = "Gem";
        Box(gem, Vector3.zero, new Vector3(0.5f, 0.5f, 0.5f));
        // The gem spins at 90 about the y axis.
        gem.AddComponent<Rotator>().axisSpeed = new Vector3(0, 90, 0);
        return gem;
    }

    static void Box(GameObject go, Vector3 center, Vector3 size)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        // Every collider this scene builds goes through Box, so all of them are triggers.
        box.isTrigger = true;
        box.center = center;
        box.size = size;
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }
}
