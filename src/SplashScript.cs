/*
 * Leaves the start screen on the first call by hiding the prompt and starting gameplay; later
 * calls do nothing.
 */
using UnityEngine;

public class SplashScript : MonoBehaviour
{
    public GameObject SpaceToBegin;
    public GameManager gm;
    bool passedSplash;


    public void PassBeginScreen()
    {
        if (!passedSplash)
        {
            passedSplash = true;
            SpaceToBegin.SetActive(false);
            gm.StartGameplay();
        }
    }
}
