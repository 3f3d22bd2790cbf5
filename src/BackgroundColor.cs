/*
 * A palette of shared Unity colors, each channel written as a 0–255 value divided by 255 to land
 * in Unity's 0–1 range. Fourteen background shades are followed by two store colors.
 */
using UnityEngine;

/// <summary>
/// Holds no instance state. Callers read the colors through the type name.
/// </summary>
public class BackgroundColor : MonoBehaviour
{

    /// <summary>
    /// The float literals are required, because the integer division 250/255 would give 0 and
    /// turn every channel black.
    /// </summary>
    public static readonly Color red1 =  new Color(250f / 255f, 98f / 255f, 87f / 255f);
    /// <summary>
    /// The three-argument Color constructor sets alpha to 1, so every entry is opaque. For example,
    /// 63/255 ≈ 0.247.
    /// </summary>
    public static readonly Color red2 = new Color(250f / 255f, 63f / 255f, 103f / 255f);
    /// <summary>
    /// A zero channel needs no division.
    /// </summary>
    public static readonly Color orange = new Color(245f / 255f, 152f / 255f, 0f);
    public static readonly Color yellow = new Color(240f / 255f, 198f / 255f, 18f / 255f);
    public static readonly Color lightyellow = new Color(250f / 255f, 249f / 255f, 66f / 255f);
    public static readonly Color lime = new Color(158f / 255f, 250f / 255f, 66f / 255f);
    public static readonly Color green = new Color(66f / 255f, 250f / 255f, 135f / 255f);
    public static readonly Color lightgreen = new Color(66f / 255f, 250f / 255f, 240f / 255f);
    public static readonly Color lightblue = new Color(66f / 255f, 203f / 255f, 250f / 255f);
    public static readonly Color blue = new Color(66f / 255f, 149f / 255f, 250f / 255f);
    public static readonly Color darkblue = new Color(82f / 255f, 66f / 255f, 250f / 255f);
    public static readonly Color purple = new Color(182f / 255f, 66f / 255f, 250f / 255f);
    public static readonly Color lightpurple = new Color(250f / 255f, 66f / 255f, 243f / 255f);
    public static readonly Color pink = new Color(250f / 255f, 66f / 255f, 121f / 255f);
    public static readonly Color red3 = new Color(250f / 255f, 66f / 255f, 66f / 255f);
    public static readonly Color red4 = new Color(250f / 255f, 66f / 255f, 122f / 255f);


    //STORE COLLORS

    public static readonly Color store1 = new Color(30f / 255f, 36f / 255f, 50f / 255f);
    public static readonly Color store2 = new Color(58f / 255f, 60f / 255f, 81f / 255f);
}
