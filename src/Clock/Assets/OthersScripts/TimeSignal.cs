/*
 * Plays an hourly chime: on the first frame of minute 0 of each hour it loads
 * StreamingAssets/TimeSignal/HH.mp3 and plays it through the AudioSource on the same GameObject.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using UnityEngine.Networking;

public class TimeSignal : MonoBehaviour
{
    private AudioSource audioSource;
    /// <summary>
    /// Starts at -1, which no hour equals, so the first minute-0 frame after launch triggers;
    /// afterwards it stops the clip from restarting on every frame of that minute.
    /// </summary>
    private int lastHour = -1;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    void Update()
    {
        int currentHour = System.DateTime.Now.Hour;
        if (currentHour != lastHour && System.DateTime.Now.Minute == 0)
        {
            lastHour = currentHour;
            StartCoroutine(LoadAndPlayTimeSignal(currentHour));
        }
    }

    private IEnumerator LoadAndPlayTimeSignal(int hour)
    {
        // Hours are zero-padded to two digits, so 9 o'clock loads 09.mp3 and 21 o'clock loads
        // 21.mp3.
        string path = Path.Combine(Application.streamingAssetsPath, "TimeSignal", hour.ToString("00") + ".mp3");
        using (UnityWebRequest www = UnityWebRequestMultimedia.GetAudioClip(path, AudioType.MPEG))
        {
            yield return www.SendWebRequest();

            // On failure only an error is logged; lastHour is already set, so that hour is not
            // retried.
            if (www.result == UnityWebRequest.Result.Success)
            {
                AudioClip clip = DownloadHandlerAudioClip.GetContent(www);
                audioSource.clip = clip;
                audioSource.Play();
            }
            else
            {
                Debug.LogError("Failed to load AudioClip: " + path);
            }
        }
    }
}
