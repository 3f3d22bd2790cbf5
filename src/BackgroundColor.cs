using UnityEngine;

/// <summary>
/// Palette built from 0–255 channel values scaled to Unity's 0–1 range. For example, 250/255 ≈
/// 0.980. The three-argument constructor leaves alpha at 1.
/// </summary>
public class BackgroundColor : MonoBehaviour
{

    /// <summary>
    /// The float casts are required, because the integer division 250/255 would give 0 and turn
    /// every channel black.
    /// </summary>
    public static readonly Color red1 =  new Color((float)250/(float)255, (float)98/(float)255, (float)87/(float)255);
    public static readonly Color red2 = new Color((float)250/(float)255, (float)63/(float)255, (float)103/(float)255);
    public static readonly Color orange = new Color((float)245/(float)255, (float)152/(float)255, 0/(float)255);
    public static readonly Color yellow = new Color((float)240/(float)255, (float)198/(float)255, (float)18/(float)255);
    public static readonly Color lightyellow = new Color((float)250/(float)255, (float)249/(float)255, (float)66/(float)255);
    public static readonly Color lime = new Color((float)158/(float)255, (float)250/(float)255, (float)66/(float)255);
    public static readonly Color green = new Color((float)66/(float)255, (float)250/(float)255, (float)135/(float)255);
    public static readonly Color lightgreen = new Color((float)66/(float)255, (float)250/(float)255, (float)240/(float)255);
    public static readonly Color lightblue = new Color((float)66/(float)255, (float)203/(float)255, (float)250/(float)255);
    public static readonly Color blue = new Color((float)66/(float)255, (float)149/(float)255, (float)250/(float)255);
    public static readonly Color darkblue = new Color((float)82/(float)255, (float)66/(float)255, (float)250/(float)255);
    public static readonly Color purple = new Color((float)182/(float)255, (float)66/(float)255, (float)250/(float)255);
    public static readonly Color lightpurple = new Color((float)250/(float)255, (float)66/(float)255, (float)243/(float)255);
    public static readonly Color pink = new Color((float)250/(float)255, (float)66/(float)255, (float)121/(float)255);
    public static readonly Color red3 = new Color((float)250/(float)255, (float)66/(float)255, (float)66/(float)255);
    public static readonly Color red4 = new Color((float)250/(float)255, (float)66/(float)255, (float)122/(float)255);


    //STORE COLLORS

    public static readonly Color store1 = new Color((float) 30 / (float) 255, (float) 36 / (float) 255, (float) 50 / (float) 255);
    public static readonly Color store2 = new Color((float) 58 / (float) 255, (float) 60 / (float) 255, (float) 81 / (float) 255);
}
