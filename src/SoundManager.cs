using UnityEngine;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Toggles the global pause flag and the "Sound" icon with it.
    /// </summary>
    public void OnMuteButtonPressed()
    {
        AudioListener.pause = !AudioListener.pause;
        Text soundIcon = GameObject.Find("Sound").GetComponent<Text>();
        if (AudioListener.pause)
        {
            soundIcon.text = "\uF026";
        }
        else
        {
            soundIcon.text = "\uF028";
        }
    }
}
