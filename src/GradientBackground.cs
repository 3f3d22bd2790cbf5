using UnityEngine;

/// <summary>
/// Picks the scene's background base colour from the BackgroundColor palette, so that texts can
/// take the same colour.
/// </summary>
public class GradientBackground : MonoBehaviour
{
    static readonly Color[] palette =
    {
        BackgroundColor.red1, BackgroundColor.red2, BackgroundColor.orange, BackgroundColor.yellow,
        BackgroundColor.lightyellow, BackgroundColor.lime, BackgroundColor.green, BackgroundColor.lightgreen,
        BackgroundColor.lightblue, BackgroundColor.blue, BackgroundColor.darkblue, BackgroundColor.purple,
        BackgroundColor.lightpurple, BackgroundColor.pink, BackgroundColor.red3, BackgroundColor.red4
    };
    Color baseColor;

    // Picked in Awake, so that every Start can read it.
    void Awake()
    {
        baseColor = palette[Random.Range(0, palette.Length)];
    }

    public Color GetBaseColor()
    {
        return baseColor;
    }
}
