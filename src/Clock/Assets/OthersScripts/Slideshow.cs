/*
 * Loads every PNG from the BG folder under StreamingAssets into textures and cycles them on a
 * RawImage, wrapping back to the first image after the last. Start reads the interval and the mode
 * from clock/Config.json, shows the first image, and launches a coroutine that swaps images either
 * every BGChangeInterval minutes or at the top of each hour.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class Slideshow : MonoBehaviour
{
    private List<Texture2D> images = new List<Texture2D>();
    public RawImage rawImage;
    private int currentImageIndex = 0;
    private float changeInterval = 5f;
    private bool isBGChangeAt00min = false;

    void Start()
    {
        // ColorSetter reads this same path, and each class takes only its own fields from it.
        string configPath = Path.Combine(Application.streamingAssetsPath, "clock", "Config.json");
        Config config = JsonUtility.FromJson<Config>(File.ReadAllText(configPath));
        changeInterval = config.BGChangeInterval;
        isBGChangeAt00min = config.isBGChangeAt00min;

        DirectoryInfo dir = new DirectoryInfo(Path.Combine(Application.streamingAssetsPath, "BG"));
        FileInfo[] info = dir.GetFiles("*.png");
        foreach (FileInfo f in info)
        {
            byte[] bytes = File.ReadAllBytes(f.FullName);
            // The 2x2 size only fills the constructor; LoadImage replaces the size and pixels with
            // those of the decoded PNG.
            Texture2D texture = new Texture2D(2, 2);
            texture.LoadImage(bytes);
            images.Add(texture);
        }

        rawImage.texture = images[currentImageIndex];
        // The index already points at the next image, so the first swap shows the second file;
        // with three images the order is 0, 1, 2, 0.
        currentImageIndex = (currentImageIndex + 1) % images.Count;
        StartCoroutine(ChangeImage());
    }

    IEnumerator ChangeImage()
    {
        while (true)
        {
            if (isBGChangeAt00min)
            {
                // Checked once a second; after a swap, the 60-second wait moves past minute 0 so
                // the same hour isn't matched again.
                if (System.DateTime.Now.Minute == 0 && System.DateTime.Now.Second == 0)
                {
                    rawImage.texture = images[currentImageIndex];
                    currentImageIndex = (currentImageIndex + 1) % images.Count;
                    yield return new WaitForSeconds(60f);
                }
                else
                {
                    yield return new WaitForSeconds(1f);
                }
            }
            else
            {
                // BGChangeInterval is in minutes, so a value of 5 waits 300 seconds before each
                // swap.
                yield return new WaitForSeconds(changeInterval * 60f);
                rawImage.texture = images[currentImageIndex];
                currentImageIndex = (currentImageIndex + 1) % images.Count;
            }
        }
    }
}

/// <summary>
/// Holds only the fields read here; JsonUtility ignores the other keys in the file.
/// </summary>
[System.Serializable]
public class Config
{
    public float BGChangeInterval;
    public bool isBGChangeAt00min;
}
