/*
 * Each frame, checks every spawn group. For each group under its cap whose time has come, it
 * counts one more object, schedules the next spawn a random delay later and instantiates the first
 * prefab at the first position.
 */
using UnityEngine;

namespace _Calnoto
{
    public class SpawnManager : MonoBehaviour
    {
        [SerializeField] private Spawn[] _spawns;

        private void Update()
        {
            foreach (var spawn in _spawns)
            {
                if (spawn.CurrentObjects >= spawn.MaxObjects) continue;
                // With NextSpawn left at 0, a group spawns on the first frame.
                if (Time.time < spawn.NextSpawn) continue;

                spawn.CurrentObjects++;

                spawn.NextSpawn = Time.time + Random.Range(spawn.MinSpawnTime, spawn.MaxSpawnTime);

                Instantiate(spawn.SpawnObjects[0], spawn.SpawnPosition[0].position, Quaternion.identity);
            }
        }
    }
}
