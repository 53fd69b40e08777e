// Stand-in for the object-pool extension (CreatePool / Spawn): the game destroys what it spawns and
// never recycles it, so Spawn makes a new active copy of the prefab and nothing is kept in a pool.
using UnityEngine;

public static class ObjectPool
{
	public static void CreatePool<T> (this T prefab) where T : Component
	{
	}

	public static T Spawn<T> (this T prefab, Vector3 position) where T : Component
	{
		return ((GameObject)Object.Instantiate (prefab.gameObject, position, Quaternion.identity)).GetComponent<T> ();
	}
}
