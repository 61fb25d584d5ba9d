/*
 * Drives one bee that rests at an offset to the left of the honey jar, lunges to the jar's edge
 * when told to attack, hits it, and flies back. FixedUpdate holds the bee at its rest spot except
 * while the attack coroutine has the animating flag set. For the length of each attack the bee
 * sits in the PlayerManager's used collection instead of its free one. A separate coroutine floats
 * the upgrade sprite upward as a short effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Bee : MonoBehaviour
{
    PlayerManager pm;

    private HoneyJar hj;

    public float speed = 1;
    public float Force;
    public float ForceMultiplier;
    public Vector2 VectorOffset;

    IEnumerator MyCoRoutine;
    IEnumerator MyCoRoutine2;

    bool animating;

    public GameObject RippleSprite;
    public GameObject UpgradeSprite;
    bool upgradeAnimating;

    /// <summary>
    /// Needs a HoneyJar and a PlayerManager in the scene, or the GetComponent calls throw.
    /// </summary>
    private void Awake()
    {
        hj = FindObjectOfType<HoneyJar>().GetComponent<HoneyJar>();
        pm = FindObjectOfType<PlayerManager>().GetComponent<PlayerManager>();
    }

    private void Start()
    {
        // Both effect sprites start hidden and are coloured only while their coroutine runs.
        RippleSprite.GetComponent<SpriteRenderer>().color = Color.clear;
        UpgradeSprite.GetComponent<SpriteRenderer>().color = Color.clear;
    }

    public void DoUpgradeAnimation()
    {
        Vector2 offsetPositon = new Vector2(UpgradeSprite.transform.position.x, UpgradeSprite.transform.position.y + 0.2f);
        MyCoRoutine = UpgradeAnimation(UpgradeSprite.transform.position, offsetPositon, 0.5f);
        StartCoroutine(MyCoRoutine);
    }

    public void DoAttack()
    {
        // Sets the length of each leg in seconds: speed 1 gives 0.875 and speed 4 gives 0.5. At
        // speed 8 or more it is zero or less, so both movement loops are skipped and the hit lands
        // at once.
        float time = 1 - speed / 8;
        // The target is the jar's left edge (its centre minus half the sprite width), at the bee's
        // own height.
        Vector2 endPos = new Vector2(hj.transform.position.x - hj.GetComponent<SpriteRenderer>().bounds.size.x / 2, this.transform.position.y);
        MyCoRoutine = AttackMovement(transform.position, endPos, time);
        StartCoroutine(MyCoRoutine);
    }

    private void FixedUpdate()
    {
        if (!animating)
        {
            UpdatePosition();
        }
    }

    void UpdatePosition()
    {
        Vector2 position;
        // The rest spot is three units left of the jar, shifted by the offset. The y value comes
        // from the offset alone.
        position.x = hj.transform.position.x - 3 + VectorOffset.x;
        position.y = VectorOffset.y;

        transform.position = position;
    }

    private IEnumerator AttackMovement(Vector2 startPosition, Vector2 endPosition, float time)
    {
        pm.usedBees.Add(this);
        pm.freeBees.Remove(this);
        // Keeps FixedUpdate from snapping the bee back to rest while the lerp moves it.
        animating = true;
        float elapsedTime = 0f;
        while (elapsedTime < time)
        {
            transform.position = Vector2.Lerp(startPosition, endPosition, (elapsedTime / time));
            elapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        elapsedTime = 0f;
        // The ripple flashes red for at least 0.075 seconds, rounded up to whole frames. Hit is
        // called once per attack, with Force times ForceMultiplier.
        RippleSprite.GetComponent<SpriteRenderer>().color = Color.red;
        hj.Hit(true, Force * ForceMultiplier, "Bee");
        while (elapsedTime < 0.075f)
        {
            elapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        RippleSprite.GetComponent<SpriteRenderer>().color = Color.clear;

        elapsedTime = 0f;
        while (elapsedTime < time)
        {
            transform.position = Vector2.Lerp(endPosition, startPosition, (elapsedTime / time));
            elapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        animating = false;
        pm.usedBees.Remove(this);
        pm.freeBees.Add(this);
    }

    private IEnumerator UpgradeAnimation(Vector2 startPosition, Vector2 endPosition, float time)
    {
        if (!upgradeAnimating)
        {
            // A second call made while this one runs ends at once and does nothing.
            upgradeAnimating = true;
            float elapsedTime = 0f;
            UpgradeSprite.GetComponent<SpriteRenderer>().color = Color.white;
            while (elapsedTime < time)
            {
                UpgradeSprite.transform.position = Vector2.Lerp(startPosition, endPosition, (elapsedTime / time));
                elapsedTime += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }
            UpgradeSprite.GetComponent<SpriteRenderer>().color = Color.clear;
            UpgradeSprite.transform.position = startPosition;
            upgradeAnimating = false;
        }
    }
}
