using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Automatic bee that triggers a player hit every clickAtTime seconds of play, for life clicks.
/// </summary>
public class Clicker : MonoBehaviour
{
    public GameManager gm;
    float elapsedTime = 0;
    private float clickAtTime = 3f;
    bool enrolled = false;
    public Vector2 vectorOffset;
    private int life = 350;
    bool animating = false;
    public TextMesh lifeCountText;

    // Start is called before the first frame update
    void Start()
    {
        gm = FindObjectOfType<GameManager>();
        UpdateLifeCounterText();
    }

    // Update is called once per frame
    void Update()
    {
        // Enrolment happens on the first Update rather than in Start.
        if (!enrolled)
        {
            gm.BeeClickers.Add(this);
            enrolled = true;
        }

        if (gm.gamePlaying)
        {
            // The timer only advances while gameplay runs, so pauses between rounds do not count
            // toward the next click.
            if (elapsedTime > clickAtTime)
            {
                DoClick();
            }

            elapsedTime += Time.deltaTime;
        }
    }

    void UpdateLifeCounterText()
    {
        lifeCountText.text = life.ToString();
    }

    void DoClick()
    {
        Debug.Log(life);
        if (!animating)
        {
            animating = true;
            elapsedTime = 0f;
            // Destroy takes effect at the end of the frame, so the call ends here to fire no
            // further hit.
            if (life <= 0)
            {
                Debug.Log("Destroying");
                Destroy(gameObject);
                gm.BeeClickers.Remove(this);
                return;
            }
            
            
            life -= 1;
            
            UpdateLifeCounterText();

            gm.am.PlayClip("Swoop");
            gm.pm.ProcessHit();

            animating = false;
        }
    }
}
