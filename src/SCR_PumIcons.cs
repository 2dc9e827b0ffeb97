/*
 * Drives one draggable power-up icon in a menu of three holder slots. Each frame Update reads the
 * mouse's world position, measures the icon's 2D distance to every holder, refreshes the lock
 * overlay from PlayerPrefs and recomputes the price. The mouse callbacks consume that state:
 * OnMouseDown records the holder the icon started near, OnMouseDrag makes the icon follow the
 * cursor, and OnMouseUp either snaps it into the first holder within maxDist or sends it home.
 * Snapping evicts whichever icon the Overlord lists as active in that slot and tells the
 * SCR_PumHolders components about placement and departure.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SCR_PumIcons : MonoBehaviour
{
    //Scripts
    public SCR_Overlord scrOvrLrd;
    private SpriteRenderer myRenderer;
    private SCR_PumControl scrPumCntrl;
    private SCR_PlayerControl playerCntrl;

    //Power-Up Info
    public int puNum;
    /// <summary>
    /// Home position the icon returns to when dropped away from every holder or evicted by another
    /// icon.
    /// </summary>
    public Transform startingPos;

    //Mouse Position
    [Space]
    private Vector3 mousePosR;
    /// <summary>
    /// Cursor point the icon is moved to while dragged and on release.
    /// </summary>
    private Vector3 mousePosF;

    //Holders Positioning
    [Space]
    public Transform[] holders;
    public float maxDist;
    /// <summary>
    /// Distances from this icon to each holder, index-aligned with holders; both arrays need at
    /// least three entries, since indices 0 to 2 are read directly.
    /// </summary>
    public float[] distH;

    //Changes and Tracking
    public Transform activeHolder;
    /// <summary>
    /// Holder this icon currently occupies, or null when it sits at its starting position; another
    /// icon clears it when it takes this icon's slot.
    /// </summary>
    public Transform prevHolder;
    /// <summary>
    /// Icon transforms indexed by the puID of the SCR_ObjectController held in the Overlord's
    /// active list, used to find and evict an occupant.
    /// </summary>
    public Transform[] allPus;

    //Sound Effects
    [Header("Sound effects")]
    public int seTest;
    public AudioClip[] soundEffects;
    public AudioSource audSource;

    //Visual Feedback
    [Space]
    public float regSize;
    /// <summary>
    /// Scale applied during a drag; regSize is restored on release.
    /// </summary>
    public float largeSize;
    public GameObject pickedUpActive;

    //Locks them into a place
    [Header("Locked Mechanics")]
    public bool isLocked;
    public GameObject lockedIcon;
    private SpriteRenderer iconRender;
    public float iconPrice;
    /// <summary>
    /// PlayerPrefs key whose float value decides isLocked: 0, which is also what GetFloat returns
    /// for a missing key, means locked.
    /// </summary>
    public string lockedPref;

    /// <summary>
    /// True until the first drag frame, so CallTextUpdate runs once per drag rather than every
    /// frame; OnMouseUp sets it back.
    /// </summary>
    private bool startDrag = true;

    private bool onDrag;

    [Space]
    public bool starterPoke;
    public bool pokeActive;

    private bool setinStartingPos;

    /// <summary>
    /// Seconds counted toward showing lockedIcon; it is reset to zero every frame while the icon is
    /// unlocked or being dragged.
    /// </summary>
    private float lockedTimer;

    [Header("Pricing")]
    public Text textCost;

    [Header("Pricing")]
    public Text textTotal;
    /// <summary>
    /// Decides the pricing mode in CostUpdate and whether Awake looks up the player; it must be set
    /// before Awake runs.
    /// </summary>
    public bool isUiUpdater;
    public float countSpeed;

    void Awake()
    {
        // References are resolved by scene object names, so objects named Overlord and Manager_PUM
        // must exist when this component wakes.
        scrOvrLrd = GameObject.Find("Overlord").GetComponent<SCR_Overlord>();
        myRenderer = GetComponent<SpriteRenderer>();
        scrPumCntrl = GameObject.Find("Manager_PUM").GetComponent<SCR_PumControl>();
        if (isUiUpdater == true)
        {
            // Only the UI updater needs the player's score, and CostUpdate reads playerCntrl only
            // in that branch.
            playerCntrl = GameObject.FindWithTag("Player").GetComponent<SCR_PlayerControl>();
        }
        iconRender = lockedIcon.GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        GetMousePos();
        HolderDistCalc();
        LockedMechanics();
        CostUpdate();
    }

    void GetMousePos()
    {
        // Input.mousePosition has a z of zero, so the z returned here is the camera's plane; the
        // next line moves the point 10 units further along z.
        mousePosR = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mousePosF = new Vector3(mousePosR.x, mousePosR.y, mousePosR.z + 10);
    }

    void HolderDistCalc()
    {
        // Vector2.Distance ignores z, so only the x/y gap to each holder counts against maxDist.
        distH[0] = Vector2.Distance(this.transform.position, holders[0].position);
        distH[1] = Vector2.Distance(this.transform.position, holders[1].position);
        distH[2] = Vector2.Distance(this.transform.position, holders[2].position);
    }

    void OnMouseDown()
    {
        // Holders are tested in index order, so if two are within maxDist the lower index wins;
        // this choice is later used on release to notify the holder the icon left.
        if (distH[0] < maxDist)
        {
            activeHolder = holders[0];
        }
        else if (distH[1] < maxDist)
        {
            activeHolder = holders[1];
        }
        else if (distH[2] < maxDist)
        {
            activeHolder = holders[2];
        }
        else
        {
            activeHolder = null;
        }
    }

    void OnMouseDrag()
    {
        onDrag = true;
        this.transform.position = mousePosF;
        this.transform.localScale = new Vector3(largeSize, largeSize, largeSize);
        // Sorting order 2 draws the dragged icon above resting icons, which OnMouseUp puts back at
        // 1.
        myRenderer.sortingOrder = 2;
        if (startDrag == true)
        {
            startDrag = false;
            scrPumCntrl.CallTextUpdate(puNum);
        }
    }


    void OnMouseUp()
    {
        onDrag = false;
        this.transform.position = mousePosF;
        this.transform.localScale = new Vector3(regSize, regSize, regSize);
        myRenderer.sortingOrder = 1;
        startDrag = true;

        // The same holder priority as OnMouseDown applies here: holder 0, then 1, then 2, then
        // none.
        if (distH[0] < maxDist)
        {

            //Check for a Previous Occupation
            if (prevHolder != null)
            {
                // The old slot is told the icon left before prevHolder is overwritten; otherwise
                // it keeps reporting this icon.
                prevHolder.GetComponent<SCR_PumHolders>().CallFromIconDeparture();
                prevHolder = holders[0];
            }
            else if (prevHolder == null)
            {
                prevHolder = holders[0];
            }

            // An icon already active in the target slot is sent back to its own startingPos, its
            // highlight is hidden and its prevHolder is cleared so it no longer counts as placed.
            if (scrOvrLrd.activepus[0] != null)
            {
                allPus[scrOvrLrd.activepus[0].transform.gameObject.GetComponent<SCR_ObjectController>().puID].position = allPus[scrOvrLrd.activepus[0].transform.gameObject.GetComponent<SCR_ObjectController>().puID].gameObject.GetComponent<SCR_PumIcons>().startingPos.position;

                allPus[scrOvrLrd.activepus[0].transform.gameObject.GetComponent<SCR_ObjectController>().puID].gameObject.GetComponent<SCR_PumIcons>().pickedUpActive.SetActive(false);
                allPus[scrOvrLrd.activepus[0].transform.gameObject.GetComponent<SCR_ObjectController>().puID].gameObject.GetComponent<SCR_PumIcons>().prevHolder = null;
            }

            this.transform.position = holders[0].position;
            // Placement passes price, lock state and both positions so the holder can record what
            // was dropped and where to return it.
            holders[0].gameObject.GetComponent<SCR_PumHolders>().CallFromIconPlacement(puNum, isLocked, iconPrice, this.transform, startingPos, starterPoke);
            SoundEffects(0);
        }
        else if (distH[1] < maxDist)
        {
            //Check for a Previous Occupation
            if (prevHolder != null)
            {
                prevHolder.GetComponent<SCR_PumHolders>().CallFromIconDeparture();
                prevHolder = holders[1];
            }
            else if (prevHolder == null)
            {
                prevHolder = holders[1];
            }

            if (scrOvrLrd.activepus[1] != null)
            {
                allPus[scrOvrLrd.activepus[1].transform.gameObject.GetComponent<SCR_ObjectController>().puID].position = allPus[scrOvrLrd.activepus[1].transform.gameObject.GetComponent<SCR_ObjectController>().puID].gameObject.GetComponent<SCR_PumIcons>().startingPos.position;

                allPus[scrOvrLrd.activepus[1].transform.gameObject.GetComponent<SCR_ObjectController>().puID].gameObject.GetComponent<SCR_PumIcons>().pickedUpActive.SetActive(false);
                allPus[scrOvrLrd.activepus[1].transform.gameObject.GetComponent<SCR_ObjectController>().puID].gameObject.GetComponent<SCR_PumIcons>().prevHolder = null;
            }

            this.transform.position = holders[1].position;
            holders[1].gameObject.GetComponent<SCR_PumHolders>().CallFromIconPlacement(puNum, isLocked, iconPrice, this.transform, startingPos, starterPoke);
            SoundEffects(0);
        }
        else if (distH[2] < maxDist)
        {
            //Check for a Previous Occupation
            if (prevHolder != null)
            {
                prevHolder.GetComponent<SCR_PumHolders>().CallFromIconDeparture();
                prevHolder = holders[2];
            }
            else if (prevHolder == null)
            {
                prevHolder = holders[2];
            }

            if (scrOvrLrd.activepus[2] != null)
            {
                allPus[scrOvrLrd.activepus[2].transform.gameObject.GetComponent<SCR_ObjectController>().puID].position = allPus[scrOvrLrd.activepus[2].transform.gameObject.GetComponent<SCR_ObjectController>().puID].gameObject.GetComponent<SCR_PumIcons>().startingPos.position;

                allPus[scrOvrLrd.activepus[2].transform.gameObject.GetComponent<SCR_ObjectController>().puID].gameObject.GetComponent<SCR_PumIcons>().pickedUpActive.SetActive(false);
                allPus[scrOvrLrd.activepus[2].transform.gameObject.GetComponent<SCR_ObjectController>().puID].gameObject.GetComponent<SCR_PumIcons>().prevHolder = null;
            }

            this.transform.position = holders[2].position;
            holders[2].gameObject.GetComponent<SCR_PumHolders>().CallFromIconPlacement(puNum, isLocked, iconPrice, this.transform, startingPos, starterPoke);
            SoundEffects(0);
        }
        else
        {
            // Dropped outside every holder: the icon goes home and the holder it was picked up
            // near, if any, is notified, then the second clip is played.
            this.transform.position = startingPos.position;

            prevHolder = null;

            if (activeHolder != null)
            {
                activeHolder.GetComponent<SCR_PumHolders>().CallFromIconDeparture();
            }

            SoundEffects(1);
            pickedUpActive.SetActive(false);
        }
    }

    private void SoundEffects(int clip)
    {
        // Clip index 0 is used for a placement and index 1 for a return home.
        audSource.clip = soundEffects[clip];
        audSource.Play();
    }

    private void LockedMechanics()
    {
        // While pokeActive is set, the lock overlay is hidden and neither the lock state nor the
        // highlight is touched.
        if (pokeActive == false)
        {
            if (isLocked == false || onDrag == true)
            {
                lockedIcon.SetActive(false);
                pickedUpActive.SetActive(true);
                lockedTimer = 0f;
                // setinStartingPos ends up true in both branches, so the timer below advances
                // every frame; because lockedTimer was just zeroed, an unlocked or dragged icon
                // only reaches one frame's deltaTime and never shows the overlay.
                setinStartingPos = true;
            }
            else
            {
                setinStartingPos = true;
                pickedUpActive.SetActive(false);
            }

            // The lock state is read after the branch above, so a change in PlayerPrefs changes
            // the visuals one frame later.
            if (PlayerPrefs.GetFloat(lockedPref) == 0)
            {
                isLocked = true;
            }
            else
            {
                isLocked = false;
            }


            if (setinStartingPos == true)
            {
                lockedTimer += Time.deltaTime;
                // A locked icon at rest therefore shows lockedIcon once it has gone more than 2
                // seconds without being dragged.
                if (lockedTimer > 2)
                {
                    lockedIcon.SetActive(true);
                }
            }
        }
        else
        {
            lockedIcon.SetActive(false);
        }
    }

    /// <summary>
    /// Lerps the lock icon's alpha from its current value toward aValue over roughly aTime seconds,
    /// one step per frame, and sets RGB to white on every step; for example aTime 0.5 takes about
    /// half a second at any frame rate.
    /// </summary>
    IEnumerator FadeTo(float aValue, float aTime)
    {
        float alpha = iconRender.material.color.a;
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime)
        {
            Color newColor = new Color(1f, 1f, 1f, Mathf.Lerp(alpha, aValue, t));
            iconRender.material.color = newColor;
            yield return null;
        }
    }

    /// <summary>
    /// The price follows PlayerPrefs "PowerupsOwned": each owned power-up adds 2500, capped at
    /// 17500 for seven.
    /// </summary>
    void CostUpdate()
    {
        if(isUiUpdater == true)
        {
            // The label shows the price from before this frame's count-up and turns red when the
            // player's accScore can't cover it.
            textCost.text = iconPrice.ToString("f0");
            if (playerCntrl.accScore < iconPrice)
            {
                textCost.color = Color.red;
            }
            else
            {
                textCost.color = Color.green;
            }

            if (PlayerPrefs.GetInt("PowerupsOwned") == 0)
            {
                iconPrice = 0;
            }
            else if (PlayerPrefs.GetInt("PowerupsOwned") == 1)
            {
                // The displayed price counts up at countSpeed per second until it hits the cap;
                // with countSpeed 1000 and two owned, a price of 2500 reaches 5000 in 2.5 seconds.
                iconPrice += (countSpeed * Time.deltaTime);
                if (iconPrice >= 2500)
                {
                    iconPrice = 2500;
                }
            }
            else if (PlayerPrefs.GetInt("PowerupsOwned") == 2)
            {
                iconPrice += (countSpeed * Time.deltaTime);
                if (iconPrice >= 5000)
                {
                    iconPrice = 5000;
                }
            }
            else if (PlayerPrefs.GetInt("PowerupsOwned") == 3)
            {
                iconPrice += (countSpeed * Time.deltaTime);
                if (iconPrice >= 7500)
                {
                    iconPrice = 7500;
                }
            }
            else if (PlayerPrefs.GetInt("PowerupsOwned") == 4)
            {
                iconPrice += (countSpeed * Time.deltaTime);
                if (iconPrice >= 10000)
                {
                    iconPrice = 10000;
                }
            }
            else if (PlayerPrefs.GetInt("PowerupsOwned") == 5)
            {
                iconPrice += (countSpeed * Time.deltaTime);
                if (iconPrice >= 12500)
                {
                    iconPrice = 12500;
                }
            }
            else if (PlayerPrefs.GetInt("PowerupsOwned") == 6)
            {
                iconPrice += (countSpeed * Time.deltaTime);
                if (iconPrice >= 15000)
                {
                    iconPrice = 15000;
                }
            }
            else if (PlayerPrefs.GetInt("PowerupsOwned") == 7)
            {
                iconPrice += (countSpeed * Time.deltaTime);
                if (iconPrice >= 17500)
                {
                    iconPrice = 17500;
                }
            }
            else if (PlayerPrefs.GetInt("PowerupsOwned") == 8)
            {
                // With eight owned the cost label is hidden and iconPrice is left unchanged.
                textCost.gameObject.SetActive(false);
            }
        }
        else if(isUiUpdater == false)
        {
            // Non-UI icons jump straight to the tier price without counting up; eight or more
            // owned leaves the price as it was.
            if (PlayerPrefs.GetInt("PowerupsOwned") == 0)
            {
                iconPrice = 0;
            }
            else if (PlayerPrefs.GetInt("PowerupsOwned") == 1)
            {
                iconPrice = 2500;
            }
            else if (PlayerPrefs.GetInt("PowerupsOwned") == 2)
            {
                iconPrice = 5000;
            }
            else if (PlayerPrefs.GetInt("PowerupsOwned") == 3)
            {
                iconPrice = 7500;
            }
            else if (PlayerPrefs.GetInt("PowerupsOwned") == 4)
            {
                iconPrice = 10000;
            }
            else if (PlayerPrefs.GetInt("PowerupsOwned") == 5)
            {
                iconPrice = 12500;
            }
            else if (PlayerPrefs.GetInt("PowerupsOwned") == 6)
            {
                iconPrice = 15000;
            }
            else if (PlayerPrefs.GetInt("PowerupsOwned") == 7)
            {
                iconPrice = 17500;
            }
        }
    }
}
