using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The playing screen: shows a word and takes the Right or Wrong answer. Ten right answers finish
/// a stage; a wrong one ends the game.
/// </summary>
public class PlayingUI : MonoBehaviour
{
    const int wordsPerStage = 10;
    GameManager gm;
    StageManager stageManager;
    AdManager adManager;
    Text wordText;
    string shownWord;
    int rightAnswers;

    void Start()
    {
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        stageManager = GameObject.Find("Levels").GetComponent<StageManager>();
        adManager = GameObject.Find("AdManager").GetComponent<AdManager>();
        wordText = GameObject.Find("Word").GetComponent<Text>();
        ShowNextWord();
    }

    void ShowNextWord()
    {
        shownWord = gm.GenerateWord();
        wordText.text = shownWord;
    }

    /// <summary>
    /// A misspelling that is itself a word counts as right.
    /// </summary>
    bool IsShownWordRight()
    {
        return gm.GetWrongWord() == null || shownWord.Equals(gm.GetCorrectWord()) || gm.isWordInDB(shownWord);
    }

    public void OnRightButtonPressed()
    {
        Answer(IsShownWordRight());
    }

    public void OnWrongButtonPressed()
    {
        Answer(!IsShownWordRight());
    }

    void Answer(bool correct)
    {
        if (!correct)
        {
            stageManager.ResetStage();
            if (PlayerPrefs.GetInt("RemoveAds") == 0)
            {
                adManager.ShowInterstitial();
            }
            AnimationControl.LoadScene("Game_Over", 1.0f);
        }
        else if (++rightAnswers < wordsPerStage)
        {
            ShowNextWord();
        }
        else
        {
            stageManager.ReachNextStage();
            AnimationControl.LoadScene("Next_Stage", 1.0f);
        }
    }
}
