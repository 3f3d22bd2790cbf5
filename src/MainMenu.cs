/*
 * Fills in the main menu. It shows the best stage from PlayerPrefs and wires the mute button to
 * the SoundManager. It marks remove-ads as bought when its flag is set, and hides the daily reward
 * button once today's reward has been claimed. The public methods are button handlers that change
 * scene or start a purchase.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    Text stageText;
    SoundManager soundManager;
    Text soundIcon;
    Button muteButton;
    Image noAdsImage;
    [SerializeField]
    Sprite noAdsImageBought;
    Button noAdsButton;
    GameObject dailyRewardsObject;

    // Start is called before the first frame update
    void Start()
    {
        soundManager = GameObject.Find("Sound Manager").GetComponent<SoundManager>();
        stageText = GameObject.Find("Stage Value").GetComponent<Text>();
        soundIcon = GameObject.Find("Sound").GetComponent<Text>();
        muteButton = GameObject.Find("Sound").GetComponent<Button>();
        // A missing highStage key reads as 0.
        stageText.text = "" + PlayerPrefs.GetInt("highStage");
        muteButton.onClick.AddListener(soundManager.OnMuteButtonPressed);
        GameObject adsObject = GameObject.Find("Ads");
        noAdsImage = adsObject.GetComponent<Image>();
        noAdsButton = adsObject.GetComponent<Button>();
        dailyRewardsObject = GameObject.Find("Daily Reward");
        if (PlayerPrefs.GetInt("RemoveAds", 0) == 1)
        {
            noAdsButton.enabled = false;
            noAdsImage.sprite = noAdsImageBought;
        }
        if (AudioListener.pause)
        {
            soundIcon.text = "\uF026";
        }
        else
        {
            soundIcon.text = "\uF028";
        }
        string dateString = PlayerPrefs.GetString("rewardsDate", "01 / 01 / 1970 00:00:00");
        // DateTime.Parse reads the string using the current culture's rules.
        DateTime rewardsDate = DateTime.Parse(dateString);
        // Equals compares the full value, including time of day. DateTime.Today has no time part,
        // so the button hides only when the flag is 1 and the stored value is exactly today's
        // midnight.
        if(PlayerPrefs.GetInt("rewardClaimed", 0) == 1 && rewardsDate.Equals(DateTime.Today))
        {
            dailyRewardsObject.SetActive(false);
        }
    }

    public void LoadGame()
    {
        AnimationControl.LoadScene("Playing", 1.0f);
    }

    public void LoadStore()
    {
        AnimationControl.LoadScene("Store", 1.0f);
    }

    public void BuyRemoveAds()
    {
        Purchaser.instance.BuyRemoveAds();
    }
    public void ShowLeaderboard()
    {
        SocialScript.ShowLeaderboardUI();
    }

    public void LoadDailyRewards()
    {
        AnimationControl.LoadScene("Daily Rewards", 1.0f);
    }
}
