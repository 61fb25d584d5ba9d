/*
 * Plays the game's jobs through the example's scene. Each test loads a fresh scene, drives it with
 * key and mouse presses, store clicks through Scene.Click and runs of frames, then asserts on the
 * hit, money and level texts, the bee, fly and clicker lists, the visibility of the panels and the
 * jar's position or velocity. Some tests also check what was written to standard output, such as
 * sounds played and gizmo lines. The engine's state is static, which holds together because xUnit
 * does not run the tests of one class in parallel.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of shared/jobs.md, played through the example's scene.
/// </summary>
public class JobTests
{
    [Fact]
    public void StartSpawnsOneBeeAndOneFlyAndHoldsTheJarAboveItsStart()
    {
        Scene scene = Play.Load();
        GameManager gm = scene.gm;
        Assert.Single(gm.Bees);
        Assert.Single(gm.Flies);
        // The prefab builds bees with multiplier 1, so the 1.6 is set after the spawn.
        Assert.Equal(1.6f, gm.Bees[0].ForceMultiplier);
        Assert.Equal(new[] { "You: 0", "Enemy: 0", "$0", "Level: 1" }, new[] { gm.um.currentPlayerHitText.text, gm.um.currentEnemyHitText.text, gm.um.currentMoneyText.text, gm.um.currentLevelText.text });
        Assert.False(gm.um.panel.activeSelf);
        Assert.False(gm.um.credits.activeSelf);
        Assert.True(scene.controls.ss.SpaceToBegin.activeSelf);
        Play.Wait(1f);
        // The jar starts at y 0.5 and is held a whole unit above that before play begins.
        Assert.Equal(new Vector2(0f, 1.5f), (Vector2)gm.hj.transform.position);
    }

    [Fact]
    public void FirstClickHidesThePromptAndDropsTheJarOntoTheTable()
    {
        Scene scene = Play.Load();
        // The same press-then-frame step the host runs for "click".
        Input.PressMouseButton(0);
        Engine.RunFrame();
        Assert.False(scene.controls.ss.SpaceToBegin.activeSelf);
        Assert.True(scene.gm.gamePlaying);
        Play.Wait(0.6f);
        // The jar's rest height on the table: the table's centre -0.5 plus half of each box's
        // height, 0.5 + 0.5.
        Assert.Equal(0.5f, scene.gm.hj.transform.position.y);
    }

    [Fact]
    public void PlayerHitPushesTheJarRight()
    {
        Scene scene = Play.Load();
        string output = Play.Output(() =>
        {
            Play.Press(KeyCode.Space);
            Play.Wait(1.5f);
        });
        // AudioSource.Play writes "play <clip name> volume .. pitch ..", so a sound played shows
        // up as text.
        Assert.Contains("play glassPing", output);
        Assert.Equal("You: 1", scene.gm.um.currentPlayerHitText.text);
        Assert.True(scene.gm.hj.transform.position.x > 0f);
    }

    [Fact]
    public void EnemyAttackPushesTheJarLeft()
    {
        Scene scene = Play.Load();
        Play.Press(KeyCode.Space);
        float before = 0f;
        // Runs up to 1500 frames, 30 s, and stops at the first enemy hit. before keeps the
        // velocity from just ahead of the hit's frame, so the hit must take more than 1 off it.
        for (int frame = 0; frame < 1500 && scene.gm.um.currentEnemyHitText.text == "Enemy: 0"; frame++)
        {
            before = scene.gm.hj.rb.velocity.x;
            Engine.RunFrame();
        }
        Assert.Equal("Enemy: 1", scene.gm.um.currentEnemyHitText.text);
        Assert.True(scene.gm.hj.rb.velocity.x < before - 1f);
    }

    [Fact]
    public void JarOffTheRightEdgeWinsTheRoundAndOpensTheStore()
    {
        Scene scene = Play.Load();
        GameManager gm = scene.gm;
        int hits = 0;
        string output = Play.Output(() => hits = Play.WinRound(scene));
        Assert.Contains("play jarGlassBreak", output);
        Assert.Equal("Level: 2", gm.um.currentLevelText.text);
        Assert.True(gm.um.panel.activeSelf);
        // The money after one won round equals the player hits that WinRound reports.
        Assert.Equal("$" + hits, gm.um.currentMoneyText.text);
        Assert.Equal("You: 0", gm.um.currentPlayerHitText.text);
        Assert.Equal(1.15f, gm.em.actionMultiplier);
        // Button 6, which closes the store, starts out refused and becomes clickable within the
        // 2.1 s that follow.
        Assert.False(gm.um.buttons[6].interactable);
        Play.Wait(2.1f);
        Assert.True(gm.um.buttons[6].interactable);
    }

    [Fact]
    public void JarOffTheLeftEdgeLosesAfterAWonRoundAndSpaceThenQuits()
    {
        Scene scene = Play.Load(cheat: true);
        GameManager gm = scene.gm;
        Play.WinRound(scene);
        Play.Wait(2.1f);
        // Closes the store so that play resumes.
        scene.Click(6);
        for (int frame = 0; frame < 500 && !gm.lostGame; frame++)
        {
            // Every 25 frames (0.5 s) a cheat R press pushes the jar left, for at most 500 frames
            // (10 s), until the game is lost.
            if (frame % 25 == 0)
            {
                Input.PressKey(KeyCode.R);
            }
            Engine.RunFrame();
        }
        Assert.True(gm.lostGame);
        Assert.Equal("Level: 2", gm.um.currentLevelText.text);
        Assert.True(gm.um.credits.activeSelf);
        Assert.False(Application.hasQuit);
        // Once the game is lost, space quits rather than hiding the credits.
        Play.Press(KeyCode.Space);
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void StorePurchasesChargeTheirPriceAndButtonsFollowTheBalance()
    {
        Scene scene = Play.Load(cheat: true);
        GameManager gm = scene.gm;
        for (int fly = 0; fly < 5; fly++)
        {
            // Adds five flies to the one that start spawns, so the fly removal has flies to take.
            gm.esa.spawnPrefab();
        }
        Play.WinWithCheatHits(scene, 22);
        int money = gm.sm.money;

        Assert.True(scene.Click(4));
        // The prices by button index are 4: 250, 0: 50, 1: 100, 2: 200, 3: 80 and 7: 300, 980 in
        // all.
        Assert.Equal(money -= 250, gm.sm.money);
        Assert.Equal(5, gm.Flies.Count);
        Assert.True(scene.Click(0));
        Assert.Equal(money -= 50, gm.sm.money);
        Assert.Equal(2, gm.Bees.Count);
        Assert.True(scene.Click(1));
        Assert.Equal(money -= 100, gm.sm.money);
        // The base power upgrade reaches both bees: the older one at 105, the one just bought at
        // 101.85, to three decimals.
        Assert.Equal(105.0, gm.Bees[0].Force, 3);
        Assert.Equal(101.85, gm.Bees[1].Force, 3);
        float[] multipliers = gm.Bees.Select(b => b.ForceMultiplier).ToArray();
        Assert.True(scene.Click(2));
        Assert.Equal(money -= 200, gm.sm.money);
        // Exactly one of the two bees has its multiplier raised by a factor of 1.2.
        Assert.Single(Enumerable.Range(0, 2), i => gm.Bees[i].ForceMultiplier == multipliers[i] * 1.2f);
        Assert.True(scene.Click(3));
        Assert.Equal(money -= 80, gm.sm.money);
        Assert.Single(gm.Bees, b => b.speed == 1.163f);
        Assert.True(scene.Click(7));
        Assert.Equal(money -= 300, gm.sm.money);
        // The clicker is listed only after frames have run.
        Play.Wait(0.1f);
        Assert.Single(gm.BeeClickers);

        Assert.InRange(money, 100, 199);
        // With 100 to 199 left, the 50, 100 and 80 buttons stay affordable while 200, 250 and 300
        // are refused. Buttons 5 and 6 stay clickable, and button 2's click is refused and costs
        // nothing.
        Assert.Equal(new[] { true, true, false, true, false, true, true, false }, gm.um.buttons.Select(b => b.interactable));
        Assert.False(scene.Click(2));
        Assert.Equal(money, gm.sm.money);
    }

    [Fact]
    public void ClosingTheStoreResumesPlayAndSpendsTheBankedUpgrade()
    {
        Scene scene = Play.Load();
        Play.WinRound(scene);
        Play.Wait(2.1f);
        string output = Play.Output(() => Assert.True(scene.Click(6)));
        Assert.Contains("Upgrades Available: 1", output);
        Assert.False(scene.gm.um.panel.activeSelf);
        Assert.True(scene.gm.gamePlaying);
        Play.Wait(0.6f);
        Assert.Equal(0.5f, scene.gm.hj.transform.position.y);
    }

    [Fact]
    public void ClickerStrikesEvery3SecondsUntilItsLifeIsSpent()
    {
        Scene scene = Play.Load(cheat: true);
        GameManager gm = scene.gm;
        Play.WinWithCheatHits(scene, 6);
        scene.Click(7);
        scene.Click(6);
        // The jar is held on the table so that the round runs on.
        gm.hj.rb.constraints = RigidbodyConstraints2D.FreezePositionX;
        // At 2.9 s the clicker still has all 350 of its life. It strikes between 2.9 s and 3.1 s,
        // swooping and losing one.
        Play.Wait(2.9f);
        Clicker clicker = Assert.Single(gm.BeeClickers);
        Assert.Equal("350", clicker.lifeCountText.text);
        string output = Play.Output(() => Play.Wait(0.2f));
        Assert.Contains("play swoop", output);
        Assert.Equal("349", clicker.lifeCountText.text);

        // Enough time for all 350 strikes at 3 s each, plus a margin. The clicker then leaves the
        // list, and each strike has counted as one player hit.
        Play.Wait(351 * 3.02f);
        Assert.Empty(gm.BeeClickers);
        Assert.Equal("0", clicker.lifeCountText.text);
        Assert.Equal("You: 350", gm.um.currentPlayerHitText.text);
    }

    [Fact]
    public void CreditsButtonShowsThemAndSpaceHidesThem()
    {
        Scene scene = Play.Load();
        Play.WinRound(scene);
        Assert.True(scene.Click(5));
        Assert.True(scene.gm.um.credits.activeSelf);
        Play.Press(KeyCode.Space);
        // With the credits shown from the store, space hides them and does not quit.
        Assert.False(scene.gm.um.credits.activeSelf);
    }

    [Fact]
    public void CheatKeysPushTheJarAndAddHitsOnlyWithCheatOn()
    {
        Scene scene = Play.Load(cheat: true);
        Rigidbody2D jar = scene.gm.hj.rb;
        Play.Press(KeyCode.Space);
        Play.Press(KeyCode.M);
        // With the cheat on, M adds 50 player hits at once.
        Assert.Equal("You: 50", scene.gm.um.currentPlayerHitText.text);
        float[] pushes = new[] { KeyCode.Q, KeyCode.W, KeyCode.E, KeyCode.R }.Select(key =>
        {
            float before = jar.velocity.x;
            Play.Press(key);
            return jar.velocity.x - before;
        }).ToArray();
        // With the cheat on, Q and W push the jar right (Q about 4, W under 1) and E and R push it
        // left by the same amounts.
        Assert.InRange(pushes[0], 3.5f, 4.5f);
        Assert.InRange(pushes[1], 0.5f, 1f);
        Assert.InRange(pushes[2], -1f, -0.5f);
        Assert.InRange(pushes[3], -4.5f, -3.5f);

        scene.controls.Cheat = false;
        float still = jar.velocity.x;
        Play.Press(KeyCode.Q);
        Play.Press(KeyCode.M);
        // With the cheat off, Q moves the jar by less than 0.5, while Q and M together still raise
        // the hits from 50 to 52.
        Assert.InRange(jar.velocity.x - still, -0.5f, 0.5f);
        Assert.Equal("You: 52", scene.gm.um.currentPlayerHitText.text);
    }

    [Fact]
    public void EscapeQuits()
    {
        Play.Load();
        Play.Press(KeyCode.Escape);
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void InspectorOutlinesTheTablesBoxAndEdge()
    {
        Play.Load();
        string[] lines = Play.Output(Engine.DrawGizmos).Split('\n');
        // The table's box gives four red sides and its three edge points give two yellow segments,
        // since only the table carries an Inspector.
        Assert.Equal(4, lines.Count(l => l.StartsWith("gizmo line RGBA(1.00, 0.00, 0.00, 1.00)")));
        Assert.Equal(2, lines.Count(l => l.StartsWith("gizmo line RGBA(1.00, 1.00, 0.00, 1.00)")));
        // The box's left side runs from its top at y 0 to its bottom at y -1, at x -5.
        Assert.Contains("gizmo line RGBA(1.00, 0.00, 0.00, 1.00) (-5.00, 0.00, 0.00) (-5.00, -1.00, 0.00)", lines);
        Assert.Contains("gizmo line RGBA(1.00, 1.00, 0.00, 1.00) (-5.00, 0.00, 0.00) (0.00, 0.00, 0.00)", lines);
    }
}
