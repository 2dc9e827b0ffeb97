/*
 * Runs a pooled spawned object: an obstacle, a collectable ring or a powerup. Each frame it may be
 * pulled toward the player while the spawner's magnet is on, and it may shuttle between two
 * points. Explosion or machine-gun bullet hits spawn a destroy effect, move the object under the
 * shared collectable parent and deactivate it rather than destroying it. IsMovingCall and
 * DespawningFunct are public entry points for other code. hasDestroyed, set by CallDestroyAnim and
 * cleared on enable and disable, stops a despawn effect from following a destroy effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SCR_ObjectController : MonoBehaviour
{
    SCR_SpawnControl spawner;
    Transform player;

    public int puID;
    public string puName;

    [Space]
    public Transform parent;

    
    public bool isObstacle;

    [Header("LifeSpan related")]
    public GameObject active;
    public GameObject destroyPickup;
    public GameObject destroyDespawning;
    
   
    [Space]
    public bool isColRing;
    public bool magnetized;
    public float magSpeed;

    [Header("Powerups")]
    public bool isPowerup;
    public bool isPuExplosion;
    public GameObject puExplosion;

    [Space]
    public bool callDespawn;
    public float despawnSp;

    public float normalSize;
    public GameObject goDespawnee;

    //self contained bool
    bool hasDestroyed;

    [Header("Sound effects")]
    public bool isMachineGunPrefab;
    public int seTest;
    public AudioClip[] soundEffects;
    public AudioSource audSource;
    


    //random movement when spawning in
    [Space]
    public int randMoving;
    [Space]
    public int randMovingMax;
    public bool isMoving;
    public Vector2 pointA;
    public Vector2 pointB;
    public bool pointAbool, pointBbool;
    public float moveSp;
    float counter;

    void Start()
    {
        // These lookups run once in Start, not on each enable, so the references persist while the
        // pooled object is reused. The named objects and the Player tag must exist by then, or the
        // chained calls throw.
        parent = GameObject.Find("Op_Collectables // All spawned objs").transform;
        player = GameObject.FindGameObjectWithTag("Player").transform;
        spawner = GameObject.Find("Spawner_12").GetComponent<SCR_SpawnControl>();
    }

    private void OnEnable()
    {
        // Cleared on every enable so a reused object can show its despawn effect again.
        hasDestroyed = false;

        //id if powerup
        if (isPowerup)
        {
            active.SetActive(true);
            
        }

        if (isMachineGunPrefab)
        {
            // Random.Range with int arguments excludes the maximum, so any index from 0 to
            // Length-1 can play.
            SoundEffects(Random.Range(0, soundEffects.Length));
        }
          
    }

    private void OnDisable()
    {
        // Reset so a pooled object does not start its next life already flying toward the player.
        magnetized = false;
        hasDestroyed = false;
    }

    /// <summary>
    /// Returns a roll in [0, randMovingMax), and only a roll of 3 starts movement. Each hit lowers
    /// randMovingMax by one, down to a floor of 5, so later hits grow likelier: max 10 gives 1 in
    /// 10, then max 9 gives 1 in 9. A max of 3 or less can never roll 3. pointB is not set here and
    /// keeps its earlier value.
    /// </summary>
    public int IsMovingCall()
    {
        isMoving = false;
        randMoving = Random.Range(0, randMovingMax);
        // Speed in units per second along each leg.
        moveSp = Random.Range(0.75f, 1f);
        if (randMoving == 3)
        {
            isMoving = true;
            pointAbool = true;
            pointBbool = false;
            pointA = transform.position;

            randMovingMax -= 1; 
            if (randMovingMax <= 5)
            {
                randMovingMax = 5;
            }
        }

        return randMoving;
    }

    /// <summary>
    /// Swaps direction each time counter passes one second. pointAbool means heading toward pointB.
    /// With moveSp 0.8, a leg covers at most 0.8 units, so a far point may not be reached before
    /// the turn.
    /// </summary>
    void IsMovingFunctionality()
    {
        if (isMoving)
        {
            counter += Time.deltaTime;
            if (counter > 1 && pointAbool)
            {
                counter = 0;
                pointAbool = false;
                pointBbool = true;
            }
            else if (counter > 1 && pointBbool)
            {
                counter = 0;
                pointBbool = false;
                pointAbool = true;
            }

            if (pointAbool)
            {
                transform.position = Vector2.MoveTowards(transform.position, pointB, moveSp * Time.deltaTime);
            }
            else if (pointBbool)
            {
                transform.position = Vector2.MoveTowards(transform.position, pointA, moveSp * Time.deltaTime);
            }
                
        }
    }

    // Update is called once per frame
    void Update()
    {
        MagnetizedUpdate();
        IsMovingFunctionality();
    }

    void MagnetizedUpdate()
    {
        //puMag activate
        if (spawner.puMagActive && isColRing)
        {
            // Only collectable rings react to the spawner's magnet. Once set, magnetized stays
            // true until the object is disabled, even after the magnet ends.
            magnetized = true;
        }

        //magnetized update
        if (magnetized)
        {
            // magSpeed is a fixed step per frame, not scaled by Time.deltaTime.
            transform.position = Vector2.MoveTowards(transform.position, player.position, magSpeed);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {

        // The object is reparented before it is deactivated, so it goes back under the pool
        // parent.
        if (other.tag == "Explosion" && isObstacle)
        {
            CallDestroyAnim();
            gameObject.transform.parent = parent;
            gameObject.SetActive(false);
        }
        // Reads the parent from the bullet's own SCR_ObjectController, so a bullet without one
        // throws here. Machine-gun prefabs are excluded, so bullets do not remove each other.
        if (other.tag == "puMgBullet" && isObstacle && !isMachineGunPrefab)
        {
            CallDestroyAnim();
            gameObject.transform.parent = other.gameObject.GetComponent<SCR_ObjectController>().parent;
            gameObject.SetActive(false);
        }
        if (other.tag == "Player")
        {
        }
    }

    /// <summary>
    /// The effect is created as a child at this position and then detached, so it outlives the
    /// object's deactivation. puExplosion always spawns at the world origin.
    /// </summary>
    public void CallDestroyAnim()
    {
        hasDestroyed = true;
        GameObject destroy = Instantiate(destroyPickup, transform);
        destroy.transform.parent = null;


        if (isPuExplosion)
        {
            GameObject destroy2 = Instantiate(puExplosion, new Vector3( 0,0,0), Quaternion.identity);
            destroy2.transform.parent = null; 
        }

       
    }

    /// <summary>
    /// Deactivates the object in every case. The despawn effect spawns only if no destroy effect
    /// has played this life.
    /// </summary>
    public void DespawningFunct()
    {
        if (!hasDestroyed)
        {
            GameObject despawning = Instantiate(goDespawnee, transform);
            despawning.transform.parent = null;
            // Detaching keeps world scale, which becomes the new local scale, so the scale is
            // reset to 1 afterward.
            despawning.transform.localScale = new Vector3(1, 1, 1);
        }

        
        gameObject.SetActive(false);
    }

    void CallDespawnAnim()
    {

    }

    /// <summary>
    /// Deactivates this object after waitTime seconds.
    /// </summary>
    IEnumerator DelayDespawnTime(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        gameObject.SetActive(false);
    }

    void SoundEffects(int clip)
    {
        audSource.clip = soundEffects[clip];
        audSource.Play();
    }
}
