using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadMainScene : MonoBehaviour
{
    public float loadTime = 3.0f;

    // Start is called before the first frame update
    IEnumerator Start()
    {
        // WaitForSeconds runs on scaled time, so a lower Time.timeScale stretches this delay.
        yield return new WaitForSeconds(loadTime);
        SceneManager.LoadScene("main");
    }

   
}
