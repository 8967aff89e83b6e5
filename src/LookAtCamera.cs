using UnityEngine;

public class LookAtCamera : MonoBehaviour
{
    public Transform cam;

    // Update is called once per frame
    void Update()
    {
        // Turns the local forward axis toward cam every frame, so cam must be assigned.
        transform.LookAt(cam);
    }
}
