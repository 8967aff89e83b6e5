/*
 * Keeps a reusable set of inactive GameObjects built from serialized prefab entries, reached
 * through a static instance set in Awake. Start creates pooledAmount copies of each entry, parents
 * them here and disables them. A request finds a disabled copy by name, places it and activates
 * it, and can disable it again after a delay through a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectsPooler : MonoBehaviour
{
    public static ObjectsPooler instance;

    [SerializeField] private Prefab[] pooledObjectPrefabs;

    public List<GameObject> pooledObjectList;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        pooledObjectList = new List<GameObject>();
        for (int i = 0; i < pooledObjectPrefabs.Length; i++)
        {
            for (int j = 0; j < pooledObjectPrefabs[i].pooledAmount; j++)
            {
                var go = Instantiate(pooledObjectPrefabs[i].obj);
                go.transform.SetParent(transform);

                go.SetActive(false);
                pooledObjectList.Add(go);
            }
        }
    }

    public GameObject InstantiatePooledObject(string prefabName, Vector3 position, Quaternion rotation)
    {
        var go = GetPooledObject(prefabName);

        go.transform.position = position;
        go.transform.rotation = rotation;


        go.SetActive(true);

        return go;
    }

    public GameObject InstantiateAndDeactivatePooledObject(string prefabName, Vector3 position, Quaternion rotation, float time)
    {
        var go = GetPooledObject(prefabName);

        go.transform.position = position;
        go.transform.rotation = rotation;

        go.SetActive(true);

        // The delay runs in scaled time through WaitForSeconds, so slow motion stretches it.
        DeactivatePooledObjectAfterDelay(go, time);

        return go;
    }


    private GameObject GetPooledObject(string prefabName)
    {
        // Unity names instantiated copies after the prefab plus "(Clone)", so a prefab named
        // "Bullet" matches pooled objects named "Bullet(Clone)".
        string name = prefabName + "(Clone)";

        for (int i = 0; i < pooledObjectList.Count; i++)
        {
            if (!pooledObjectList[i].activeInHierarchy && pooledObjectList[i].name == name)
            {
                return pooledObjectList[i];
            }
        }

        // When no inactive copy is left, a new copy is added to the pool only for an entry whose
        // prefab name matches and whose willGrow is set. Otherwise the result is null.
        for (int i = 0; i < pooledObjectPrefabs.Length; i++)
        {
            if (pooledObjectPrefabs[i].obj.name == prefabName && pooledObjectPrefabs[i].willGrow)
            {
                var go = Instantiate(pooledObjectPrefabs[i].obj);
                go.transform.SetParent(transform);

                pooledObjectList.Add(go);
                return go;
            }
        }

        return null;
    }

    private void DeactivatePooledObjectAfterDelay(GameObject go, float time)
    {
        StartCoroutine(DisableGameObject(go, time));
     
    }

    private IEnumerator DisableGameObject(GameObject go, float time)
    {
        yield return new WaitForSeconds(time);

        go.SetActive(false);
    }

    
}
