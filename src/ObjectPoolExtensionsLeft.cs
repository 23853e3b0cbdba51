/*
 * Extension methods that pass each call straight to ObjectPool_LEFT, so a prefab component can
 * create its pool, spawn or recycle with short syntax. The shorter SpawnLeft overloads use
 * identity rotation and the world origin.
 */
using UnityEngine;

public static class ObjectPoolExtensionsLeft {
	public static void CreatePoolLeft<T>(this T prefab) where T : Component {
		ObjectPool_LEFT.CreatePool<T>(prefab);
	}

	public static T SpawnLeft<T>(this T prefab, Vector3 position, Quaternion rotation) where T : Component {
		return ObjectPool_LEFT.Spawn<T>(prefab, position, rotation);
	}

	public static T SpawnLeft<T>(this T prefab, Vector3 position) where T : Component {
		return ObjectPool_LEFT.Spawn<T>(prefab, position, Quaternion.identity);
	}

	public static T SpawnLeft<T>(this T prefab) where T : Component {
		return ObjectPool_LEFT.Spawn<T>(prefab, Vector3.zero, Quaternion.identity);
	}

	public static void RecycleLeft<T>(this T obj) where T : Component {
		ObjectPool_LEFT.Recycle<T>(obj);
	}

	/// <summary>
	/// This one has no this modifier, so it is called as
	/// ObjectPoolExtensionsLeft.CountLeft(prefab).
	/// </summary>
	public static int CountLeft<T>(T prefab) where T : Component {
		return ObjectPool_LEFT.Count<T>(prefab);
	}
}
