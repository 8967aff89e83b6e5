/*
 * Hides its object a set number of seconds after Deactivate is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DeactivatePlatform : MonoBehaviour
{
    public int time = 3;

    void Start()
    {

    }

    public void Deactivate()
    {
        StartCoroutine(DestroyPlatform());
    }

    IEnumerator DestroyPlatform()
    {
        // Uses scaled time, so the delay stretches or shrinks with Time.timeScale.
        yield return new WaitForSeconds(time);
        gameObject.SetActive(false);
    }
}
