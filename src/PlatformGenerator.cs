/*
 * Lays out a runway of pooled platforms along the z axis. On enable it shows the tutorial object
 * only when the saved tutorial flag is false, sets the starting z from that flag, waits a frame
 * and spawns the first batch. Init deactivates the pooled platforms and other level objects and
 * rebuilds the batch from a fixed start. Each GeneratePlatform call raises platformCount, lets
 * SpawnAccordingToLevel pick a name and advance zPosition, then spawns from the pool, so these
 * steps must run in that order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// PlatformGenerator script is responsible for handling the instantiation 
/// and deactivation of the platform prefabs. It spawns different 
/// platforms in a pseudo random manner, taking the current level into account,
/// and places a special platform every tenth platform.
/// </summary>
public class PlatformGenerator : MonoBehaviour
{

    #region Public Fields
    public static PlatformGenerator instance;

    public Transform objectsPooler;

    public GameObject[] platforms;
    public GameObject tutorialGo;

    public float yPosition;
    public float zPosition;
    public float platformWidth;

    public int platformCount;
    public int initialPlatforms = 5;

    public float normalZpos = 40.0f;
    public float tutorialZPos = 60f;

    public int platformsByLevel = 7;
    public int platformsIncreaseByLev = 2;
    #endregion Public Fields

    #region Private Methods
    void Awake()
    {
        instance = this;
    }

    void Start()
    {

    }
    void OnEnable()
    {
        if (SaveManager.Instance.state.tutorialScreen == true)
        {
            tutorialGo.SetActive(false);
        }
        else
        {
            tutorialGo.SetActive(true);
        }

        StartCoroutine(InitCo());
    }

    public void Init()
    {
        DestroyNotInGame[] destroyNotInGame = objectsPooler.GetComponentsInChildren<DestroyNotInGame>();
        for (int i = 0; i < destroyNotInGame.Length; i++)
        {
            destroyNotInGame[i].DeactivateGo();
        }

        IPlatforms[] iPlatformsFixed = objectsPooler.GetComponentsInChildren<IPlatforms>();
        for (int i = 0; i < iPlatformsFixed.Length; i++)
        {
            iPlatformsFixed[i].DeactivateGo();
        }

        // Lowers the count by two before the rebuild; for example, a count of 23 becomes 21, so
        // the rebuilt batch of five takes counts 22 to 26.
        platformCount -= 2;
        ObjectsPooler.instance.InstantiatePooledObject("cPlatforms", Vector3.zero, Quaternion.identity);

        zPosition = normalZpos + 60f;

        for (int i = 0; i < initialPlatforms; i++)
        {
            GeneratePlatform();
        }
    }

    IEnumerator InitCo()
    {
        platformCount = 1;
        if (SaveManager.Instance.state.tutorialScreen == true)
        {
            zPosition = normalZpos;
        }
        else
        {
            zPosition = tutorialZPos;
        }
        yield return null;
        for (int i = 0; i < initialPlatforms; i++)
        {
            GeneratePlatform();
        }

    }

    public void GeneratePlatform()
    {
        platformCount++;
        SpawnAccordingToLevel();
        ObjectsPooler.instance.InstantiatePooledObject(platformName, new Vector3(0, yPosition, zPosition), Quaternion.identity);


        // Leaves two extra widths after each special platform: if z is Z before count 10, the
        // special sits at Z+w and the next platform lands at Z+4w instead of Z+2w.
        if (platformCount % 10 == 0)
        {
            zPosition += platformWidth * 2;
        }
    }

    public void SpawnAccordingToLevel()
    {
        if (platformCount % 10 == 0)
        {
            platformName = platforms[platforms.Length - 1].name;
            zPosition += platformWidth;
        }
        else
        {
            zPosition += platformWidth;

            // The choice widens with the level; for example, level 3 gives 3 * 2 + 7 = 13, which
            // is capped at platforms.Length - 1. Random.Range with ints excludes its upper bound,
            // so the last prefab, which is used for the special platform, is never picked here.
            int range = LevelManager.instance.level * platformsIncreaseByLev + platformsByLevel;

            if (range > platforms.Length - 1)
            {
                range = platforms.Length - 1;
            }

            platformName = platforms[UnityEngine.Random.Range(0, range)].name;
        }
    }



    #endregion Private Methods

    #region Hide

    private string platformName = string.Empty;

    #endregion Hide
}
