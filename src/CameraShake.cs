using UnityEngine;
using System.Collections;

public class CameraShake : MonoBehaviour 
{

    /// <summary>
    /// The last instance to Awake wins, and it does not survive scene loads.
    /// </summary>
    public static CameraShake instance;

	Vector3 originalPos;

    void Awake()
    {
		instance = this;
    }
    
	// Use this for initialization
	void Start () 
	{
		// The rest position, taken once, so a shake started during another one returns to it too.
		originalPos = transform.localPosition;
	}

	public void Shake(float duration, float magnitude)
	{
		StartCoroutine(ShakeCo(duration, magnitude));
	}

	IEnumerator ShakeCo(float duration, float magnitude)
	{
		float timer = 0.0f;
		// Scaled time, so shakes stretch in slow motion and stall at timeScale 0. x and y jitter
		// around zero, not around originalPos.
		while(timer < duration)
		{
			timer += Time.deltaTime;
			float x = Random.Range(-1.0f, 1.0f) * magnitude;
			float y = Random.Range(-1.0f, 1.0f) * magnitude;

			transform.localPosition = new Vector3(x, y, originalPos.z);

			yield return null;
		}

		transform.localPosition = originalPos;
	}
}
