using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;

/// <summary>One short test for each job of the design, through the example's scenes.</summary>
public class JobTests
{
    /// <summary>
    /// Objects hidden directly or through a hidden parent are not counted, so a bullet or enemy
    /// switched off counts as gone.
    /// </summary>
    static int Count(string name) => Engine.Objects.Count(o => o.name == name && o.activeInHierarchy);

    /// <summary>
    /// The manager is read before "scene 1" and compared after it, so the assertion only holds if
    /// the GameManager survives the load. One bought HeartItem raises the shown health to 5, one
    /// above the 4 that the finish test reports with no purchases.
    /// </summary>
    [Fact]
    public void LevelStartKeepsManagersAndReadsPurchases()
    {
        Start();
        var manager = GameManager.Instance;
        PlayerPrefs.SetInt("HeartItem", 1);
        Run("scene 1", "wait 2");
        Assert.Same(manager, GameManager.Instance);
        Assert.Single(Object.FindObjectsOfType(typeof(SoundManager)));
        Assert.Equal("HP. 5", Text("HealthUI"));
        Assert.EndsWith("loaded", Text("debughere"));
        Assert.NotNull(Find("ready"));
        Assert.NotNull(Find("waloop"));
        Assert.Equal("stage 1", DifficultyManager.Instance.currentDifficulty.Name);
    }

    /// <summary>
    /// Half a second of RightArrow from the start puts the player between x 2.5 and 3.5. A short
    /// LeftArrow then turns the player to 180 degrees, and it rests idle once the key is released.
    /// </summary>
    [Fact]
    public void KeyboardRunsTurnsDucksJumpsAndDashes()
    {
        Start();
        Run("hold 0.5 RightArrow");
        Assert.InRange(Player.transform.position.x, 2.5f, 3.5f);
        Run("hold 0.2 LeftArrow");
        Assert.Equal(180, Player.transform.eulerAngles.y);
        Assert.Equal(PlayerControl.PlayerState.idle, Player.playerState);

        // Holding down swaps the collider to Duck_Box's size, and one frame after release it must
        // be Standing_Box's size again.
        Engine.Hold(KeyCode.DownArrow);
        Engine.Run(0.2f);
        Assert.Equal(Player.Duck_Box.size, Player.GetComponent<BoxCollider2D>().size);
        Engine.Release(KeyCode.DownArrow);
        Engine.Frame();
        Assert.Equal(Player.Standing_Box.size, Player.GetComponent<BoxCollider2D>().size);

        // After 0.2 s the jump is above y 1.5, and by 1.5 s later the player has landed.
        Run("tap Space", "wait 0.2");
        Assert.True(Player.isJumping);
        Assert.True(Player.transform.position.y > 1.5f);
        Run("wait 1.5");
        Assert.False(Player.isJumping);

        // The player still faces left from the turn above, so the dash velocity is the negative of
        // dashForce.
        Run("tap X");
        Assert.True(Player.isDashing);
        Assert.Equal(-Player.dashForce, Player._rig.velocity.x);
        Run("wait 0.5");
        Assert.False(Player.isDashing);
        Assert.Equal(PlayerControl.PlayerState.idle, Player.playerState);
    }

    [Fact]
    public void PeaShotAlternatesAndKillsEnemiesInView()
    {
        Start();
        Run("wait 5");
        Engine.Hold(KeyCode.S);
        Engine.Run(0.3f);
        // With S held for 0.3 s there are exactly two bullets, fired alternately at heights 1.2
        // and 0.8; the heights are rounded to two decimals before comparison.
        var heights = Engine.Objects.Where(o => o.name == "Bullet(Clone)").Select(o => o.transform.position.y).ToList();
        Assert.Equal(new[] { 1.2f, 0.8f }, heights.Select(y => (float)System.Math.Round(y, 2)));
        Assert.NotNull(Find("Shooting_FX"));
        // The muzzle effect must be gone one frame after S is released, and the three seconds of
        // fire before that must have killed at least one enemy.
        Engine.Run(3);
        Engine.Release(KeyCode.S);
        Engine.Frame();
        Assert.Null(Find("Shooting_FX"));
        Assert.True(ResultManager.enemiesKilled >= 1);

        // Fired to the left, a bullet stops at the near side of the Chomper.
        Reach(93);
        Run("wait 0.5", "tap LeftArrow", "tap S", "wait 0.2");
        Assert.Equal(90.5f, Find("bullet_hit_fx(Clone)").transform.position.x, 2);
    }

