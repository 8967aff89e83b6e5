/*
 * Hides its object whenever the game screen is inactive, or ten seconds after DisableGo if the
 * player is still moving faster than 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyNotInGame : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
        if (!UIManager.instance.game.activeInHierarchy)
        {
            gameObject.SetActive(false);
        }
    }

    public void DisableGo()
    { StartCoroutine(DeactivateGoCo()); }
    IEnumerator DeactivateGoCo()
    {
        yield return new WaitForSeconds(10f);
        if (Player.instance.currentSpeed > 1f)
        {
            gameObject.SetActive(false);
        }
    }
    public void DeactivateGo()
    { gameObject.SetActive(false); }
    void OnDisable()
    {
        // Cancels a pending DisableGo timer, so a reused object is not hidden by an earlier call.
        StopAllCoroutines();
    }
}
