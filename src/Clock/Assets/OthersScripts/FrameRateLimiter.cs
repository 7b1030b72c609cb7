/*
 * Caps the application's frame rate at 15 frames per second when the component starts.
 */
using UnityEngine;

public class FrameRateLimiter : MonoBehaviour
{
    void Start()
    {
        // フレームレートを"フレーム/秒"で設定します。
        Application.targetFrameRate = 15;
    }
}
