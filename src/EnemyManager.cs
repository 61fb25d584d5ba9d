/*
 * Drives the enemy side. While gameplay runs, it makes a random free fly attack after each random
 * delay. Between rounds, it turns banked upgrades into random changes to the flies or bees.
 * GameManager banks upgrades and raises actionMultiplier on each level win, and spendUpgrades runs
 * when gameplay restarts, so both the banked count and the shorter delays carry across levels. The
 * Spawner adds new flies to freeFlies.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
    public GameManager gm;
    public List<Fly> freeFlies;
    public List<Fly> usedFlies;
    float nextActionTime;
    public float actionMultiplier = 1.0f;
    float elapsedTime;
    int availableUpgrades = 0;

    // Start is called before the first frame update
    void Start()
    {
        nextActionTime = GenerateNextActionTime();
    }

    float GenerateNextActionTime()
    {
        // The delay is 0 to 20 seconds divided by actionMultiplier, measured from the running
        // elapsedTime. At a multiplier of 2, the next hit comes within 10 seconds.
        nextActionTime = elapsedTime + Random.Range(0f, 20f) / actionMultiplier;
        return nextActionTime;
    }

    private void FixedUpdate()
    {
        if (gm.gamePlaying)
        {
            
            // Inside FixedUpdate, Time.deltaTime returns the fixed step. The clock only advances
            // while gameplay runs, so it pauses between rounds.
            elapsedTime += Time.deltaTime;
            if (elapsedTime >= nextActionTime)
            {
                GenerateNextActionTime();
                ProcessHit();
            }
        }
    }

    public void ProcessHit()
    {
        if (freeFlies.Count > 0)
        {
            int flyToUse = Random.Range(0, freeFlies.Count);
            freeFlies[flyToUse].DoAttack();
        }
    }

    public void AddUpgrade(int amt = 1)
    {
        availableUpgrades += amt; 
    }

    public void spendUpgrades()
    {
        Debug.Log("Upgrades Available: "+availableUpgrades);
        // Each banked upgrade is used up once and applies one random effect, so the count is zero
        // afterwards.
        while (availableUpgrades > 0) {
            availableUpgrades -= 1;
            
            Debug.Log("Upgrading Enemy");
            // The int overload of Random.Range excludes the upper bound, so this picks among all
            // five cases, 0 to 4.
            int whatUpgrade = Random.Range(0, 5);
            int flyToUpgrade = 0;
            Debug.Log(whatUpgrade);
            switch (whatUpgrade)
            {
                case 0:
                    //spawn fly
                    
                    gm.esa.spawnPrefab();
                    
                    break;

                case 1:
                    //force upgrade
                    foreach (var fl in gm.Flies)
                    {
                        
                        fl.Force *= 1.05f;
                        fl.DoUpgradeAnimation();
                    }
                    break;

                case 2:
                    
                    //force upgrade
                    flyToUpgrade = Random.Range(0, gm.Flies.Count);
                    gm.Flies[flyToUpgrade].ForceMultiplier *= 1.2f;
                    gm.Flies[flyToUpgrade].DoUpgradeAnimation();
                    break;

                case 3:
                    
                    //Speed Upgrade
                    flyToUpgrade = Random.Range(0, gm.Flies.Count);
                    // Speed grows only while it is at or under 6, so it stops rising below 6 ×
                    // 1.163, which is about 6.98.
                    if (gm.Flies[flyToUpgrade].speed <= 6f)
                    {
                        gm.Flies[flyToUpgrade].speed *= 1.163f;
                        gm.Flies[flyToUpgrade].DoUpgradeAnimation();
                    }
                    break;

                case 4:
                    
                    // Bees are removed only while more than five remain.
                    if (gm.Bees.Count > 5)
                    {
                        //RemoveBee!?
                        Debug.Log("Remove Bee");
                        removeBee();
                    }
                    break;
            }

            
        }

        
    }
    void removeBee()
    {
        Debug.Log("Removing Bee");
        int beeToRemove = Random.Range(0, gm.Bees.Count);
        var bee = gm.Bees[beeToRemove];
        // The bee leaves the master list and both pools before its object is destroyed, so no
        // later pick can reach it.
        gm.Bees.Remove(bee);

        if (gm.pm.freeBees.Contains(bee))
        {
            gm.pm.freeBees.Remove(bee);
        }

        if (gm.pm.usedBees.Contains(bee))
        {
            gm.pm.usedBees.Remove(bee);
        }
        Destroy(bee.gameObject);
    }
}
