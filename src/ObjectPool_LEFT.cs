/*
 * Keeps, for each prefab, a list of inactive instances ready for reuse, plus a map from each live
 * spawned instance back to its prefab. An instance is tracked only if CreatePool ran for its
 * prefab before Spawn. Spawn reuses the oldest pooled instance or instantiates a new one. Recycle
 * returns a tracked instance to its list, or destroys one the pool never recorded. Both maps are
 * static and stay filled across Engine.Reset.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The left lane's pools, one a prefab. A recycled instance waits inactive until a spawn of its
/// prefab takes it again.
/// </summary>
public static class ObjectPool_LEFT
{
    static Dictionary<Component, List<Component>> pooledObjects = new Dictionary<Component, List<Component>>();
    static Dictionary<Component, Component> spawnedObjects = new Dictionary<Component, Component>();

    public static void CreatePool<T>(T prefab) where T : Component
    {
        if (!pooledObjects.ContainsKey(prefab)) {
            pooledObjects[prefab] = new List<Component>();
        }
    }

    public static T Spawn<T>(T prefab, Vector3 position, Quaternion rotation) where T : Component
    {
        List<Component> list;
        T obj;
        if (pooledObjects.TryGetValue(prefab, out list) && list.Count > 0) {
            // Recycle appends to the list, so index 0 is the instance that has waited longest.
            // Recycling A and then B makes the next two spawns return A and then B.
            obj = (T)list[0];
            list.RemoveAt(0);
            obj.transform.position = position;
            obj.transform.rotation = rotation;
            obj.gameObject.SetActive(true);
        }
        else {
            obj = Object.Instantiate(prefab, position, rotation);
        }
        // list is non-null only when CreatePool ran for this prefab. Other instances go
        // unrecorded, so Recycle destroys them.
        if (list != null) {
            spawnedObjects[obj] = prefab;
        }
        return obj;
    }

    public static void Recycle<T>(T obj) where T : Component
    {
        Component prefab;
        if (spawnedObjects.TryGetValue(obj, out prefab)) {
            spawnedObjects.Remove(obj);
            pooledObjects[prefab].Add(obj);
            obj.gameObject.SetActive(false);
        }
        else {
            Object.Destroy(obj.gameObject);
        }
    }

    public static int Count<T>(T prefab) where T : Component
    {
        List<Component> list;
        return pooledObjects.TryGetValue(prefab, out list) ? list.Count : 0;
    }
}
