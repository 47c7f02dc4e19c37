/*
 * Picks one prefab at random; the int Range excludes Count, so every index is valid.
 */
using System.Collections.Generic;
using UnityEngine;

public class PeoplePrefabLoader : MonoBehaviour
{
    public List<DancePeople> prefabs = new List<DancePeople>();

    public DancePeople RandomDancePeoplePrefab()
    {
        return prefabs[Random.Range(0, prefabs.Count)];
    }
}
