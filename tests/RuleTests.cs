/*
 * Tests check game rules through the Play helpers: bee force decline, upgrades banked per level,
 * what spending upgrades does, and how hits count and turn into money. Each test loads a new scene
 * through Play.Load, which seeds Random with 7, so spawns and upgrade picks repeat from run to
 * run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on.
/// </summary>
public class RuleTests
{
    [Fact]
    public void EachBeeWeakensTheNextBy3PercentDownTo50()
    {
        GameManager gm = Play.Load().gm;
        while (gm.Bees.Count < 18)
        {
            gm.psa.spawnPrefab();
        }
        // 97 at index 1 and 52 at index 16 fit a drop of 3 per bee; index 17 would reach 49 and is
        // held at 50.
        Assert.Equal(97.0, gm.Bees[1].Force, 3);
        Assert.Equal(52.0, gm.Bees[16].Force, 3);
        Assert.Equal(50.0, gm.Bees[17].Force, 3);
    }

    [Theory]
    [InlineData(3, 1)]
    [InlineData(4, 2)]
    [InlineData(9, 3)]
    [InlineData(24, 4)]
    [InlineData(49, 5)]
    public void AdvancingALevelBanksUpgradesByTier(int level, int upgrades)
    {
        GameManager gm = Play.Load().gm;
        // Setting the level and winner directly lets ProcessWinCondition run without playing a
        // round.
        gm.currentLevel = level;
        gm.isLeftSideWinner = true;
        gm.ProcessWinCondition();
        Assert.Equal("Level: " + (level + 1), gm.um.currentLevelText.text);
        // spendUpgrades prints the banked count, which Play.Output captures.
        Assert.Contains("Upgrades Available: " + upgrades + "\n", Play.Output(gm.em.spendUpgrades));
    }

    [Fact]
    public void SpentUpgradesAddFliesStrengthenThemAndRemoveBeesOnlyAboveFive()
    {
        GameManager gm = Play.Load().gm;
        gm.em.AddUpgrade(10);
        // With only one bee, spending must leave it in place.
        gm.em.spendUpgrades();
        Assert.Single(gm.Bees);

        while (gm.Bees.Count < 8)
        {
            gm.psa.spawnPrefab();
        }
        gm.em.AddUpgrade(30);
        gm.em.spendUpgrades();
        Assert.True(gm.Flies.Count > 1);
        Assert.True(gm.Flies[0].Force > 100f);
        Assert.Contains(gm.Flies, f => f.ForceMultiplier > 1f);
        Assert.Contains(gm.Flies, f => f.speed > 1f);
        Assert.InRange(gm.Bees.Count, 5, 7);
        Assert.Equal(gm.Bees, gm.pm.freeBees);
    }

    [Fact]
    public void OnlyHitsInPlayCountAndOnlyPlayerHitsBecomeMoneyOnce()
    {
        Scene scene = Play.Load(cheat: true);
        GameManager gm = scene.gm;
        Play.Press(KeyCode.Space);
        Play.Press(KeyCode.M);
        Play.Press(KeyCode.E);
        // The second flush must not pay again, so money stays 50.
        gm.sm.FlushHits();
        gm.sm.FlushHits();
        Assert.Equal(50, gm.sm.money);
        Assert.Equal("Enemy: 0", gm.um.currentEnemyHitText.text);

        // Once gameplay stops, cheat hits no longer count.
        gm.StopGameplay();
        Play.Press(KeyCode.M);
        Play.Press(KeyCode.E);
        Assert.Equal("You: 0", gm.um.currentPlayerHitText.text);
        Assert.Equal("Enemy: 0", gm.um.currentEnemyHitText.text);
    }
}
