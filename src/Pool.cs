using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A pool of clones of one prefab, kept under the pool's object. An object goes back to the pool by
/// being deactivated. When all maxCount objects are in use, GetInstance hands back the inactive
/// object named "dummy" instead of null.
/// </summary>
public class Pool : MonoBehaviour
{
    public int maxCount = 10;

    // How many clones are made ahead, at the pool's first frame (never more than maxCount).
    public int prepareCount = 10;

    public List<GameObject> PooledObjectList { get; private set; }

    private GameObject prefab;
    private GameObject dummy;

    public static Pool GetObjectPool(GameObject prefab)
    {
        var go = new GameObject("Pool(" + prefab.name + ")");
        // A prefab placed in a scene leaves its pool in the same place, so both go with the scene.
        if (prefab.transform.parent != null)
        {
            go.transform.SetParent(prefab.transform.parent, false);
        }
        var pool = go.AddComponent<Pool>();
        pool.prefab = prefab;
        pool.PooledObjectList = new List<GameObject>();
        return pool;
    }

    void Start()
    {
        while (PooledObjectList.Count < Mathf.Min(prepareCount, maxCount))
        {
            create().SetActive(false);
        }
    }

    public GameObject GetInstance()
    {
        var obj = PooledObjectList.Find(o => o != null && !o.activeSelf);
        if (obj == null)
        {
            if (PooledObjectList.Count >= maxCount)
            {
                return getDummy();
            }
            obj = create();
        }
        obj.SetActive(true);
        return obj;
    }

    private GameObject create()
    {
        var obj = Instantiate(prefab);
        obj.transform.SetParent(transform, false);
        PooledObjectList.Add(obj);
        return obj;
    }

    private GameObject getDummy()
    {
        if (dummy == null)
        {
            dummy = new GameObject("dummy");
            dummy.transform.SetParent(transform, false);
            dummy.SetActive(false);
        }
        return dummy;
    }
}
