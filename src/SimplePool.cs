/*
 * Reuses component instances. GetInstance returns the first pooled object that is inactive, or
 * else clones BaseObject under the same parent, and activates it. Callers give one back by
 * deactivating its game object.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimplePool<T> where T : Component
{
	private List<T> objects = new List<T>();

	public T BaseObject { get; private set; }

	public SimplePool(T baseObject)
	{
		BaseObject = baseObject;
	}

	public T GetInstance()
	{
		var obj = objects.Find(o => !o.gameObject.activeSelf);
		if (obj == null)
		{
			obj = Object.Instantiate(BaseObject);
			obj.transform.SetParent(BaseObject.transform.parent, false);
			objects.Add(obj);
		}
		obj.gameObject.SetActive(true);
		return obj;
	}
}
