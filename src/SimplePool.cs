using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the prefab the pool clones from; the list starts empty.
/// </summary>
public class SimplePool<T> where T : Component
{
	private List<T> objects = new List<T>();

	public T BaseObject { get; private set; }

	public SimplePool(T baseObject)
	{
		BaseObject = baseObject;
	}
}
