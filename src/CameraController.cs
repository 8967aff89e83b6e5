/*
 * Puts the background image back at a fixed local position whenever this component is enabled or
 * disabled.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	public GameObject bgImage;

	void OnEnable()
	{
		bgImage.transform.localPosition = new Vector3(0, 114, 0);
	}

	void OnDisable()
	{
		bgImage.transform.localPosition = new Vector3(0, 114, 0);
	}
}
