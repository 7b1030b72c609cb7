/*
 * At start, reads outlineThickness from the config file and sets it as the distance of the Outline
 * on targetText, logging an error if the file is absent.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class OutlineThicknessSetter : MonoBehaviour
{
    public Text targetText;
    public string path = "StreamingAssets/clock/Config.json";

    void Start()
    {
        // path is taken relative to Application.dataPath, so the default points at
        // StreamingAssets/clock/Config.json inside the data folder.
        string fullPath = Path.Combine(Application.dataPath, path);
        if (File.Exists(fullPath))
        {
            string json = File.ReadAllText(fullPath);
            ConfigData data = JsonUtility.FromJson<ConfigData>(json);

            Outline outline = targetText.GetComponent<Outline>();
            // Without an Outline component nothing changes and nothing is logged.
            if (outline != null)
            {
                // The same value goes on both axes, so a thickness of 2 gives an effectDistance of
                // (2, 2).
                outline.effectDistance = new Vector2(data.outlineThickness, data.outlineThickness);
            }
        }
        else
        {
            Debug.LogError("Config file not found at " + fullPath);
        }
    }

    [System.Serializable]
    public class ConfigData
    {
        public float outlineThickness;
    }
}
