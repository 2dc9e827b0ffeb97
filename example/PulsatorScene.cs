// The host's part (Unity loads this scene from the editor): every object that Pulsator's scripts find by name
// or tag, and every field that they use, built and wired in code. Art and sound are blank placeholders.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds handles to the main components that Create builds, so a caller of Build can reach the
/// overlord, player, stats, spawners, power-up icons, holders and templates directly.
/// </summary>
public class PulsatorScene
{
    /// <summary>
    /// Indexed by power-up id 0 to 7. PowerupTags is parallel, so entry i of each belongs to the
    /// same power-up, and id 2, "Explosion", is the one flagged isPuExplosion in Create.
    /// </summary>
    public static readonly string[] PowerupNames = { "Shield", "Speed Boost", "Explosion", "Machine Gun", "Magnet", "Hearts", "Unicorn", "Mystery" };
    static readonly string[] PowerupTags = { "puShield", "puSpeedBoost", "puExplosion", "puMachineGun", "puMagnet", "puHearts", "puUnicorn", "puMystery" };

    public SCR_Overlord overlord;
    public SCR_PlayerControl player;
    public SCR_StatsManager stats;
    public SCR_SpawnControl[] spawners = new SCR_SpawnControl[4];
    public SCR_PumIcons[] icons = new SCR_PumIcons[8];
    public Transform[] holders = new Transform[3];
    public GameObject[] powerups = new GameObject[8];
    public GameObject ring;
    public GameObject obstacle;

    /// <summary>
    /// Parent of every template object; it is made inactive, so the templates under it are inactive
    /// in the hierarchy and skipped by Show.
    /// </summary>
    Transform prefabs;

    public static PulsatorScene Build()
    {
        PulsatorScene scene = new PulsatorScene();
        // Create is passed to Host.Load rather than called here, so the public fields are filled
        // only once Create has run.
        Host.Load(scene.Create);
        return scene;
    }

    // A point of the player's orbit around the anchor at (0, 0), as SCR_PlayerControl computes it.
    public static Vector3 Orbit(float angle, float radius)
    {
        return new Vector3(-Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius, 0);
    }

