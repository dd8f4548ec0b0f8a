// Small working replacement of the PoolManager plug-in, written from its callers in src/: a
// SpawnPool in the scene keeps the instances it made, Spawn reuses a despawned instance of the
// prefab or makes a new one, and Despawn puts an instance back, inactive, for reuse.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class PoolManager
{
	public static readonly SpawnPools Pools = new SpawnPools();
}

public sealed class SpawnPools
{
	/// <summary>The SpawnPool of the scene with that poolName.</summary>
	public SpawnPool this[string poolName] =>
		((SpawnPool[])Object.FindObjectsOfType(typeof(SpawnPool))).FirstOrDefault(pool => pool.poolName == poolName);
}

public class SpawnPool : MonoBehaviour
{
	public string poolName;
	readonly List<(Transform prefab, Transform instance)> instances = new List<(Transform, Transform)>();

	/// <summary>An active instance named after the prefab, under the pool.</summary>
	public Transform Spawn(Transform prefab)
	{
		Transform instance = instances.FirstOrDefault(i => i.prefab == prefab && i.instance && !i.instance.gameObject.activeSelf).instance;
		if (!instance)
		{
			instance = ((GameObject)Instantiate(prefab.gameObject, prefab.position, prefab.rotation)).transform;
			instances.Add((prefab, instance));
		}
		instance.name = prefab.name;
		instance.parent = transform;
		instance.gameObject.SetActive(true);
		return instance;
	}

	public void Despawn(Transform instance)
	{
		instance.gameObject.SetActive(false);
		instance.parent = transform;
	}
}
