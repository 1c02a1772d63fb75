using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The rules the jobs rest on, where a fault could hide.</summary>
public class RuleTests
{
    [Fact]
    public void HeartsComeFromPurchases()
    {
        Engine.Reset();
        var manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.resetAll();
        Assert.Equal(4, manager.baseHealth);
        PlayerPrefs.SetInt("HeartItem", 1);
        manager.resetAll();
        Assert.Equal(5, manager.baseHealth);
        PlayerPrefs.SetInt("TwoHeartItem", 1);
        manager.resetAll();
        Assert.Equal(7, manager.baseHealth);
    }
}
