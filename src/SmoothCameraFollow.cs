/*
 * A camera that stays idle while its own Animator plays an intro, then eases toward the target
 * plus an offset. Initialize must be called to start following, because init stays false until
 * initDelay seconds have passed.
 */
using UnityEngine;
using System.Collections;

public class SmoothCameraFollow : MonoBehaviour {

	public Transform target;

	/// <summary>
	/// A field named transform hides the inherited property and is filled in Awake.
	/// </summary>
	[HideInInspector]
	public Transform transform;	

	public Vector3 cameraOffset;	
	public float smoothDampTime = 0.2f;

	private Vector3 _smoothDampVelocity;
	
	public Animator ceneAnim;

	public bool init;
	public float initDelay = 1;

	void Awake()
	{
		transform = gameObject.transform;
	}

	public void Initialize()
	{
		StartCoroutine(InitCo());		
	}

	IEnumerator InitCo()
	{
		GetComponent<Animator>().enabled = true;
		init = false;
		yield return new WaitForSeconds(initDelay);
		init = true;
		// The Animator is switched off so it no longer drives this object once following starts.
		GetComponent<Animator>().enabled = false;
		ceneAnim.SetTrigger("off");			
	}

	void LateUpdate ()
	{
		if(!init)
		{
			return;
		}

		// Running in LateUpdate lets the target finish moving this frame before the camera chases
		// it.
		transform.position = Vector3.SmoothDamp (transform.position, target.position + cameraOffset, ref _smoothDampVelocity, smoothDampTime);
		
	}
}
