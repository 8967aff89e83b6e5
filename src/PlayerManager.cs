using UnityEngine;

/// <summary>
/// Spawns the player when a run starts and removes it when the run ends.
/// </summary>
public class PlayerManager : MonoBehaviour
{
    #region Public Fields
    public static PlayerManager instance;

    public GameObject playerPrefab;
    public SmoothCameraFollow smoothCameraFollow;
    #endregion Public Fields

    #region Private Methods
    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        SpawnPlayer(Vector3.zero);
    }

    void OnDisable()
    {
        if (Player.instance != null)
        {
            Player.instance.DestroyGo();
        }
    }

    /// <summary>
    /// Places a new player at pos under this object and makes it the camera's target.
    /// </summary>
    public void SpawnPlayer(Vector3 pos)
    {
        GameObject player = Instantiate(playerPrefab, pos, Quaternion.identity, transform);
        smoothCameraFollow.target = player.transform;
    }
    #endregion Private Methods
}
