/*
 * Keeps one pool of instances, each copied from a randomly chosen prefab in pooledObject, so the
 * mix of types is fixed when Start runs. GetPooledObject returns the first inactive member,
 * scanning from index 0. Failing that, it instantiates another random prefab when willGrow is set,
 * and returns null otherwise.
 */
using System.Collections.Generic;
using UnityEngine;

public class SCR_Op_Obstacles : MonoBehaviour
{
    public static SCR_Op_Obstacles current;

    public GameObject[] pooledObject;
    List<GameObject> pooledObjects;
    public int pooledAmount = 20;

    public bool willGrow = true;

    void Awake()
    {
        current = this;
    }

    void Start()
    {
        pooledObjects = new List<GameObject>();

        for (int i = 0; i < pooledAmount; i++)
        {
            // Needs at least one prefab in pooledObject; the pick is uniform over the array.
            GameObject obj = Instantiate(pooledObject[UnityEngine.Random.Range(0, pooledObject.Length)]);
            obj.transform.parent = transform;
            obj.SetActive(false);

            pooledObjects.Add(obj);
        }

    }

    public GameObject GetPooledObject()
    {
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            if (!pooledObjects[i].activeInHierarchy)
            {
                return pooledObjects[i];
            }
        }

        if (willGrow)
        {
            // Not deactivated, unlike the copies built in Start.
            GameObject obj = Instantiate(pooledObject[UnityEngine.Random.Range(0, pooledObject.Length)]);
            obj.transform.parent = transform;
           
            pooledObjects.Add(obj);
            return obj;
        }

        return null;
    }
}
