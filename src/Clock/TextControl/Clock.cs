/*
 * Rebuilds the date and time string every frame and writes it to timeText, with T toggling seconds
 * and Space toggling the date line. A toggle takes effect on the same frame its key is pressed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Clock : MonoBehaviour
{
    public Text timeText;
    private bool isDateToggleOn = true; // 日期表示のオンオフを制御するブール値
    private bool isSecondToggleOn = false; // 秒表示のオンオフを制御するブール値
    void Update()
    {
        // keyCode 116（キーボードの "t" キー）が押されていることを確認する
        if (Input.GetKeyDown(KeyCode.T))
        {
            // boolean 値を切り替える
            isSecondToggleOn = !isSecondToggleOn;
        }

        // keyCode 32（スペースキー）が押されていることを確認する
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // boolean 値を切り替える
            isDateToggleOn = !isDateToggleOn;
        }

        DateTime now = DateTime.Now;
        string timeString = "";

        if (isDateToggleOn)
        {
            // 日付を月、日のフォーマットで表示する
            timeString += now.Month.ToString() + "/";
            // Only the day is zero-padded, not the month, so month 5, day 3 reads 5/03.
            timeString += now.Day < 10 ? "0" : "";
            timeString += now.Day.ToString() + "\n";
        }

        // 現在の時刻を時、分、秒のフォーマットで表示する
        timeString += now.Hour.ToString() + ":";
        // This minute padding comes before the branch, so it applies whether or not seconds are
        // shown; the hour stays unpadded, giving 9:05 rather than 09:05.
        timeString += now.Minute < 10 ? "0" : "";

        // 秒表示が無効の場合
        if (!isSecondToggleOn)
        {
            // 時刻を時、分のフォーマットで表示する
            timeString += now.Minute.ToString();

        }
        // 秒表示が有効の場合
        else if (isSecondToggleOn)
        {
            // 時刻を時、分、秒のフォーマットで表示する
            timeString += now.Minute.ToString() + ":";
            timeString += now.Second < 10 ? "0" : "";
            // With seconds on, 14 hours, 7 minutes and 3 seconds reads 14:07:03.
            timeString += now.Second.ToString();
        }

        // Text コンポーネントのテキストを更新する
        timeText.text = timeString;

    }
}
