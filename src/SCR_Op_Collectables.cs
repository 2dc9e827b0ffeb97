/*
 * Keeps three object pools under this object: copies of pooledObject[1], copies of
 * pooledObject[0], and powerup prefabs taken from the overlord's activepus slots. Awake publishes
 * the instance through current and looks up the Overlord. Start fills the first two pools with
 * pooledAmount inactive copies. The powerup pool exists only after FillSpawners has copied the
 * overlord's slots into pooledObject[2] to [4] and built it. Each Get method hands out an inactive
 * member, searching from a random index, and grows its pool when willGrow is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class SCR_Op_Collectables : MonoBehaviour
{
    private SCR_Overlord scrOver;

    /// <summary>
    /// Holds the last instance that ran Awake; other code reaches the pools through it.
    /// </summary>
    public static SCR_Op_Collectables current;

    /// <summary>
    /// Prefab table: index 0 feeds pooledObjectsCol and index 1 feeds pooledObjectsObs.
    /// FillSpawners overwrites indices 2 to 4 with the overlord's slots 0 to 2, so the table needs
    /// at least five entries.
    /// </summary>
    public GameObject[] pooledObject;
    public List<GameObject> pooledObjectsObs;
    public List<GameObject> pooledObjectsCol;
    public List<GameObject> pooledObjectsPu;

    /// <summary>
    /// Sets the size of each pool built by Start and FillSpawners; a pool can exceed it once it
    /// grows.
    /// </summary>
    public int pooledAmount = 20;
    /// <summary>
    /// When true, a Get method that finds no inactive member instantiates a new one instead of
    /// returning null.
    /// </summary>
    public bool willGrow = true;

    /// <summary>
    /// puMin is the lower bound for the random powerup index. Random.Range with ints excludes its
    /// upper bound, so with all three slots filled the index runs from puMin to 4.
    /// </summary>
    [Header("Powerup Related")]
    public int puMin;
    public int puMax;
    [Space]
    public int activePus;
    /// <summary>
    /// Holds one flag per overlord slot and needs at least three entries, because FillSpawners
    /// writes indices 0 to 2.
    /// </summary>
    public bool[] activePuArray;

    void Awake()
    {
        current = this;

        // Needs a scene object named Overlord carrying SCR_Overlord; FillSpawners reads its
        // activepus array, which must have at least three entries.
        scrOver = GameObject.Find("Overlord").GetComponent<SCR_Overlord>();
    }

    public void FillSpawners()
    {
        // These are reset first so that a slot emptied since the last call is neither counted nor
        // drawn from.
        activePus = 0;
        activePuArray[0] = false;
        activePuArray[1] = false;
        activePuArray[2] = false;

        if (scrOver.activepus[0] == null)
        {
            activePus = 0;
        }

        if (scrOver.activepus[0] != null)
        {
            // Slot 0 goes to table index 2, slot 1 to 3 and slot 2 to 4, so the index ranges below
            // map directly onto slots.
            pooledObject[2] = scrOver.activepus[0];
            activePus++;
            activePuArray[0] = true;
        }
        if (scrOver.activepus[1] != null)
        {
            pooledObject[3] = scrOver.activepus[1];
            activePus++;
            activePuArray[1] = true;
        }
        if (scrOver.activepus[2] != null)
        {
            pooledObject[4] = scrOver.activepus[2];
            activePus++;
            activePuArray[2] = true;
        }

        // With no slot filled, the powerup list is left as it was and GetPooledObjectPu returns
        // null.
        if (activePus > 0)
        {
            // The list is replaced, not cleared, so instances from an earlier call stay children
            // of this object but are no longer handed out.
            pooledObjectsPu = new List<GameObject>();

            for (int i = 0; i < pooledAmount; i++)
            {
                // The branch is re-chosen on each pass, but the flags don't change inside the
                // loop, so every member comes from the same case.
                if (activePuArray[0] == true && activePuArray[1] == true && activePuArray[2] == true)
                {
                    // Picks an index from puMin to 4; with puMin at 2 this picks evenly among the
                    // three slots.
                    GameObject obj = Instantiate(pooledObject[UnityEngine.Random.Range(puMin, 5)]);
                    obj.transform.parent = transform;
                    obj.SetActive(false);

                    pooledObjectsPu.Add(obj);
                }

                else if (activePuArray[0] == true && activePuArray[1] == true)
                {
                    // The upper bound of 4 leaves out index 4, the empty slot 2.
                    GameObject obj = Instantiate(pooledObject[UnityEngine.Random.Range(puMin, 4)]);
                    obj.transform.parent = transform;
                    obj.SetActive(false);

                    pooledObjectsPu.Add(obj);
                }

                else if (activePuArray[0] == true && activePuArray[2] == true)
                {
                    // Slots 0 and 2 aren't adjacent indices, so each pass adds one copy of each
                    // and bumps i once more. With pooledAmount 20 this gives 10 of each; an odd
                    // amount such as 21 runs passes at i = 0, 2, …, 20 and ends with 22 objects.
                    GameObject obj = Instantiate(pooledObject[2]);
                    obj.transform.parent = transform;
                    obj.SetActive(false);

                    pooledObjectsPu.Add(obj);
                    i++;

                    GameObject obj2 = Instantiate(pooledObject[4]);
                    obj2.transform.parent = transform;
                    obj2.SetActive(false);

                    pooledObjectsPu.Add(obj2);
                }

                else if (activePuArray[1] == true && activePuArray[2] == true)
                {
                    // Picks an index from puMin+1 to 4, which leaves out slot 0's index when puMin
                    // is 2.
                    GameObject obj = Instantiate(pooledObject[UnityEngine.Random.Range(puMin + 1, 5)]);
                    obj.transform.parent = transform;
                    obj.SetActive(false);

                    pooledObjectsPu.Add(obj);
                }

                else if (activePuArray[0] == true)
                {
                    // A single filled slot gives a pool made entirely of that one prefab.
                    GameObject obj = Instantiate(pooledObject[2]);
                    obj.transform.parent = transform;
                    obj.SetActive(false);

                    pooledObjectsPu.Add(obj);
                }
                else if (activePuArray[1] == true)
                {
                    GameObject obj = Instantiate(pooledObject[3]);
                    obj.transform.parent = transform;
                    obj.SetActive(false);

                    pooledObjectsPu.Add(obj);
                }
                else if (activePuArray[2] == true)
                {
                    GameObject obj = Instantiate(pooledObject[4]);
                    obj.transform.parent = transform;
                    obj.SetActive(false);

                    pooledObjectsPu.Add(obj);
                }
            }
        }
    }

    void Start()
    {
        // Runs after Awake. The powerup list isn't built here, only in FillSpawners.
        pooledObjectsObs = new List<GameObject>();

        for (int i = 0; i < pooledAmount; i++)
        {
            // Each copy is parented to this object and deactivated, so an inactive
            // activeInHierarchy marks it as free.
            GameObject obj = Instantiate(pooledObject[1]);
            obj.transform.parent = transform;
            obj.SetActive(false);

            pooledObjectsObs.Add(obj);
        }

        pooledObjectsCol = new List<GameObject>();

        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject obj = Instantiate(pooledObject[0]);
            obj.transform.parent = transform;
            obj.SetActive(false);

            pooledObjectsCol.Add(obj);
        }
    }

    public GameObject GetPooledObjectObs()
    {
        // Starts at a random index and wraps with modulo, visiting every member once. With 20
        // members and a start of 17 it checks 17, 18, 19, then 0 to 16, which varies which free
        // instance is reused. For an empty list n < 0 fails at once, so the loop body never runs.
        for (int n = 0, i = UnityEngine.Random.Range(0, pooledObjectsObs.Count); n < pooledObjectsObs.Count; n++, i = (i + 1) % pooledObjectsObs.Count)
        {
            if (!pooledObjectsObs[i].activeInHierarchy)
            {
                return pooledObjectsObs[i];
            }
        }

        if (willGrow)
        {
            // The grown copy isn't deactivated, so it keeps the prefab's own active state when
            // returned.
            GameObject obj = Instantiate(pooledObject[1]);
            obj.transform.parent = transform;

            pooledObjectsObs.Add(obj);
            return obj;
        }

        // Reached only when every member is active and growth is off.
        return null;
    }

    public GameObject GetPooledObjectCol()
    {
        // Uses the same wrapped random-start search as GetPooledObjectObs, over pooledObjectsCol.
        for (int n = 0, i = UnityEngine.Random.Range(0, pooledObjectsCol.Count); n < pooledObjectsCol.Count; n++, i = (i + 1) % pooledObjectsCol.Count)
        {
            if (!pooledObjectsCol[i].activeInHierarchy)
            {
                return pooledObjectsCol[i];
            }
        }

        if (willGrow)
        {
            // Grows from pooledObject[0], the same prefab Start used for this list.
            GameObject obj = Instantiate(pooledObject[0]);
            obj.transform.parent = transform;

            pooledObjectsCol.Add(obj);
            return obj;
        }

        return null;
    }

    public GameObject GetPooledObjectPu()
    {
        // pooledObjectsPu is built only by FillSpawners once some slot is filled; this guard keeps
        // the search off it otherwise.
        if (activePus > 0)
        {
            for (int n = 0, i = UnityEngine.Random.Range(0, pooledObjectsPu.Count); n < pooledObjectsPu.Count; n++, i = (i + 1) % pooledObjectsPu.Count)
            {
                if (!pooledObjectsPu[i].activeInHierarchy)
                {
                    return pooledObjectsPu[i];
                }
            }

            if (willGrow)
            {
                // Makes the same prefab choice as FillSpawners; unlike the other grow paths, these
                // copies are deactivated before being returned.
                if (activePuArray[0] == true && activePuArray[1] == true && activePuArray[2] == true)
                {
                    GameObject obj = Instantiate(pooledObject[UnityEngine.Random.Range(puMin, 5)]);
                    obj.transform.parent = transform;
                    obj.SetActive(false);

                    pooledObjectsPu.Add(obj);
                }

                else if (activePuArray[0] == true && activePuArray[1] == true)
                {
                    GameObject obj = Instantiate(pooledObject[UnityEngine.Random.Range(puMin, 4)]);
                    obj.transform.parent = transform;
                    obj.SetActive(false);

                    pooledObjectsPu.Add(obj);
                }

                else if (activePuArray[0] == true && activePuArray[2] == true)
                {
                    // This case adds two instances. The index 2 copy stays free in the pool, and
                    // the index 4 copy is the one returned by the last-element read below.
                    GameObject obj = Instantiate(pooledObject[2]);
                    obj.transform.parent = transform;
                    obj.SetActive(false);

                    pooledObjectsPu.Add(obj);

                    GameObject obj2 = Instantiate(pooledObject[4]);
                    obj2.transform.parent = transform;
                    obj2.SetActive(false);

                    pooledObjectsPu.Add(obj2);
                }

                else if (activePuArray[1] == true && activePuArray[2] == true)
                {
                    GameObject obj = Instantiate(pooledObject[UnityEngine.Random.Range(puMin + 1, 5)]);
                    obj.transform.parent = transform;
                    obj.SetActive(false);

                    pooledObjectsPu.Add(obj);
                }

                else if (activePuArray[0] == true)
                {
                    GameObject obj = Instantiate(pooledObject[2]);
                    obj.transform.parent = transform;
                    obj.SetActive(false);

                    pooledObjectsPu.Add(obj);
                }
                else if (activePuArray[1] == true)
                {
                    GameObject obj = Instantiate(pooledObject[3]);
                    obj.transform.parent = transform;
                    obj.SetActive(false);

                    pooledObjectsPu.Add(obj);
                }
                else if (activePuArray[2] == true)
                {
                    GameObject obj = Instantiate(pooledObject[4]);
                    obj.transform.parent = transform;
                    obj.SetActive(false);

                    pooledObjectsPu.Add(obj);
                }
                // Every branch appends at the end, so this returns the element just added.
                return pooledObjectsPu[pooledObjectsPu.Count - 1];
            }
        }

        return null;
    }
}
