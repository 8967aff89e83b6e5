using UnityEngine;

/// <summary>
/// This script is attached to all the platforms with coins on it
/// activates all the coins and enables the trigger collider
/// </summary>
public class PlatformCoins : MonoBehaviour
{
    #region Public Fields
    public GameObject[] coins;
    public BoxCollider triggerCollider;
    #endregion Public Fields

    #region Private Methods
    /// <summary>
    /// Re-arms the trigger and every coin each time a pooled platform is reused, so coins collected
    /// earlier appear again.
    /// </summary>
    private void OnEnable()
    {
        triggerCollider.enabled = true;
        for (int i = 0; i < coins.Length; i++)
        {
            coins[i].SetActive(true);
        }
    }
    #endregion Private Methods
}
