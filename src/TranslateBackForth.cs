/*
 * Moves the local position between pos1 and pos2 and back, one round trip every 2/speed seconds.
 */
using UnityEngine;

public class TranslateBackForth : MonoBehaviour
{
    public Vector3 pos1 = new Vector3(0,0,0);
    public Vector3 pos2 = new Vector3(4,4,4);
    public float speed = 1f;

    // Update is called once per frame
    void Update()
    {
        transform.localPosition = Vector3.Lerp(pos1, pos2, Mathf.PingPong(Time.time * speed, 1));
    }
}
