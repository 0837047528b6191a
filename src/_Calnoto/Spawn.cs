/*
 * Inspector-edited settings and state for one spawn group: an object cap, a random delay range in
 * seconds, the next spawn time, and the prefabs and positions to use.
 */
using UnityEngine;

namespace _Calnoto
{
    [System.Serializable]
    public class Spawn
    {
        [SerializeField] public string Name;

        [SerializeField] public int CurrentObjects;
        [SerializeField] public int MaxObjects;
        [SerializeField] public float MaxSpawnTime = 10;
        [SerializeField] public float MinSpawnTime = 5;
        [SerializeField] public float NextSpawn;
        [SerializeField] public GameObject[] SpawnObjects;
        [SerializeField] public Transform[] SpawnPosition;
    }
}
