/*
 * Places a new bee, clicker or fly at a free random spot near its offset and registers it in
 * GameManager's lists and with that side's manager. type picks the side, and clicker only matters
 * on the player side.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
    public GameManager gm;
    public Vector2 offset;
    public string type = "player";

    // Start is called before the first frame update
    void Start()
    {
    }

    public void spawnPrefab(bool clicker = false)
    {
        Vector2 newPos;
        if (clicker)
        {
            newPos = FindPoint(true);
        }
        else
        {
            newPos = FindPoint();
        }
        
        if(type == "player")
        {
            if (!clicker)
            {
                var bee = Instantiate(Resources.Load("Bee"), newPos, Quaternion.identity) as GameObject;
                Bee newBee = bee.GetComponent<Bee>();
                // Each existing bee cuts the new bee's force by 3 percent, with a floor of 50.
                // With 10 bees a Force of 100 becomes 70; with 20 bees it becomes 40 and is raised
                // to 50.
                newBee.Force *= ((100f - (gm.Bees.Count * 3))/100f);
                if (newBee.Force < 50) { newBee.Force = 50f; }
                newBee.VectorOffset = newPos;
                gm.Bees.Add(newBee);
                gm.pm.freeBees.Add(newBee);
            }
            else
            {
                var clkr = Instantiate(Resources.Load("Clicker"), newPos, Quaternion.identity) as GameObject;
                // Clickers are not added to a list here; a Clicker adds itself to BeeClickers on
                // its first Update.
                clkr.transform.position = new Vector2(newPos.x - 3.2f, newPos.y);
            }
            
        }
        else if (type == "enemy")
        {
            var fly = Instantiate(Resources.Load("Fly"), newPos, Quaternion.identity) as GameObject;
            Fly newFly = fly.GetComponent<Fly>();
            newFly.VectorOffset = newPos;
            gm.Flies.Add(newFly);
            gm.em.freeFlies.Add(newFly);
        }
    }

    Vector2 FindPoint(bool small = false)
    {
        Vector2 location = new Vector2();
        int maxLoops = 0;
        // Tries random points within radius 2.5 around offset, or 1.5 when small, and keeps the
        // first one whose tiny downward raycast hits no collider. After 101 misses it returns the
        // zero vector.
        while (location.x == 0)
        {
            Vector2 tempVector;
            if (small)
            {
                tempVector = Random.insideUnitCircle * 1.5f;
            }
            else
            {
                tempVector = Random.insideUnitCircle * 2.5f;
            }
            tempVector.x += offset.x;
            tempVector.y += offset.y;


            RaycastHit2D hitInfo = Physics2D.Raycast(tempVector, -Vector2.up, 0.01f);
            if (hitInfo.collider == null)
            {
                location = tempVector;
            }
            maxLoops++;

            if (maxLoops > 100) { break; }
        }

        return location;
    }
}
