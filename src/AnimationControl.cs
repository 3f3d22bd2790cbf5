using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Sits on each scene's "Animation" object: moves the screen out, then loads the next scene.
/// </summary>
public class AnimationControl : MonoBehaviour
{
    string sceneToLoad;

    public static void LoadScene(string sceneName, float seconds)
    {
        GameObject animation = GameObject.Find("Animation");
        animation.GetComponent<GUIAnimator.GUIAnim>().MoveOut();
        AnimationControl control = animation.GetComponent<AnimationControl>();
        control.sceneToLoad = sceneName;
        control.Invoke("LoadNextScene", seconds);
    }

    void LoadNextScene()
    {
        SceneManager.LoadScene(sceneToLoad);
    }
}