    [Fact]
    public void SpreadShotFiresFromEveryPointWithTheItem()
    {
        Start();
        Run("button SpreadShoot");
        Assert.Equal(0, Count("SpreadBullet(Clone)"));
        Start(false, ("SpreadItem", 1));
        Run("button SpreadShoot");
        Assert.Equal(3, Count("SpreadBullet(Clone)"));
        // The lower one, flying down, stops at the ground.
        Run("wait 0.3");
        Assert.Equal(2, Count("SpreadBullet(Clone)"));
        Run("wait 1");
        Assert.Equal(0, Count("SpreadBullet(Clone)"));
    }

    [Fact]
    public void TouchControlsRunDuckJumpDashShootAndAutoShoot()
    {
        Start(true, ("AutoShootItem", 1));
        Run("axis Horizontal 1", "wait 0.5", "axis Horizontal 0", "wait 0.1");
        Assert.InRange(Player.transform.position.x, 2.5f, 3.5f);
        Run("axis Vertical -1", "wait 0.1");
        Assert.True(Player.isDucking);
        Run("axis Vertical 0", "wait 0.1", "button Jump");
        Assert.True(Player.isJumping);
        Run("wait 1.5", "button Dash");
        Assert.True(Player.isDashing);
        // A PeaShoot press of 0.1 s gives a single bullet, while a second of auto shooting gives
        // at least four.
        Run("wait 0.5", "button PeaShoot 0.1");
        Assert.Equal(1, Count("Bullet(Clone)"));
        Run("button AutoShoot", "wait 1");
        Assert.True(Player.isAutoShooting);
        Assert.True(Count("Bullet(Clone)") >= 4);
        Run("button AutoShoot");
        Assert.False(Player.isAutoShooting);
        // The Coins button must raise both the stored and the GameManager's coins to 350.
        Run("button Coins");
        Assert.Equal(350, PlayerPrefs.GetInt("coins"));
        Assert.Equal(350, GameManager.Instance.PlayerCoins);
    }

    [Fact]
    public void HitCostsAHeartKnocksBackAndLocksControl()
    {
        Start();
        Reach(89.5f);
        Assert.Equal(3, Player.health);
        Assert.Equal("HP. 3", Text("HealthUI"));
        Assert.True(Player.isControlDisabled);
        Assert.False(Player.isVulnerable);
        Assert.True(Player._rig.velocity.y > 0);
        Run("wait 0.6");
        Assert.False(Player.isControlDisabled);
        Run("wait 1.5");
        Assert.True(Player.isVulnerable);

        // At x 52 the player is launched upward faster than 15 while GOD_MODE keeps the health at
        // 4.
        Start();
        Player.GOD_MODE = true;
        Reach(52);
        Assert.True(Player._rig.velocity.y > 15);
        Assert.Equal(4, Player.health);
    }

    [Fact]
    public void DeathShowsGameOverAndSavesTheCount()
    {
        Start();
        Player.health = 1;
        Reach(89.5f);
        var camera = Camera.main.transform.position;
        Run("wait 1");
        Assert.NotNull(Find("dead_player(Clone)"));
        Assert.NotNull(Find("GAME_OVER_CANVAS"));
        Assert.NotNull(Find("GAME_OVER_CARD"));
        Assert.NotNull(Find("RetryBtn"));
        Assert.Equal(0.065f, SoundManager.Instance.MainMusic.volume);
        Assert.Equal(1, PlayerPrefs.GetInt("death"));
        Assert.Equal(camera, Camera.main.transform.position);
    }

