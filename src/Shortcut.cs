/*
 * Shared UI colors used for button states, plus a gray material loaded through ManaReso on every
 * access.
 */
using UnityEngine;

public class Shortcut
{
    public static Color Orange = new Color(233 / 255.0f, 63 / 255.0f, 20 / 255.0f, 1);

    public static Color LightGray = new Color(165 / 255.0f, 192 / 255.0f, 200 / 255.0f, 1);

    /// <summary>
    /// GrayMat
    /// </summary>
    public static Material GrayMat
    {
        get { return ManaReso.Load<Material>("GrayMat", Folder.UI); }
    }
}
