/*
 * Colors the Stage text once at start with the base color of the main camera's gradient
 * background.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageTextColor : MonoBehaviour
{

    Text stageText;
    GradientBackground gradient;

    // Start is called before the first frame update
    void Start()
    {
        stageText = GameObject.Find("Stage").GetComponent<Text>();
        gradient = GameObject.Find("Main Camera").GetComponent<GradientBackground>();
        SetColor();
    }

    void SetColor()
    {
        Color color = gradient.GetBaseColor();
        stageText.color = color;
    }
}
