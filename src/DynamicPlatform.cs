/*
 * Drives trap platforms whose behavior is picked by platformType. Each enable resets the parts for
 * that type to their start positions, and the first OnPlayerTrigger after that starts a one-shot
 * coroutine that moves or releases them. Only the fields under the matching header are used for a
 * given type. The done flag links the two halves, blocking repeated triggers until the next enable
 * clears it. Most movements lerp a single local axis over a configurable time, while the bridge
 * hands its tiles to physics.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DynamicPlatform : MonoBehaviour
{
    public PlatformType platformType;

    [Header("PlatformBridge")]
    public GameObject[] bridgeGo;

    [Header("PlatformWall")]
    public GameObject wall;
    public float wallStartPt = 28.75f;
    public float wallEndPt = 20.75f;
    public float wallLerpTime = 0.5f;

    [Header("PlatformBlade")]
    public GameObject[] sideBlades;
    public GameObject centerBlade;
    public float bladeEndPt = 4f;
    public bool bladeMoveForth;
    public float moveBladeTime = 0.5f;

    [Header("PlatformSpike")]
    public GameObject[] spikes;
    public float spikesStartPt = 8.75f;
    public float spikesEndPt = 10.25f;
    public float spikesLerpTime = 0.5f;

    [Header("PlatformRock")]
    public GameObject[] rocks;
    public float rockStartPt = 50f;
    public float rockEndPt = 10.5f;
    public float rockLerpTime = 0.5f;

    [Header("PlatformLaser")]
    public GameObject laser;
    public float laserStartPt;
    public float laserEndPt = 2.5f;
    public float laserLerpTime = 0.5f;

    [Header("PlatformGap")]
    public GameObject gapCube;
    public float gapCubeStartPt = 28.75f;
    public float GapCubeEndPt = 20.75f;
    public float gapCubeLerpTime = 0.5f;
    /// <summary>
    /// Set on the first trigger and cleared in InitOfPlatformType; while it is true,
    /// OnPlayerTrigger does nothing.
    /// </summary>
    bool done;

    #region INITIALIZATION
    void OnEnable()
    {
        InitOfPlatformType();
    }
    void InitOfPlatformType()
    {
        done = false;
        if (platformType == PlatformType.platformBridge)
        {
            // Tiles are laid out 2 apart along z starting at -3, so five tiles sit at -3, -1, 1, 3
            // and 5, all at height 9.75.
            float tempz = -3;
            for (int i = 0; i < bridgeGo.Length; i++)
            {
                bridgeGo[i].GetComponent<Rigidbody>().useGravity = false;
                bridgeGo[i].transform.localPosition = new Vector3(0, 9.75f, tempz);
                // Kinematic bodies stay put even with gravity on; BridgeFall releases them by
                // clearing isKinematic.
                bridgeGo[i].GetComponent<Rigidbody>().isKinematic = true;
                bridgeGo[i].GetComponent<Rigidbody>().useGravity = true;
                tempz += 2;
            }
        }
        if (platformType == PlatformType.platformWall)
        {
            wall.transform.localPosition = new Vector3(0, wallStartPt, 0);
        }
        if (platformType == PlatformType.platformBlade)
        {
            for (int i = 0; i < sideBlades.Length; i++)
            {
                sideBlades[i].transform.localPosition = new Vector3(sideBlades[i].transform.localPosition.x, sideBlades[i].transform.localPosition.y, 0);
            }
            centerBlade.transform.localPosition = new Vector3(centerBlade.transform.localPosition.x, centerBlade.transform.localPosition.y, 0);
            bladeMoveForth = true;
            // Overwrites any inspector value on each enable, so the center blade always travels
            // from z 0 to z -4.
            bladeEndPt = -4;
        }
        if (platformType == PlatformType.platformSpike)
        {
            for (int i = 0; i < spikes.Length; i++)
            {
                spikes[i].transform.localPosition = new Vector3(spikes[i].transform.localPosition.x, spikesStartPt, spikes[i].transform.localPosition.z);
            }
        }
        if (platformType == PlatformType.platformRock)
        {
            for (int i = 0; i < rocks.Length; i++)
            {
                rocks[i].transform.localPosition = new Vector3(rocks[i].transform.localPosition.x, rockStartPt, rocks[i].transform.localPosition.z);
                // Rocks start hidden at rockStartPt until RockFall shows them.
                rocks[i].SetActive(false);
            }
        }
        if (platformType == PlatformType.platformLaser)
        {
            // The int overload returns 0 to 99, so values 51 to 99 swap start and end. Because the
            // fields themselves are swapped, the direction chosen here becomes the starting
            // orientation for the next enable.
            float rnd = Random.Range(0, 100);
            if (rnd > 50)
            {
                float temp = laserStartPt;
                laserStartPt = laserEndPt;
                laserEndPt = temp;
            }
            laser.transform.localPosition = new Vector3(0, laserStartPt, 0);
        }
        if (platformType == PlatformType.platformGap)
        {
            gapCube.transform.localPosition = new Vector3(0, gapCubeStartPt, 5);
        }
    }
    #endregion
    public void OnPlayerTrigger()
    {
        if (done) return;
        DynamicOfPlatformType();
    }
    #region TRIGGERED BY PLAYER
    void DynamicOfPlatformType()
    {
        // Set before any coroutine starts, so a second trigger during the animation is ignored.
        done = true;
        if (platformType == PlatformType.platformBridge)
        {
            StartCoroutine(BridgeFall());
        }
        if (platformType == PlatformType.platformWall)
        {
            StartCoroutine(LowerPlatformWall());
        }
        if (platformType == PlatformType.platformBlade)
        {
            StartCoroutine(MoveBlade());
        }
        if (platformType == PlatformType.platformSpike)
        {
            StartCoroutine(UpSpikes());
        }
        if (platformType == PlatformType.platformRock)
        {
            StartCoroutine(RockFall());
        }
        if (platformType == PlatformType.platformLaser)
        {
            StartCoroutine(MoveLaser());
        }
        if (platformType == PlatformType.platformGap)
        {
            StartCoroutine(ExposeGap());
        }
    }

    IEnumerator BridgeFall()
    {
        if (platformType == PlatformType.platformBridge)
        {
            // Picks one of three runs of three neighbouring tiles. Below 33 releases tiles 0 to 2
            // at once, 33 to 66 releases 1 to 3, and 66 and up releases 2 to 4, the latter two
            // after 0.1 seconds. The last case needs five tiles.
            float rBridge = Random.Range(0f, 100f);
            if (rBridge >= 0 && rBridge < 33)
            {
                bridgeGo[0].GetComponent<Rigidbody>().isKinematic = false;
                bridgeGo[1].GetComponent<Rigidbody>().isKinematic = false;
                bridgeGo[2].GetComponent<Rigidbody>().isKinematic = false;
            }
            else if (rBridge >= 33 && rBridge < 66)
            {
                yield return new WaitForSeconds(0.1f);
                bridgeGo[1].GetComponent<Rigidbody>().isKinematic = false;
                bridgeGo[2].GetComponent<Rigidbody>().isKinematic = false;
                bridgeGo[3].GetComponent<Rigidbody>().isKinematic = false;
            }
            else if (rBridge >= 66)
            {
                yield return new WaitForSeconds(0.1f);
                bridgeGo[2].GetComponent<Rigidbody>().isKinematic = false;
                bridgeGo[3].GetComponent<Rigidbody>().isKinematic = false;
                bridgeGo[4].GetComponent<Rigidbody>().isKinematic = false;
            }
        }
        yield return null;
    }
    IEnumerator LowerPlatformWall()
    {
        float timer = 0;
        // On the final pass timer exceeds wallLerpTime, and Lerp clamps t to 1, so the wall
        // reaches wallEndPt; the line after the loop sets it there as well.
        while (timer <= wallLerpTime)
        {
            timer += Time.deltaTime;
            float newposy = Mathf.Lerp(wallStartPt, wallEndPt, timer / wallLerpTime);
            wall.transform.localPosition = new Vector3(0, newposy, 0);
            yield return null;
        }
        wall.transform.localPosition = new Vector3(0, wallEndPt, 0);
    }
    IEnumerator MoveBlade()
    {
        float timer = 0;
        int r = Random.Range(0, 100);
        while (timer <= moveBladeTime)
        {
            timer += Time.deltaTime;
            // Moves only the center blade; sideBlades are reset on enable but not moved here.
            float newposz = Mathf.Lerp(0, bladeEndPt, timer / moveBladeTime);
            centerBlade.transform.localPosition = new Vector3(centerBlade.transform.localPosition.x, centerBlade.transform.localPosition.y, newposz);
            yield return null;
        }
    }
    IEnumerator UpSpikes()
    {
        float timer = 0;
        // Spikes get no separate final placement; the last pass, with t clamped to 1, leaves them
        // at spikesEndPt.
        while (timer <= spikesLerpTime)
        {
            timer += Time.deltaTime;
            float newposy = Mathf.Lerp(spikesStartPt, spikesEndPt, timer / spikesLerpTime);
            for (int i = 0; i < spikes.Length; i++)
            {
                spikes[i].transform.localPosition = new Vector3(spikes[i].transform.localPosition.x, newposy, spikes[i].transform.localPosition.z);
            }
            yield return null;
        }
    }
    IEnumerator RockFall()
    {
        float timer = 0;
        for (int i = 0; i < rocks.Length; i++)
        {
            rocks[i].SetActive(true);
        }
        // Drives three rocks with staggered durations. With rockLerpTime 0.5, rocks 0, 1 and 2
        // land after 0.3, 0.4 and 0.5 seconds, and Lerp clamping holds the earlier ones at
        // rockEndPt until the loop ends. At least three rocks are required, and any extra ones are
        // shown but not moved.
        while (timer <= rockLerpTime)
        {
            timer += Time.deltaTime;
            float newposy = Mathf.Lerp(rockStartPt, rockEndPt, timer / (rockLerpTime - 0.2f));
            rocks[0].transform.localPosition = new Vector3(rocks[0].transform.localPosition.x, newposy, rocks[0].transform.localPosition.z);
            newposy = Mathf.Lerp(rockStartPt, rockEndPt, timer / (rockLerpTime - 0.1f));
            rocks[1].transform.localPosition = new Vector3(rocks[1].transform.localPosition.x, newposy, rocks[1].transform.localPosition.z);
            newposy = Mathf.Lerp(rockStartPt, rockEndPt, timer / rockLerpTime);
            rocks[2].transform.localPosition = new Vector3(rocks[2].transform.localPosition.x, newposy, rocks[2].transform.localPosition.z);
            yield return null;
        }
    }
    IEnumerator MoveLaser()
    {
        float timer = 0;
        while (timer <= laserLerpTime)
        {
            timer += Time.deltaTime;
            // Moves between whichever ends InitOfPlatformType left after its optional swap.
            float newposy = Mathf.Lerp(laserStartPt, laserEndPt, timer / laserLerpTime);
            laser.transform.localPosition = new Vector3(0, newposy, 0);
            yield return null;
        }
    }
    IEnumerator ExposeGap()
    {
        float timer = 0;
        // Lowers the gap cube, held at local z 5, from gapCubeStartPt to GapCubeEndPt, then places
        // it exactly at the end.
        while (timer <= gapCubeLerpTime)
        {
            timer += Time.deltaTime;
            float newposy = Mathf.Lerp(gapCubeStartPt, GapCubeEndPt, timer / gapCubeLerpTime);
            gapCube.transform.localPosition = new Vector3(0, newposy, 5);
            yield return null;
        }
        gapCube.transform.localPosition = new Vector3(0, GapCubeEndPt, 5);
    }

    #endregion
}
