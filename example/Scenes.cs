/*
 * Builds the game's three scenes in code and registers one builder per scene index with the
 * engine. Every builder starts with Managers, which empties Buttons and creates that scene's
 * GameManager and SoundManager. Objects are made with Make, which sets tag, parent, world position
 * and active state. Components are configured through Add's callback before the builder goes on.
 * Button OnClick wiring is recorded in Buttons, where Host.Click reads it back. The forest builder
 * first fills an inactive "Prefabs" root with templates, then creates the live player, the camera,
 * the UI canvases, and six level parts along the x axis.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's scenes, built in code as the engine's scene files would hold them: 1 the forest level,
/// 2 the results, 3 the shop. Art is blank placeholders; UI buttons keep their OnClick wiring here.
/// </summary>
public static class Scenes
{
    /// <summary>Each button's OnClick: the scripts' methods it calls, in order.</summary>
    public static readonly Dictionary<GameObject, List<(MonoBehaviour target, string method)>> Buttons =
        new Dictionary<GameObject, List<(MonoBehaviour, string)>>();

    public static void Register(bool mobile)
    {
        // The forest builder is a closure so the mobile flag chosen at start-up reaches scene 1 on
        // every reload.
        Engine.Register(1, () => Forest(mobile));
        Engine.Register(2, Results);
        Engine.Register(3, Shop);
    }

    // ---- building blocks ----

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, string tag = null, bool active = true)
    {
        var go = new GameObject(name);
        if (tag != null) go.tag = tag;
        // The parent is set before the position, and transform.position is in world space, so
        // every x and y handed to Make is a world coordinate, not an offset from the parent.
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.position = new Vector3(x, y, 0);
        // An object made active under an inactive parent is still inactive in the hierarchy.
        go.SetActive(active);
        return go;
    }

    static T Add<T>(GameObject go, Action<T> set = null) where T : Component, new()
    {
        // The callback runs right after AddComponent, before Add returns, so callers get a fully
        // configured component.
        var c = go.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    static BoxCollider2D Box(GameObject go, float w, float h, bool trigger = false, float ox = 0, float oy = 0) =>
        Add<BoxCollider2D>(go, b => { b.size = new Vector2(w, h); b.isTrigger = trigger; b.offset = new Vector2(ox, oy); });

    static Animator Clips(GameObject go) => go.AddComponent<Animator>();

    static Text Label(GameObject go, string text) => Add<Text>(go, t => t.text = text);

    /// <summary>A trigger zone standing on the ground, too high to jump over; rays cast from inside it pass it by.</summary>
    static GameObject Zone(string name, GameObject parent, float x, float w = 1)
    {
        // The box is centred at y 4 with height 8, so it spans y 0 to 8 and rises from the
        // ground's top surface.
        var go = Make(name, parent, x, 4);
        Box(go, w, 8, true);
        return go;
    }

    static void Click(GameObject button, MonoBehaviour target, string method)
    {
        // The first call for a button creates its list, and later calls append, so a button can
        // call several methods in order.
        if (!Buttons.TryGetValue(button, out var list)) Buttons[button] = list = new List<(MonoBehaviour, string)>();
        list.Add((target, method));
    }

    /// <summary>An effect that plays once and removes itself.</summary>
    static GameObject Effect(string name, GameObject parent, float length = 0.3f)
    {
        var go = Make(name, parent);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<IDestroy>();
        // The clip's only event sits at its end time and names Destroy, next to the IDestroy
        // component added above.
        Clips(go).AddClip(name, length, false, (length, "Destroy"));
        return go;
    }

    /// <summary>Every scene holds its own GameManager and SoundManager; the scripts keep the first.</summary>
    static void Managers()
    {
        // Clearing here drops the wiring of the previous scene's buttons whenever a new scene is
        // built.
        Buttons.Clear();
        Add<GameManager>(Make("GameManager"), g => g.baseHealth = 4);
        var sm = Add<SoundManager>(Make("SoundManager"), s => { s.fadeSpeed = 0.1f; s.fadeValue = 0.05f; });
        // Every public AudioSource field of SoundManager gets its own child object, named after
        // the field and holding a new AudioSource. This has to run before the volume lines below,
        // which read MainMusic, Shop and WinScreen.
        foreach (var f in typeof(SoundManager).GetFields(BindingFlags.Public | BindingFlags.Instance))
            if (f.FieldType == typeof(AudioSource))
                f.SetValue(sm, Make(f.Name, sm.gameObject).AddComponent<AudioSource>());
        sm.MainMusic.volume = 0.255f;
        sm.Shop.volume = sm.WinScreen.volume = 0.5f;
    }

    // ---- scene 1: the forest level ----

    static GameObject Player(GameObject parent, Prefabs p)
    {
        // The body box is 1.6 high and centred at y 0.8, so its bottom sits at y 0, the ground's
        // top.
        var player = Make("Player", parent, 0, 0.8f, "Player");
        var rig = Add<Rigidbody2D>(player, r => r.gravityScale = 2);
        Box(player, 0.8f, 1.6f);
        var ani = Clips(player).AddClip("idle", 1, true).AddClip("running", 0.6f, true).AddClip("jumping", 0.5f, true)
            .AddClip("duck", 1, true).AddClip("dash", 0.3f, true).AddClip("run_shoot", 0.6f, true)
            .AddClip("player_shoot_stand", 0.3f, true).AddClip("duck_shoot", 0.3f, true).AddClip("on_hit", 0.4f, false, (0.4f, "outHit"));
        Make("PlayerSprite", player, 0, 0.8f).AddComponent<SpriteRenderer>();
        // Because Make places children in world coordinates, hand and spread points are written as
        // world positions. They line up only because both players built here stand at (0, 0.8).
        Transform Point(string name, float x, float y, float angle = 0)
        {
            var t = Make(name, player, x, y).transform;
            t.localRotation = Quaternion.Euler(0, 0, angle);
            return t;
        }
        var stand = Point("Hand_Standing", 0.5f, 1.0f);
        var duck = Point("Hand_Ducking", 0.5f, 0.5f);
        var run = Point("Hand_Running", 0.5f, 0.9f);
        // Three spread points aimed at +15, 0 and -15 degrees around z.
        var spread = new[] { Point("SpreadShootPointTop", 0.5f, 1.1f, 15), Point("SpreadShootPointMiddle", 0.5f, 1.0f), Point("SpreadShootPointBot", 0.5f, 0.9f, -15) };
        // The shape boxes are made disabled; PlayerControl is handed all three alongside the
        // player's own body box.
        BoxCollider2D Template(string name, float h, float oy)
        {
            var b = Box(Make(name, player, 0, 0.8f), 0.8f, h, false, 0, oy);
            b.enabled = false;
            return b;
        }
        // Standing 1.6 high; jumping 1.2 raised by 0.2; ducking 1.0 lowered by 0.3. The ducking
        // box also serves as duckState.
        var standBox = Template("STAND_BOX", 1.6f, 0);
        var jumpBox = Template("JUMP_BOX", 1.2f, 0.2f);
        var duckBox = Template("DUCK_BOX", 1.0f, -0.3f);
        Add<PlayerControl>(player, c =>
        {
            c.isVulnerable = true; c.delayAfterVulnerable = 2; c.HitForce = 5;
            c.Standing_Box = standBox; c.Jumping_Box = jumpBox; c.Duck_Box = duckBox; c.duckState = duckBox;
            c.Bullet = p.bullet; c.fireRate = 0.25f; c.Shooting_FX = p.flash; c.SpreadBullet = p.spreadBullet; c.SpreadfireRate = 0.3f;
            c.Hand_Standing = stand; c.Hand_Ducking = duck; c.Hand_Running = run; c.SpreadPoints = spread; c.currentShootingPoint = stand;
            c.Hand_Standing_Offset = new Vector3(0.3f, 0, 0); c.Hand_Ducking_Offset = new Vector3(0.3f, 0, 0);
            c.DashInterval = 0.25f; c.dead_player = p.deadPlayer; c._rig = rig; c._ani = ani;
            c.movementSpeed = 6; c.inAirMovementSpeed = 5; c.jumpForce = 10; c.dashForce = 14;
        });
        return player;
    }

    class Prefabs
    {
        public GameObject root, bullet, flash, spreadBullet, deadPlayer, player, grunt, deathFx, acorn, makerAcorn, seed, cloud;
    }

    static Prefabs Templates()
    {
        // Templates go under an inactive root, so none of them take part in the scene until they
        // are copied.
        var p = new Prefabs { root = Make("Prefabs", active: false) };
        var hitFx = Effect("bullet_hit_fx", p.root);
        p.bullet = Make("Bullet", p.root, tag: "bullet");
        Add<Bullet>(p.bullet, b => { b.speed = 0.3f; b.distance = 0.6f; b.BulletOnHit_FX = hitFx; });
        p.flash = Make("Shooting_FX", p.root);
        Clips(p.flash).AddClip("flash", 0.2f, true);
        var spark = Effect("spread_spark", p.root);
        p.spreadBullet = Make("SpreadBullet", p.root, tag: "bullet");
        Add<SpreadBullet>(p.spreadBullet, b => { b.speed = 0.25f; b.distance = 0.5f; b.delayBeforeDestroy = 0.5f; b.FX = spark; });
        p.deadPlayer = Make("dead_player", p.root);
        Clips(p.deadPlayer).AddClip("dead", 1, true);
        p.deathFx = Effect("enemy_death_fx", p.root, 0.5f);

        p.grunt = Make("flowergrunt", p.root, tag: "Enemy");
        Add<Rigidbody2D>(p.grunt);
        Box(p.grunt, 0.9f, 1.4f);
        p.grunt.AddComponent<SpriteRenderer>();
        Clips(p.grunt).AddClip("flowergrunt_run", 0.5f, true).AddClip("flowergrunt_float", 1, true).AddClip("flowergrunt_float_before_land", 1, true)
            .AddClip("flowergrunt_float_land", 0.3f, false, (0.3f, "Run")).AddClip("flowergrunt_jump_A", 0.2f, false, (0.2f, "Jump"))
            .AddClip("flowergrunt_jump_B_2", 0.5f, true).AddClip("flowergrunt_jump_C", 0.2f, false, (0.2f, "Run"))
            .AddClip("flowergrunt_turn", 0.3f, false, (0.3f, "Run"));
        Add<flowergrunt>(p.grunt, g => { g.movementSpeed = 5; g.jumpForce = 8; g.rayCastDist = 1.5f; g.isFloating = true; });
        Add<Enemy>(p.grunt, e => { e.Health = 1.8f; e.DeathFx = p.deathFx; e.flashAmount = 0.5f; });
        var gruntHit = Make("flowergrunt_hitbox", p.grunt, tag: "Enemy");
        Box(gruntHit, 0.7f, 1.2f, true);
        gruntHit.AddComponent<HitBoxTrigger>();

        GameObject Acorn(string name, bool flying)
        {
            var a = Make(name, p.root, tag: "Enemy");
            // With this scale, the 60-unit box comes to about 0.62 world units across (60 ×
            // 0.01035844).
            a.transform.localScale = new Vector3(0.01035844f, 0.01035844f, 0.01035844f);
            Add<Rigidbody2D>(a, r => r.gravityScale = 0);
            Box(a, 60, 60, true);
            a.AddComponent<HitBoxTrigger>();
            a.AddComponent<IDestroy>();
            Clips(a).AddClip("acorn_fly", 0.5f, true).AddClip("acorn_drop", 1.5f, false, (1.5f, "Destroy"));
            Add<Acorn>(a, c => { c.speed = 0.08f; c.isFlying = flying; c.rayCastDist = 4; });
            return a;
        }
        // One template builder serves both acorns; they differ only in isFlying.
        p.acorn = Acorn("acorn", true);
        p.makerAcorn = Acorn("maker_acorn", false);

        var burst = Effect("seed_burst_fx", p.root);
        p.seed = Make("lobber_seed", p.root, tag: "Enemy");
        Add<Rigidbody2D>(p.seed);
        Box(p.seed, 0.4f, 0.4f, true);
        p.seed.AddComponent<HitBoxTrigger>();
        Add<LobberSeed>(p.seed, s => s.SeedOnHitFX = burst);

        p.cloud = Make("poison_cloud", p.root, tag: "Enemy");
        // At this scale the 80-unit box comes to about 0.96 world units across.
        p.cloud.transform.localScale = new Vector3(0.01203724f, 0.01203724f, 0.01203724f);
        Add<Rigidbody2D>(p.cloud, r => r.gravityScale = 0);
        Box(p.cloud, 80, 80, true);
        p.cloud.AddComponent<HitBoxTrigger>();
        p.cloud.AddComponent<IDestroy>();
        // The cloud's single clip lasts 4 seconds and ends with Destroy.
        Clips(p.cloud).AddClip("poison_cloud", 4, false, (4f, "Destroy"));
        Add<PoisionCloud>(p.cloud, c => c.speed = 3);
        return p;
    }

    static void Forest(bool mobile)
    {
        Managers();
        var p = Templates();
        // A second player is built under the prefab root and later handed to the UI manager as
        // playerPrefab. The playable player is made separately below.
        p.player = Player(p.root, p);

        // Ground centred at (145, -1), 310 by 2, so it runs from x -10 to 300 with its top at y 0.
        var ground = Make("Ground", null, 145, -1, "Edge");
        Box(ground, 310, 2);
        // The tree box is 1.5 high, centred at 0.75, so it stands from y 0 to 1.5.
        Box(Make("CutTree", null, 10, 0.75f, "Edge"), 1, 1.5f);
        var player = Player(null, p);

        var cam = Make("Main Camera", null, 0, 2.8f, "MainCamera");
        // The camera has no parent, so this local position is its world position, pulled back to z
        // -10.
        cam.transform.localPosition = new Vector3(0, 2.8f, -10);
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraFollow>();
        // The revive spawn point rides along as a child of the camera.
        Make("ReviveSpawnPoint", cam, -2, 3);

        Add<ValuesTracker>(Make("ValuesTracker"));
        // Four stages with boss health rising 10, 15, 20, 25; only stages 2 and 3 set spawnMF.
        Add<DifficultyManager>(Make("DifficultyManager"), d => d.Difficulty_Stages = new[]
        {
            new Level_Difficulty { Name = "stage 0", boss_health = 10 }, new Level_Difficulty { Name = "stage 1", boss_health = 15 },
            new Level_Difficulty { Name = "stage 2", boss_health = 20, spawnMF = true }, new Level_Difficulty { Name = "stage 3", boss_health = 25, spawnMF = true },
        });
        var ready = Make("ready", active: false);
        var waloop = Make("waloop", active: false);
        Clips(waloop).AddClip("waloop_in", 0.5f, true).AddClip("waloop_out", 0.5f, false);
        Add<GameTracker>(Make("GameTracker"), g => { g.ready = ready; g.waloop = waloop; });
        var health = Make("HealthUI");
        Label(health, "HP. 4");
        health.AddComponent<HealthUI>();
        Label(Make("HealthUIShadow", health), "HP. 4");
        // Only one input object exists per build: MobileInput on the touch build, KeyBoardInput
        // otherwise. The live player is told which one is in use.
        if (mobile) { player.GetComponent<PlayerControl>().isMobileInput = true; Make("MobileInput").AddComponent<MobileInput>(); }
        else Make("KeyBoardInput").AddComponent<KeyBoardInput>();
        Label(Make("debughere"), "");
        Add<Image>(Make("SpreadShootButton"), i => i.color = new Color32(120, 120, 120, 255));
        Add<Image>(Make("AutoShootButton"), i => i.color = new Color32(120, 120, 120, 255));

        // The helper's loading screen is shared with the win canvas's UIManager and SceneLoader
        // below.
        var uiManager = UiManager();
        var loading = uiManager.LoadingScreen;
        var reward = Make("RewardManager").AddComponent<RewardManager>();

        var over = Make("GAME_OVER_CANVAS", active: false);
        // The game-over clip calls ShowCard halfway through its one second.
        Clips(over).AddClip("game_over", 1, false, (0.5f, "ShowCard"));
        var card = Make("GAME_OVER_CARD", over, active: false);
        Add<UIManager>(over, u => u.GAME_OVER_CARD = card);
        var coins = Make("GameOverCoins", over);
        Clips(coins).AddClip("coins_idle", 1, true).AddClip("pop_up", 0.3f, false);
        var coinsText = Label(Make("CoinsText", coins), "0");
        Add<CoinCalculator>(coins, c => c.coins = coinsText);
        var progress = Make("ProgressManager", over);
        var cup = Make("cup", progress);
        cup.AddComponent<RectTransform>();
        Add<ProgressManager>(progress, m => { m.cup = cup; m.progress_point = Make("progress_point", progress); m.TimeToReach = 1; });
        // RetryBtn starts inactive and is handed to AdsManager; Host.Click refuses it until
        // something activates it.
        var retry = Make("RetryBtn", over, active: false);
        var shop = Make("ShopBtn", over);
        var reviveBtn = Make("ReviveBtn", over);
        Label(reviveBtn, "REVIVE");
        Add<AdsManager>(Make("AdsManager"), a => a.RetryBtn = retry);

        var win = Make("GAME_WIN_CANVAS", active: false);
        // Win clip events fire in order: ShowWinCard at 0.5, RunFinalTransition at 1,
        // ToResultScene at 1.5 seconds.
        Clips(win).AddClip("game_win", 2, false, (0.5f, "ShowWinCard"), (1, "RunFinalTransition"), (1.5f, "ToResultScene"));
        var winCard = Make("WIN_CARD", win, active: false);
        var final = Make("Final_Background", win);
        Clips(final).AddClip("final_idle", 1, true).AddClip("final_background", 1, true);
        Add<UIManager>(win, u => { u.WIN_CARD = winCard; u.Final_Background = final; u.LoadingScreen = loading; });
        Add<SceneLoader>(win, s => s.LoadingScreen = loading);

        uiManager.GAME_OVER_CANVAS = over; uiManager.GAME_WIN_CANVAS = win; uiManager.LoadingScreen = loading;
        uiManager.playerPrefab = p.player; uiManager.reviveBtn = reviveBtn;
        Click(retry, uiManager, "Retry");
        Click(shop, uiManager, "GoToShop");
        // ReviveBtn is wired twice, so a click runs Revive and then ShowRewardAd.
        Click(reviveBtn, uiManager, "Revive");
        Click(reviveBtn, reward, "ShowRewardAd");

        // The finish trigger sits at x 238 and spans y 0 to 10; FinishPoint lies 7 units further
        // on.
        var finish = Make("FinishTrigger", null, 238, 5);
        Box(finish, 1, 10, true);
        Add<FinishTrigger>(finish, f => f.GAME_WIN_CANVAS = win);
        Make("FinishPoint", null, 245, 0.8f);
        // The level parts are built last, after the player, UI and templates they draw on exist.
        Parts(p);
    }

    static void Parts(Prefabs p)
    {
        var manager = Make("LevelLoaderManager");
        var parts = new GameObject[6];
        // Parts are named 01 to 06; only the first starts active.
        for (int i = 0; i < 6; i++) parts[i] = Make($"LEVEL_FOREST_PART_0{i + 1}", manager, active: i == 0);
        Add<LevelLoaderManager>(manager, m =>
        {
            m.LEVEL_FOREST_PART_01 = parts[0]; m.LEVEL_FOREST_PART_02 = parts[1]; m.LEVEL_FOREST_PART_03 = parts[2];
            m.LEVEL_FOREST_PART_04 = parts[3]; m.LEVEL_FOREST_PART_05 = parts[4]; m.LEVEL_FOREST_PART_06 = parts[5];
        });
        // Loader triggers at x 30, 70, 110, 155 and 192 sit in parts 1 to 5. Since Add runs the
        // callback at once, each trigger gets the LEVEL_PART value of its own index i.
        float[] loaders = { 30, 70, 110, 155, 192 };
        for (int i = 0; i < loaders.Length; i++)
            Add<LevelLoaderTrigger>(Zone("LevelLoaderTrigger", parts[i], loaders[i]), t => t.levelPart = (LEVEL_PART)i);
        // Spawners hang at y 6 and all copy the grunt template.
        EnemySpawner Spawner(string name, GameObject part, float x, bool active, float delay, float interval) =>
            Add<EnemySpawner>(Make(name, part, x, 6), s => { s.isActive = active; s.DelayBeforeStart = delay; s.interval = interval; s.EnemyGameObject = p.grunt; });
        // hurts decides whether the enemy gets a HitBoxTrigger; the Lobber and mushroom pass
        // false.
        GameObject Enemy(string name, GameObject parent, float x, float y, float w, float h, float health, bool hurts = true)
        {
            var go = Make(name, parent, x, y, "Enemy");
            Box(go, w, h, true);
            go.AddComponent<SpriteRenderer>();
            Add<Enemy>(go, e => { e.Health = health; e.DeathFx = p.deathFx; e.flashAmount = 0.5f; });
            if (hurts) go.AddComponent<HitBoxTrigger>();
            return go;
        }

        // part 1: three spawners that a pair of triggers pause and resume, the grunts' turn wall, an enemy destroyer
        var part = parts[0];
        // Three spawners at x 14, 24 and 34, starting after 2, 3 and 4 seconds, each repeating
        // every 4.
        Spawner("flowerGrunt_PART_01_Spawner_01", part, 14, true, 2, 4);
        Spawner("flowerGrunt_PART_01_Spawner_02", part, 24, true, 3, 4);
        Spawner("flowerGrunt_PART_01_Spawner_03", part, 34, true, 4, 4);
        Zone("PART_01_SPAWNER_ENABLE", part, 4).AddComponent<SpawnerTrigger>();
        Zone("PART_01_SPAWNER_DISABLE", part, 37).AddComponent<SpawnerTrigger>();
        // A solid wall at x -3, 6 high, behind the start; the name marks it as the grunts' turn
        // wall.
        Box(Make("flowergrunt_turn_hitbox", part, -3, 3), 1, 6);
        Box(Make("EnemyDestroyer", part, 43, 3), 1, 6, true).gameObject.AddComponent<EnemyDestroyer>();

        // part 2: a spawner started by its own trigger, a rock to jump, a pit, the BlobRunner, the camera offset zones
        part = parts[1];
        // This spawner starts inactive, and its trigger is its child at x 55, seven units before
        // it.
        var spawner = Spawner("flowerGrunt_PART_02_Spawner", part, 62, false, 0.5f, 3);
        Zone("SpawnerTrigger", spawner.gameObject, 55).AddComponent<SpawnerTrigger>();
        // The rock spans y 0 to 0.8 at x 48.
        Box(Make("jump_over_rock", part, 48, 0.4f, "Edge"), 1, 0.8f);
        // The pit is tagged FallBlock, is a trigger, and carries a HitBoxTrigger.
        var pit = Make("Pit", part, 52, 0.2f, "FallBlock");
        Box(pit, 2, 0.4f, true);
        pit.AddComponent<HitBoxTrigger>();
        // The blob runs between x 58 and 72 and starts at 65, between the two.
        Transform start = Make("BlobStart", part, 58, 0.5f).transform, end = Make("BlobEnd", part, 72, 0.5f).transform;
        var blob = Make("BlobRunner", part, 65, 0.5f, "Enemy");
        Add<Rigidbody2D>(blob);
        Box(blob, 1.2f, 1);
        blob.AddComponent<SpriteRenderer>();
        Clips(blob).AddClip("blob_run", 0.5f, true).AddClip("blob_turn", 0.5f, false, (0.5f, "OutTurn")).AddClip("blob_melt", 1, true)
            .AddClip("blob_unmelt", 0.5f, false, (0.5f, "Run"));
        var blobHit = Make("HitBox", blob, 65, 0.5f, "Enemy");
        Box(blobHit, 1, 0.8f, true);
        blobHit.AddComponent<HitBoxTrigger>();
        Add<BlobRunner>(blob, b => { b.speed = 2; b.StartInterval = start; b.EndInterval = end; });
        Add<Enemy>(blob, e => { e.Health = 1; e.DeathFx = p.deathFx; e.flashAmount = 0.5f; });
        // Two camera offset zones: 3.5 from x 45, 2 from x 76.
        Add<CameraOffset>(Zone("CameraOffset", part, 45), c => c.offset = 3.5f);
        Add<CameraOffset>(Zone("CameraOffset", part, 76), c => c.offset = 2);

        // part 3: a Chomper on a timer, one under a Dark_Chomper parent, a rotating object
        part = parts[2];
        var chomper = Enemy("Chomper", part, 90, 0.75f, 1, 1.5f, 3);
        Clips(chomper).AddClip("chomper_idle", 1, true).AddClip("chomper_attack", 0.6f, false, (0.3f, "playBiteSound"));
        // Bite sound at 0.3 seconds into the 0.6-second attack; first attack after 1 second, then
        // every 2.
        Add<Chomper>(chomper, c => { c.attackInterval = 2; c.startInterval = 1; });
        // The second Chomper is a child of Dark_Chomper at x 100, plays dark_acorn as its attack
        // clip, and leaves startInterval unset.
        var dark = Enemy("Chomper", Make("Dark_Chomper", part, 100, 0), 100, 0.75f, 1, 1.5f, 3);
        Clips(dark).AddClip("chomper_idle", 1, true).AddClip("dark_acorn", 0.6f, false, (0.3f, "playBiteSound"));
        Add<Chomper>(dark, c => c.attackInterval = 2);
        Make("Rotating", part, 95, 4).AddComponent<Rotating>().rotationsPerMinute = 10;

        // part 4: a spawner and the Lobber
        part = parts[3];
        Spawner("flowerGrunt_PART_04_Spawner", part, 135, true, 0.5f, 3);
        var lobber = Enemy("Lobber", part, 150, 0.75f, 1, 1.5f, 3, false);
        // The Lobber fires through its Shoot event at 0.3 seconds into its attack clip.
        Clips(lobber).AddClip("lobber_idle", 1, true).AddClip("lobber_attack", 0.5f, false, (0.3f, "Shoot"));
        Add<Lobber>(lobber, l => l.shootInterval = 3);
        // The seed shooter sits at y 1.8 over the Lobber and shoots straight up with force (0,
        // 300).
        Add<LobberSeedShooter>(Make("LobberSeedShooter", lobber, 150, 1.8f), s => { s.LobberSeed = p.seed; s.shootForce = new Vector2(0, 300); s.magicNumber = 34; });
        // The trigger is 20 wide, covering x 140 to 160 around the Lobber.
        Zone("LobberTrigger", lobber, 150, 20).AddComponent<LobberTrigger>();

        // part 5: a spawner, the mushroom, the acorn spawner and the acorn maker with their triggers
        part = parts[4];
        Spawner("flowerGrunt_Spawner_PART_05_01", part, 178, true, 0.5f, 3);
        var mushroom = Enemy("mushroom", part, 170, 0.5f, 1, 1, 2, false);
        // The mushroom has Health 2 but canTakeDmg is false, and it has no HitBoxTrigger.
        mushroom.GetComponent<Enemy>().canTakeDmg = false;
        // Popout launches the cloud at 0.3 seconds, then calls Idle at 0.6.
        Clips(mushroom).AddClip("mushroom_hide", 1, true).AddClip("mushroom_popout", 0.6f, false, (0.3f, "LunchPoisonCloud"), (0.6f, "Idle"))
            .AddClip("mushroom_idle", 1, true).AddClip("mushroom_popout_reverse", 0.3f, false);
        Add<mushroom>(mushroom, m => m.poisonCloudObj = p.cloud);
        Make("spawn", mushroom, 170, 1.2f);
        // The mushroom trigger is 16 wide, covering x 162 to 178.
        Zone("MushroomTrigger", mushroom, 170, 16).AddComponent<MushroomTrigger>();
        var acorns = Make("AcornSpawnerMain", part, 180, 0);
        // Acorns come from two points at y 3.5, x 171 on the left and 189 on the right.
        Transform right = Make("RightSpawner", acorns, 189, 3.5f).transform, left = Make("LeftSpawner", acorns, 171, 3.5f).transform;
        Add<AcornSpawner>(acorns, a => { a.AcornObj = p.acorn; a.RightSpawner = right; a.LeftSpawner = left; a.StartInterval = 0.5f; a.RepeatInterval = 2.5f; });
        Zone("AcornSpawner", part, 166).AddComponent<SpawnerTrigger>();
        var attackPoint = Make("AcornMakerAttackPoint", part, 196, 3.5f).transform;
        var maker = Make("AcornMaker", part, 196, 4.5f);
        maker.AddComponent<SpriteRenderer>();
        // Each 2-second attack loop calls SpawnAcorn at 0.5 seconds and SetAcornFree at 1.
        Clips(maker).AddClip("AttackAnim", 2, true, (0.5f, "SpawnAcorn"), (1, "SetAcornFree"));
        Add<AcornMakerManager>(maker, a => { a.AcornMakerAttackPoint = attackPoint; a.AcornMakerAcorn = p.makerAcorn; });
        Zone("AcornMakerTrigger", part, 186).AddComponent<SpawnerTrigger>();
        // Enemy destroyers at x 158 and 202 bracket part 5.
        Box(Make("EnemyDestroyer", part, 158, 3), 1, 6, true).gameObject.AddComponent<EnemyDestroyer>();
        Box(Make("EnemyDestroyer", part, 202, 3), 1, 6, true).gameObject.AddComponent<EnemyDestroyer>();

        // part 6: the acorn maker's off switch
        Zone("AcornMakerDisable", parts[5], 208).AddComponent<SpawnerTrigger>();
    }

    // ---- scene 2: results ----

    static void Results()
    {
        // Results and shop builds also start with Managers, so each scene holds its own pair.
        Managers();
        var presenter = Make("ResultPresenter");
        // Each counter gets its own animated object with a "00" label, parented to the presenter.
        Text Count(string name)
        {
            var go = Make(name, presenter);
            Clips(go).AddClip("count_idle", 1, true).AddClip("popEffect", 0.3f, false);
            return Label(go, "00");
        }
        Add<ResultPresenter>(presenter, r =>
        {
            r.displayTimeSpeed = 0.02f; r.displayEnemiesSpeed = 0.1f; r.displayHealthSpeed = 0.2f;
            r.TimeText = Count("TimeText"); r.EnemiesText = Count("EnemiesText"); r.HealthText = Count("HealthText");
        });
        var coins = Make("Coins");
        Clips(coins).AddClip("coins_idle", 1, true).AddClip("pop_up", 0.3f, false);
        var text = Label(coins, "0");
        Add<CoinCalculator>(coins, c => c.coins = text);
        // The results scene's buttons call the same UIManager methods as the forest's game-over
        // buttons.
        var ui = UiManager();
        Click(Make("RetryBtn"), ui, "Retry");
        Click(Make("ShopBtn"), ui, "GoToShop");
    }

    static UIManager UiManager()
    {
        var loading = Make("LoadingScreen", active: false);
        var ui = Make("UI_Manager");
        Add<SceneLoader>(ui, s => s.LoadingScreen = loading);
        return Add<UIManager>(ui, u => u.LoadingScreen = loading);
    }

    // ---- scene 3: the shop ----

    static void Shop()
    {
        Managers();
        var buy = Make("BuyItemBtn");
        var shop = Make("ShopManager");
        Add<ShopManager>(shop, s => s.BuyItemBtn = buy);
        // The buy button calls BuyItem on the shop manager it was handed to.
        Click(buy, shop.GetComponent<ShopManager>(), "BuyItem");
        var canvas = Make("Canvas");
        var coins = Make("CurrentPlayerCoins", canvas);
        Clips(coins).AddClip("coins_idle", 1, true).AddClip("coinUpdate", 0.5f, false);
        Make("CoinIcon", coins);
        Make("CoinLabel", coins);
        Label(Make("Coins", coins), "0");
        foreach (var name in new[] { "ItemName", "ItemDescription", "ItemCost", "NeedMore" }) Label(Make(name, canvas), "");
        // Both handles get matching open and close clips, with the close clip passed to HoldWhile
        // under "allSold".
        Clips(Make("LeftHandle", canvas)).AddClip("openLeftHandle", 1, true).AddClip("closeLeftHandle", 1, false).HoldWhile("closeLeftHandle", "allSold");
        Clips(Make("RightHandle", canvas)).AddClip("openRightHandle", 1, true).AddClip("closeRightHandle", 1, false).HoldWhile("closeRightHandle", "allSold");
        // Four items: Heart 100, Two hearts 250, Spread shot 200, Auto shoot 150.
        var items = new (string name, string title, string description, int cost)[]
        {
            ("HeartItem", "Heart", "One more heart in the forest.", 100), ("TwoHeartItem", "Two hearts", "Two more hearts in the forest.", 250),
            ("SpreadItem", "Spread shot", "Fires from three points at once.", 200), ("AutoShootItem", "Auto shoot", "Keeps firing on its own.", 150),
        };
        foreach (var item in items)
        {
            // Each item gets a slot holding a ShopItem-tagged card and an inactive "_Sold"
            // sibling.
            var slot = Make("Slot_" + item.name, canvas);
            var card = Make(item.name, slot, tag: "ShopItem");
            card.AddComponent<Image>();
            Clips(card).AddClip("card_idle", 1, true).AddClip("pick_up", 0.3f, false).AddClip("pick_down", 0.3f, false);
            Add<ShopItem>(card, s =>
            {
                // Only HeartItem starts picked.
                s.name = item.title; s.description = item.description; s.cost = item.cost; s.isPicked = item.name == "HeartItem";
                s.pickedState = new Sprite(); s.normalState = new Sprite();
            });
            Click(card, card.GetComponent<ShopItem>(), "PickUp");
            Make(item.name + "_Sold", slot, active: false);
        }
        // The coupon window starts inactive, so its Confirm and Exit buttons are refused by
        // Host.Click until ShowCouponWindow is clicked and the window becomes active.
        var window = Make("CouponWindow", canvas, active: false);
        var input = Make("CouponInput", window).AddComponent<InputField>();
        var error = Make("Error", window, active: false);
        Label(error, "This coupon is not valid");
        var coupons = Add<CouponManager>(Make("CouponManager"), c => { c.Error = error; c.userInputField = input; c.CouponWindow = window; c.coinsUI = coins; });
        Click(Make("CouponBtn", canvas), coupons, "ShowCouponWindow");
        Click(Make("ConfirmBtn", window), coupons, "OnConfirm");
        Click(Make("ExitBtn", window), coupons, "OnExit");
        // PlayBtn gets its own UI manager and loading screen, and calls Retry.
        Click(Make("PlayBtn", canvas), UiManager(), "Retry");
    }
}
