/*
 * Drives one fly, mirroring the bee on the other side of the honey jar. It rests three units to
 * the right of the jar and attacks the jar's right edge. While it attacks it sits in the
 * EnemyManager's usedFlies collection instead of freeFlies. FixedUpdate snaps it back to rest
 * every physics step unless the attack coroutine has set animating.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Fly : MonoBehaviour
{
    EnemyManager em;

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
    /// If no HoneyJar or EnemyManager exists, FindObjectOfType returns null and the following call
    /// throws.
    /// </summary>
    private void Awake()
    {
        hj = FindObjectOfType<HoneyJar>().GetComponent<HoneyJar>();
        em = FindObjectOfType<EnemyManager>().GetComponent<EnemyManager>();
    }

    private void Start()
    {
        RippleSprite.GetComponent<SpriteRenderer>().color = Color.clear;
        UpgradeSprite.GetComponent<SpriteRenderer>().color = Color.clear;
    }

    public void DoAttack()
    {
        // Gives the seconds per leg: speed 2 gives 1 - 2/8 = 0.75. At speed 8 or above it is zero
        // or negative, so the fly hits without moving.
        float time = 1 - speed / 8;
        // The target is the jar's right edge (its centre plus half the sprite width), kept at the
        // fly's current height.
        Vector2 endPos = new Vector2(hj.transform.position.x + hj.GetComponent<SpriteRenderer>().bounds.size.x / 2, this.transform.position.y);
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
        // Only x follows the jar. The y value is taken straight from the offset.
        position.x = hj.transform.position.x + 3 + VectorOffset.x;
        position.y = VectorOffset.y;

        transform.position = position;
    }

    public void DoUpgradeAnimation()
    {
        Vector2 offsetPositon = new Vector2(UpgradeSprite.transform.position.x, UpgradeSprite.transform.position.y + 0.2f);
        MyCoRoutine = UpgradeAnimation(UpgradeSprite.transform.position, offsetPositon, 0.5f);
        StartCoroutine(MyCoRoutine);
    }

    private IEnumerator AttackMovement(Vector2 startPosition, Vector2 endPosition, float time)
    {
        // The fly is listed as used for the whole outbound leg, flash and return, and becomes free
        // again only at the end.
        em.usedFlies.Add(this);
        em.freeFlies.Remove(this);
        animating = true;
        float elapsedTime = 0f;
        while (elapsedTime < time)
        {
            transform.position = Vector2.Lerp(startPosition, endPosition, (elapsedTime / time));
            elapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        elapsedTime = 0f;
        RippleSprite.GetComponent<SpriteRenderer>().color = Color.red;
        // Hits the jar once, when the fly arrives, with Force times ForceMultiplier. Unlike the
        // bee, it passes false and "Fly".
        hj.Hit(false, Force * ForceMultiplier, "Fly");
        while (elapsedTime < 0.075f)
        {
            elapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        RippleSprite.GetComponent<SpriteRenderer>().color = Color.clear;

        elapsedTime = 0f;
        while (elapsedTime < time)
        {
            // The return leg reverses the outbound lerp over the same time. Afterwards
            // FixedUpdate's snap takes over again.
            transform.position = Vector2.Lerp(endPosition, startPosition, (elapsedTime / time));
            elapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        animating = false;
        em.usedFlies.Remove(this);
        em.freeFlies.Add(this);
    }

    private IEnumerator UpgradeAnimation(Vector2 startPosition, Vector2 endPosition, float time)
    {
        // The flag makes overlapping upgrade calls do nothing until the current float finishes.
        if (!upgradeAnimating)
        {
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
            // Puts the sprite back where it started, so repeated upgrades rise from the same spot.
            UpgradeSprite.transform.position = startPosition;
            upgradeAnimating = false;
        }
    }
}
