using UnityEngine;

public class Rotator : MonoBehaviour
{
    public float x = 0f;
    public float y = 0f;
    public float z = 0f;

    // Update is called once per frame
    void Update()
    {
        // Each rate is scaled by 50, so x = 1 turns 50 degrees per second.
        transform.Rotate(new Vector3(x * Time.deltaTime * 50f, y * Time.deltaTime * 50f, z * Time.deltaTime * 50f));
    }
}
