/*
 * Quits the application once Escape has been held for longer than holdTime seconds, timing the
 * hold from the frame the key went down.
 */
using UnityEngine;

public class ExitOnHold : MonoBehaviour
{
    // 指を押し続ける時間しきい値（秒）でアプリケーションを終了します。
    private float holdTime = 1f;

    private float escPressTime;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            escPressTime = Time.time;
        }

        if (Input.GetKey(KeyCode.Escape) && Time.time - escPressTime > holdTime)
        {
            Application.Quit();
        }
    }
}
