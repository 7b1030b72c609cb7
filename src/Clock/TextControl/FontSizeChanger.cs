/*
 * Resizes the text while S is held: Up and Down change fontSize by 5 per press, and R resets it to
 * 100.
 */
using UnityEngine;
using UnityEngine.UI;

public class FontSizeChanger : MonoBehaviour
{
    public Text textObject;
    
    void Update()
    {
        // S acts as a modifier so these arrows don't clash with grab, which uses G with the same
        // keys.
        if (Input.GetKey(KeyCode.S))
        {
            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                textObject.fontSize += 5;
            }
            else if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                textObject.fontSize -= 5;
            }
            if (Input.GetKeyDown(KeyCode.R))
            {
                textObject.fontSize = 100;
            }
        }
    }
}
