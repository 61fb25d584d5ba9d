/*
 * Builds the game's whole scene in code, as the engine would load it. It clears the engine,
 * registers three sounds and the Bee, Fly and Clicker prefabs, creates the jar, table and goal
 * boxes, and puts the managers and scripts on one object with their references wired to each
 * other. Each script's Awake runs as it is added. No Start runs until the first Engine.RunFrame,
 * and then in the order the objects were created. Click stands in for the store's UI buttons and
 * calls the action at the same index of buttonClicks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: the scene as the engine would load it, with every reference wired, every list
/// empty, and the prefabs and sounds registered for Resources.Load. The example and the tests load it.
/// </summary>
public class Scene
{
    public GameManager gm;
    public PlayerControls controls;
    // What each store button calls when clicked, by index.
    public List<Action> buttonClicks;

    public static Scene Load(bool cheat)
    {
        // Clears the objects, coroutines, resources, input and quit flag, so a second load, as in
        // each test, starts from nothing.
        Engine.Reset();
        // Each clip is named after its key, and AudioSource.Play prints that name; this is how the
        // output comes to read "play glassPing".
        foreach (string sound in new[] { "glassPing", "swoop", "jarGlassBreak" })
        {
            Resources.Add(sound, new AudioClip { name = sound });
        }
        // A builder, not an object: Object.Instantiate calls it once per spawn. Every bee
        // therefore gets its own two sprite objects and starts at force 100 and multiplier 1.
        Resources.Add("Bee", () =>
        {
            Bee bee = new GameObject("Bee").AddComponent<Bee>();
            bee.Force = 100f;
            bee.ForceMultiplier = 1f;
            bee.RippleSprite = Sprite("RippleSprite");
            bee.UpgradeSprite = Sprite("UpgradeSprite");
            return bee.gameObject;
        });
        Resources.Add("Fly", () =>
        {
            Fly fly = new GameObject("Fly").AddComponent<Fly>();
            fly.Force = 100f;
            fly.ForceMultiplier = 1f;
            fly.RippleSprite = Sprite("RippleSprite");
            fly.UpgradeSprite = Sprite("UpgradeSprite");
            return fly.gameObject;
        });
        Resources.Add("Clicker", () =>
        {
            Clicker clicker = new GameObject("Clicker").AddComponent<Clicker>();
            // The clicker's counter text sits on the clicker's own object.
            clicker.lifeCountText = clicker.gameObject.AddComponent<TextMesh>();
            return clicker.gameObject;
        });

        // The jar comes first, so that its Start records the start pose before GameManager's Start.
        GameObject jarObject = Box("HoneyJar", 0f, 0.5f, 1f, 1f, false);
        HoneyJar jar = jarObject.AddComponent<HoneyJar>();
        // With drag 1, each 0.02 s physics step keeps 1 - 1 × 0.02 = 98% of the velocity, after
        // gravity of 9.81 is applied.
        jarObject.AddComponent<Rigidbody2D>().drag = 1f;
        // bounds is a struct field, so its size is set in place on the renderer.
        jarObject.AddComponent<SpriteRenderer>().bounds.size = new Vector3(1f, 1f, 0f);

        // The table box is centred at y -0.5 with height 1, so its top is at y 0. The jar rests on
        // it at -0.5 + (1 + 1) / 2 = 0.5, which is the jar's start height.
        GameObject table = Box("Table", 0f, -0.5f, 10f, 1f, false);
        // The three points lie 0.5 above the table's centre, along its 10-unit top. Inspector
        // outlines them, together with the box, as gizmos.
        table.AddComponent<EdgeCollider2D>().points = new[] { new Vector2(-5f, 0.5f), new Vector2(0f, 0.5f), new Vector2(5f, 0.5f) };
        table.AddComponent<Inspector>();
        // A trigger spanning x 5.5 to 15.5 and y -2.5 to -0.5, so the jar enters it only after it
        // passes the table's right end at x 5 and drops.
        GoalLine rightGoal = Box("RightGoalLine", 10.5f, -1.5f, 10f, 2f, true).AddComponent<GoalLine>();
        // A wide trigger spanning x -20 to 20 and y -4.5 to -3.5, lying below both ends of the
        // table.
        GoalLine tableReset = Box("TableReset", 0f, -4f, 40f, 1f, true).AddComponent<GoalLine>();

        // These scripts share one object and are started in the order they are added, after the
        // jar's script.
        GameObject managers = new GameObject("GameManager");
        GameManager gm = managers.AddComponent<GameManager>();
        StoreManager sm = managers.AddComponent<StoreManager>();
        EnemyManager em = managers.AddComponent<EnemyManager>();
        PlayerManager pm = managers.AddComponent<PlayerManager>();
        AudioManager am = managers.AddComponent<AudioManager>();
        managers.AddComponent<AudioSource>();
        UIManager um = managers.AddComponent<UIManager>();
        PlayerControls pc = managers.AddComponent<PlayerControls>();
        SplashScript ss = managers.AddComponent<SplashScript>();
        Spawner psa = new GameObject("PlayerSpawner").AddComponent<Spawner>();
        Spawner esa = new GameObject("EnemySpawner").AddComponent<Spawner>();
        HoneyWave hw = new GameObject("HoneyWave").AddComponent<HoneyWave>();

        // Every script that needs the game manager points at this one instance.
        jar.gm = rightGoal.gm = tableReset.gm = sm.gm = em.gm = pm.gm = um.gm = pc.gm = ss.gm = psa.gm = esa.gm = hw.gm = gm;
        gm.hj = pc.hj = jar;
        gm.sm = sm;
        gm.em = pc.em = em;
        gm.pm = pc.pm = pm;
        gm.am = am;
        gm.um = um;
        gm.hw = hw;
        gm.psa = psa;
        gm.esa = esa;
        gm.Goals = new List<GoalLine> { rightGoal, tableReset };
        gm.Flies = new List<Fly>();
        gm.Bees = new List<Bee>();
        gm.BeeClickers = new List<Clicker>();
        em.freeFlies = new List<Fly>();
        em.usedFlies = new List<Fly>();
        pm.freeBees = new List<Bee>();
        pm.usedBees = new List<Bee>();
        am.audioClips = new List<Clip>();
        pc.Cheat = cheat;
        pc.forceMultiplier = 2f;
        pc.ss = ss;
        // The prompt that the host's summary line reports as "begin".
        ss.SpaceToBegin = new GameObject("SpaceToBegin");
        psa.type = "player";
        psa.offset = new Vector2(-1f, 2f);
        esa.type = "enemy";
        esa.offset = new Vector2(1f, 2f);

        um.currentPlayerHitText = new GameObject("PlayerHits").AddComponent<Text>();
        um.currentEnemyHitText = new GameObject("EnemyHits").AddComponent<Text>();
        um.currentMoneyText = new GameObject("Money").AddComponent<Text>();
        um.currentLevelText = new GameObject("Level").AddComponent<Text>();
        // Bare objects: only their activeSelf is read, by the host and the tests.
        um.panel = new GameObject("StorePanel");
        um.credits = new GameObject("Credits");
        um.buttons = new List<Button>();
        Scene scene = new Scene { gm = gm, controls = pc };
        // This order fixes the numbers used by "button N" and by the tests: 0 adds a bee, 4
        // removes a fly, 5 toggles the credits, 6 closes the store and 7 buys a clicker.
        scene.buttonClicks = new List<Action> { sm.AddBeeUpgrade, sm.BasePowerUpgrade, sm.PowerMultiplierUpgrade, sm.BeeSpeedUpgrade, sm.RemoveFlyUpgrade, pc.toggleCredits, um.closeStore, sm.CreateClicker };
        // One Button per action, so the indexes match; each button starts interactable.
        for (int i = 0; i < scene.buttonClicks.Count; i++)
        {
            um.buttons.Add(new GameObject("Button" + i).AddComponent<Button>());
        }
        return scene;
    }

    /// <summary>
    /// Clicks store button n where the store panel is shown and the button is interactable.
    /// </summary>
    public bool Click(int n)
    {
        // Refused when n is out of range, the store panel is hidden or the button is not
        // interactable. No frame runs in either case.
        if (n < 0 || n >= buttonClicks.Count || !gm.um.panel.activeSelf || !gm.um.buttons[n].interactable)
        {
            return false;
        }
        buttonClicks[n]();
        return true;
    }

    /// <summary>
    /// A box collider centred at (x, y) with its full width and height, either solid or a trigger.
    /// </summary>
    static GameObject Box(string name, float x, float y, float width, float height, bool trigger)
    {
        GameObject box = new GameObject(name);
        box.transform.position = new Vector3(x, y, 0f);
        BoxCollider2D collider = box.AddComponent<BoxCollider2D>();
        collider.size = new Vector2(width, height);
        collider.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// A separate, unparented object that holds only a SpriteRenderer.
    /// </summary>
    static GameObject Sprite(string name)
    {
        GameObject sprite = new GameObject(name);
        sprite.AddComponent<SpriteRenderer>();
        return sprite;
    }
}
