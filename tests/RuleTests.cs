/*
 * Checks game rules through the Play helpers: each test starts a world, moves the player along the
 * track with Reach or Teleport, lets time pass with wait commands, then reads singletons,
 * PlayerPrefs, scene objects or UI text.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>The rules the jobs rest on, where a fault could hide.</summary>
public class RuleTests
{
    [Fact]
    public void LaterPurchasesPickTheHigherDifficultyStage()
    {
        Start();
        Assert.Equal("stage 0", DifficultyManager.Instance.currentDifficulty.Name);
        // Passing prefs makes Start reload scene 1, so the difficulty is picked again with both
        // items owned.
        Start(false, ("HeartItem", 1), ("TwoHeartItem", 1));
        Assert.Equal("stage 2", DifficultyManager.Instance.currentDifficulty.Name);
    }

    [Fact]
    public void EnemiesTakeDamageOnlyInTheCamerasView()
    {
        Start();
        Reach(111);
        var lobber = Find<Enemy>("Lobber");
        // At 111 the first hit leaves health at 3; after moving to 145 and waiting, the same hit
        // takes it to 2.
        lobber.TakeDmg(1);
        Assert.Equal(3, lobber.Health);
        Teleport(145);
        Run("wait 0.2");
        lobber.TakeDmg(1);
        Assert.Equal(2, lobber.Health);
    }

    [Fact]
    public void SpreadBulletsHitEnemiesFor1Point5AndBossesFor0Point4()
    {
        Start();
        Reach(145);
        Run("wait 0.2");
        var lobber = Find<Enemy>("Lobber");
        // Spawned at 148 near the lobber: health 3 drops by 1.5 to 1.5, then, tagged Boss, by 0.4
        // to 1.1, compared to three decimals.
        Object.Instantiate(Player.SpreadBullet, new Vector3(148, 1, 0), Quaternion.identity);
        Run("wait 0.3");
        Assert.Equal(1.5f, lobber.Health);
        lobber.gameObject.tag = "Boss";
        Object.Instantiate(Player.SpreadBullet, new Vector3(148, 1, 0), Quaternion.identity);
        Run("wait 0.3");
        Assert.Equal(1.1f, lobber.Health, 3);
    }

    [Fact]
    public void SpawnersKeepTheCapOfTheirPart()
    {
        Start();
        Player.GOD_MODE = true;
        Reach(55);
        Run("wait 20");
        Assert.InRange(ValuesTracker.Instance.PART_02_FLOWERGRUNT_COUNT, 1, 5);
        // The tracker count must equal the live objects with that name.
        Assert.Equal(ValuesTracker.Instance.PART_02_FLOWERGRUNT_COUNT, Engine.Objects.Count(o => o.name == "flowergrunt_PART_02"));
        Reach(156);
        Run("wait 15");
        Assert.InRange(ValuesTracker.Instance.PART_04_FLOWERGRUNT_COUNT, 1, 2);
        Assert.InRange(ValuesTracker.Instance.PART_05_FLOWERGRUNT_COUNT, 1, 2);
        Assert.Equal(ValuesTracker.Instance.PART_05_FLOWERGRUNT_COUNT, Engine.Objects.Count(o => o.name == "flowergrunt_PART_05"));
    }

    [Fact]
    public void HitsWhileInvulnerableCostNothingButPitsStillBounce()
    {
        Start();
        Reach(89.5f);
        Assert.Equal(3, Player.health);
        Run("wait 0.6");
        Teleport(100);
        Run("wait 0.2");
        Assert.Equal(3, Player.health);
        // At 52 the player must bounce upward faster than 15 while health stays 3.
        Teleport(52);
        Assert.True(Player._rig.velocity.y > 15);
        Assert.Equal(3, Player.health);
    }

    [Fact]
    public void LostLevelPaysByTheShareOfTheTrackRun()
    {
        // Dying at 98 pays 10 coins, at 62 pays 5, at 52 pays 2, at 20 nothing.
        foreach (var (x, coins) in new[] { (98f, 10), (62f, 5), (52f, 2), (20f, 0) })
        {
            Start();
            Reach(x);
            Player.Die();
            Run("wait 2");
            Assert.Equal(coins, PlayerPrefs.GetInt("coins"));
        }
    }

    [Fact]
    public void ShopCardsTellWhatCannotBeBought()
    {
        Start();
        PlayerPrefs.SetInt("SpreadItem", 1);
        Run("scene 3", "wait 0.1");
        Assert.Equal("You need more coins", Text("NeedMore"));
        // Host.Run is called directly because it returns the refusal text, which Run would reject
        // as a failure.
        Assert.Equal("refused: BuyItemBtn is not active", Host.Run("click BuyItemBtn"));
        Run("click SpreadItem");
        Assert.Equal("PURCHASED", Text("ItemName"));
        Assert.Equal("You already have this item!", Text("NeedMore"));
        Assert.Null(Find("BuyItemBtn"));
    }
}
