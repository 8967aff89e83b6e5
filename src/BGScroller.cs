using UnityEngine;

/// <summary>
/// Keeps the background at the distance along z from the player that it had at start.
/// </summary>
public class BGScroller : MonoBehaviour
{
    public static BGScroller instance;

    float offset;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        offset = transform.position.z;
        if (Player.instance != null)
        {
            offset -= Player.instance.transform.position.z;
        }
    }

    void LateUpdate()
    {
        if (Player.instance != null)
        {
            Initialize();
        }
    }

    /// <summary>
    /// Puts the background back at its offset from the current player at once.
    /// </summary>
    public void Initialize()
    {
        Vector3 pos = transform.position;
        pos.z = Player.instance.transform.position.z + offset;
        transform.position = pos;
    }
}
