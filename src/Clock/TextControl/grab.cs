/*
 * Moves this object while G is held: each held arrow key shifts it 10 units per frame along that
 * axis, and R snaps it back to a fixed position.
 */
using UnityEngine;

public class grab : MonoBehaviour
{
    void Update()
    {
        // 押されているとき
        if (Input.GetKey(KeyCode.G))
        {
            if (Input.GetKey(KeyCode.RightArrow))
            {
                // Movement is per frame, not per second, so speed follows the frame rate; at 15
                // frames per second one arrow moves it 150 units a second.
                transform.Translate(10, 0, 0);
            }

            if (Input.GetKey(KeyCode.LeftArrow))
            {
                transform.Translate(-10, 0, 0);
            }

            if (Input.GetKey(KeyCode.UpArrow))
            {
                transform.Translate(0, 10, 0);
            }

            if (Input.GetKey(KeyCode.DownArrow))
            {
                transform.Translate(0, -10, 0);
            }

            if (Input.GetKeyDown(KeyCode.R))
            {
                // R acts once per press and sets the world position directly rather than adding an
                // offset.
                transform.position = new Vector3(960, 540, 0);
            }
        }
    }

}