    [Fact]
    public void GameOverPaysByTheShareRunAndOffersRetryAndShop()
    {
        Start();
        Player.health = 1;
        Reach(135);
        Run("wait 6");
        var progress = Find<ProgressManager>("ProgressManager");
        Assert.InRange(progress.pourcentage, 50, 65);
        Assert.Equal(2.36f * progress.pourcentage - 140, Find<RectTransform>("cup").anchoredPosition.x, 2);
        Assert.Equal("15", Text("CoinsText"));
        Assert.Equal(15, PlayerPrefs.GetInt("coins"));
        // Retry reloads scene 1 within 3.1 s with the player idle again. A second death then
        // offers the shop, which is scene 3.
        Run("click RetryBtn", "wait 3.1");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(PlayerControl.PlayerState.idle, Player.playerState);

        Player.health = 1;
        Reach(89.5f);
        Run("wait 1", "click ShopBtn", "wait 3.1");
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void RewardedAdRevivesThePlayerWhomTheCameraFollows()
    {
        Start();
        Run("scene 1");
        Player.health = 1;
        Reach(89.5f);
        Run("wait 1", "click ReviveBtn", "wait 2");
        Assert.Equal(1, Engine.Objects.Count(o => o.name == "revive_player"));
        Assert.Equal("revive_player", Player.name);
        Assert.Equal(4, Player.health);
        Assert.Null(Find("GAME_OVER_CANVAS"));
        Player.transform.position = new Vector3(95, 0.8f, 0);
        Run("wait 0.5");
        Assert.Equal(95, Camera.main.transform.position.x, 1);
    }

    [Fact]
    public void EnemiesFloatLandRunPatrolBiteLobAndDrop()
    {
        Start();
        Player.GOD_MODE = true;
        Run("wait 5");
        // Five seconds in, the first grunt is running and faces left at 180 degrees.
        var grunt = Find<flowergrunt>("flowergrunt_PART_01");
        Assert.True(grunt.isRunning);
        Assert.Equal(180, grunt.transform.eulerAngles.y);

        Reach(62);
        var blob = Find<BlobRunner>("BlobRunner");
        Run("wait 4");
        Assert.Equal(180, blob.transform.eulerAngles.y);
        // Half a second of fire followed by half a second of waiting leaves the BlobRunner melted.
        Run("hold 0.5 S", "wait 0.5");
        Assert.True(blob.isMelted);

        Reach(71);
        Run("wait 1.1");
        // Of the two Chompers, the first is biting and the second shows its dark_acorn state.
        var chompers = Engine.Objects.Where(o => o.name == "Chomper").Select(o => o.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0)).ToList();
        Assert.True(chompers[0].IsName("chomper_attack"));
        Assert.True(chompers[1].IsName("dark_acorn"));

        Reach(140);
        Run("wait 1");
        Assert.Equal(1, Count("lobber_seed(Clone)"));
        Reach(166);
        Run("wait 3.2");
        Assert.Equal(1, Count("poison_cloud(Clone)"));
        Assert.Equal(2, Count("acorn(Clone)"));
        Reach(186);
        Run("wait 2.1");
        Assert.True(Find("AcornMaker").transform.childCount >= 1);

        // Back in range after the Lobber's cooldown, it throws once an interval, not once more for each earlier shot.
        Start();
        Player.GOD_MODE = true;
        Reach(145);
        Run("wait 0.5");
        Teleport(135);
        Run("wait 10");
        Teleport(145);
        // The trace captures only the nine seconds back in range; counting its lines that end in
        // the spawn message gives four throws, one per interval.
        var trace = new System.IO.StringWriter();
        Engine.Trace = trace;
        Run("wait 9");
        Engine.Trace = null;
        Assert.Equal(4, trace.ToString().Split('\n').Count(l => l.EndsWith("lobber_seed(Clone): spawned")));
    }

