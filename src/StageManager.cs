using UnityEngine;

/// <summary>
/// The stage of the current game, kept across scene loads; the highest one reached is saved as
/// "highStage".
/// </summary>
public class StageManager : MonoBehaviour
{
    static int stage = 1;

    public int GetStage()
    {
        return stage;
    }

    public void ReachNextStage()
    {
        stage++;
        if (stage > PlayerPrefs.GetInt("highStage"))
        {
            PlayerPrefs.SetInt("highStage", stage);
        }
    }

    public void ResetStage()
    {
        stage = 1;
    }
}
