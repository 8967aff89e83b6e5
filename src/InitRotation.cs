/*
 * Resets the local rotation to the set Euler angles whenever enabled.
 */
using UnityEngine;

public class InitRotation : MonoBehaviour
{
    public Vector3 rotation;

    private void OnEnable()
    {
        transform.localRotation = Quaternion.Euler(rotation);
    }
}
