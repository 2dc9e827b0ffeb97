using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Orbiting machine-gun powerup. In Start it detaches and is placed on the player's elliptical
/// orbit at the player's current angle. After delayPreTime it advances its own angle around the
/// player's anchor each frame. Once curLifeSpan reaches maxLifeSpan, it freezes, waits delayEndTime
/// and destroys itself.
/// </summary>
public class SCR_Powerup_MachineGun : MonoBehaviour
{
    SCR_PlayerControl scrPlayer;
    GameObject goPlayer;
    GameObject anchor;
    Transform launchPos;

    public float width, height;

    public float speedMult;
    float speedMultStart;

    float timer;

    [Space]
    public float curLifeSpan;
    public float maxLifeSpan;
    public float delayEndTime;

    [Space]
    public bool preOrbit;
    public float delayPreTime;

    float fx, fy;

    /// <summary>
    /// Assumes a Player-tagged object that carries SCR_PlayerControl with anchor and powerups set.
    /// </summary>
    private void Awake()
    {
        scrPlayer = GameObject.FindGameObjectWithTag("Player").GetComponent<SCR_PlayerControl>();
        goPlayer = scrPlayer.gameObject;
        anchor = scrPlayer.anchor;
        speedMultStart = speedMult;
        launchPos = scrPlayer.powerups.mgLaunchPos;
    }

    private void Start()
    {
        // Later in Start this position is overwritten by the orbit placement.
        transform.position = launchPos.position; //match location with spawn point
        transform.parent = null; //disconnect hierarchy
        StartCoroutine(DelayPreOrbit(delayPreTime));
        width = scrPlayer.width;
        height = scrPlayer.height;
        speedMult = speedMultStart; //reset multiplier
        // Orbit point: x = anchor.x - cos(t)*width, y = anchor.y + sin(t)*height. At t = 0 it sits
        // width units left of the anchor.
        fx = Mathf.Cos(scrPlayer.timer) * width;
        fy = Mathf.Sin(scrPlayer.timer) * height;
        float z = 0f;
        this.transform.position = new Vector3(anchor.transform.position.x - fx, anchor.transform.position.y + fy, z);
        // Copying the player's timer starts this orbit in phase with the player.
        timer = scrPlayer.timer;
        curLifeSpan = 0; // reset overall lifespan

    }

    IEnumerator DelayPreOrbit(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        preOrbit = false;
    }

    void Update()
    {
        OrbitingFunct();
    }

    void OrbitingFunct()
    {
        // preOrbit is true before DelayPreOrbit ends and again after the lifespan ends, holding
        // the object still.
        if (!preOrbit)
        {
            // speedMult sets the angular speed in radians per second.
            timer += Time.deltaTime * speedMult;
            curLifeSpan += Time.deltaTime;
            fx = Mathf.Cos(timer) * width;
            fy = Mathf.Sin(timer) * height;
            float z = 0f;
            this.transform.position = new Vector3(anchor.transform.position.x - fx, anchor.transform.position.y + fy, z);
            EndPoint();
        }
    }
    void EndPoint()
    {

        // Setting preOrbit stops OrbitingFunct from reaching EndPoint again, so the destroy
        // coroutine starts once.
        if (curLifeSpan >= maxLifeSpan)
        {
            speedMult = 0;
            preOrbit = true;
            StartCoroutine(DelayDeactivation(delayEndTime));
        }
    }

    IEnumerator DelayDeactivation(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        Destroy(gameObject);
    }

    public void CallSelf()
    {
    }

    IEnumerator DelayMgShots(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
    }


}
