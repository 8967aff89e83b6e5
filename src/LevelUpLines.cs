/*
 * Resets its Image to black each time it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUpLines : MonoBehaviour
{
    public Image img;

    void OnEnable()
    {
        img = GetComponent<Image>();
        img.color = Color.black;
    }
}
