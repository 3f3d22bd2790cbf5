/*
 * Runs a nine-day daily reward cycle stored in PlayerPrefs. Start decides from the saved day, date
 * and claim flag whether to advance, keep or reset the day, then draws the claimed slots and saves
 * the state back. Claiming adds lives and records today as claimed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DailyRewardsUI : MonoBehaviour {
	public Sprite rewardPlus2Gold;
	public Sprite rewardPlus10Gold;
	/// <summary>
	/// Start fills only indices 0 to 8, so rewardsObject needs at least nine entries.
	/// </summary>
	private Image[] rewardsImage = new Image[10];
	private Text[] rewardsText = new Text[10];
	public LifeManager lifeManager;
	public GameObject[] rewardsObject;

	private Button claimButton;

	private int currentDay;

    [SerializeField] private GameObject rewardClaimedPanel;
    [SerializeField] private Image rewardClaimedImage;

	void Start(){
		claimButton = GameObject.Find ("Gold claim button").GetComponent<Button> ();
		currentDay = PlayerPrefs.GetInt ("currentDay", 0);
		// The default date lies far in the past, so a first run falls into the reset branch.
		String dateString = PlayerPrefs.GetString ("rewardsDate", "01 / 01 / 1970 00:00:00");
		DateTime lastClaimedDate = DateTime.Parse (dateString);

		//if the claim was the day before today
		//then continue claiming
		//else start again at day 0

		DateTime lastClaimedPlus1Day = lastClaimedDate.AddDays (1);
		// Advances only if yesterday was claimed. For example, day 3 claimed yesterday becomes day
		// 4.
		if (lastClaimedPlus1Day.Equals (DateTime.Now.Date) && PlayerPrefs.GetInt ("rewardClaimed", 0) == 1) {
			currentDay = currentDay + 1;
			PlayerPrefs.SetInt ("rewardClaimed", 0);
		} else if (!lastClaimedDate.Equals (DateTime.Now.Date)) {
			currentDay = 0;
			PlayerPrefs.SetInt ("rewardClaimed", 0);
		}

		// After day index 8 is claimed, the next day wraps back to 0.
		if (currentDay == 9) {
			currentDay = 0;
			PlayerPrefs.SetInt ("rewardClaimed", 0);
		}
			
			
		for (int i = 0; i < 9; i++) {
			rewardsImage [i] = rewardsObject [i].GetComponent<Image> ();
			rewardsText [i] = rewardsObject [i].GetComponentInChildren<Text> ();
		}

		if (currentDay != 0) {
			for (int i = 0; i < currentDay; i++) {
				// Earlier days are dimmed to 0.6 alpha.
				rewardsImage [i].color = new Color (1.0f, 1.0f, 1.0f, 0.6f);
				rewardsText [i].text = "CLAIMED";
			}

			// Index 8 shows the 10-gold sprite, matching addLives(10) below.
			if (currentDay != 8) {
				rewardsImage [currentDay].sprite = rewardPlus2Gold;
			} else {
				rewardsImage [currentDay].sprite = rewardPlus10Gold;
				rewardClaimedImage.sprite = rewardPlus10Gold;
			}
				
		} else {
			rewardsImage [currentDay].sprite = rewardPlus2Gold;
		}
			
		// Already claimed today, so the button is disabled.
		if (PlayerPrefs.GetInt ("rewardClaimed", 0) == 1) {
			UpdateRewardsDisplay ();
		}
		PlayerPrefs.SetInt ("currentDay", currentDay);
		// Today is saved even without a claim. The next day then fails the claimed check and
		// resets to 0.
		PlayerPrefs.SetString ("rewardsDate", DateTime.Today.Date.ToString());
	}

	public void OnClaimButtonPressed(){
        if (currentDay != 8)
        {
            lifeManager.addLives(2);
        }
        else
        {
            lifeManager.addLives(10);
        }

		lifeManager.UpdateLivesDisplay ();
		UpdateRewardsDisplay ();
		PlayerPrefs.SetString ("rewardsDate", DateTime.Today.Date.ToString());
		PlayerPrefs.SetInt ("rewardClaimed", 1);
        rewardClaimedPanel.SetActive(true);
	}

	void UpdateRewardsDisplay(){
		rewardsImage [currentDay].color = new Color (1.0f, 1.0f, 1.0f, 0.6f);
		rewardsText [currentDay].text = "CLAIMED";
		// Disables the Button component, which stops a second claim until Start runs again.
		claimButton.enabled = false;
	}

	public void LoadMainMenu(){
		AnimationControl.LoadScene ("Main_Menu", 1f);
	}

    public void OnOkButtonPressed()
    {
        GUIAnimator.GUIAnim anim = GameObject.Find("Animation").GetComponent<GUIAnimator.GUIAnim>();
        // Time and Delay of 0.5 each add up to the 1 passed to LoadScene.
        anim.m_MoveOut.Time = .5f;
        anim.m_MoveOut.Delay = .5f;
        AnimationControl.LoadScene("Main_Menu", 1f);
    }
}
