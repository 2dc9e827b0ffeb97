/*
 * Pools copies of a single prefab, 35 by default, created inactive under this object in Start and
 * reachable through current. GetPooledObject scans from the first member and returns the first
 * inactive one, so low indices are reused most. With none free, it adds a copy that isn't
 * deactivated when willGrow is set, and returns null otherwise.
 */
using System.Collections.Generic;
using UnityEngine;

public class SCR_Op_PuMachineGunBullets : MonoBehaviour
{
    private SCR_Overlord scrOver;

    public static SCR_Op_PuMachineGunBullets current;

    public GameObject pooledObject;
    public List<GameObject> pooledObjects;

    public int pooledAmount = 35;
    public bool willGrow = true;

    void Awake()
    {
        scrOver = GameObject.Find("Overlord").GetComponent<SCR_Overlord>();
        current = this;
    }

    void OnEnable()
    {
    }

    void Start()
    {
        pooledObjects = new List<GameObject>();

        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject obj = Instantiate(pooledObject);
            obj.transform.parent = transform;
            obj.SetActive(false);

            pooledObjects.Add(obj);
        }
    }

    public GameObject GetPooledObject()
    {
        // Linear scan from index 0, unlike the random-start search in SCR_Op_Collectables.
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            if (!pooledObjects[i].activeInHierarchy)
            {
                return pooledObjects[i];
            }
        }

        if (willGrow)
        {
            GameObject obj = Instantiate(pooledObject);
            obj.transform.parent = transform;

            pooledObjects.Add(obj);
            return obj;
        }

        return null;
    }
}
