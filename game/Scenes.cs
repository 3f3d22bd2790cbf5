/*
 * Builds each scene's objects in code. Register hands the engine one builder per scene, and the
 * engine runs that builder only when the scene loads. A builder creates GameObjects, adds
 * components, fills fields and wires button clicks to methods of the scene's scripts. Scripts look
 * one another up by object name in Start, which runs on the first frame after the whole builder
 * has finished, so the order of objects inside a builder doesn't affect those lookups. The shared
 * helpers add the pieces that several scenes repeat.
 */
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Stands for the engine's scene files: in build order, each scene's objects with their
/// components, their inspector fields filled and their buttons wired.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Engine.AddScene appends, so the order of these calls gives the build index: Main_Menu is 0
    /// and Daily Rewards is 5.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("Main_Menu", MainMenuScene);
        Engine.AddScene("Playing", PlayingScene);
        Engine.AddScene("Game_Over", GameOverScene);
        Engine.AddScene("Next_Stage", NextStageScene);
        Engine.AddScene("Store", StoreScene);
        Engine.AddScene("Daily Rewards", DailyRewardsScene);
    }

    static void MainMenuScene()
    {
        // These three objects are made again on every load of the main menu; Purchaser's Start
        // destroys any copy after the first.
        Add<AdManager>("AdManager");
        Add<OneSignalStart>("OneSignalStart");
        Add<Purchaser>("Purchaser");
        Sound();
        MainMenu menu = Add<MainMenu>("MainMenu");
        // The field is private, so Serialized writes it by reflection, as a scene file would fill
        // it.
        Serialized(menu, "noAdsImageBought", new Sprite { name = "ads removed" });
        Add<Text>("Stage Value");
        Ads(menu.BuyRemoveAds);
        AddButton("Daily Reward", menu.LoadDailyRewards);
        AddButton("Play", menu.LoadGame);
        AddButton("Store", menu.LoadStore);
        AddButton("Leaderboard", menu.ShowLeaderboard);
        Animation();
    }

    static void PlayingScene()
    {
        Add<GameManager>("GameManager");
        Add<Database>("Database");
        Add<StageManager>("Levels");
        PlayingUI playing = Add<PlayingUI>("PlayingUI");
        // PlayingUI.Start finds this text by the exact name "Word".
        Add<Text>("Word");
        AddButton("Right", playing.OnRightButtonPressed);
        AddButton("Wrong", playing.OnWrongButtonPressed);
        Animation();
    }

    static void GameOverScene()
    {
        GameOverUI gameOver = ScoreScreen();
        Add<Text>("Wrong Word Text").text = "WRONG SPELLING";
        Add<Text>("Wrong Word");
        Add<Text>("Correct Word Text").text = "RIGHT SPELLING";
        Add<Text>("Correct Word");
        AddButton("Play Again", gameOver.BackToPlayingScene);
        AddButton("Store", gameOver.GoToStore);
        AddButton("Leaderboard", gameOver.ShowLeaderboard);
        // Hearts returns the LifeManager on the "Hearts" object, and this button calls its
        // useLife.
        AddButton("Use Life", Hearts().useLife);
    }

    static void NextStageScene()
    {
        Add<GradientBackground>("Main Camera");
        Add<Text>("Stage");
        // NextStage, StageManager and StageTextColor share one object, so each can reach the
        // others with GetComponent.
        GameObject nextStage = new GameObject("Next Stage");
        nextStage.AddComponent<NextStage>();
        nextStage.AddComponent<StageManager>();
        nextStage.AddComponent<StageTextColor>();
        Animation();
    }

    static void StoreScene()
    {
        ScoreScreen();
        Hearts();
        // The AdManager is looked up when the button is clicked, not when the scene is built. This
        // builder makes no AdManager, so a click needs one left from an earlier scene. With none,
        // Find returns null and the throw is logged by UnityEvent.Invoke.
        AddButton("Watch Video", () => GameObject.Find("AdManager").GetComponent<AdManager>().ShowRewardBasedVideo());
    }

    static void DailyRewardsScene()
    {
        DailyRewardsUI rewards = Add<DailyRewardsUI>("DailyRewardsUI");
        rewards.rewardPlus2Gold = new Sprite { name = "+2 gold" };
        rewards.rewardPlus10Gold = new Sprite { name = "+10 gold" };
        rewards.rewardsObject = new GameObject[9];
        // For example, i = 0 gives "Reward 1" with "Day 1" reading "+2", and i = 8 gives "Reward
        // 9" with "Day 9" reading "+10".
        for (int i = 0; i < 9; i++)
        {
            rewards.rewardsObject[i] = new GameObject("Reward " + (i + 1));
            rewards.rewardsObject[i].AddComponent<Image>();
            Add<Text>("Day " + (i + 1), rewards.rewardsObject[i]).text = i < 8 ? "+2" : "+10";
        }
        rewards.lifeManager = Hearts();
        GameObject claimedPanel = new GameObject("Reward Claimed");
        // While the panel is inactive, Engine.Enabled and GameObject.Find skip it and its
        // children, so the OK button and the claimed image stay hidden and unclickable.
        claimedPanel.SetActive(false);
        Serialized(rewards, "rewardClaimedPanel", claimedPanel);
        Serialized(rewards, "rewardClaimedImage", Add<Image>("Reward Claimed Image", claimedPanel));
        AddButton("OK", rewards.OnOkButtonPressed, claimedPanel);
        AddButton("Gold claim button", rewards.OnClaimButtonPressed);
        AddButton("Back", rewards.LoadMainMenu);
        Animation();
    }

    /// <summary>What Game_Over and Store share: background, score, sound, ads and the way back.</summary>
    static GameOverUI ScoreScreen()
    {
        // Game_Over and Store both get this shared part first, so their own texts and buttons are
        // listed after it.
        Add<GradientBackground>("Main Camera");
        GameOverUI gameOver = Add<GameOverUI>("GameOverUI");
        Serialized(gameOver, "noAdsImageBought", new Sprite { name = "ads removed" });
        Add<Text>("Score value");
        Sound();
        Ads(gameOver.BuyRemoveAds);
        AddButton("Main Menu", gameOver.BackToMainMenu);
        Animation();
        return gameOver;
    }

    static void Sound()
    {
        Add<SoundManager>("Sound Manager");
        // SoundManager finds this icon by the name "Sound".
        Add<Text>("Sound").gameObject.AddComponent<Button>();
    }

    static void Ads(UnityAction buyRemoveAds)
    {
        Add<Image>("Ads").sprite = new Sprite { name = "remove ads" };
        // Find returns the first active object with this name. That is the Image just added, since
        // each builder calls Ads once and the previous scene's objects are already destroyed.
        GameObject.Find("Ads").AddComponent<Button>().onClick.AddListener(buyRemoveAds);
    }

    static LifeManager Hearts()
    {
        return Add<TextMeshProUGUI>("Hearts").gameObject.AddComponent<LifeManager>();
    }

    static void Animation()
    {
        // AnimationControl.LoadScene takes both GUIAnim and AnimationControl from the object named
        // "Animation", so the two must stay on the same object.
        Add<GUIAnimator.GUIAnim>("Animation").gameObject.AddComponent<AnimationControl>();
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component, new()
    {
        // AddComponent only attaches the component; Awake and OnEnable come once the builder has
        // returned.
        return new GameObject(name, parent).AddComponent<T>();
    }

    static void AddButton(string name, UnityAction onClick, GameObject parent = null)
    {
        Add<Button>(name, parent).onClick.AddListener(onClick);
    }

    /// <summary>A private [SerializeField], filled as the engine's scene loader fills it.</summary>
    static void Serialized(Component component, string field, object value)
    {
        // GetField looks only at instance fields declared on the component's own runtime type. A
        // name that doesn't match makes it return null, so SetValue throws.
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
    }
}
