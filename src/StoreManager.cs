/*
 * Counts player and enemy hits during gameplay, turns player hits into money and sells upgrades
 * for it. Hits count only while gm.gamePlaying is true, and FlushHits moves each round's counts
 * into the totals before zeroing them. Every purchase rechecks the condition setActiveButtons used
 * for its button, deducts the price, refreshes the money text and calls setActiveButtons again so
 * the buttons follow the new balance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StoreManager : MonoBehaviour
{
    public GameManager gm;

    [SerializeField]
    int totalPlayerHits = 0;

    [SerializeField]
    int totalEnemyHits = 0;

    [SerializeField]
    int currentPlayerHits = 0;

    [SerializeField]
    int currentEnemyHits = 0;

    public int money = 0;

    /// <summary>
    /// The cheat flag adds 50 hits at once instead of one; either way the on-screen count is
    /// refreshed.
    /// </summary>
    public void addPlayerHit(bool cheat=false)
    {
        if (gm.gamePlaying)
        {
            if(cheat)
            {
                currentPlayerHits+=50;
            }
            else
            {
                currentPlayerHits++;
            }
            gm.um.setCurrentPlayerHitText(currentPlayerHits);
        }
    }

    public void addEnemyHit()
    {
        if (gm.gamePlaying)
        {
            currentEnemyHits++;
            gm.um.setCurrentEnemyHitText(currentEnemyHits);
        }
    }

    /// <summary>
    /// Only player hits earn money: with 30 money and 12 current player hits, money becomes 42,
    /// while enemy hits go only to their total.
    /// </summary>
    public void FlushHits()
    {
        totalPlayerHits += currentPlayerHits;
        money += currentPlayerHits;

        totalEnemyHits += currentEnemyHits;

        gm.um.setCurrentMoneyText(money);

        resetCurrentHits();
    }

    private void resetCurrentHits()
    {
        currentPlayerHits = 0;
        currentEnemyHits = 0;
        gm.um.setCurrentPlayerHitText(currentPlayerHits);
        gm.um.setCurrentEnemyHitText(currentEnemyHits);
    }

    public void closeStore()
    {
        gm.StartGameplay();
    }

    /// <summary>
    /// All buttons except index 6 are disabled first and then re-enabled by price; button 5 is
    /// always enabled, and button 6 keeps whatever state it already had.
    /// </summary>
    public void setActiveButtons()
    {
        for(int x = 0; x < gm.um.buttons.Count; x++)
        {
            if(x == 6)
            {
                continue;
            }

            gm.um.buttons[x].interactable = false;
        }

        if (money >= 50 && gm.Bees.Count <=150)
        {
            gm.um.buttons[0].interactable = true;
        }

        if (money >= 100)
        {
            gm.um.buttons[1].interactable = true;
        }

        if (money >= 200)
        {
            gm.um.buttons[2].interactable = true;
        }

        if (money >= 80)
        {
            gm.um.buttons[3].interactable = true;
        }

        // Requires more than five flies, the same test RemoveFlyUpgrade makes, so at least five
        // remain after a removal.
        if (money >= 250 && gm.Flies.Count > 5)
        {
            gm.um.buttons[4].interactable = true;
        }

        if (money >= 300)
        {
            gm.um.buttons[7].interactable = true;
        }

        gm.um.buttons[5].interactable = true;
    }

    public void AddBeeUpgrade()
    {
        if (money >= 50 && gm.Bees.Count <= 150)
        {
            money -= 50;
            gm.psa.spawnPrefab(false);
            gm.um.setCurrentMoneyText(money);
            setActiveButtons();
        }
    }

    public void BasePowerUpgrade()
    {
        if (money >= 100)
        {
            Debug.Log("Base Power Upgrade");
            money -= 100;
            foreach (Bee b in gm.Bees)
            {
                // Compounds with each purchase: a force of 10 becomes 10.5, then 11.025.
                b.Force *= 1.05f;
                b.DoUpgradeAnimation();
            }
            gm.um.setCurrentMoneyText(money);
            setActiveButtons();
        }
    }

    public void PowerMultiplierUpgrade()
    {
        if (money >= 200)
        {
            money -= 200;
            // Integer Random.Range excludes its upper bound, so x stays below gm.Bees.Count.
            int x = Random.Range(0, gm.Bees.Count);
            gm.Bees[x].ForceMultiplier *= 1.2f;
            gm.Bees[x].DoUpgradeAnimation();
            gm.um.setCurrentMoneyText(money);
            setActiveButtons();
        }
    }

    public void BeeSpeedUpgrade()
    {
        if(money >= 80)
        {
            money -= 80;
            int x = Random.Range(0, gm.Bees.Count);
            // Only bees at speed 6 or below are raised, so 5 becomes about 5.82; the 80 is
            // deducted whichever bee is picked.
            if (gm.Bees[x].speed <= 6)
            {
                gm.Bees[x].speed *= 1.163f;
                gm.Bees[x].DoUpgradeAnimation();
            }
            gm.um.setCurrentMoneyText(money);
            setActiveButtons();
        }
    }

    public void RemoveFlyUpgrade()
    {
        if(money >= 250 && gm.Flies.Count > 5)
        {
            money -= 250;
            int x = Random.Range(0, gm.Flies.Count);
            Fly f = gm.Flies[x];
            // The fly leaves gm.Flies and both of em's fly lists before its object is destroyed,
            // so none of them keeps a reference to it.
            gm.Flies.Remove(f);
            if (gm.em.freeFlies.Contains(f))
            {
                gm.em.freeFlies.Remove(f);
            }
            if (gm.em.usedFlies.Contains(f))
            {
                gm.em.usedFlies.Remove(f);
            }
            Destroy(f.gameObject);
            gm.um.setCurrentMoneyText(money);
            setActiveButtons();
        }
    }

    public void CreateClicker()
    {
        if(money >= 300)
        {
            money -= 300;
            gm.psa.spawnPrefab(true);
            gm.um.setCurrentMoneyText(money);
            setActiveButtons();
        }
    }
}
