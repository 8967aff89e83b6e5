using UnityEngine;

/// <summary>
/// Keeps whether the device can reach the internet.
/// </summary>
public class CheckNetConn : MonoBehaviour
{
    public static CheckNetConn instance;

    public bool isConnected;

    void Awake()
    {
        instance = this;
        Check();
    }

    void Update()
    {
        Check();
    }

    void Check()
    {
        isConnected = Application.internetReachability != NetworkReachability.NotReachable;
    }
}
