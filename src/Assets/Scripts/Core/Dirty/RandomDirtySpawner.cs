/*
 * Spawns dirt prefabs at random points on an endless coroutine started in Start. Before each spawn
 * it waits for an interval that shrinks as the shared dirt level grows, but never below
 * minInterval.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RabbitGame.Core.Dirty
{
    public class RandomDirtySpawner : MonoBehaviour
    {
        [SerializeField] private GameObject dirtyPrefab;
        [SerializeField] private List<Transform> points;

        [SerializeField] private float baseInterval = 10f;
        [SerializeField] private float minInterval = 10f;
        [SerializeField] private float multiplier = 0.1f;

        private void Start()
        {
            StartCoroutine(StartSpawning());
        }

        void SpawnRandomDirty()
        {
            // The int overload excludes the upper bound, so every point can be chosen; points must
            // not be empty, since index 0 would then be out of range.
            int randomIndex = Random.Range(0, points.Count);

            GameObject go = Instantiate(dirtyPrefab,points[randomIndex]);

            if (go.TryGetComponent(out DirtyRandom dirtyRandom))
            {
                dirtyRandom.Initialize();   
            }
        }

        IEnumerator StartSpawning()
        {
            while (true)
            {
                // With base 10, level 5 and multiplier 0.1, this gives 10 / 1.5 ≈ 6.67 seconds
                // before the clamp. With the default minInterval of 10, every wait stays at 10
                // while the level is not negative.
                float interval = baseInterval / (1f + DirtyManager.DirtyLevel * multiplier);
                interval = Mathf.Max(interval, minInterval);
                
                
                yield return new WaitForSeconds(interval);
                SpawnRandomDirty();
            }
        }
        
    }
}
