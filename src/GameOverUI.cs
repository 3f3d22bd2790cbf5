/*
 * Sets up a results screen. It looks up UI objects by name, colors the score with the background
 * gradient's base color, and wires the mute and remove-ads buttons. In the Game_Over scene it
 * reads the last words from the persisting GameManager. It then shows either the misspelling
 * beside its correct form or, when the word was spelled right, that word with a notice. The public
 * methods are button handlers that change scene or start a purchase.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class GameOverUI : MonoBehaviour
{
    Text scoreText, wrongWord, wrongWordText, correctWord, correctWordText;
    GameManager gm;
    GradientBackground gradient;
    SoundManager soundManager;
    AdManager adManager;
    Button muteButton;
    Image noAdsImage;
    [SerializeField]
    Sprite noAdsImageBought;
    Button noAdsButton;
    Text soundIcon;

    void Start()
    {
        // Each lookup is wrapped because GameObject.Find returns null for a missing object, and
        // the chained GetComponent then throws NullReferenceException. A found object without the
        // component instead leaves the field null, which is logged.
        try
        {
            gradient = GameObject.Find("Main Camera").GetComponent<GradientBackground>();
            if (gradient == null)
            {
                Debug.Log("gradient script not found");
            }
        }
        catch (System.NullReferenceException)
        {
            Debug.Log("main camera not found");
        }
        try
        {
            gm = GameObject.Find("GameManager").GetComponent<GameManager>();
            if(gm == null)
            {
                Debug.Log("game manager component not found");
            }
        } 
        catch(System.NullReferenceException)
        {
            Debug.Log("game manager object not found");
        }
        try
        {
            scoreText = GameObject.Find("Score value").GetComponent<Text>();
            if(scoreText == null)
            {
                Debug.Log("score text component not found");
            }
        }
        catch (System.NullReferenceException)
        {
            Debug.Log("score value object not found");
        }
        try
        {
            adManager = GameObject.Find("AdManager").GetComponent<AdManager>();
            if (adManager == null)
            {
                Debug.Log("ad manager component not found");
            }
        }
        catch (System.NullReferenceException)
        {
            Debug.Log("ad manager object not found");
        }
        // Runs after the lookups of gradient and scoreText above, since it reads both.
        SetScoreColor();
        if (SceneManager.GetActiveScene().name.Equals("Game_Over"))
        {
            try
            {
                wrongWordText = GameObject.Find("Wrong Word Text").GetComponent<Text>();
                if (wrongWordText == null)
                {
                    Debug.Log("Wrong word text component not found");
                }
            }
            catch (System.NullReferenceException)
            {
                Debug.Log("Wrong word text object not found");
            }

            try
            {
                wrongWord = GameObject.Find("Wrong Word").GetComponent<Text>();
                if (wrongWord == null)
                {
                    Debug.Log("Wrong word component not found");
                }
            }
            catch (System.NullReferenceException)
            {
                Debug.Log("wrong word object not found");
            }
            try
            {
                correctWordText = GameObject.Find("Correct Word Text").GetComponent<Text>();
                if (correctWordText == null)
                {
                    Debug.Log("Correct word text component not found");
                }
            }
            catch (System.NullReferenceException)
            {
                Debug.Log("Correct word text component not found");
            }
            try
            {
                correctWord = GameObject.Find("Correct Word").GetComponent<Text>();
            }
            catch (System.NullReferenceException)
            {
                Debug.Log("correct word text component not found");
            }
            if (correctWord == null)
            {
                Debug.Log("Correct word not found");
            }
            else
            {
                try
                {
                    // GenerateWord sets wrongWord to null when it returned the word unchanged.
                    // ToUpper then throws here, and the catch below shows the correct word as
                    // right.
                    wrongWord.text = gm.GetWrongWord().ToUpper();
                    correctWord.text = gm.GetCorrectWord().ToUpper();
                    // Covers a non-null wrong word that matches the correct word once uppercased;
                    // it is shown the same way as a right word.
                    if(wrongWord.text.Equals(correctWord.text))
                    {
                        wrongWord.text = gm.GetWrongWord().ToUpper();
                        wrongWordText.text = "WORD WAS RIGHT";
                        correctWord.enabled = false;
                        correctWordText.enabled = false;
                    }
                }
                catch (System.NullReferenceException)
                {
                    // Reached when the last word was shown correctly spelled. The correct word
                    // goes in the wrong-word slot, its label says the word was right, and the
                    // correct-word fields are hidden.
                    wrongWord.text = gm.GetCorrectWord().ToUpper();
                    wrongWordText.text = "WORD WAS RIGHT";
                    correctWord.enabled = false;
                    correctWordText.enabled = false;
                }
            }
        }
        soundManager = GameObject.Find("Sound Manager").GetComponent<SoundManager>();
        soundIcon = GameObject.Find("Sound").GetComponent<Text>();
        muteButton = GameObject.Find("Sound").GetComponent<Button>();
        muteButton.onClick.AddListener(soundManager.OnMuteButtonPressed);

        GameObject adsObject = GameObject.Find("Ads");
        noAdsImage = adsObject.GetComponent<Image>();
        noAdsButton = adsObject.GetComponent<Button>();

        // A stored RemoveAds value of 1 disables the button and shows the bought sprite; a missing
        // key counts as 0.
        if (PlayerPrefs.GetInt("RemoveAds", 0) == 1)
        {
            noAdsButton.enabled = false;
            noAdsImage.sprite = noAdsImageBought;
        }

        // The icon glyph follows the global audio pause state, so the screen opens showing whether
        // sound is currently paused.
        if (AudioListener.pause)
        {
            soundIcon.text = "\uF026";
        }
        else
        {
            soundIcon.text = "\uF028";
        }
    }

    public void BackToMainMenu()
    {
        AnimationControl.LoadScene("Main_Menu", 1.0f);
    }

    public void BackToPlayingScene()
    {
        AnimationControl.LoadScene("Playing", 1.0f);
    }

    public void GoToStore()
    {
        AnimationControl.LoadScene("Store", 1.0f);
    }

    void SetScoreColor()
    {
        // Needs gradient and scoreText, both set by the lookups in Start.
        Color color = gradient.GetBaseColor();
        Debug.Log("color: " + color);
        scoreText.color = color;
    }

    public void BuyRemoveAds()
    {
        Purchaser.instance.BuyRemoveAds();
    }
    public void ShowLeaderboard()
    {
        SocialScript.ShowLeaderboardUI();
    }
}
