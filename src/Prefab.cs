using UnityEngine;

/// <summary>
/// One entry of the ObjectsPooler: the prefab, how many clones are made at start and whether the
/// pool may grow past that.
/// </summary>
[System.Serializable]
public class Prefab
{
    public GameObject obj;
    public int pooledAmount;
    public bool willGrow;
}
