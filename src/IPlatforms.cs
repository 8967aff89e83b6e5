/*
 * Hides its object on any frame where the game screen is not active in the hierarchy.
 */
using UnityEngine;

public class IPlatforms : MonoBehaviour
{
    void Update()
    {
        if (!UIManager.instance.game.activeInHierarchy)
        {
            gameObject.SetActive(false);
        }
    }

    public void DeactivateGo()
    { gameObject.SetActive(false); }
}
