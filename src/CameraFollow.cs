using UnityEngine;

/// <summary>
/// TransformPoint reads the offset in the target's local space, so the camera turns with the
/// target.
/// </summary>
public class CameraFollow : MonoBehaviour 
{

	public Transform target;
	public Vector3 cameraOffset;
	public float smoothTime = 0.3F;
	private Vector3 velocity = Vector3.zero;

	// Update is called once per frame
	void Update () 
	{
		// Define a target position above and behind the target transform
		Vector3 targetPosition = target.TransformPoint(cameraOffset);
		
		// Smoothly move the camera towards that target position
		transform.position = Vector3.SmoothDamp(transform.position, targetPosition, ref velocity, smoothTime);
	}
}
