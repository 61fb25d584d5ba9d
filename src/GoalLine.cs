/*
 * Trigger zones that watch for the jar. RightGoalLine marks the player's win, and TableReset ends
 * the round. Each zone latches once per round until StartGameplay clears the flags.
 */
using UnityEngine;

public class GoalLine : MonoBehaviour
{
    public GameManager gm;
    public bool collidedWithHoneyJar = false;
    public bool advancingLevel = false;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!collidedWithHoneyJar && collision.name == "HoneyJar")
        {
            collidedWithHoneyJar = true;

            if (name == "RightGoalLine")
            {
                gm.isLeftSideWinner = true;
            }
            else if (name == "TableReset")
            {
                
                // The winner is decided by whether RightGoalLine fired before this.
                if (!advancingLevel)
                {
                    advancingLevel = true;
                    gm.ProcessWinCondition();
                }
                

                gm.am.PlayClip("Jar Glass Break");
            }
        }
    }
}
