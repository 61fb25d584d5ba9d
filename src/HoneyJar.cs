using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Records its scene start pose at Start for the reset after each round.
/// </summary>
public class HoneyJar : MonoBehaviour
{
    public GameManager gm;
    public Rigidbody2D rb;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        gm.StartingHoneyJarPosition = transform.position;
        gm.StartingHoneyJarRotation = transform.rotation;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Hit(bool isLeftSideHit, float force, string insect)
    {
        gm.am.PlayClip("Glass Ping");

        if (!isLeftSideHit)
        {
            // Hits from the right side push the jar the other way along its local right axis.
            force *= -1f;
        }
            
        // Uses transform.right, so the push direction tilts with the jar's rotation.
        rb.AddForce(transform.right * force);

        //figure out which insect we're talking about
        switch (insect)
        {
            case "Bee":
                gm.sm.addPlayerHit(false);
                break;

            case "Fly":
                gm.sm.addEnemyHit();
                break;

            default:
                Debug.Log("Unknown insect!");
                break;
        }
    }
}