    [Fact]
    public void SpawnersKeepTheirCapsAndFollowTheirTriggers()
    {
        Start();
        Player.GOD_MODE = true;
        Run("wait 20");
        Assert.InRange(ValuesTracker.Instance.PART_01_FLOWERGRUNT_COUNT, 1, 3);
        Assert.Equal(ValuesTracker.Instance.PART_01_FLOWERGRUNT_COUNT, Count("flowergrunt_PART_01"));

        // Passing x 37 turns the second part-one spawner off, and teleporting back to x 4 turns it
        // on again.
        Reach(37);
        Assert.False(Find<EnemySpawner>("flowerGrunt_PART_01_Spawner_02").isActive);
        Teleport(4);
        Assert.True(Find<EnemySpawner>("flowerGrunt_PART_01_Spawner_02").isActive);
        Reach(55);
        Assert.True(Find<EnemySpawner>("flowerGrunt_PART_02_Spawner").isActive);
        Reach(166);
        Assert.True(Find<AcornSpawner>("AcornSpawnerMain").isActive);
        // The acorn maker takes over from the main acorn spawner at x 186 and is off again by x
        // 208.
        Teleport(186);
        Assert.True(Find<AcornMakerManager>("AcornMaker").isActive);
        Assert.False(Find<AcornSpawner>("AcornSpawnerMain").isActive);
        Assert.False(Find<EnemySpawner>("flowerGrunt_Spawner_PART_05_01").isActive);
        Reach(208);
        Assert.False(Find<AcornMakerManager>("AcornMaker").isActive);
    }

    [Fact]
    public void EnemyDestroyerRemovesWhatReachesItAndFreesItsSlot()
    {
        Start();
        Player.GOD_MODE = true;
        Run("wait 5");
        int before = ValuesTracker.Instance.PART_01_FLOWERGRUNT_COUNT;
        // The grunt moved to x 43 must be destroyed within 0.1 s. The check uses == null, which
        // also holds for a destroyed object, and the tracker count must drop by one to free its
        // slot.
        var grunt = Find("flowergrunt_PART_01");
        grunt.transform.position = new Vector3(43, 0.7f, 0);
        Run("wait 0.1");
        Assert.True(grunt == null);
        Assert.Equal(before - 1, ValuesTracker.Instance.PART_01_FLOWERGRUNT_COUNT);
    }

    [Fact]
    public void EachTriggerOpensTheNextPartAndRemovesTheOneTwoBack()
    {
        Start();
        var manager = LevelLoaderManager.Instance;
        // At x 31 part 2 opens while part 1 still exists.
        Reach(31);
        Assert.True(manager.LEVEL_FOREST_PART_02.activeSelf);
        Assert.NotNull(manager.LEVEL_FOREST_PART_01);
        // By x 111 part 4 is open and parts 1 and 2 are destroyed, which == null reports, while
        // part 3 stays shown.
        Reach(111);
        Run("wait 0.1");
        Assert.True(manager.LEVEL_FOREST_PART_04.activeSelf);
        Assert.True(manager.LEVEL_FOREST_PART_01 == null);
        Assert.True(manager.LEVEL_FOREST_PART_02 == null);
        Assert.True(manager.LEVEL_FOREST_PART_03.activeSelf);
        Reach(193);
        Run("wait 0.1");
        Assert.True(manager.LEVEL_FOREST_PART_06.activeSelf);
        Assert.True(manager.LEVEL_FOREST_PART_04 == null);
        Assert.True(manager.LEVEL_FOREST_PART_05.activeSelf);
    }

