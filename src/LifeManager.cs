/*
 * Keeps the player's count of lives, stored in PlayerPrefs under Lives with 5 as the default, and
 * shows it in the Hearts text with a plus sign before any count other than zero. Spending a life
 * reloads the Playing scene, and the count is saved again when the object is destroyed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using ToastPlugin;

public class LifeManager : MonoBehaviour
{

    TextMeshProUGUI heartsText;
    int lives;
    // Start is called before the first frame update
    void Start()
    {
        lives = PlayerPrefs.GetInt("Lives", 5);
        heartsText = GameObject.Find("Hearts").GetComponent<TextMeshProUGUI>();

        if (lives == 0)
        {
            heartsText.text = "\uF004 " + lives;
        }
        else
        {
            heartsText.text = "\uF004 +" + lives;
        }
    }

    public void useLife()
    {
        // With no lives left, a toast is shown and the scene stays.
        if (lives > 0)
        {
            lives--;
            UpdateLivesDisplay();
            SceneManager.LoadScene("Playing");
        }
        else
        {
            ToastHelper.ShowToast("You don't have enough lives!", false);
        }
    }

    public void addLife()
    {
        lives++;
        UpdateLivesDisplay();
    }

    /// <summary>
    /// Changes the count without saving or refreshing the display; UpdateLivesDisplay or OnDestroy
    /// saves it later.
    /// </summary>
    public void addLives(int lives)
    {
        this.lives += lives;
    }

    public void setLives(int lives)
    {
        this.lives = lives;
    }

    public void UpdateLivesDisplay()
    {
        PlayerPrefs.SetInt("Lives", lives);
        if (lives == 0)
        {
            heartsText.text = "\uF004 " + lives;
        }
        else
        {
            heartsText.text = "\uF004 +" + lives;
        }
    }

    private void OnDestroy()
    {
        PlayerPrefs.SetInt("Lives", lives);
    }
}
