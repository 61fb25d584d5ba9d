/*
 * Fires a player hit by making a random bee from freeBees attack, but only while gameplay runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    public List<Bee> freeBees;
    public List<Bee> usedBees;
    public GameManager gm;

    public void ProcessHit()
    {
        if (gm.gamePlaying && freeBees.Count > 0)
        {
            int beeToUse = Random.Range(0, freeBees.Count);
            freeBees[beeToUse].DoAttack();
        }
    }
}
