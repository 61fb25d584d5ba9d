/*
 * Writes hit, money and level values into their text fields and shows or hides the panel and the
 * credits; StoreManager calls the value setters whenever its counts change.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public Text currentPlayerHitText;
    public Text currentEnemyHitText;
    public Text currentMoneyText;
    public Text currentLevelText;
    public GameObject panel;
    public GameManager gm;
    public List<Button> buttons;
    public GameObject credits;

    public void setCurrentPlayerHitText(int amt)
    {
        currentPlayerHitText.text = "You: " + amt.ToString();
    }
    public void setCurrentEnemyHitText(int amt)
    {
        currentEnemyHitText.text = "Enemy: " + amt.ToString();
    }
    public void setCurrentMoneyText(int amt)
    {
        currentMoneyText.text = "$"+amt.ToString();
    }

    public void setLevelText()
    {
        currentLevelText.text = "Level: " + gm.currentLevel.ToString();
    }

    /// <summary>
    /// Hides the panel before handing control back to gm.StartGameplay.
    /// </summary>
    public void closeStore()
    {
        panel.SetActive(false);
        gm.StartGameplay();
    }

    /// <summary>
    /// Pass the current visibility: true hides the credits and returns false, so the result can be
    /// stored as the new state.
    /// </summary>
    public bool toggleCredits(bool active)
    {
        if (active)
        {
            credits.gameObject.SetActive(false);
            return false;
        }
        else
        {
            credits.gameObject.SetActive(true);
            return true;
        }
    }
}
