/*
 * Reads textColor and outlineColor from clock/Config.json at start and applies them to a Text and
 * its Outline, converting each hex string to an opaque color.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;

public class ColorSetter : MonoBehaviour
{
    public Text targetText;
    public Outline targetOutline;
    void Start()
    {
        string path = Path.Combine(Application.streamingAssetsPath, "clock/Config.json");
        string json = File.ReadAllText(path);
        ColorData config = JsonUtility.FromJson<ColorData>(json);

        targetText.color = HexToColor(config.textColor);
        targetOutline.effectColor = HexToColor(config.outlineColor);
    }

    /// <summary>
    /// Skips the first character and reads three two-digit hex pairs, so "#FF8000" gives red 255,
    /// green 128, blue 0; alpha is always 255, and any characters after the sixth digit are
    /// ignored.
    /// </summary>
    Color HexToColor(string hex)
    {
        byte r = byte.Parse(hex.Substring(1, 2), NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(3, 2), NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(5, 2), NumberStyles.HexNumber);
        return new Color32(r, g, b, 255);
    }
}

[Serializable]
public class ColorData
{
    public string textColor;
    public string outlineColor;
}
