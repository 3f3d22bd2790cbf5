/*
 * Shows the stage number on an interstitial screen and returns to the Playing scene after 1.1
 * seconds. StageManager must be on the same GameObject.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class NextStage : MonoBehaviour
{
    StageManager stageManager;
    Text stageText;

    void Start()
    {
        stageManager = GetComponent<StageManager>();
        
        stageText = GameObject.Find("Stage").GetComponent<Text>();
        // If GameObject.Find returned null, the chained call would already have thrown. This check
        // catches an object that was found but has no Text component.
        if (stageText == null)
        {
            throw new System.Exception("stage text not found");
        }
        Invoke("UpdateStage", 0.0f);
        Invoke("BackToPlayingScene", 1.1f);
    }

    void UpdateStage()
    {
        stageText.text = "Stage " + stageManager.GetStage();
    }

    void BackToPlayingScene()
    {
        AnimationControl.LoadScene("Playing", 1.0f);
    }
}
