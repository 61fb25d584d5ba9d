/*
 * Holds the shared game state, links the managers and runs the round cycle. Start spawns the first
 * bee and fly and parks the jar until the splash screen calls StartGameplay. GoalLine ends a round
 * through ProcessWinCondition. A win parks the jar, shows the panel and banks enemy upgrades for
 * the next start; a loss stops play for good.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public int BeeHits = 0;
    public int FlyHits = 0;

    public bool isLeftSideWinner = false;
    public bool gamePlaying = true;
    public bool showSprites = true;
    public int currentLevel = 1; 

    public HoneyJar hj;
    public StoreManager sm;
    public EnemyManager em;
    public PlayerManager pm;
    public AudioManager am;
    public UIManager um;
    public HoneyWave hw;
    public Spawner psa, esa;
    public Vector3 StartingHoneyJarPosition;
    public Quaternion StartingHoneyJarRotation;
    public List<GoalLine> Goals;
    public bool lostGame = false;
    public List<Fly> Flies;
    public List<Bee> Bees;
    public List<Clicker> BeeClickers;
    
    // Start is called before the first frame update
    void Start()
    {
        
        esa.spawnPrefab();
        psa.spawnPrefab();
        // psa.spawnPrefab appends its new bee to Bees, and this line relies on that list holding a
        // bee at index 0.
        Bees[0].ForceMultiplier = 1.6f;
        um.setCurrentEnemyHitText(0);
        um.setCurrentMoneyText(0);
        um.setCurrentPlayerHitText(0);
        um.setLevelText();
        um.panel.SetActive(false);

        StopGameplay();
        um.credits.SetActive(false);
    }

    public void ProcessWinCondition()
    {
        if (isLeftSideWinner)
        {
            AdvanceLevel();
        }
        else
        {
            DoLoseCondition();
        }
    }

    void AdvanceLevel()
    {
        StopGameplay();
        
        //On each win condition
        currentLevel += 1;

        um.setLevelText();

        um.panel.SetActive(true);

        hw.DoWaveAnimation();

        sm.FlushHits();
        sm.setActiveButtons();

        //increment upgrades
        if (currentLevel >= 0 && currentLevel < 5)
        {
            em.AddUpgrade(1);
        }

        if (currentLevel >= 5 && currentLevel < 10)
        {
            em.AddUpgrade(2);
        }

        if (currentLevel >= 10 && currentLevel < 25)
        {
            em.AddUpgrade(3);
        }

        if (currentLevel >= 25 && currentLevel < 50)
        {
            em.AddUpgrade(4);
        }

        if (currentLevel >= 50)
        {
            em.AddUpgrade(5);
        }

        //increment the difficulty util
        em.actionMultiplier *= 1.15f;
    }

    void DoLoseCondition()
    {
        gamePlaying = false;
        showSprites = false;
        lostGame = true;
        um.toggleCredits(false);
    }

    public void StartGameplay()
    {
        gamePlaying = true;
        hj.rb.gravityScale = 1.0f;
        hj.rb.constraints = RigidbodyConstraints2D.None;
        // Spending here applies the upgrades banked by AdvanceLevel before the new round's clock
        // resumes.
        em.spendUpgrades();

        //Reset all goal lines
        isLeftSideWinner = false;
        // Clearing the winner and goal flags lets each goal line latch onto the jar again this
        // round.
        foreach (var gl in Goals)
        {
            gl.collidedWithHoneyJar = false;
            gl.advancingLevel = false;
        }
    }

    public void StopGameplay()
    {
        gamePlaying = false;

        hj.rb.gravityScale = 0;
        hj.rb.velocity = Vector2.zero;
        hj.rb.angularVelocity = 0;
        // The jar is parked one unit above its start and tilted 6 degrees, with gravity off and
        // only X frozen, until StartGameplay.
        Vector3 beginPos = new Vector3(StartingHoneyJarPosition.x, StartingHoneyJarPosition.y + 1f, StartingHoneyJarPosition.z);
        Quaternion beginRot = Quaternion.Euler(new Vector3(0, 0, 6));

        hj.transform.position = beginPos;
        hj.transform.rotation = beginRot;
        hj.rb.constraints = RigidbodyConstraints2D.FreezePositionX;
    }
}
