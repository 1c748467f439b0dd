/*
 * Hands out instances of one prefab, reusing any inactive pooled object before instantiating a new
 * one and adding it to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPoolScript : MonoBehaviour {
	public GameObject prefab;
	private List<GameObject> pool;
	
	void Start ()
	{
		pool = new List<GameObject>();
	}
	
	public GameObject makeObject()
	{
		foreach(GameObject pooled in pool)
		{
			// Deactivating a handed-out object makes it reusable here.
			if(!pooled.activeSelf)
			{
				pooled.SetActive(true);
				return pooled;
			}
		}
		GameObject o = Instantiate(prefab) as GameObject;
		pool.Add(o);
		return o;
	}
}
