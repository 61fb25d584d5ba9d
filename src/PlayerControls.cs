/*
 * Reads keyboard and mouse input each frame. Escape always quits, and after a lost game only Space
 * is accepted, to quit. Otherwise Space or a left click closes the credits if they are open; if
 * not, it passes the splash and fires a bee hit. Cheat keys push the jar or add score directly.
 */
using UnityEngine;

public class PlayerControls : MonoBehaviour
{
    public GameManager gm;
    public PlayerManager pm;
    public EnemyManager em;
    public HoneyJar hj;
    public bool Cheat;
    public float forceMultiplier;
    public SplashScript ss;
    bool creditsActive = false;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

        if (gm.lostGame)
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                Application.Quit();
            }
            return;
        }

        if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0))
        {
            if (creditsActive)
            {
                toggleCredits();
            }
            else
            {
                ss.PassBeginScreen();
                // Every such press triggers a bee attack, including the one that passes the
                // splash.
                pm.ProcessHit();
            }
            
        }

        if (Cheat)
        {
            //Cheat Player
            if (Input.GetKeyDown(KeyCode.Q))
            {
                // The cheats are chained with else, so at most one fires per frame. W and E use a
                // fifth of the force, so with forceMultiplier 5, Q gives 500 and W gives 100.
                hj.Hit(true, 100f * forceMultiplier, "Bee");
            }
            else if (Input.GetKeyDown(KeyCode.W))
            {
                hj.Hit(true, 100f * (forceMultiplier / 5f), "Bee");
            }
            //Cheat Enemy
            else if (Input.GetKeyDown(KeyCode.E))
            {
                hj.Hit(false, 100f * (forceMultiplier / 5f), "Fly");
            }
            else if (Input.GetKeyDown(KeyCode.R))
            {
                hj.Hit(false, 100f * forceMultiplier, "Fly");
            }
            //Cheat Score
            else if (Input.GetKeyDown(KeyCode.M))
            {
                gm.sm.addPlayerHit(true);
            }
        }
    }

    public void toggleCredits() {
        creditsActive = gm.um.toggleCredits(creditsActive);
    }
}
