/*
 * Extension methods that pass each call straight to ObjectPool_RIGHT, so a prefab component can
 * create its pool, spawn or recycle with short syntax. The shorter SpawnRight overloads use
 * identity rotation and the world origin.
 */
using UnityEngine;

public static class ObjectPoolExtensionsRight {
	public static void CreatePoolRight<T>(this T prefab) where T : Component {
		ObjectPool_RIGHT.CreatePool<T>(prefab);
	}

	public static T SpawnRight<T>(this T prefab, Vector3 position, Quaternion rotation) where T : Component {
		return ObjectPool_RIGHT.Spawn<T>(prefab, position, rotation);
	}

	public static T SpawnRight<T>(this T prefab, Vector3 position) where T : Component {
		return ObjectPool_RIGHT.Spawn<T>(prefab, position, Quaternion.identity);
	}

	public static T SpawnRight<T>(this T prefab) where T : Component {
		return ObjectPool_RIGHT.Spawn<T>(prefab, Vector3.zero, Quaternion.identity);
	}

	public static void RecycleRight<T>(this T obj) where T : Component {
		ObjectPool_RIGHT.Recycle<T>(obj);
	}

	/// <summary>
	/// This one has no this modifier, so it is called as
	/// ObjectPoolExtensionsRight.CountRight(prefab).
	/// </summary>
	public static int CountRight<T>(T prefab) where T : Component {
		return ObjectPool_RIGHT.Count<T>(prefab);
	}
}
