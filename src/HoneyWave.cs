/*
 * When a level is won, moves the wave 90 units left over two seconds and then snaps it back.
 * Button 6 of the UI stays disabled meanwhile.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HoneyWave : MonoBehaviour
{
    IEnumerator MyCoRoutine;
    UnityEngine.UI.Button storeCloseButton;
    public bool runningAnimation;
    public GameManager gm;

    public void DoWaveAnimation()
    {
        Vector2 endPosition = new Vector2(transform.position.x - 90, transform.position.y);
        MyCoRoutine = DoMove(transform.position, endPosition, 2);
        StartCoroutine(MyCoRoutine);
    }

    IEnumerator DoMove(Vector2 startPosition, Vector2 endPosition, float time)
    {
        gm.um.buttons[6].interactable = false;
        runningAnimation = true;
        float elapsedTime = 0;
        while (elapsedTime < time)
        {
            // The fraction stays below 1, so the last frame stops short of endPosition before the
            // reset.
            transform.position = Vector2.Lerp(startPosition, endPosition, (elapsedTime / time));
            elapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        // Returning to startPosition readies the wave for the next win.
        transform.position = startPosition;
        runningAnimation = false;
        gm.um.buttons[6].interactable = true;
    }
}
