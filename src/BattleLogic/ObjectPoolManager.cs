using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BattleLogic
{
	/// <summary>
	/// Keeps effect objects for reuse: one given back is hidden after its delay and waits in the pool.
	/// </summary>
	public class ObjectPoolManager : MonoBehaviour
	{
		public static List<GameObject> pool = new List<GameObject>();

		static ObjectPoolManager _inst = null;

		public static void DestroyPooled(GameObject go, float delay)
		{
			if (_inst == null)
			{
				_inst = new GameObject("ObjectPoolManager").AddComponent<ObjectPoolManager>();
			}
			_inst.StartCoroutine(_inst.ReturnToPool(go, delay));
		}

		IEnumerator ReturnToPool(GameObject go, float delay)
		{
			if (delay > 0)
			{
				yield return new WaitForSeconds(delay);
			}
			if (go != null)
			{
				go.SetActive(false);
				if (!pool.Contains(go))
				{
					pool.Add(go);
				}
			}
		}
	}
}