    [Fact]
    public void CameraFollowsWithItsOffsetAndStopsAtTheEnd()
    {
        Start();
        Run("hold 1 RightArrow");
        Assert.InRange(Camera.main.transform.position.x, Player.transform.position.x - 0.3f, Player.transform.position.x + 0.1f);
        Assert.Equal(2.8f, Camera.main.transform.position.y, 2);
        Reach(45);
        Run("wait 1");
        Assert.Equal(0.8f + 3.5f, Camera.main.transform.position.y, 2);
        Player.GOD_MODE = true;
        // Near the end the player runs past x 245, while the camera stops between x 234.82 and
        // 235.5.
        Reach(230);
        Run("hold 2 RightArrow", "wait 2");
        Assert.True(Player.transform.position.x > 245);
        Assert.InRange(Camera.main.transform.position.x, 234.82f, 235.5f);
    }

    [Fact]
    public void FinishRunsOutRecordsTheRunAndOpensTheResults()
    {
        Start();
        Reach(236);
        Run("hold 0.5 RightArrow");
        Assert.True(Player.isInFinishLine);
        Assert.True(Player.isControlDisabled);
        Assert.Equal("4/4", ResultManager.health);
        Assert.InRange(ResultManager.time, 0.1f, 2);
        Assert.NotNull(Find("GAME_WIN_CANVAS"));
        float x = Player.transform.position.x;
        Run("wait 1");
        Assert.True(Player.transform.position.x > x + 5);
        Assert.NotNull(Find("WIN_CARD"));
        Run("wait 6");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// The results are set directly before scene 2 loads. In the first row, 42.3 s shows as "00:43"
    /// and 12 kills pay 80 coins; in the second, 61 s shows as "01:01" and zero kills show as "00".
    /// </summary>
    [Theory]
    [InlineData(42.3f, 12, "3/5", "00:43", "12", 80)]
    [InlineData(61f, 0, "2/4", "01:01", "00", 50)]
    public void ResultsCountUpThenPayTheCoins(float time, int kills, string health, string shownTime, string shownKills, int coins)
    {
        Start();
        ResultManager.time = time;
        ResultManager.enemiesKilled = kills;
        ResultManager.health = health;
        Run("scene 2", "wait 5");
        Assert.Equal(shownTime, Text("TimeText"));
        Assert.Equal(shownKills, Text("EnemiesText"));
        Assert.Equal(health, Text("HealthText"));
        Assert.Equal(coins.ToString(), Text("Coins"));
        Assert.Equal(coins, PlayerPrefs.GetInt("coins"));
    }

    [Fact]
    public void ShopSellsTheCardsAndThePurchasesChangeTheLevel()
    {
        // The Coins button gives 350 before the shop opens, and the SpreadItem set beforehand
        // shows as sold.
        Start();
        Run("button Coins");
        PlayerPrefs.SetInt("SpreadItem", 1);
        Run("scene 3", "wait 0.1");
        Assert.Equal("350", Text("Coins"));
        Assert.True(Find<ShopItem>("SpreadItem").isSold);
        Run("click TwoHeartItem");
        Assert.Equal("250", Text("ItemCost"));
        Assert.True(Find("BuyItemBtn") != null);
        Assert.False(Find<UnityEngine.UI.Text>("NeedMore").enabled);
        // Buying TwoHeartItem for 250 leaves 100 coins and moves the pick on to HeartItem. The
        // handles close while the sold card is shown and reopen within a second.
        Run("click BuyItemBtn", "wait 0.2");
        Assert.Equal("100", Text("Coins"));
        Assert.Equal(100, PlayerPrefs.GetInt("coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("TwoHeartItem"));
        Assert.NotNull(Find("TwoHeartItem_Sold"));
        Assert.Null(Find("TwoHeartItem"));
        Assert.True(Find<ShopItem>("HeartItem").isPicked);
        Assert.True(Find<Animator>("LeftHandle").GetCurrentAnimatorStateInfo(0).IsName("closeLeftHandle"));
        Run("wait 1");
        Assert.True(Find<Animator>("LeftHandle").GetCurrentAnimatorStateInfo(0).IsName("openLeftHandle"));

        // The 4 base hearts plus the two from TwoHeartItem give 6, and the two purchases select
        // "stage 3".
        Run("scene 1", "wait 0.1");
        Assert.Equal(6, Player.health);
        Assert.True(GameManager.Instance.SpreadItem);
        Assert.Equal("stage 3", DifficultyManager.Instance.currentDifficulty.Name);

        // Too few coins left for the card picked next: no buy button.
        PlayerPrefs.SetInt("coins", 200);
        Run("scene 3", "wait 0.1", "click BuyItemBtn", "wait 0.5");
        Assert.Equal(100, PlayerPrefs.GetInt("coins"));
        Assert.True(Find<ShopItem>("AutoShootItem").isPicked);
        Assert.Null(Find("BuyItemBtn"));
        Assert.True(Find<UnityEngine.UI.Text>("NeedMore").enabled);

        // The last card sold: the doors stay shut.
        PlayerPrefs.SetInt("coins", 350);
        Run("scene 3", "wait 0.1", "click AutoShootItem", "click BuyItemBtn", "wait 3");
        Assert.Equal(1, PlayerPrefs.GetInt("AutoShootItem"));
        Assert.True(Find<Animator>("LeftHandle").GetCurrentAnimatorStateInfo(0).IsName("closeLeftHandle"));
        Assert.True(Find<Animator>("RightHandle").GetCurrentAnimatorStateInfo(0).IsName("closeRightHandle"));
    }

    [Fact]
    public void CouponsPayOnceWipeTurnOnGodModeAndClose()
    {
        Start();
        Run("scene 3", "wait 0.1");
        void Coupon(string code) => Run("click CouponBtn", "type CouponInput " + code, "click ConfirmBtn");
        Coupon("streamerpromo");
        Assert.Equal("115", Text("Coins"));
        Coupon("secretpromo");
        Assert.Equal(535, PlayerPrefs.GetInt("coins"));
        Assert.Null(Find("CouponWindow"));
        Coupon("streamerpromo");
        Assert.NotNull(Find("Error"));
        Assert.Equal(535, PlayerPrefs.GetInt("coins"));
        Coupon("godmode");
        Assert.Equal(1, PlayerPrefs.GetInt("godmode"));
        // This code empties every preference, and after Exit the confirm button is inactive, so
        // Host refuses the click.
        Coupon("clearkolchi");
        Assert.Empty(Engine.Prefs);
        Run("click ExitBtn");
        Assert.Null(Find("CouponWindow"));
        Assert.Equal("refused: ConfirmBtn is not active", Host.Run("click ConfirmBtn"));
    }

    [Fact]
    public void SceneChangeShowsTheLoadingScreenAndFadesTheMusic()
    {
        Start();
        // Retry from the results shows the loading screen and fades WinScreen below 0.5. Scene 2
        // is still loaded 2.3 s later with the volume back at 0.5, and scene 1 follows 0.3 s after
        // that.
        Run("scene 2", "wait 0.1", "click RetryBtn", "wait 0.5");
        Assert.NotNull(Find("LoadingScreen"));
        Assert.True(SoundManager.Instance.WinScreen.volume < 0.5f);
        Run("wait 2.3");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(0.5f, SoundManager.Instance.WinScreen.volume);
        Run("wait 0.3");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void DebugKeysWipeMeltAndThrow()
    {
        // R wipes the 40 coins set at start, A melts the BlobRunner and B restores it within 0.6
        // s, and D makes exactly one seed.
        Start(false, ("coins", 40));
        Run("tap R");
        Assert.Empty(Engine.Prefs);
        Reach(31);
        Run("tap A");
        var blob = Find<BlobRunner>("BlobRunner");
        Assert.True(blob.isMelted);
        Run("tap B", "wait 0.6");
        Assert.False(blob.isMelted);
        Reach(111);
        Run("tap D");
        Assert.Equal(1, Count("lobber_seed(Clone)"));
    }
}
