using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses despawned instances of each prefab instead of creating new ones. Pools are static, so
/// instances kept with DontDestroyOnLoad come back in the next scene; the others are destroyed by
/// the scene load and dropped when found.
/// </summary>
public static class SimplePool
{
    // Keys are compared by reference, so an instance that was destroyed (and so equals null) is
    // still found.
    private static readonly Dictionary<GameObject, Stack<GameObject>> pools = new Dictionary<GameObject, Stack<GameObject>>(ReferenceEqualityComparer.Instance);
    private static readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>(ReferenceEqualityComparer.Instance);

    /// <summary>
    /// Position and rotation are set before the object is switched on, because OnEnable reads them.
    /// </summary>
    public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        Stack<GameObject> pool;
        if (!pools.TryGetValue(prefab, out pool))
        {
            pool = new Stack<GameObject>();
            pools[prefab] = pool;
        }
        while (pool.Count > 0)
        {
            GameObject obj = pool.Pop();
            if (obj == null)
            {
                prefabOf.Remove(obj);
                continue;
            }
            obj.transform.position = position;
            obj.transform.rotation = rotation;
            obj.SetActive(true);
            return obj;
        }
        GameObject instance = Object.Instantiate(prefab, position, rotation);
        prefabOf[instance] = prefab;
        instance.SetActive(true);
        return instance;
    }

    /// <summary>
    /// Switches a pooled instance off and keeps it for reuse; an object the pool did not make is
    /// destroyed. Despawning an instance that is already back in its pool does nothing.
    /// </summary>
    public static void Despawn(GameObject obj)
    {
        GameObject prefab;
        if (!prefabOf.TryGetValue(obj, out prefab))
        {
            Object.Destroy(obj);
            return;
        }
        if (!obj.activeSelf)
        {
            return;
        }
        obj.SetActive(false);
        pools[prefab].Push(obj);
    }
}
