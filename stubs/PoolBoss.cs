// Stand-in for Core GameKit's PoolBoss (DarkTonic.CoreGameKit); not its code: a pool of copies a prefab.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DarkTonic.CoreGameKit
{
    public static class PoolBoss
    {
        internal static readonly Dictionary<Transform, List<Transform>> pools = new Dictionary<Transform, List<Transform>>();

        // Reuses a despawned copy, activated again so that its OnEnable runs, or makes a new one.
        public static Transform Spawn(Transform transToSpawn, Vector3 position, Quaternion rotation, Transform parentTransform)
        {
            if (!pools.TryGetValue(transToSpawn, out var pool)) pools[transToSpawn] = pool = new List<Transform>();
            var copy = pool.FirstOrDefault(t => !t.gameObject.activeSelf && Engine.Roots.Contains(t.gameObject));
            if (copy == null)
            {
                copy = Object.Instantiate(transToSpawn, position, rotation, parentTransform);
                pool.Add(copy);
                return copy;
            }
            copy.SetParent(parentTransform);
            copy.position = position;
            copy.rotation = rotation;
            copy.gameObject.SetActive(true);
            return copy;
        }

        // Deactivates a copy for reuse; one already despawned is passed over.
        public static void Despawn(Transform transToDespawn)
        {
            if (!transToDespawn.gameObject.activeSelf) return;
            transToDespawn.gameObject.SetActive(false);
            transToDespawn.SetParent(null);
        }
    }
}
