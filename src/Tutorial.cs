/*
 * Alternates the right and left hint objects every waitTime seconds while enabled, and restarts
 * from the right one on each enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tutorial : MonoBehaviour
{

    public GameObject right;
    public GameObject left;

    public float waitTime = 2;

    void OnEnable()
    {
        right.SetActive(true);
        left.SetActive(false);

        StartCoroutine(Switch());
    }

    IEnumerator Switch()
    {
        yield return new WaitForSeconds(waitTime);
        left.SetActive(true);
        right.SetActive(false);

        yield return new WaitForSeconds(waitTime);
        left.SetActive(false);
        right.SetActive(true);

        // Each cycle starts a fresh coroutine, and OnDisable stops them all, which ends the loop.
        StartCoroutine(Switch());
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }
}