    // x and y are relative to the parent
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, string tag = null)
    {
        GameObject go = new GameObject(name);
        // The position is computed from the parent's position before the parent is set, e.g. x =
        // 0.5 under an object at (-1.2, 0) gives (-0.7, 0).
        go.transform.position = (parent == null ? Vector3.zero : parent.position) + new Vector3(x, y, 0);
        go.transform.parent = parent;
        // A null tag keeps whatever tag the new object already has.
        go.tag = tag ?? go.tag;
        return go;
    }

    static GameObject Sprite(string name, Transform parent = null, float x = 0, float y = 0, string tag = null)
    {
        GameObject go = Make(name, parent, x, y, tag);
        go.AddComponent<SpriteRenderer>();
        return go;
    }

    static GameObject Hidden(GameObject go)
    {
        // Returns its argument so creating and hiding fit in one expression.
        go.SetActive(false);
        return go;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image Picture(string name, Transform parent)
    {
        return Make(name, parent).AddComponent<Image>();
    }

    static AudioClip[] Clips(float length, params string[] names)
    {
        // One clip per name, all built with the same length.
        return names.Select(n => new AudioClip(n, length)).ToArray();
    }

    void Create()
    {
        Make("Main Camera", tag: "MainCamera").AddComponent<Camera>();
        prefabs = Hidden(Make("Prefabs")).transform;
        GameObject anchor = Make("Anchor");

        GameObject lord = Make("Overlord");
        overlord = lord.AddComponent<SCR_Overlord>();
        overlord.audSource = overlord.gameObject.AddComponent<AudioSource>();
        overlord.soundEffects = Clips(0.3f, "Menu_Select", "Menu_Tab");
        // One slot per power-up holder; RunEndCall reads slots 0 to 2 by index for analytics.
        overlord.activepus = new GameObject[3];
        overlord.playerAnalytics = lord.AddComponent<SCR_PlayerAnalytics>();

        Transform mainMenu = Make("MainMenu").transform;
        // The main menu starts active and the death menu hidden, matching SCR_Overlord's initial
        // isMainMenu = true.
        Transform deathMenu = Hidden(Make("DeathMenu")).transform;
        Transform hud = Make("HUD").transform;
        overlord.mainMenu = mainMenu.gameObject;
        overlord.deathMenu = deathMenu.gameObject;

        // Soundtrack and sound effects
        GameObject music = Make("Soundtrack");
        SCR_Soundtrack soundtrack = music.AddComponent<SCR_Soundtrack>();
        soundtrack.audSource = soundtrack.gameObject.AddComponent<AudioSource>();
        soundtrack.intros = Clips(4, "Intro0", "Intro1", "Intro2");
        soundtrack.tracks = Clips(30, "Track0", "Track1", "Track2");
        soundtrack.unicornClip = new AudioClip("Unicorn", 10);
        soundtrack.freshplay = true;
        soundtrack.transitionSp = 0.5f;
        SCR_SoundEffectControl speedSound = Make("Powerup_SpeedBoost").AddComponent<SCR_SoundEffectControl>();
        speedSound.audSource = speedSound.gameObject.AddComponent<AudioSource>();
        speedSound.puSpeedBoost = true;
        speedSound.soundEffects = Clips(1, "SpeedBoost_Start", "SpeedBoost_Loop");
        SCR_SoundEffectControl magnetSound = Make("Powerup_Magnet").AddComponent<SCR_SoundEffectControl>();
        magnetSound.audSource = magnetSound.gameObject.AddComponent<AudioSource>();
        magnetSound.puMagnet = true;
        magnetSound.soundEffects = Clips(1, "Magnet_Loop");
        SCR_SoundEffectControl grindSound = Make("Sound_Grinding").AddComponent<SCR_SoundEffectControl>();
        grindSound.audSource = grindSound.gameObject.AddComponent<AudioSource>();
        grindSound.grinding = true;
        grindSound.grindVolSp = 0.1f;
        grindSound.soundEffects = Clips(1, "Grinding");

        // Prefabs: effects, bullet, explosion, ring, obstacle and the 8 power-ups
        GameObject pickup = Sprite("Pickup_Effect", prefabs);
        SCR_DestroyAnimations pickupAnim = pickup.AddComponent<SCR_DestroyAnimations>();
        pickupAnim.audSource = pickupAnim.gameObject.AddComponent<AudioSource>();
        pickupAnim.lifeSpan = 0.5f;
        pickupAnim.hasSound = true;
        pickupAnim.ring = true;
        pickupAnim.soundEffects = Clips(0.5f, "Pickup0", "Pickup1");
        GameObject despawn = Sprite("Despawn_Effect", prefabs);
        SCR_ObjectDespawns shrink = despawn.AddComponent<SCR_ObjectDespawns>();
        shrink.startPt = 1;
        shrink.growSpd = 6;
        GameObject hearts = Sprite("Hearts_Effect", prefabs);
        hearts.AddComponent<SCR_DestroyAnimations>().lifeSpan = 1;

        GameObject explosion = Sprite("Explosion", prefabs, tag: "Explosion");
        explosion.AddComponent<Collider2D>();
        SCR_Powerup_Explosion blast = explosion.AddComponent<SCR_Powerup_Explosion>();
        blast.audSource = blast.gameObject.AddComponent<AudioSource>();
        blast.endPt = 12;
        blast.growSpd = 2;
        blast.soundEffects = Clips(1, "Explosion");

        GameObject bullet = Sprite("MG_Bullet", prefabs, tag: "puMgBullet");
        bullet.AddComponent<Collider2D>().radius = 0.08f;
        SCR_ObjectController shot = bullet.AddComponent<SCR_ObjectController>();
        shot.audSource = shot.gameObject.AddComponent<AudioSource>();
        // The bullet template carries both a controller flagged as the machine-gun prefab and the
        // machine-gun behaviour; p.mgPrefab points at it later.
        shot.isMachineGunPrefab = true;
        shot.soundEffects = Clips(0.2f, "MG_Shot");
        SCR_Powerup_MachineGun gun = bullet.AddComponent<SCR_Powerup_MachineGun>();
        gun.speedMult = 4;
        gun.maxLifeSpan = 1.5f;
        gun.delayEndTime = 0.2f;
        gun.preOrbit = true;
        gun.delayPreTime = 0.05f;

        // Every ring, obstacle and power-up gets a collider of radius 0.1, a child sprite named
        // NAME_Active, the shared pickup and despawn effect templates, and the same magnet and
        // movement settings.
        Func<string, string, SCR_ObjectController> spawnable = (name, tag) =>
        {
            GameObject go = Make(name, prefabs, tag: tag);
            go.AddComponent<Collider2D>().radius = 0.1f;
            SCR_ObjectController controller = go.AddComponent<SCR_ObjectController>();
            controller.active = Sprite(name + "_Active", go.transform);
            controller.destroyPickup = pickup;
            controller.goDespawnee = despawn;
            controller.magSpeed = 0.05f;
            controller.randMovingMax = 10;
            return controller;
        };
        SCR_ObjectController ringObj = spawnable("Ring", "Collectable");
        ringObj.isColRing = true;
        ring = ringObj.gameObject;
        SCR_ObjectController obstacleObj = spawnable("Obstacle", "Obstacle");
        obstacleObj.isObstacle = true;
        obstacle = obstacleObj.gameObject;
        for (int i = 0; i < 8; i++)
        {
            // Object names drop spaces, so "Speed Boost" becomes Pu_SpeedBoost with tag
            // puSpeedBoost. Every power-up gets the explosion template, but only id 2 is flagged
            // to use it.
            SCR_ObjectController pu = spawnable("Pu_" + PowerupNames[i].Replace(" ", ""), PowerupTags[i]);
            pu.isPowerup = true;
            pu.puID = i;
            pu.puName = PowerupNames[i];
            pu.isPuExplosion = i == 2;
            pu.puExplosion = explosion;
            powerups[i] = pu.gameObject;
        }

        GameObject pool = Make("Op_Collectables // All spawned objs");
        SCR_Op_Collectables collectables = pool.AddComponent<SCR_Op_Collectables>();
        // Ring and obstacle templates take the first two pool slots, in that order.
        collectables.pooledObject = new GameObject[] { ring, obstacle, null, null, null };
        collectables.puMin = 2;
        collectables.activePuArray = new bool[3];

        // Background, tilt and unicorn
        Func<string, bool, GameObject> unicorn = (name, glow) =>
        {
            GameObject go = Sprite(name);
            SCR_UnicornBackground colours = go.AddComponent<SCR_UnicornBackground>();
            colours.rSp = 0.2f;
            colours.gSp = 0.3f;
            colours.bSp = 0.25f;
            colours.isGlow = glow;
            colours.glowDivider = 4;
            return go;
        };
        GameObject background = unicorn("Background", false);
        GameObject glowing = unicorn("Glow", true);

        GameObject statsGo = Make("StatsManager");
        stats = statsGo.AddComponent<SCR_StatsManager>();
        SCR_TiltControls tilt = Sprite("Stars").AddComponent<SCR_TiltControls>();
        // The tilt controller is given the stats manager as gyro, and its limits bound a box of
        // plus or minus 0.5 on x and y.
        tilt.gyro = stats;
        tilt.constraintXPos = 0.5f;
        tilt.constraintXNeg = -0.5f;
        tilt.constraintYPos = 0.5f;
        tilt.constraintYNeg = -0.5f;

        // Player, dummy and their transitions
        GameObject playerGo = Sprite("Player", null, -1.2f, 0, "Player");
        playerGo.AddComponent<Collider2D>().radius = 0.08f;
        playerGo.AddComponent<Animator>();
        SCR_TransitionPoints transitions = playerGo.AddComponent<SCR_TransitionPoints>();
        player = playerGo.AddComponent<SCR_PlayerControl>();
        player.audSource = player.gameObject.AddComponent<AudioSource>();
        overlord.scrPlayer = player;
        overlord.playerTransitions = transitions;
        overlord.playerAnalytics.scriptPlayer = player;
        overlord.playerAnalytics.scriptLord = overlord;
        // Exit points sit 6 units out and fly-back points 1.2 units out. Both arrays keep the
        // order bottom, left, right, up, so index i names the same side in each.
        transitions.dfpTransforms = new[] { Make("Exit_Bottom", null, 0, -6), Make("Exit_Left", null, -6, 0), Make("Exit_Right", null, 6, 0), Make("Exit_Up", null, 0, 6) }.Select(g => g.transform).ToArray();
        transitions.flyBackTransforms = new[] { Make("FlyBack_Bottom", null, 0, -1.2f), Make("FlyBack_Left", null, -1.2f, 0), Make("FlyBack_Right", null, 1.2f, 0), Make("FlyBack_Up", null, 0, 1.2f) }.Select(g => g.transform).ToArray();
        transitions.playerMMSpeed = 10;
        transitions.playerDMSpeed = 10;

        // The dummy starts 1 unit outside the player on the same side and gets a wider range,
        // maxIn 1 to maxOut 3, against the player's 0.6 to 1.8.
        GameObject dummyGo = Sprite("Dummy", null, -2.2f, 0);
        SCR_PlayerControl dummy = dummyGo.AddComponent<SCR_PlayerControl>();
        dummy.isDummy = true;
        dummy.anchor = anchor;
        dummy.maxIn = 1;
        dummy.maxOut = 3;
        dummy.dfa = 1.2f;
        dummy.speedMult = 1;
        dummy.powerups = new SCR_PlayerControl.PowerUps();

        player.soundtrack = soundtrack;
        player.trDummy = dummyGo.transform;
        player.anchor = anchor;
        player.maxIn = 0.6f;
        player.maxOut = 1.8f;
        player.dfa = 1.2f;
        player.speedMult = 1;
        player.onRingMax = 1;
        player.soundEffects = Clips(0.5f, "Player_Sound");
        player.ringMangement = new[] { Sprite("Ring_Inner"), Sprite("Ring_Outer") };
        player.totalS = Label("UI_TotalScore", mainMenu);
        player.highS = Label("UI_HighScore", mainMenu);
        player.uiCollected = Label("UI_Collected", hud);
        player.uiLaps = Label("UI_Laps", hud);
        player.uiHighscore = Label("UI_Highscore", hud);
        player.uiPlus1C = Enumerable.Range(0, 4).Select(i => Hidden(Label("UI_Plus1_" + i, hud, "+1").gameObject)).ToArray();
        player.uiTotal = Label("UI_DM_Score", deathMenu);
        player.uiAcc = Label("UI_DM_Total", deathMenu);
        player.uiDmCol = Label("UI_DM_Collected", deathMenu);
        player.uiDMLaps = Label("UI_DM_Laps", deathMenu);
        // No parent is given, so this label sits at the origin outside every menu.
        player.textPumScore = Label("UI_PUM_Score", null);
        player.anim_plyrDeath = Hidden(Sprite("Player_Death", playerGo.transform));
        player.exhaust = Sprite("Exhaust", playerGo.transform);
        player.windTurb = new[] { Sprite("WindTurb", playerGo.transform), Sprite("WindTurb_Boost", playerGo.transform) };
        player.grindingEffect = Hidden(Sprite("Grinding_Effect", playerGo.transform));
        player.grindingAudSource = grindSound.audSource;

        SCR_PlayerControl.PowerUps p = new SCR_PlayerControl.PowerUps();
        player.powerups = p;
        // 32 centre-piece sprites, all at the HUD's origin; the array holds their SpriteRenderers
        // rather than the objects.
        p.centerPieces = Enumerable.Range(0, 32).Select(i => Sprite("CenterPiece" + i, hud, 0, 0).GetComponent<SpriteRenderer>()).ToArray();
        // One hidden icon per power-up in id order, each given an Animator in the loop below.
        p.icons = Enumerable.Range(0, 8).Select(i => Hidden(Sprite("PuIcon_" + PowerupNames[i].Replace(" ", ""), hud))).ToArray();
        foreach (GameObject icon in p.icons)
        {
            icon.AddComponent<Animator>();
        }
        p.goShield = Sprite("Shield", playerGo.transform);
        p.goShieldDstry = Sprite("Shield_Break", prefabs);
        p.speedBstTimer = 0.5f;
        p.go_Speedboost = Hidden(Sprite("SpeedBoost", playerGo.transform));
        p.mgLaunchPos = Make("MG_LaunchPos", playerGo.transform).transform;
        p.mgPrefab = bullet;
        p.mgFireRate = 0.15f;
        p.mgPickupAmt = 10;
        p.mgFlash = Sprite("MG_Flash", playerGo.transform);
        p.magIncrease = 5;
        p.magActive = Sprite("Magnet", playerGo.transform);
        p.heartRate = 2;
        p.unicornAdd = 8;
        p.background = background;
        p.glow = glowing;
        p.spectrulizer = Sprite("Spectrulizer");

        // Spawners: on the orbit at 12, 3, 6 and 9 o'clock, each filling 5 groups of 4 positions in the quarter
        // after the next one, between maxIn and maxOut
        string[] spawnerNames = { "Spawner_12", "Spawner_3", "Spawner_6", "Spawner_9" };
        player.spawners = new GameObject[4];
        player.spawnerSCRs = new SCR_SpawnControl[4];
        for (int s = 0; s < 4; s++)
        {
            // Angles 90, 180, 270 and 360 degrees through Orbit give (0, 1.2), (1.2, 0), (0, -1.2)
            // and (-1.2, 0): 12, 3, 6 and 9 o'clock, so the angle grows clockwise on screen.
            float angle = Mathf.Deg2Rad * (90 + 90 * s);
            Vector3 at = Orbit(angle, 1.2f);
            GameObject go = Make(spawnerNames[s], null, at.x, at.y);
            go.AddComponent<Collider2D>().radius = 0.65f;
            SCR_SpawnControl spawner = go.AddComponent<SCR_SpawnControl>();
            spawner.spawnPoint = 7;
            spawner.cycleGrowth = 1;
            spawner.ringsOnlyEnd = 5;
            spawner.rateObstacles = 40;
            spawner.rateCollectables = 85;
            spawner.groupActiveMoving = new bool[5];
            spawner.goHearts = hearts;
            Transform[][] groups = new Transform[5][];
            for (int g = 0; g < 5; g++)
            {
                groups[g] = new Transform[4];
                for (int k = 0; k < 4; k++)
                {
                    // Group g lies 90 + 18g degrees past the spawner and point k lies at radius
                    // 0.75 + 0.3k. For Spawner_12 that is 180 to 252 degrees, between 3 and 6
                    // o'clock, at radii 0.75, 1.05, 1.35 and 1.65.
                    Vector3 point = Orbit(angle + Mathf.Deg2Rad * (90 + 18 * g), 0.75f + 0.3f * k);
                    groups[g][k] = Make(spawnerNames[s] + "_G" + (g + 1) + "_" + k, null, point.x, point.y).transform;
                }
            }
            // Each group uses one transform array for both positions and holders, plus four empty
            // active-spawn slots.
            spawner.spawnG01 = new SCR_SpawnControl.SpawnGroup01 { spawnPositions = groups[0], spawnHolders = groups[0], activeSpawns = new Transform[4] };
            spawner.spawnG02 = new SCR_SpawnControl.SpawnGroup02 { spawnPositions = groups[1], spawnHolders = groups[1], activeSpawns = new Transform[4] };
            spawner.spawnG03 = new SCR_SpawnControl.SpawnGroup03 { spawnPositions = groups[2], spawnHolders = groups[2], activeSpawns = new Transform[4] };
            spawner.spawnG04 = new SCR_SpawnControl.SpawnGroup04 { spawnPositions = groups[3], spawnHolders = groups[3], activeSpawns = new Transform[4] };
            spawner.spawnG05 = new SCR_SpawnControl.SpawnGroup05 { spawnPositions = groups[4], spawnHolders = groups[4], activeSpawns = new Transform[4] };
            spawners[s] = spawner;
            player.spawners[s] = go;
            // Spawners start hidden; SCR_Overlord.SpawnersActive switches them on once a run
            // starts and off at its end.
            Hidden(go);
        }
        // The overlord and the player share this one array, so both see the same four spawner
        // objects.
        overlord.spawners = player.spawners;
        // Only Spawner_12 tracks laps and owns the lap UI.
        SCR_SpawnControl lap = spawners[0];
        lap.getTimer = true;
        lap.lapTrackerLine = Sprite("LapTracker", hud).GetComponent<SpriteRenderer>();
        lap.cheveron = Sprite("Cheveron", hud).GetComponent<SpriteRenderer>();
        lap.lapsX = Label("UI_LapsX", hud, "x");
        lap.lapsT = Label("UI_LapsT", hud, "Laps");
        lap.plus1 = Label("UI_Lap_Plus1", hud, "+1").gameObject;
        SCR_Ring_Rotation lapRing = Sprite("LapRing").AddComponent<SCR_Ring_Rotation>();
        lapRing.rotAngle = 90;
        lapRing.rotSpeed = 180;
        lap.lapRingRotation = lapRing.gameObject;

        // Main menu art
        SCR_TitleArt title = Sprite("TitleArt", mainMenu, 0, 3).AddComponent<SCR_TitleArt>();
        title.rotationSpeed = 10;
        title.scaleSp = 0.1f;
        title.scaleMax = 1.1f;
        title.scaleMin = 0.9f;
        title.curScale = 1;
        title.rotSp = 5;
        title.rotMax = 5;
        title.rotMin = -5;
        Make("RestartButton", mainMenu, 0, -3).AddComponent<Image>().gameObject.AddComponent<SCR_Restartbtn>().rotSp = 30;
        SCR_SliderController slider = Make("Slider", mainMenu, 0, -4).AddComponent<SCR_SliderController>();
        slider.bar = Picture("Slider_Bar", slider.transform);
        // The constructor's component list adds a RectTransform, so the transform is a
        // RectTransform and the cast yields it rather than null.
        slider.handle = new GameObject("Slider_Handle", typeof(RectTransform)).transform as RectTransform;
        slider.handle.parent = slider.transform;
        slider.handleValue = 50;
        unicorn("MenuBackground", false).transform.parent = mainMenu;

        // Power-up menu: 3 holders, 8 icons (locked until bought) and the cost display
        SCR_PumControl pum = Make("Manager_PUM").AddComponent<SCR_PumControl>();
        pum.powerups = powerups;
        pum.textPuName = Label("UI_PUM_Name", null);
        for (int h = 0; h < 3; h++)
        {
            // Holders stand at x = 9, 10.5 and 12, y = 2, and each holderNum equals its index.
            holders[h] = Sprite("Holder" + h, null, 9 + 1.5f * h, 2).transform;
            holders[h].gameObject.AddComponent<SCR_PumHolders>().holderNum = h;
        }
        // Used by the eight icons and the cost display. Each gets its own audio source and a
        // three-entry distance array, one entry per holder, and all share the holders array.
        Func<GameObject, SCR_PumIcons> pumIcon = go =>
        {
            SCR_PumIcons icon = go.AddComponent<SCR_PumIcons>();
            icon.audSource = icon.gameObject.AddComponent<AudioSource>();
            icon.holders = holders;
            icon.distH = new float[3];
            icon.maxDist = 0.5f;
            icon.regSize = 1;
            icon.largeSize = 1.3f;
            icon.soundEffects = Clips(0.3f, "Icon_Place", "Icon_Return");
            return icon;
        };
        for (int i = 0; i < 8; i++)
        {
            // Icon i stands at (7 + i, 0), e.g. Icon3 at (10, 0). startingPos is a separate object
            // at the same spot, not a child, so moving the icon leaves it in place.
            GameObject go = Sprite("Icon" + i, null, 7 + i, 0);
            go.AddComponent<Collider2D>().radius = 0.3f;
            icons[i] = pumIcon(go);
            icons[i].puNum = i;
            icons[i].startingPos = Make("IconStart" + i, null, 7 + i, 0).transform;
            icons[i].pickedUpActive = Sprite("Icon" + i + "_PickedUp", go.transform);
            icons[i].lockedIcon = Sprite("Icon" + i + "_Locked", go.transform);
            // One key per icon, e.g. "Powerup3Unlocked" for icon 3.
            icons[i].lockedPref = "Powerup" + i + "Unlocked";
        }
        // Filled after the loop because each list needs all eight icons to exist first; each list
        // includes the icon itself.
        foreach (SCR_PumIcons icon in icons)
        {
            icon.allPus = icons.Select(c => c.transform).ToArray();
        }
        // The cost display reuses the icon builder at (10.5, -1.5) with isUiUpdater set; its
        // picked-up and locked children are plain objects without sprites.
        SCR_PumIcons cost = pumIcon(Make("PUM_Cost", null, 10.5f, -1.5f));
        cost.isUiUpdater = true;
        cost.textCost = Label("UI_PUM_Cost", null);
        cost.countSpeed = 5000;
        cost.pickedUpActive = Make("PUM_Cost_PickedUp", cost.transform);
        cost.lockedIcon = Make("PUM_Cost_Locked", cost.transform);
        cost.lockedPref = "PUM_Cost";

        // Stats: tabs, power-ups ranked by use
        stats.player = playerGo.transform;
        stats.playerCntrl = player;
        // One usage entry per power-up id, 0 to 7.
        stats.powerupUsage = new float[8];
        stats.ui = Hidden(Make("StatsUI"));
        // Tab order is total, average, high and power-ups; menus[0] to menus[2] receive the labels
        // below and menus[3] the power-up icons.
        stats.menus = new[] { "Stats_Total", "Stats_Avg", "Stats_High", "Stats_Powerups" }.Select(n => Hidden(Make(n, stats.ui.transform))).ToArray();
        stats.uiTotalScore = Label("Stats_TotalScore", stats.menus[0].transform);
        stats.uiTotalLaps = Label("Stats_TotalLaps", stats.menus[0].transform);
        stats.uiTotalCollected = Label("Stats_TotalCollected", stats.menus[0].transform);
        stats.uiAvgScore = Label("Stats_AvgScore", stats.menus[1].transform);
        stats.uiAvgLaps = Label("Stats_AvgLaps", stats.menus[1].transform);
        stats.uiAvgCollected = Label("Stats_AvgCollected", stats.menus[1].transform);
        stats.uiHighScore = Label("Stats_HighScore", stats.menus[2].transform);
        stats.uiMostLaps = Label("Stats_MostLaps", stats.menus[2].transform);
        stats.uiMostCollected = Label("Stats_MostCollected", stats.menus[2].transform);
        stats.powerupiconsvfxcntrl = Hidden(Make("Stats_PowerupVfx"));
        // Rank slots sit at x = 20 to 27, y = 0, with the stats icons made at the same x values
        // and y = -2.
        stats.powerupPos = Enumerable.Range(0, 8).Select(i => Make("StatsPos" + i, null, 20 + i, 0).transform).ToArray();
        stats.powerupIcons = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            GameObject go = Sprite("StatsIcon_" + PowerupNames[i].Replace(" ", ""), stats.menus[3].transform, 20 + i, -2);
            SCR_StatsIcons statsIcon = go.AddComponent<SCR_StatsIcons>();
            // Each stats icon links to the purchase icon of the same id; its top-3 effect sits
            // under the shared hidden effects object instead of under the icon.
            statsIcon.iconcntrl = icons[i];
            statsIcon.lockedicon = Sprite(go.name + "_Locked", go.transform);
            statsIcon.top3VFX = Sprite(go.name + "_Top3", stats.powerupiconsvfxcntrl.transform);
            stats.powerupIcons[i] = go;
        }

        // Settings and tutorials
        stats.settingsui = Hidden(Make("SettingsUI"));
        stats.gyroImage = Picture("Settings_Gyro", stats.settingsui.transform);
        // Sprite order differs: gyro is off then on, mute is sound on then muted.
        stats.gyroSprites = new[] { new Sprite { name = "Gyro_Off" }, new Sprite { name = "Gyro_On" } };
        stats.muteImage = Picture("Settings_Mute", stats.settingsui.transform);
        stats.muteSprites = new[] { new Sprite { name = "Sound_On" }, new Sprite { name = "Sound_Muted" } };
        // Seven hidden pages; only index 6 carries the username prompt, and it is the one
        // SCR_Overlord shows from UsernameTutorialCall.
        stats.tutorials = Enumerable.Range(0, 7).Select(i => Hidden(Label("Tutorial" + i, null, i == 6 ? "Pick a username for the online highscores" : "Tutorial page " + (i + 1)).gameObject)).ToArray();
        stats.titleart = title.gameObject;
        overlord.usernameTutorial = stats.tutorials[6];

        // Online highscores: 18 rows and the player's own in row 19
        GameObject table = Hidden(Make("Highscores"));
        stats.highScoreContainer = table.transform;
        // One sprite per power-up in id order, named after it.
        stats.icons = PowerupNames.Select(n => new Sprite { name = n }).ToArray();
        stats.places = new Text[19];
        stats.scores = new Text[19];
        stats.usernames = new Text[19];
        stats.slots1 = new Image[19];
        stats.slots2 = new Image[19];
        stats.slots3 = new Image[19];
        for (int r = 0; r < 19; r++)
        {
            // Rows 0 to 17 are labelled 1 to 18 and row 18, the nineteenth, "You"; the other
            // columns start empty.
            stats.places[r] = Label("HS_Place" + r, table.transform, r < 18 ? (r + 1).ToString() : "You");
            stats.scores[r] = Label("HS_Score" + r, table.transform);
            stats.usernames[r] = Label("HS_Name" + r, table.transform);
            stats.slots1[r] = Picture("HS_Slot" + r + "_1", table.transform);
            stats.slots2[r] = Picture("HS_Slot" + r + "_2", table.transform);
            stats.slots3[r] = Picture("HS_Slot" + r + "_3", table.transform);
        }
        // Both fields refer to the one InputField under the table.
        stats.inputfield = Make("UsernameField", table.transform).AddComponent<InputField>();
        stats.mainInputField = stats.inputfield;
    }
}
