/*
 * Moves a sprite around an anchor on a circle whose radius the player pushes in or out, and runs
 * that player's pickups, collisions and scoring. Each Update advances the orbit angle, applies the
 * in/out request, ticks the powerup timers and repaints a gauge of sprites, then turns touch or
 * key flags into the next request. A second instance flagged isDummy does little but orbit; the
 * main player sets its speeds and boost flag and turns to face away from it. Trigger contacts feed
 * the shared timers, and death totals the score, saves records to PlayerPrefs and posts the score
 * to a server.
 */
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

/// <summary>
/// Two instances share this script: the main player with isDummy false and a dummy with isDummy
/// true. Fields such as dummyCntrl, myRenderer, the spawner arrays and the UI texts are fetched or
/// read only on the main player's code paths, so the dummy can leave them unassigned. The dummy
/// still runs the orbit, the radius clamp and ButtonUpdate every frame.
/// </summary>
public class SCR_PlayerControl : MonoBehaviour
{
    /// <summary>
    /// Found by the scene object name "Overlord" in Start. Its isMainMenu flag makes Update pin the
    /// radius, and its isDeathMenu flag freezes the powerup timers and the grinding check; this
    /// class raises isDeathMenu when a run ends.
    /// </summary>
    private SCR_Overlord scr_Overlord;
    private Animator myAnim;
    private SCR_TransitionPoints myTransitions;
    /// <summary>
    /// Switched into its unicorn track once when unicorn time starts and back once when it ends,
    /// guarded by unicornsongplay so the calls aren't repeated each frame.
    /// </summary>
    public SCR_Soundtrack soundtrack;
    private SpriteRenderer myRenderer;

    [Header("Dummy related")]
    private SCR_PlayerControl dummyCntrl;
    public bool isDummy;
    /// <summary>
    /// The main player points its local x axis away from this transform every frame after moving.
    /// </summary>
    public Transform trDummy;
    /// <summary>
    /// Radius change per second for the dummy when it isn't boosting; the main player rewrites it
    /// every frame as speedMult + 4.
    /// </summary>
    public float dummySpeed;

    [Space]
    public GameObject anchor;
    private bool mouseRestricted = false;
    /// <summary>
    /// Per-install identifier sent with every score upload; loaded or generated in Awake and kept
    /// in PlayerPrefs under GameID.
    /// </summary>
    private string _gameId = string.Empty;
    /// <summary>
    /// Salt string whose hash is read through Mdhash when a score is uploaded.
    /// </summary>
    private string _mdhash = "YOUR_HASH_SALT";

    [Header("Controls")]
    public float width;
    public float height;
    /// <summary>
    /// Outer and inner radius limits. Reaching either one clamps the radius there and sets
    /// isOnRing, which starts the grinding countdown in OnRingCom.
    /// </summary>
    public float maxOut;
    public float maxIn;

    /// <summary>
    /// Angular speed in radians per second when not boosting, and the base from which
    /// PowerupsUpdate rebuilds every boost and in/out rate. GameStart sets 1.5 and death sets 0,
    /// which freezes the orbit.
    /// </summary>
    public float speedMult;
    /// <summary>
    /// Radius change per second for the main player when not boosting; overwritten every frame as
    /// speedMult + 1.
    /// </summary>
    public float inOutSpeed;

    [HideInInspector]
    public float timer;
    /// <summary>
    /// 0 holds the radius, 1 shrinks it, 2 grows it. ButtonUpdate recomputes it every frame from
    /// touchL and touchR, so a value written elsewhere lasts one frame at most.
    /// </summary>
    public int inOutSeq = 1;
    private bool touch;
    /// <summary>
    /// Held state of the outward (R) and inward (L) controls, set by gpOut and gpIn and cleared by
    /// UnTouchR and UnTouchL from UI events or keys.
    /// </summary>
    public bool touchR;
    public bool touchL;

    [Header("Ring Related")]
    public GameObject[] ringMangement;

    [Header("Stats")]
    public float collected;
    public float laps;
    public float score;
    /// <summary>
    /// Best values, read from PlayerPrefs in Start and rewritten by FinalScore only when a run
    /// beats them.
    /// </summary>
    public float highScore;
    public float mostLaps;
    public float mostCollected;

    /// <summary>
    /// Both grow by each run's score and are saved under the separate keys AccumulativeScore and
    /// TotalScore.
    /// </summary>
    public float accScore;
    public float totalScore;
    public Text totalS;
    public Text highS;

    [Header("UI")]
    public Text uiCollected;
    public Text uiLaps;
    public Text uiHighscore;
    public Text uiTotal;
    public Text uiAcc;
    public Text uiDmCol;
    public Text uiDMLaps;
    /// <summary>
    /// Pool of four +1 popups; Plus1Call shows the first hidden one and a coroutine hides it again
    /// 1.5 s later.
    /// </summary>
    public GameObject[] uiPlus1C;

    [Space]
    public PowerUps powerups;

    [System.Serializable]
    public class PowerUps
    {
        [Header("Center Piece")]
        public SpriteRenderer[] centerPieces;
        /// <summary>
        /// Icon indices used by the pickups: 0 shield, 1 speed boost, 2 explosion, 3 machine gun, 4
        /// magnet, 5 hearts, 6 unicorn. A pickup shows its own icon, fires its Activated trigger
        /// and hides every other icon.
        /// </summary>
        public GameObject[] icons;

        [Header("Shield")]
        public int shieldCount;
        public bool shieldActivated;
        /// <summary>
        /// Seconds of shield left. A direct pickup adds 2.5, a mystery shield adds 1.5 and each
        /// blocked obstacle takes 0.75 away.
        /// </summary>
        public float shieldTimer;
        public GameObject goShield;
        public GameObject goShieldDstry;
        [HideInInspector]
        public GameObject tempShDestroy;

        [Header("Speed Boost")]
        public float inOutBoostAmt;
        /// <summary>
        /// Angular speed while boosting, set every frame to speedMult + 1.
        /// </summary>
        public float speedBstAmt;
        public bool speedBstActive;
        /// <summary>
        /// Signed boost clock that PowerupsUpdate advances by frame time. Below 0 the boost is
        /// active, from 0 up to 0.5 is a cooldown in which obstacles don't kill, and it rests
        /// clamped at 0.5. A pickup subtracts 2, so from rest it runs -1.5 up to 0 (1.5 s of boost)
        /// and then 0 up to 0.5 (0.5 s of cooldown).
        /// </summary>
        public float speedBstTimer;
        public bool speedBstCoolDown;
        public GameObject go_Speedboost;

        [Header("Explosion")]
        public bool explosion;

        [Header("Machine Gun")]
        public Transform mgLaunchPos;
        /// <summary>
        /// Shots still queued, stored as a float. Each pickup adds mgPickupAmt and PowerupsUpdate
        /// fires one shot per mgFireRate seconds, subtracting one each time.
        /// </summary>
        public float mgActive;
        public GameObject mgPrefab;
        public float mgFireRate;
        public float mgPickupAmt;
        public GameObject mgFlash;
        [HideInInspector]
        public float mgWaitTime;

        [Header("Magnet")]
        public float magTimer;
        public float magIncrease;
        public GameObject magActive;

        [Header("Mystery")]
        public GameObject tempMystery;

        [Header("Hearts")]
        public int heartRate;
        /// <summary>
        /// Mirrors heartTimer &gt; 0; HeartsSpawnControl recomputes it every frame.
        /// </summary>
        public bool spawnCntrlDisabled;
        /// <summary>
        /// Each hearts pickup adds one second; it drains every frame and is floored at -0.01.
        /// </summary>
        public float heartTimer;

        [Header("Unicorn")]
        public float unicornTimer;
        public float unicornAdd;
        public GameObject background;
        public GameObject glow;
        public GameObject spectrulizer;
    }

    [Header("Spawning related")]
    public SCR_SpawnControl[] spawnerSCRs;
    public GameObject[] spawners;

    [Header("Active / Enabled vars")]
    public GameObject anim_plyrDeath;
    public GameObject exhaust;
    /// <summary>
    /// Two effects swapped by boost state: index 1 shows while boosting and index 0 otherwise.
    /// </summary>
    public GameObject[] windTurb;

    [Header("Main menu related")]
    public float dfa;
    public List<GameObject> activeObjs;

    [Header("Sound effects")]
    private SCR_SoundEffectControl scrSoundSpeedBoost;
    public int seTest;
    public AudioClip[] soundEffects;
    public AudioSource audSource;

    [Header("Testing")]
    public Button[] inOutBtns;
    public Sprite[] btnPressed;
    /// <summary>
    /// Pick which timed powerup paints the center-piece gauge. Each shield, boost, machine-gun or
    /// magnet pickup sets its own flag and clears the other three, so the latest of those pickups
    /// owns the gauge; explosion, hearts and unicorn pickups leave the flags alone.
    /// </summary>
    public bool curActivePuSp;
    public bool curActivePuMag;
    public bool curActivePuMg;
    public bool curActiveShield;

    [Header("On Ring Functionality")]
    public bool isOnRing;

    [Header("On Ring Functionality")]
    public bool ringKillPlayer;
    /// <summary>
    /// Seconds spent on the ring; a collect resets it, and once it passes onRingMax the player
    /// dies.
    /// </summary>
    public float onRingTimer;
    public float onRingMax;
    public GameObject grindingEffect;
    public SpriteRenderer grindingEffectRenderer;
    public Vector3 grindingEffectStart;
    public float grindingEffectSpeed;
    public float grindingEffectColorSpeed;
    /// <summary>
    /// Latch so the unicorn track starts once and ends once per unicorn period instead of every
    /// frame.
    /// </summary>
    private bool unicornsongplay = false;
    /// <summary>
    /// Volume is dropped to 0 on every collect.
    /// </summary>
    public AudioSource grindingAudSource;

    /// <summary>
    /// The setter only stores the value; Awake writes PlayerPrefs itself when it generates a new
    /// ID.
    /// </summary>
    public string GameId
    {
        get { return _gameId; }
        set
        {
            _gameId = value;
        }
    }

    /// <summary>
    /// The getter creates a new MD5 instance on every read and returns Hash.MD5HASH.GetMd5Hash of
    /// the salt string; the setter replaces the salt, which changes every later read.
    /// </summary>
    public string Mdhash
    {
        get
        {
            MD5 md5 = MD5.Create();
            string result = Hash.MD5HASH.GetMd5Hash(md5, _mdhash);
            return result;
        }
        set
        {
            _mdhash = value;
        }
    }

    /// <summary>
    /// Runs before Start, so _gameId is already filled when Start's one-time PlayerPrefs wipe
    /// writes it back.
    /// </summary>
    void Awake()
    {
        if (PlayerPrefs.GetString("GameID") != null)
        {
            GameId = PlayerPrefs.GetString("GameID");
        }

        // A missing GameID key reads back from PlayerPrefs as an empty string, so this branch
        // generates an ID on the first launch only.
        if (_gameId == string.Empty)
        {
            // Random.Range with int arguments excludes its upper bound, giving a number from 1 to
            // 99999998; six random capital letters are then appended, so 4521 followed by KQZPRA
            // becomes 4521KQZPRA.
            _gameId = Random.Range(1, 99999999).ToString();
            for (int i = 0; i < 6; ++i)
            {
                _gameId += "ABCDEFGHIJKLMNOPQRSTUVWXYZ"[Random.Range(0, "ABCDEFGHIJKLMNOPQRSTUVWXYZ".Length)];
            }
            // Saved at once so every later launch reuses the same ID.
            PlayerPrefs.SetString("GameID", _gameId);
        }
    }

    // Use this for initialization
    void Start()
    {
        // GameObject.Find works by name, so the scene must contain objects named Overlord and
        // Powerup_SpeedBoost carrying these components; both instances fetch them because Update
        // and PlayerDeathCall use them.
        scr_Overlord = GameObject.Find("Overlord").GetComponent<SCR_Overlord>();
        myTransitions = GetComponent<SCR_TransitionPoints>();
        scrSoundSpeedBoost = GameObject.Find("Powerup_SpeedBoost").GetComponent<SCR_SoundEffectControl>();

        // The dummy gets only a one-radian head start on its orbit angle; everything else in this
        // setup is for the main player.
        if (isDummy == true)
        {
            timer = 1f;
        }
        else
        {

            // GetInt returns 0 for a missing key, so this block runs once per device: it wipes all
            // saved data, restores the game ID kept from Awake, seeds defaults, and sets the flag
            // so later launches skip it.
            if (PlayerPrefs.GetInt("GameReset16") == 0)
            {
                PlayerPrefs.DeleteAll();
                PlayerPrefs.SetString("GameID", _gameId);
                PlayerPrefs.SetInt("Gyro", 1);
                PlayerPrefs.SetInt("FirstTimePlayingGyro", 1);
                PlayerPrefs.SetInt("FirstTimeLoadingUsername", 1);
                PlayerPrefs.SetInt("Holder0", 10);
                PlayerPrefs.SetInt("Holder1", 10);
                PlayerPrefs.SetInt("Holder2", 10);
                PlayerPrefs.SetInt("GameReset16", 1);
            }

            myAnim = GetComponent<Animator>();

            // Records and running totals come back from PlayerPrefs; keys never saved read as 0.
            highScore = PlayerPrefs.GetFloat("Highscore");
            mostLaps = PlayerPrefs.GetFloat("MostLaps");
            mostCollected = PlayerPrefs.GetFloat("MostCollected");

            accScore = PlayerPrefs.GetFloat("AccumulativeScore");
            totalScore = PlayerPrefs.GetFloat("TotalScore");

            // trDummy must carry this same script; the main player writes that instance's fields
            // every frame from here on.
            dummyCntrl = trDummy.GetComponent<SCR_PlayerControl>();

            myRenderer = GetComponent<SpriteRenderer>();

            // The grinding sprite is cached, though the code below only switches its object on and
            // off.
            grindingEffectRenderer = grindingEffect.GetComponent<SpriteRenderer>();
        }
        // Sets the starting radii and menu text before the first Update runs; FindSpawnerSCRs then
        // caches the spawners.
        MainMenuPlayerCntrl();

        FindSpawnerSCRs();
    }

    /// <summary>
    /// Caches the spawn controllers of the first four spawners on the main player. Both arrays need
    /// at least four entries, since a hearts pickup calls spawnerSCRs[0] to [3].
    /// </summary>
    private void FindSpawnerSCRs()
    {
        if (isDummy == false)
        {
            for (int i = 0; i < 4; i++)
            {
                spawnerSCRs[i] = spawners[i].gameObject.GetComponent<SCR_SpawnControl>();
            }
        }
    }

    /// <summary>
    /// While the menu is up, Update calls this every frame, pinning the radius to dfa (dfa + 1 for
    /// the dummy) so in/out input never builds up. The main player also refreshes its total and
    /// high score texts here.
    /// </summary>
    private void MainMenuPlayerCntrl()
    {
        if (isDummy == true)
        {
            width = dfa + 1;
            height = dfa + 1;
        }
        else
        {
            width = dfa;
            height = dfa;
            totalS.text = "Total Score: " + accScore;
            highS.text = "High Score: " + highScore;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Order matters: the orbit uses the inOutSeq left by the previous frame's ButtonUpdate,
        // and KeyboardControls runs last, so a key press first moves the radius two frames later.
        if (scr_Overlord.isMainMenu == true)
            MainMenuPlayerCntrl();

        OrbitingFunct();

        // Powerup timers, run counters and the score text exist only for the main player.
        if (isDummy == false)
        {
            PowerupsUpdate();
            UIUpdate();
            PumScoreDisplay();
        }

        ButtonUpdate();
        KeyboardControls();
    }

    /// <summary>
    /// Applies the radius change first, then advances the angle and places the sprite on the
    /// circle. Example: anchor at (0,0), width 2, timer 0 gives (-2, 0); timer π/2 gives (0, 2), so
    /// a growing angle carries the sprite from the left side over the top.
    /// </summary>
    private void OrbitingFunct()
    {
        ControlFunct();

        // Boosting swaps speedMult for speedBstAmt, which is speedMult + 1. At speedMult 1.5 a
        // full lap of 2π radians takes about 4.2 s normally and about 2.5 s boosted.
        if (powerups.speedBstActive == false)
         timer += Time.deltaTime * speedMult;
        else
            timer += Time.deltaTime * powerups.speedBstAmt;

        var xpos = Mathf.Cos(timer) * width;
        var ypos = Mathf.Sin(timer) * height;
        // Z is forced to 0 whatever depth the anchor has.
        var zpos = 0f;

        transform.position = new Vector3(anchor.transform.position.x - xpos,
                                         anchor.transform.position.y + ypos,
                                         zpos);
        
        // Turns the main player so its local x axis points from the dummy through the player; the
        // dummy itself is never rotated here.
        if(isDummy == false)
            transform.right = (trDummy.position - transform.position) * -1;
    }

    /// <summary>
    /// Picks the radius rate from boost state and role: boosting uses inOutBoostAmt, the main
    /// player otherwise uses inOutSpeed and the dummy dummySpeed. With inOutSpeed 2.5 at 60 frames
    /// per second the radius moves about 0.042 per frame, so crossing a band from 1.2 to 3 takes
    /// roughly 0.7 s.
    /// </summary>
    private void ControlFunct()
    {
        if(powerups.speedBstActive == true)
        {
            if (inOutSeq == 1)
            {
                width -= Time.deltaTime * powerups.inOutBoostAmt;
                height -= Time.deltaTime * powerups.inOutBoostAmt;
            }
            else if (inOutSeq == 2)
            {
                width += Time.deltaTime * powerups.inOutBoostAmt;
                height += Time.deltaTime * powerups.inOutBoostAmt;
            }
        }
       else if (powerups.speedBstActive == false && isDummy == false)
        {
            if (inOutSeq == 1)
            {
                width -= Time.deltaTime * inOutSpeed;
                height -= Time.deltaTime * inOutSpeed;
            }
            else if (inOutSeq == 2)
            {
                width += Time.deltaTime * inOutSpeed;
                height += Time.deltaTime * inOutSpeed;
            }
        }
        else if(powerups.speedBstActive == false && isDummy == true)
        {
            if (inOutSeq == 1)
            {
                width -= Time.deltaTime * dummySpeed;
                height -= Time.deltaTime * dummySpeed;
            }
            else if (inOutSeq == 2)
            {
                width += Time.deltaTime * dummySpeed;
                height += Time.deltaTime * dummySpeed;
            }
        }

        // The outer test reads width and the inner test reads height, and each sets both radii,
        // keeping the circle round; touching either limit flags isOnRing for OnRingCom.
        if(width >= maxOut)
        {
            width = maxOut;
            height = maxOut;
            isOnRing = true;
        }
        if(height <= maxIn)
        {
            height = maxIn;
            width = maxIn;
            isOnRing = true;
        }

        // Runs after the clamp so the ring highlight and the grinding check see the final radius
        // and the fresh isOnRing.
        RingUpdates();
        OnRingCom();
    }

    /// <summary>
    /// Shows the current direction by raising one ring's alpha from 0.2 to 0.5; with inOutSeq 0
    /// both stay at 0.2. Only the main player draws this, and each sprite is looked up with
    /// GetComponent every frame.
    /// </summary>
    private void RingUpdates()
    {
        if(isDummy == false)
        {
           if(inOutSeq == 1)
            {
                ringMangement[1].GetComponent<SpriteRenderer>().color = new Color(0.325f, 0.517f, 1f, 0.2f);
                ringMangement[0].GetComponent<SpriteRenderer>().color = new Color(0.325f, 0.517f, 1f, 0.5f);
            }
           else if(inOutSeq == 2)
            {
                ringMangement[0].GetComponent<SpriteRenderer>().color = new Color(0.325f, 0.517f, 1f, 0.2f);
                ringMangement[1].GetComponent<SpriteRenderer>().color = new Color(0.325f, 0.517f, 1f, 0.5f);
            }
            else
            {
                ringMangement[0].GetComponent<SpriteRenderer>().color = new Color(0.325f, 0.517f, 1f, 0.2f);
                ringMangement[1].GetComponent<SpriteRenderer>().color = new Color(0.325f, 0.517f, 1f, 0.2f);
            }
        }
    }

    /// <summary>
    /// Tints the main player by the first matching state in a fixed priority: shield yellow, active
    /// boost green, queued machine-gun shots orange, magnet purple, boost cooldown faint green at
    /// alpha 0.25, hearts pink, and blue otherwise. Runs even while the death menu is up.
    /// </summary>
    void PlayerVisorUpdate()
    {
        if(isDummy == false)
        {
            if (powerups.shieldActivated == true)
            {
                myRenderer.color = Color.yellow;
            }
            else if (powerups.speedBstActive == true)
            {
                myRenderer.color = Color.green;
            }
            else if (powerups.mgActive > 0)
            {
                myRenderer.color = new Color(1, 0.43f, 0, 1); // Orange
            }
            else if (powerups.magTimer > 0)
            {
                myRenderer.color = new Color(0.5f, 0, 1, 1); // Purple
            }
            else if (powerups.speedBstCoolDown == true)
            {
                myRenderer.color = new Color(0, 1, 0, 0.25f); 
            }
            else if(powerups.heartTimer > 0)
            {
                myRenderer.color = new Color(0.93f, 0, 0.68f, 1);
            }
            else
            {
                myRenderer.color = Color.blue;
            }
        }
    }


    /// <summary>
    /// Ticks every powerup once per frame on the main player. While the death menu is up only the
    /// tint updates, so every timer freezes until the menu flag is cleared.
    /// </summary>
    void PowerupsUpdate()
    {
        PlayerVisorUpdate();
        if(scr_Overlord.isDeathMenu == false)
        {
            //Shield
            if (powerups.shieldTimer <= 0)
            {
                powerups.shieldActivated = false;
                powerups.shieldTimer = 0;
                // Once the shield runs out its sphere stays visible during the boost cooldown and
                // hides otherwise.
                if (powerups.speedBstCoolDown == false)
                {
                    powerups.goShield.SetActive(false);
                }
                else
                {
                    powerups.goShield.SetActive(true);
                }
            }
            else if (powerups.shieldTimer > 0)
            {
                // The shield drains by frame time; a value that goes slightly negative is zeroed
                // on the next frame by the branch above.
                powerups.shieldActivated = true;
                powerups.goShield.SetActive(true);
                powerups.shieldTimer -= Time.deltaTime;
            }
            ShieldStackVisual();
            //Speed Boost
            powerups.speedBstAmt = speedMult + 1;
            dummyCntrl.powerups.speedBstAmt = speedMult + 1;

            inOutSpeed = speedMult + 1;
            powerups.inOutBoostAmt = powerups.speedBstAmt + 1;

            dummyCntrl.dummySpeed = speedMult + 4;
            dummyCntrl.powerups.inOutBoostAmt = powerups.speedBstAmt + 4;
 
            // Advances the signed boost clock; the branches below turn its value into cooldown,
            // rest or active. After a pickup from rest it reads 0.5 - 2 = -1.5, stays active until
            // it climbs past 0, cools down from 0 to 0.5, then is clamped.
            powerups.speedBstTimer += Time.deltaTime;
            if(powerups.speedBstTimer >= 0 && powerups.speedBstTimer < 0.5f)
            {
                // Cooldown: the boost is off but obstacles still pass harmlessly; the dummy's
                // boost ends in the same frame.
                powerups.speedBstActive = false;
                powerups.speedBstCoolDown = true;
                dummyCntrl.powerups.speedBstActive = false;
                powerups.go_Speedboost.SetActive(false);
            }
            else if(powerups.speedBstTimer >= 0.5f)
            {
                // Rest: clamping at 0.5 makes every pickup's subtraction start from the same
                // point, however long the player went without one.
                powerups.speedBstTimer = 0.5f;
                powerups.speedBstCoolDown = false;
            }
            else
            {
                // Active boost; the dummy's flag is kept in step so both orbits speed up together.
                powerups.speedBstActive = true;
                powerups.speedBstCoolDown = false;
                dummyCntrl.powerups.speedBstActive = true;
                powerups.go_Speedboost.SetActive(true);
            }

            // Swaps the two wind effects to match the boost state just decided.
            if(powerups.speedBstActive == true)
            {
                windTurb[0].SetActive(false);
                windTurb[1].SetActive(true);
            }
            else
            {
                windTurb[0].SetActive(true);
                windTurb[1].SetActive(false);
            }

            SpeedBoostVisual();
            //Machine Gun
            powerups.mgWaitTime += Time.deltaTime;

            if (powerups.mgActive > 0)
            {
                powerups.mgFlash.SetActive(true);
                // Strictly greater than the fire rate: with mgFireRate 0.1 at 60 frames per second
                // a shot fires on about every seventh frame, so a pickup of 20 shots lasts roughly
                // 2.3 s.
                if (powerups.mgWaitTime > powerups.mgFireRate)
                {
                    // Each shot is instantiated as a child of mgLaunchPos.
                    Instantiate(powerups.mgPrefab, powerups.mgLaunchPos);
                    powerups.mgWaitTime = 0;
                    powerups.mgActive--;
                }
            }
            else
            {
                powerups.mgFlash.SetActive(false);
            }

            MachineGunVisual();

            //Magnet
            if (powerups.magTimer <= 0)
            {
                powerups.magActive.SetActive(false);
                powerups.magTimer = 0;
            }
            else if (powerups.magTimer > 0)
            {
                powerups.magActive.SetActive(true);
                powerups.magTimer -= Time.deltaTime;
            }

            MagnetVisual();

            //Hearts
            HeartsSpawnControl();


            // While time remains, both unicorn background components are enabled every frame and
            // the spectrum effect shown; the latch calls PlayUnicorn once at the start of the
            // period.
            if (powerups.unicornTimer > 0)
            {
                powerups.unicornTimer -= Time.deltaTime;
                powerups.background.GetComponent<SCR_UnicornBackground>().enabled = true;
                powerups.glow.GetComponent<SCR_UnicornBackground>().enabled = true;
                powerups.spectrulizer.SetActive(true);
                if(unicornsongplay == false)
                {
                    unicornsongplay = true;
                    soundtrack.PlayUnicorn();
                }
            }
            else
            {
                powerups.unicornTimer = 0;
                powerups.background.GetComponent<SCR_UnicornBackground>().Disable();
                powerups.glow.GetComponent<SCR_UnicornBackground>().Disable();
                powerups.spectrulizer.SetActive(false);
                if(unicornsongplay == true)
                {
                    unicornsongplay = false;
                    soundtrack.EndUnicorn();
                }
            }
        }

    }

    /// <summary>
    /// Turns the shield's seconds into a count of yellow gauge pieces in 1/16 s steps, from 31 at 2
    /// s or more down to 0. For example 1.5 s gives 23, 1.0 s gives 15 and 0.5 s gives 7. Runs only
    /// while shield time remains and the shield owns the gauge.
    /// </summary>
    private void ShieldStackVisual()
    {
        if(powerups.shieldTimer > 0 && curActiveShield == true)
        {
            if(powerups.shieldTimer >= 2f)
            {
                ShieldVisualLoop(31);
            }
            else if (powerups.shieldTimer >= 1.9375f)
            {
                ShieldVisualLoop(30);
            }
            else if (powerups.shieldTimer >= 1.875f)
            {
                ShieldVisualLoop(29);
            }
            else if (powerups.shieldTimer >= 1.8125f)
            {
                ShieldVisualLoop(28);
            }
            else if (powerups.shieldTimer >= 1.75f)
            {
                ShieldVisualLoop(27);
            }
            else if (powerups.shieldTimer >= 1.6875f)
            {
                ShieldVisualLoop(26);
            }
            else if (powerups.shieldTimer >= 1.625f)
            {
                ShieldVisualLoop(25);
            }
            else if (powerups.shieldTimer >= 1.5625f)
            {
                ShieldVisualLoop(24);
            }
            else if (powerups.shieldTimer >= 1.5f)
            {
                ShieldVisualLoop(23);
            }
            else if (powerups.shieldTimer >= 1.4375f)
            {
                ShieldVisualLoop(22);
            }
            else if (powerups.shieldTimer >= 1.375f)
            {
                ShieldVisualLoop(21);
            }
            else if (powerups.shieldTimer >= 1.3125f)
            {
                ShieldVisualLoop(20);
            }
            else if (powerups.shieldTimer >= 1.25f)
            {
                ShieldVisualLoop(19);
            }
            else if (powerups.shieldTimer >= 1.1875f)
            {
                ShieldVisualLoop(18);
            }
            else if (powerups.shieldTimer >= 1.125f)
            {
                ShieldVisualLoop(17);
            }
            else if (powerups.shieldTimer >= 1.0625f)
            {
                ShieldVisualLoop(16);
            }
            else if (powerups.shieldTimer >= 1.0f)
            {
                ShieldVisualLoop(15);
            }
            else if (powerups.shieldTimer >= 0.9375f)
            {
                ShieldVisualLoop(14);
            }
            else if (powerups.shieldTimer >= 0.875f)
            {
                ShieldVisualLoop(13);
            }
            else if (powerups.shieldTimer >= 0.8125f)
            {
                ShieldVisualLoop(12);
            }
            else if (powerups.shieldTimer >= 0.75f)
            {
                ShieldVisualLoop(11);
            }
            else if (powerups.shieldTimer >= 0.6875f)
            {
                ShieldVisualLoop(10);
            }
            else if (powerups.shieldTimer >= 0.625f)
            {
                ShieldVisualLoop(9);
            }
            else if (powerups.shieldTimer >= 0.5625f)
            {
                ShieldVisualLoop(8);
            }
            else if (powerups.shieldTimer >= 0.5f)
            {
                ShieldVisualLoop(7);
            }
            else if (powerups.shieldTimer >= 0.4375f)
            {
                ShieldVisualLoop(6);
            }
            else if (powerups.shieldTimer >= 0.3125f)
            {
                ShieldVisualLoop(4);
            }
            else if (powerups.shieldTimer >= 0.25f)
            {
                ShieldVisualLoop(3);
            }
            else if (powerups.shieldTimer >= 0.1875f)
            {
                ShieldVisualLoop(2);
            }
            else if (powerups.shieldTimer >= 0.0625f)
            {
                ShieldVisualLoop(1);
            }
            else if (powerups.shieldTimer >= 0f)
            {
                ShieldVisualLoop(0);
            }
        }
    }

    /// <summary>
    /// Paints the last yellowCount pieces yellow and the rest white, so the yellow block shrinks
    /// toward the end of the array as time runs out. With 32 pieces, a count of 7 colors indices 25
    /// to 31, and case 31 paints every piece.
    /// </summary>
    private void ShieldVisualLoop(int yellowCount)
    {
        switch (yellowCount)
        {
            case 0:
                for(int i = 0; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                break;
            case 1:
                for (int i = 0; i < powerups.centerPieces.Length - 1; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                powerups.centerPieces[31].color = new Color(1, 1, 0);
                break;
            case 2:
                for (int i = 0; i < powerups.centerPieces.Length - 2; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 2; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 1, 0);
                }
                break;
            case 3:
                for (int i = 0; i < powerups.centerPieces.Length - 3; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 3; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 1, 0);
                }
                break;
            case 4:
                for (int i = 0; i < powerups.centerPieces.Length - 4; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 4; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 1, 0);
                }
                break;
            case 5:
                for (int i = 0; i < powerups.centerPieces.Length - 5; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 5; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 1, 0);
                }
                break;
            case 6:
                for (int i = 0; i < powerups.centerPieces.Length - 6; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 6; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 1, 0);
                }
                break;
            case 7:
                for (int i = 0; i < powerups.centerPieces.Length - 7; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 7; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 1, 0);
                }
                break;
            case 8:
                for (int i = 0; i < powerups.centerPieces.Length - 8; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 8; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 1, 0);
                }
                break;
            case 9:
                for (int i = 0; i < powerups.centerPieces.Length - 9; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 9; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 1, 0);
                }
                break;
            case 10:
                for (int i = 0; i < powerups.centerPieces.Length - 10; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 10; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 1, 0);
                }
                break;
            case 11:
                for (int i = 0; i < powerups.centerPieces.Length - 11; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 11; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 1, 0);
                }
                break;
            case 12:
                for (int i = 0; i < powerups.centerPieces.Length - 12; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 12; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 1, 0);
                }
                break;
            case 13:
                for (int i = 0; i < powerups.centerPieces.Length - 13; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 13; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 1, 0);
                }
                break;
            case 14:
                for (int i = 0; i < powerups.centerPieces.Length - 14; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 14; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 1, 0);
                }
                break;
            case 15:
                for (int i = 0; i < powerups.centerPieces.Length - 15; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 15; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 1, 0);
                }
                break;
            case 16:
                for (int i = 0; i < powerups.centerPieces.Length - 16; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 16; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 1, 0);
                }
                break;
            case 17:
                for (int i = 0; i < powerups.centerPieces.Length - 17; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 17; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 1, 0);
                }
                break;
            case 18:
                for (int i = 0; i < powerups.centerPieces.Length - 18; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 18; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 1, 0);
                }
                break;
            case 19:
                for (int i = 0; i < powerups.centerPieces.Length - 19; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 19; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 1, 0);
                }
                break;
            case 20:
                for (int i = 0; i < powerups.centerPieces.Length - 20; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 20; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 1, 0);
                }
                break;
            case 21:
                for (int i = 0; i < powerups.centerPieces.Length - 21; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 21; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 1, 0);
                }
                break;
            case 22:
                for (int i = 0; i < powerups.centerPieces.Length - 22; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 22; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 1, 0);
                }
                break;
            case 23:
                for (int i = 0; i < powerups.centerPieces.Length - 23; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 23; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 1, 0);
                }
                break;
            case 24:
                for (int i = 0; i < powerups.centerPieces.Length - 24; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 24; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 1, 0);
                }
                break;
            case 25:
                for (int i = 0; i < powerups.centerPieces.Length - 25; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 25; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 1, 0);
                }
                break;
            case 26:
                for (int i = 0; i < powerups.centerPieces.Length - 26; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 26; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 1, 0);
                }
                break;
            case 27:
                for (int i = 0; i < powerups.centerPieces.Length - 27; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 27; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 1, 0);
                }
                break;
            case 28:
                for (int i = 0; i < powerups.centerPieces.Length - 28; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 28; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 1, 0);
                }
                break;
            case 29:
                for (int i = 0; i < powerups.centerPieces.Length - 29; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 29; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 1, 0);
                }
                break;
            case 30:
                for (int i = 0; i < powerups.centerPieces.Length - 30; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 30; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 1, 0);
                }
                break;
            case 31:
                for (int i = 0; i < powerups.centerPieces.Length - 32; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 32; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 1, 0);
                }
                break;


        }
    }

    /// <summary>
    /// The same 1/16 s ladder as the shield, read from the negative boost clock: -2 or lower gives
    /// 31 green pieces, -1.0 gives 15, -0.5 gives 7, and anything just above -0.0625 up to 0 clears
    /// the gauge. Runs only while boosting and while the boost owns the gauge.
    /// </summary>
    private void SpeedBoostVisual()
    {
        if (powerups.speedBstActive == true && curActivePuSp == true)
        {
            if (powerups.speedBstTimer <= -2f)
            {
                SpeedBoostLoop(31);
            }
            else if (powerups.speedBstTimer <= -1.9375f)
            {
                SpeedBoostLoop(30);
            }
            else if (powerups.speedBstTimer <= -1.875f)
            {
                SpeedBoostLoop(29);
            }
            else if (powerups.speedBstTimer <= -1.8125f)
            {
                SpeedBoostLoop(28);
            }
            else if (powerups.speedBstTimer <= -1.75f)
            {
                SpeedBoostLoop(27);
            }
            else if (powerups.speedBstTimer <= -1.6875f)
            {
                SpeedBoostLoop(26);
            }
            else if (powerups.speedBstTimer <= -1.625f)
            {
                SpeedBoostLoop(25);
            }
            else if (powerups.speedBstTimer <= -1.5625f)
            {
                SpeedBoostLoop(24);
            }
            else if (powerups.speedBstTimer <= -1.5f)
            {
                SpeedBoostLoop(23);
            }
            else if (powerups.speedBstTimer <= -1.4375f)
            {
                SpeedBoostLoop(22);
            }
            else if (powerups.speedBstTimer <= -1.375f)
            {
                SpeedBoostLoop(21);
            }
            else if (powerups.speedBstTimer <= -1.3125f)
            {
                SpeedBoostLoop(20);
            }
            else if (powerups.speedBstTimer <= -1.25f)
            {
                SpeedBoostLoop(19);
            }
            else if (powerups.speedBstTimer <= -1.1875f)
            {
                SpeedBoostLoop(18);
            }
            else if (powerups.speedBstTimer <= -1.125f)
            {
                SpeedBoostLoop(17);
            }
            else if (powerups.speedBstTimer <= -1.0625f)
            {
                SpeedBoostLoop(16);
            }
            else if (powerups.speedBstTimer <= -1.0f)
            {
                SpeedBoostLoop(15);
            }
            else if (powerups.speedBstTimer <= -0.9375f)
            {
                SpeedBoostLoop(14);
            }
            else if (powerups.speedBstTimer <= -0.875f)
            {
                SpeedBoostLoop(13);
            }
            else if (powerups.speedBstTimer <= -0.8125f)
            {
                SpeedBoostLoop(12);
            }
            else if (powerups.speedBstTimer <= -0.75f)
            {
                SpeedBoostLoop(11);
            }
            else if (powerups.speedBstTimer <= -0.6875f)
            {
                SpeedBoostLoop(10);
            }
            else if (powerups.speedBstTimer <= -0.625f)
            {
                SpeedBoostLoop(9);
            }
            else if (powerups.speedBstTimer <= -0.5625f)
            {
                SpeedBoostLoop(8);
            }
            else if (powerups.speedBstTimer <= -0.5f)
            {
                SpeedBoostLoop(7);
            }
            else if (powerups.speedBstTimer <= -0.4375f)
            {
                SpeedBoostLoop(6);
            }
            else if (powerups.speedBstTimer <= -0.375f)
            {
                SpeedBoostLoop(5);
            }
            else if (powerups.speedBstTimer <= -0.3125f)
            {
                SpeedBoostLoop(4);
            }
            else if (powerups.speedBstTimer <= -0.25f)
            {
                SpeedBoostLoop(3);
            }
            else if (powerups.speedBstTimer <= -0.1875f)
            {
                SpeedBoostLoop(2);
            }
            else if (powerups.speedBstTimer <= -0.0625f)
            {
                SpeedBoostLoop(1);
            }
            else if (powerups.speedBstTimer <= 0)
            {
                SpeedBoostLoop(0);
            }
        }
    }

    /// <summary>
    /// Green counterpart of ShieldVisualLoop: whiteCount is the number of pieces at the end of the
    /// array painted green, with the rest white. Case 31 ends with every piece green, and case 1
    /// writes index 31 directly.
    /// </summary>
    private void SpeedBoostLoop(int whiteCount)
    {
        switch (whiteCount)
        {
            case 0:
                for (int i = 0; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                break;
            case 1:
                for (int i = 0; i < powerups.centerPieces.Length - 1; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                powerups.centerPieces[31].color = Color.green;
                break;
            case 2:
                for (int i = 0; i < powerups.centerPieces.Length - 2; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 2; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = Color.green;
                }
                break;
            case 3:
                for (int i = 0; i < powerups.centerPieces.Length - 3; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 3; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = Color.green;
                }
                break;
            case 4:
                for (int i = 0; i < powerups.centerPieces.Length - 4; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 4; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = Color.green;
                }
                break;
            case 5:
                for (int i = 0; i < powerups.centerPieces.Length - 5; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 5; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = Color.green;
                }
                break;
            case 6:
                for (int i = 0; i < powerups.centerPieces.Length - 6; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 6; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = Color.green;
                }
                break;
            case 7:
                for (int i = 0; i < powerups.centerPieces.Length - 7; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 7; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = Color.green;
                }
                break;
            case 8:
                for (int i = 0; i < powerups.centerPieces.Length - 8; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 8; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = Color.green;
                }
                break;
            case 9:
                for (int i = 0; i < powerups.centerPieces.Length - 9; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 9; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = Color.green;
                }
                break;
            case 10:
                for (int i = 0; i < powerups.centerPieces.Length - 10; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 10; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = Color.green;
                }
                break;
            case 11:
                for (int i = 0; i < powerups.centerPieces.Length - 11; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 11; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = Color.green;
                }
                break;
            case 12:
                for (int i = 0; i < powerups.centerPieces.Length - 12; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 12; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = Color.green;
                }
                break;
            case 13:
                for (int i = 0; i < powerups.centerPieces.Length - 13; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 13; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = Color.green;
                }
                break;
            case 14:
                for (int i = 0; i < powerups.centerPieces.Length - 14; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 14; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = Color.green;
                }
                break;
            case 15:
                for (int i = 0; i < powerups.centerPieces.Length - 15; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 15; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = Color.green;
                }
                break;
            case 16:
                for (int i = 0; i < powerups.centerPieces.Length - 16; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 16; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = Color.green;
                }
                break;
            case 17:
                for (int i = 0; i < powerups.centerPieces.Length - 17; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 17; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = Color.green;
                }
                break;
            case 18:
                for (int i = 0; i < powerups.centerPieces.Length - 18; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 18; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = Color.green;
                }
                break;
            case 19:
                for (int i = 0; i < powerups.centerPieces.Length - 19; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 19; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = Color.green;
                }
                break;
            case 20:
                for (int i = 0; i < powerups.centerPieces.Length - 20; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 20; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = Color.green;
                }
                break;
            case 21:
                for (int i = 0; i < powerups.centerPieces.Length - 21; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 21; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = Color.green;
                }
                break;
            case 22:
                for (int i = 0; i < powerups.centerPieces.Length - 22; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 22; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = Color.green;
                }
                break;
            case 23:
                for (int i = 0; i < powerups.centerPieces.Length - 23; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 23; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = Color.green;
                }
                break;
            case 24:
                for (int i = 0; i < powerups.centerPieces.Length - 24; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 24; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = Color.green;
                }
                break;
            case 25:
                for (int i = 0; i < powerups.centerPieces.Length - 25; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 25; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = Color.green;
                }
                break;
            case 26:
                for (int i = 0; i < powerups.centerPieces.Length - 26; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 26; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = Color.green;
                }
                break;
            case 27:
                for (int i = 0; i < powerups.centerPieces.Length - 27; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 27; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = Color.green;
                }
                break;
            case 28:
                for (int i = 0; i < powerups.centerPieces.Length - 28; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 28; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = Color.green;
                }
                break;
            case 29:
                for (int i = 0; i < powerups.centerPieces.Length - 29; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 29; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = Color.green;
                }
                break;
            case 30:
                for (int i = 0; i < powerups.centerPieces.Length - 30; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 30; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = Color.green;
                }
                break;
            case 31:
                for (int i = 0; i < powerups.centerPieces.Length - 31; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 31; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = Color.green;
                }
                for (int i = 0; i < powerups.centerPieces.Length - 32; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }   
                for (int i = powerups.centerPieces.Length - 32; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = Color.green;
                }
                break;
        }
    }

    /// <summary>
    /// Maps the queued shot count to orange pieces by exact comparison with whole numbers from 31
    /// down to 1. A count above 31 or with a fractional part matches no branch and leaves the gauge
    /// as it was.
    /// </summary>
    private void MachineGunVisual()
    {
        if (powerups.mgActive > 0 && curActivePuMg == true)
        {
            if (powerups.mgActive == 31f)
            {
                MachineGunVisualLoop(31);
            }
            else if (powerups.mgActive == 30f)
            {
                MachineGunVisualLoop(30);
            }
            else if (powerups.mgActive == 29f)
            {
                MachineGunVisualLoop(29);
            }
            else if (powerups.mgActive == 28f)
            {
                MachineGunVisualLoop(28);
            }
            else if (powerups.mgActive == 27f)
            {
                MachineGunVisualLoop(27);
            }
            else if (powerups.mgActive == 26f)
            {
                MachineGunVisualLoop(26);
            }
            else if (powerups.mgActive == 25f)
            {
                MachineGunVisualLoop(25);
            }
            else if (powerups.mgActive == 24f)
            {
                MachineGunVisualLoop(24);
            }
            else if (powerups.mgActive == 23f)
            {
                MachineGunVisualLoop(23);
            }
            else if (powerups.mgActive == 22f)
            {
                MachineGunVisualLoop(22);
            }
            else if (powerups.mgActive == 21f)
            {
                MachineGunVisualLoop(21);
            }
            else if (powerups.mgActive == 20f)
            {
                MachineGunVisualLoop(20);
            }
            else if (powerups.mgActive == 19f)
            {
                MachineGunVisualLoop(19);
            }
            else if (powerups.mgActive == 18f)
            {
                MachineGunVisualLoop(18);
            }
            else if (powerups.mgActive == 17f)
            {
                MachineGunVisualLoop(17);
            }
            else if (powerups.mgActive == 16f)
            {
                MachineGunVisualLoop(16);
            }
            else if (powerups.mgActive == 15f)
            {
                MachineGunVisualLoop(15);
            }
            else if (powerups.mgActive == 14f)
            {
                MachineGunVisualLoop(14);
            }
            else if (powerups.mgActive == 13f)
            {
                MachineGunVisualLoop(13);
            }
            else if (powerups.mgActive == 12f)
            {
                MachineGunVisualLoop(12);
            }
            else if (powerups.mgActive == 11f)
            {
                MachineGunVisualLoop(11);
            }
            else if (powerups.mgActive == 10f)
            {
                MachineGunVisualLoop(10);
            }
            else if (powerups.mgActive == 9f)
            {
                MachineGunVisualLoop(9);
            }
            else if (powerups.mgActive == 8f)
            {
                MachineGunVisualLoop(8);
            }
            else if (powerups.mgActive == 7f)
            {
                MachineGunVisualLoop(7);
            }
            else if (powerups.mgActive == 6f)
            {
                MachineGunVisualLoop(6);
            }
            else if (powerups.mgActive == 5f)
            {
                MachineGunVisualLoop(4);
            }
            else if (powerups.mgActive == 4f)
            {
                MachineGunVisualLoop(3);
            }
            else if (powerups.mgActive == 3f)
            {
                MachineGunVisualLoop(2);
            }
            else if (powerups.mgActive == 2f)
            {
                MachineGunVisualLoop(1);
            }
            else if (powerups.mgActive == 1)
            {
                MachineGunVisualLoop(0);
            }
        }
    }

    /// <summary>
    /// Orange painter in the same pattern: the last orangeCount pieces turn orange and the rest
    /// white, and case 31 paints all of them.
    /// </summary>
    private void MachineGunVisualLoop(int orangeCount)
    {
        switch (orangeCount)
        {
            case 0:
                for (int i = 0; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                break;
            case 1:
                for (int i = 0; i < powerups.centerPieces.Length - 1; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                powerups.centerPieces[31].color = new Color(1, 0.43f, 0);
                break;
            case 2:
                for (int i = 0; i < powerups.centerPieces.Length - 2; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 2; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 0.43f, 0);
                }
                break;
            case 3:
                for (int i = 0; i < powerups.centerPieces.Length - 3; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 3; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 0.43f, 0);
                }
                break;
            case 4:
                for (int i = 0; i < powerups.centerPieces.Length - 4; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 4; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 0.43f, 0);
                }
                break;
            case 5:
                for (int i = 0; i < powerups.centerPieces.Length - 5; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 5; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 0.43f, 0);
                }
                break;
            case 6:
                for (int i = 0; i < powerups.centerPieces.Length - 6; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 6; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 0.43f, 0);
                }
                break;
            case 7:
                for (int i = 0; i < powerups.centerPieces.Length - 7; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 7; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 0.43f, 0);
                }
                break;
            case 8:
                for (int i = 0; i < powerups.centerPieces.Length - 8; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 8; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 0.43f, 0);
                }
                break;
            case 9:
                for (int i = 0; i < powerups.centerPieces.Length - 9; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 9; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 0.43f, 0);
                }
                break;
            case 10:
                for (int i = 0; i < powerups.centerPieces.Length - 10; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 10; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 0.43f, 0);
                }
                break;
            case 11:
                for (int i = 0; i < powerups.centerPieces.Length - 11; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 11; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 0.43f, 0);
                }
                break;
            case 12:
                for (int i = 0; i < powerups.centerPieces.Length - 12; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 12; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 0.43f, 0);
                }
                break;
            case 13:
                for (int i = 0; i < powerups.centerPieces.Length - 13; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 13; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 0.43f, 0);
                }
                break;
            case 14:
                for (int i = 0; i < powerups.centerPieces.Length - 14; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 14; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 0.43f, 0);
                }
                break;
            case 15:
                for (int i = 0; i < powerups.centerPieces.Length - 15; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 15; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 0.43f, 0);
                }
                break;
            case 16:
                for (int i = 0; i < powerups.centerPieces.Length - 16; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 16; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 0.43f, 0);
                }
                break;
            case 17:
                for (int i = 0; i < powerups.centerPieces.Length - 17; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 17; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 0.43f, 0);
                }
                break;
            case 18:
                for (int i = 0; i < powerups.centerPieces.Length - 18; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 18; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 0.43f, 0);
                }
                break;
            case 19:
                for (int i = 0; i < powerups.centerPieces.Length - 19; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 19; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 0.43f, 0);
                }
                break;
            case 20:
                for (int i = 0; i < powerups.centerPieces.Length - 20; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 20; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 0.43f, 0);
                }
                break;
            case 21:
                for (int i = 0; i < powerups.centerPieces.Length - 21; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 21; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 0.43f, 0);
                }
                break;
            case 22:
                for (int i = 0; i < powerups.centerPieces.Length - 22; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 22; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 0.43f, 0);
                }
                break;
            case 23:
                for (int i = 0; i < powerups.centerPieces.Length - 23; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 23; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 0.43f, 0);
                }
                break;
            case 24:
                for (int i = 0; i < powerups.centerPieces.Length - 24; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 24; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 0.43f, 0);
                }
                break;
            case 25:
                for (int i = 0; i < powerups.centerPieces.Length - 25; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 25; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 0.43f, 0);
                }
                break;
            case 26:
                for (int i = 0; i < powerups.centerPieces.Length - 26; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 26; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 0.43f, 0);
                }
                break;
            case 27:
                for (int i = 0; i < powerups.centerPieces.Length - 27; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 27; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 0.43f, 0);
                }
                break;
            case 28:
                for (int i = 0; i < powerups.centerPieces.Length - 28; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 28; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 0.43f, 0);
                }
                break;
            case 29:
                for (int i = 0; i < powerups.centerPieces.Length - 29; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 29; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 0.43f, 0);
                }
                break;
            case 30:
                for (int i = 0; i < powerups.centerPieces.Length - 30; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 30; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 0.43f, 0);
                }
                break;
            case 31:
                for (int i = 0; i < powerups.centerPieces.Length - 32; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 32; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(1, 0.43f, 0);
                }
                break;
        }
    }

    /// <summary>
    /// Magnet seconds to purple pieces on the shield's 1/16 s ladder; for example 1.25 s gives 19
    /// and 0.5 s gives 7. Runs only while magnet time remains and the magnet owns the gauge.
    /// </summary>
    private void MagnetVisual()
    {
        if (powerups.magTimer > 0 && curActivePuMag == true)
        {
            if (powerups.magTimer >= 2f)
            {
                MagnetVisualLoop(31);
            }
            else if (powerups.magTimer >= 1.9375f)
            {
                MagnetVisualLoop(30);
            }
            else if (powerups.magTimer >= 1.875f)
            {
                MagnetVisualLoop(29);
            }
            else if (powerups.magTimer >= 1.8125f)
            {
                MagnetVisualLoop(28);
            }
            else if (powerups.magTimer >= 1.75f)
            {
                MagnetVisualLoop(27);
            }
            else if (powerups.magTimer >= 1.6875f)
            {
                MagnetVisualLoop(26);
            }
            else if (powerups.magTimer >= 1.625f)
            {
                MagnetVisualLoop(25);
            }
            else if (powerups.magTimer >= 1.5625f)
            {
                MagnetVisualLoop(24);
            }
            else if (powerups.magTimer >= 1.5f)
            {
                MagnetVisualLoop(23);
            }
            else if (powerups.magTimer >= 1.4375f)
            {
                MagnetVisualLoop(22);
            }
            else if (powerups.magTimer >= 1.375f)
            {
                MagnetVisualLoop(21);
            }
            else if (powerups.magTimer >= 1.3125f)
            {
                MagnetVisualLoop(20);
            }
            else if (powerups.magTimer >= 1.25f)
            {
                MagnetVisualLoop(19);
            }
            else if (powerups.magTimer >= 1.1875f)
            {
                MagnetVisualLoop(18);
            }
            else if (powerups.magTimer >= 1.125f)
            {
                MagnetVisualLoop(17);
            }
            else if (powerups.magTimer >= 1.0625f)
            {
                MagnetVisualLoop(16);
            }
            else if (powerups.magTimer >= 1.0f)
            {
                MagnetVisualLoop(15);
            }
            else if (powerups.magTimer >= 0.9375f)
            {
                MagnetVisualLoop(14);
            }
            else if (powerups.magTimer >= 0.875f)
            {
                MagnetVisualLoop(13);
            }
            else if (powerups.magTimer >= 0.8125f)
            {
                MagnetVisualLoop(12);
            }
            else if (powerups.magTimer >= 0.75f)
            {
                MagnetVisualLoop(11);
            }
            else if (powerups.magTimer >= 0.6875f)
            {
                MagnetVisualLoop(10);
            }
            else if (powerups.magTimer >= 0.625f)
            {
                MagnetVisualLoop(9);
            }
            else if (powerups.magTimer >= 0.5625f)
            {
                MagnetVisualLoop(8);
            }
            else if (powerups.magTimer >= 0.5f)
            {
                MagnetVisualLoop(7);
            }
            else if (powerups.magTimer >= 0.4375f)
            {
                MagnetVisualLoop(6);
            }
            else if (powerups.magTimer >= 0.3125f)
            {
                MagnetVisualLoop(4);
            }
            else if (powerups.magTimer >= 0.25f)
            {
                MagnetVisualLoop(3);
            }
            else if (powerups.magTimer >= 0.1875f)
            {
                MagnetVisualLoop(2);
            }
            else if (powerups.magTimer >= 0.0625f)
            {
                MagnetVisualLoop(1);
            }
            else if (powerups.magTimer >= 0)
            {
                MagnetVisualLoop(0);
            }
        }
    }

    /// <summary>
    /// Purple painter in the same pattern as the others: the last purpleCount pieces turn purple
    /// and the rest white, with index 31 written directly for a count of 1.
    /// </summary>
    private void MagnetVisualLoop(int purpleCount)
    {
        switch (purpleCount)
        {
            case 0:
                for (int i = 0; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                break;
            case 1:
                for (int i = 0; i < powerups.centerPieces.Length - 1; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                powerups.centerPieces[31].color = new Color(0.5f, 0, 1);
                break;
            case 2:
                for (int i = 0; i < powerups.centerPieces.Length - 2; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 2; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(0.5f, 0, 1);
                }
                break;
            case 3:
                for (int i = 0; i < powerups.centerPieces.Length - 3; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 3; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(0.5f, 0, 1);
                }
                break;
            case 4:
                for (int i = 0; i < powerups.centerPieces.Length - 4; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 4; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(0.5f, 0, 1);
                }
                break;
            case 5:
                for (int i = 0; i < powerups.centerPieces.Length - 5; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 5; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(0.5f, 0, 1);
                }
                break;
            case 6:
                for (int i = 0; i < powerups.centerPieces.Length - 6; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 6; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(0.5f, 0, 1);
                }
                break;
            case 7:
                for (int i = 0; i < powerups.centerPieces.Length - 7; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 7; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(0.5f, 0, 1);
                }
                break;
            case 8:
                for (int i = 0; i < powerups.centerPieces.Length - 8; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 8; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(0.5f, 0, 1);
                }
                break;
            case 9:
                for (int i = 0; i < powerups.centerPieces.Length - 9; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 9; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(0.5f, 0, 1);
                }
                break;
            case 10:
                for (int i = 0; i < powerups.centerPieces.Length - 10; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 10; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(0.5f, 0, 1);
                }
                break;
            case 11:
                for (int i = 0; i < powerups.centerPieces.Length - 11; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 11; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(0.5f, 0, 1);
                }
                break;
            case 12:
                for (int i = 0; i < powerups.centerPieces.Length - 12; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 12; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(0.5f, 0, 1);
                }
                break;
            case 13:
                for (int i = 0; i < powerups.centerPieces.Length - 13; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 13; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(0.5f, 0, 1);
                }
                break;
            case 14:
                for (int i = 0; i < powerups.centerPieces.Length - 14; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 14; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(0.5f, 0, 1);
                }
                break;
            case 15:
                for (int i = 0; i < powerups.centerPieces.Length - 15; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 15; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(0.5f, 0, 1);
                }
                break;
            case 16:
                for (int i = 0; i < powerups.centerPieces.Length - 16; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 16; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(0.5f, 0, 1);
                }
                break;
            case 17:
                for (int i = 0; i < powerups.centerPieces.Length - 17; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 17; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(0.5f, 0, 1);
                }
                break;
            case 18:
                for (int i = 0; i < powerups.centerPieces.Length - 18; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 18; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(0.5f, 0, 1);
                }
                break;
            case 19:
                for (int i = 0; i < powerups.centerPieces.Length - 19; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 19; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(0.5f, 0, 1);
                }
                break;
            case 20:
                for (int i = 0; i < powerups.centerPieces.Length - 20; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 20; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(0.5f, 0, 1);
                }
                break;
            case 21:
                for (int i = 0; i < powerups.centerPieces.Length - 21; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 21; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(0.5f, 0, 1);
                }
                break;
            case 22:
                for (int i = 0; i < powerups.centerPieces.Length - 22; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 22; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(0.5f, 0, 1);
                }
                break;
            case 23:
                for (int i = 0; i < powerups.centerPieces.Length - 23; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 23; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(0.5f, 0, 1);
                }
                break;
            case 24:
                for (int i = 0; i < powerups.centerPieces.Length - 24; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 24; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(0.5f, 0, 1);
                }
                break;
            case 25:
                for (int i = 0; i < powerups.centerPieces.Length - 25; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 25; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(0.5f, 0, 1);
                }
                break;
            case 26:
                for (int i = 0; i < powerups.centerPieces.Length - 26; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 26; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(0.5f, 0, 1);
                }
                break;
            case 27:
                for (int i = 0; i < powerups.centerPieces.Length - 27; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 27; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(0.5f, 0, 1);
                }
                break;
            case 28:
                for (int i = 0; i < powerups.centerPieces.Length - 28; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 28; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(0.5f, 0, 1);
                }
                break;
            case 29:
                for (int i = 0; i < powerups.centerPieces.Length - 29; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 29; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(0.5f, 0, 1);
                }
                break;
            case 30:
                for (int i = 0; i < powerups.centerPieces.Length - 30; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 30; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(0.5f, 0, 1);
                }
                break;
            case 31:
                for (int i = 0; i < powerups.centerPieces.Length - 32; i++)
                {
                    powerups.centerPieces[i].color = Color.white;
                }
                for (int i = powerups.centerPieces.Length - 32; i < powerups.centerPieces.Length; i++)
                {
                    powerups.centerPieces[i].color = new Color(0.5f, 0, 1);
                }
                break;
        }
    }

    private void ActivePuCheck()
    {
        if (curActivePuSp == true)
        {
            if (powerups.speedBstActive == false)
            {
                if (powerups.mgActive > 0)
                {
                    curActivePuMg = true;
                    curActivePuSp = false;
                    curActivePuMag = false;
                }
                else if (powerups.magTimer > 0)
                {
                    curActivePuMg = false;
                    curActivePuSp = false;
                    curActivePuMag = true;
                }
            }
        }

        if (curActivePuMg == true)
        {
            if (powerups.mgActive > 0)
            {
                if (powerups.speedBstActive == true)
                {
                    curActivePuMg = false;
                    curActivePuSp = true;
                    curActivePuMag = false;
                }
                else if (powerups.magTimer <= 0)
                {
                    curActivePuMg = false;
                    curActivePuSp = false;
                    curActivePuMag = true;
                }
            }
        }

        if (curActivePuMag == true)
        {
            if (powerups.magTimer <= 0)
            {
                if (powerups.speedBstActive == true)
                {
                    curActivePuMg = false;
                    curActivePuSp = true;
                    curActivePuMag = false;
                }
                else if (powerups.mgActive > 0)
                {
                    curActivePuMg = true;
                    curActivePuSp = false;
                    curActivePuMag = false;
                }
            }
        }
    }

    /// <summary>
    /// Rewrites the run counters every frame; laps is shown as a bare number.
    /// </summary>
    void UIUpdate()
    {
        uiCollected.text = "Collected: " + collected.ToString();
        uiLaps.text = laps.ToString();
        uiHighscore.text = "Highscore: " + highScore.ToString();
    }

    /// <summary>
    /// Shows the first hidden popup of the four and schedules it to hide after 1.5 s. If all four
    /// are already showing, this collect gets no popup.
    /// </summary>
    void Plus1Call()
    {
        
        if (uiPlus1C[0].activeInHierarchy == false)
        {
            uiPlus1C[0].SetActive(true);
            StartCoroutine(Plus1Collectable(0, 1.5f));
        }
        else if (uiPlus1C[1].activeInHierarchy == false)
        {
            uiPlus1C[1].SetActive(true);
            StartCoroutine(Plus1Collectable(1, 1.5f));
        }
        else if(uiPlus1C[2].activeInHierarchy == false)
        {
            uiPlus1C[2].SetActive(true);
            StartCoroutine(Plus1Collectable(2, 1.5f));
        }
        else if(uiPlus1C[3].activeInHierarchy == false)
        {
            uiPlus1C[3].SetActive(true);
            StartCoroutine(Plus1Collectable(3, 1.5f));
        }
    }

    /// <summary>
    /// x indexes uiPlus1C; WaitForSeconds uses scaled time, so a time scale of 0 keeps the popup up
    /// until time runs again.
    /// </summary>
    IEnumerator Plus1Collectable(int x, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        uiPlus1C[x].SetActive(false);
    }

    /// <summary>
    /// Ends a run. FinalScore runs first because it reads collected and laps before they are
    /// zeroed; then movement, powerups, the gauge, sprites and spawners are reset and the death
    /// menu flag is raised.
    /// </summary>
    public void PlayerDeathCall()
    {
        Debug.Log("PlayerDeathCall");
        FinalScore();
        collected = 0;
        laps = 0;

        // The touch flags are cleared too, because ButtonUpdate rebuilds inOutSeq from them every
        // frame and would undo a lone reset.
        inOutSeq = 0;
        dummyCntrl.inOutSeq = 0;
        // Speed 0 freezes both orbits until GameStart restores 1.5.
        speedMult = 0;
        dummyCntrl.speedMult = 0;
        touchL = false;
        touchR = false;
        isOnRing = false;
        onRingTimer = 0;

        powerups.shieldTimer = 0;
        powerups.speedBstActive = false;
        powerups.explosion = false;
        powerups.mgActive = 0;
        powerups.magTimer = 0;
        powerups.heartTimer = 0;
        powerups.unicornTimer = 0;

        // Clears the gauge directly, since the painters stop running once their timers and owner
        // checks fail.
        for(int i = 0; i < powerups.centerPieces.Length; i++)
        {
            powerups.centerPieces[i].color = Color.white;
        }
        scrSoundSpeedBoost.audSource.clip = null;

        // The sprite is hidden and the death animation shown in its place; GameStart reverses
        // both.
        GetComponent<SpriteRenderer>().enabled = false;
        anim_plyrDeath.SetActive(true);
        exhaust.SetActive(false);
        // Radii go back to the same start values GameStart uses: 1.2 for the player and 2 for the
        // dummy.
        width = 1.2f;
        height = 1.2f;
        dummyCntrl.width = 2;
        dummyCntrl.height = 2;
        // Every spawner in the array, not just the four cached in spawnerSCRs, has its counters
        // reset and is told to despawn.
        for (int i = 0; i < spawners.Length; i++)
        {
            spawners[i].GetComponent<SCR_SpawnControl>().timerCycle = 0;
            spawners[i].GetComponent<SCR_SpawnControl>().spawnAmount = 0;
            spawners[i].GetComponent<SCR_SpawnControl>().spawnPoint = 7;
            spawners[i].GetComponent<SCR_SpawnControl>().timer = 0;
            spawners[i].GetComponent<SCR_SpawnControl>().Despawning();
        }
        scr_Overlord.isDeathMenu = true;
    }

    /// <summary>
    /// Dispatches on the other collider's tag. Collectable and Obstacle are tested independently,
    /// while the powerup tags form one else-if chain. Picked-up objects are put back under their
    /// SCR_ObjectController parent and play its destroy animation rather than being destroyed here.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Collectable")
        {
            // Unicorn mode doubles each collect.
            if(powerups.unicornTimer > 0)
            {
                collected +=2;
            }
            else
            {
                collected++;
            }

            other.gameObject.transform.parent = other.gameObject.GetComponent<SCR_ObjectController>().parent;

            other.gameObject.GetComponent<SCR_ObjectController>().active.SetActive(false);
            other.gameObject.GetComponent<SCR_ObjectController>().CallDestroyAnim();
            Plus1Call();
            // A collect resets the grinding countdown, mutes the grinding sound, and switches the
            // grinding effect off and on so anything it starts on enable runs again.
            onRingTimer = 0;
            grindingAudSource.volume = 0;
            grindingEffect.SetActive(false);
            grindingEffect.SetActive(true);
            // Lifetime collect count in PlayerPrefs; it grows by 1 per collect even when unicorn
            // mode counts 2 for the run.
            PlayerPrefs.SetFloat("TotalCollected", PlayerPrefs.GetFloat("TotalCollected") + 1);

        }

        if (other.tag == "Obstacle")
        {
            // Death only when there is no shield, no active boost and no cooldown. The shield
            // branch is tested before the boost branch, so a shield during cooldown takes the hit
            // instead of the boost clock.
            if (powerups.shieldActivated == false && powerups.speedBstActive == false && powerups.speedBstCoolDown == false)
            {
                PlayerDeathCall();
            }
            else if (powerups.shieldActivated == true && powerups.speedBstActive == false)
            {
                other.gameObject.GetComponent<SCR_ObjectController>().CallDestroyAnim();

                // Example: 2.5 s of shield minus 0.75 leaves 1.75 s; if this drives it to 0 or
                // below, the next PowerupsUpdate switches the shield off.
                powerups.shieldTimer -= 0.75f;

                other.gameObject.transform.parent = other.gameObject.GetComponent<SCR_ObjectController>().parent;
                other.gameObject.SetActive(false);

                // The break effect is created under the player to take its position, then detached
                // so it stays where the hit happened while the player moves on; it is destroyed
                // 0.5 s later.
                powerups.tempShDestroy = Instantiate(powerups.goShieldDstry, transform);
                powerups.tempShDestroy.transform.parent = null;
                StartCoroutine(DelayShieldDestroy(0.5f));
                // Blanks the gauge at once; ShieldStackVisual repaints it from the reduced timer
                // on the next frame.
                ShieldVisualLoop(0);
            }
            else if (powerups.speedBstActive == true || powerups.speedBstCoolDown == true)
            {
                // Hitting an obstacle while boosting or cooling down pushes the boost clock
                // forward: -1.0 becomes -0.6, and in cooldown 0.2 becomes 0.6, which is clamped to
                // rest on the next frame.
                powerups.speedBstTimer += 0.4f;

                other.gameObject.GetComponent<SCR_ObjectController>().CallDestroyAnim();
                other.gameObject.transform.parent = other.gameObject.GetComponent<SCR_ObjectController>().parent;
                other.gameObject.SetActive(false);
                SpeedBoostLoop(0);
            }
        }

        if (other.tag == "puShield")
        {
            // Shield time stacks on top of any time still left.
            powerups.shieldTimer += 2.5f;
            // Icon 0 is shown and its Activated trigger replayed; every other icon hides.
            for (int i = 0; i < powerups.icons.Length; i++)
            {
                if(i == 0)
                {
                    powerups.icons[i].SetActive(true);
                    powerups.icons[i].GetComponent<Animator>().SetTrigger("Activated");
                }
                else
                {
                    powerups.icons[i].SetActive(false);
                }
            }
            other.gameObject.transform.parent = other.gameObject.GetComponent<SCR_ObjectController>().parent;
            other.gameObject.GetComponent<SCR_ObjectController>().active.SetActive(false);
            other.gameObject.GetComponent<SCR_ObjectController>().CallDestroyAnim();
            curActivePuSp = false;
            curActivePuMg = false;
            curActivePuMag = false;
            curActiveShield = true;
            // Pickup counters in PlayerPrefs use keys Powerup0Use to Powerup7Use in icon order,
            // with 7 for the mystery pickup.
            PlayerPrefs.SetFloat("Powerup0Use", PlayerPrefs.GetFloat("Powerup0Use") + 1);
        }
        else if (other.tag == "puSpeedBoost")
        {
            // From rest this gives 0.5 - 2 = -1.5, that is 1.5 s of boost; another pickup while
            // boosting adds 2 s more.
            powerups.speedBstTimer -= 2f;
            // Raised here at once so the dummy speeds up this frame; PowerupsUpdate keeps it in
            // step afterwards.
            dummyCntrl.powerups.speedBstActive = true;
            for (int i = 0; i < powerups.icons.Length; i++)
            {
                if (i == 1)
                {
                    powerups.icons[i].SetActive(true);
                    powerups.icons[i].GetComponent<Animator>().SetTrigger("Activated");
                }
                else
                {
                    powerups.icons[i].SetActive(false);
                }
            }
            other.gameObject.transform.parent = other.gameObject.GetComponent<SCR_ObjectController>().parent;
            other.gameObject.GetComponent<SCR_ObjectController>().active.SetActive(false);
            other.gameObject.GetComponent<SCR_ObjectController>().CallDestroyAnim();
            curActivePuSp = true;
            curActivePuMg = false;
            curActivePuMag = false;
            curActiveShield = false;
            PlayerPrefs.SetFloat("Powerup1Use", PlayerPrefs.GetFloat("Powerup1Use") + 1);
        }
        else if (other.tag == "puExplosion")
        {
            // The explosion pickup sets only this flag and its icon; it doesn't change which
            // powerup owns the gauge.
            powerups.explosion = true;
            for (int i = 0; i < powerups.icons.Length; i++)
            {
                if (i == 2)
                {
                    powerups.icons[i].SetActive(true);
                    powerups.icons[i].GetComponent<Animator>().SetTrigger("Activated");
                }
                else
                {
                    powerups.icons[i].SetActive(false);
                }
            }
            other.gameObject.transform.parent = other.gameObject.GetComponent<SCR_ObjectController>().parent;
            other.gameObject.GetComponent<SCR_ObjectController>().active.SetActive(false);
            other.gameObject.GetComponent<SCR_ObjectController>().CallDestroyAnim();
            PlayerPrefs.SetFloat("Powerup2Use", PlayerPrefs.GetFloat("Powerup2Use") + 1);
        }
        else if (other.tag == "puMachineGun")
        {
            // Machine-gun shots stack on any still queued.
            powerups.mgActive += powerups.mgPickupAmt;
            for (int i = 0; i < powerups.icons.Length; i++)
            {
                if (i == 3)
                {
                    powerups.icons[i].SetActive(true);
                    powerups.icons[i].GetComponent<Animator>().SetTrigger("Activated");
                }
                else
                {
                    powerups.icons[i].SetActive(false);
                }
            }
            other.gameObject.transform.parent = other.gameObject.GetComponent<SCR_ObjectController>().parent;
            other.gameObject.GetComponent<SCR_ObjectController>().active.SetActive(false);
            other.gameObject.GetComponent<SCR_ObjectController>().CallDestroyAnim();
            curActivePuSp = false;
            curActivePuMg = true;
            curActivePuMag = false;
            curActiveShield = false;
            PlayerPrefs.SetFloat("Powerup3Use", PlayerPrefs.GetFloat("Powerup3Use") + 1);
        }
        else if (other.tag == "puMagnet")
        {
            // Magnet time stacks on any time still left.
            powerups.magTimer += powerups.magIncrease;
            for (int i = 0; i < powerups.icons.Length; i++)
            {
                if (i == 4)
                {
                    powerups.icons[i].SetActive(true);
                    powerups.icons[i].GetComponent<Animator>().SetTrigger("Activated");
                }
                else
                {
                    powerups.icons[i].SetActive(false);
                }
            }
            other.gameObject.transform.parent = other.gameObject.GetComponent<SCR_ObjectController>().parent;
            other.gameObject.GetComponent<SCR_ObjectController>().active.SetActive(false);
            other.gameObject.GetComponent<SCR_ObjectController>().CallDestroyAnim();
            curActivePuSp = false;
            curActivePuMg = false;
            curActivePuMag = true;
            curActiveShield = false;
            PlayerPrefs.SetFloat("Powerup4Use", PlayerPrefs.GetFloat("Powerup4Use") + 1);
        }
        else if (other.tag == "puHearts")
        {
            for (int i = 0; i < powerups.icons.Length; i++)
            {
                if (i == 5)
                {
                    powerups.icons[i].SetActive(true);
                    powerups.icons[i].GetComponent<Animator>().SetTrigger("Activated");
                }
                else
                {
                    powerups.icons[i].SetActive(false);
                }
            }
            other.gameObject.transform.parent = other.gameObject.GetComponent<SCR_ObjectController>().parent;
            other.gameObject.GetComponent<SCR_ObjectController>().active.SetActive(false);
            other.gameObject.GetComponent<SCR_ObjectController>().CallDestroyAnim();
            // Each of the four cached spawners gets the heart rate and the pickup object; adding 1
            // to heartTimer keeps spawnCntrlDisabled true for about a second.
            spawnerSCRs[0].Hearts(powerups.heartRate, other.gameObject);
            spawnerSCRs[1].Hearts(powerups.heartRate, other.gameObject);
            spawnerSCRs[2].Hearts(powerups.heartRate, other.gameObject);
            spawnerSCRs[3].Hearts(powerups.heartRate, other.gameObject);
            powerups.heartTimer++;
            PlayerPrefs.SetFloat("Powerup5Use", PlayerPrefs.GetFloat("Powerup5Use") + 1);
        }
        else if (other.tag == "puUnicorn")
        {
            for (int i = 0; i < powerups.icons.Length; i++)
            {
                if (i == 6)
                {
                    powerups.icons[i].SetActive(true);
                    powerups.icons[i].GetComponent<Animator>().SetTrigger("Activated");
                }
                else
                {
                    powerups.icons[i].SetActive(false);
                }
            }
            other.gameObject.transform.parent = other.gameObject.GetComponent<SCR_ObjectController>().parent;
            other.gameObject.GetComponent<SCR_ObjectController>().active.SetActive(false);
            other.gameObject.GetComponent<SCR_ObjectController>().CallDestroyAnim();
            // Unicorn time stacks, so two pickups give twice unicornAdd.
            powerups.unicornTimer += powerups.unicornAdd;
            PlayerPrefs.SetFloat("Powerup6Use", PlayerPrefs.GetFloat("Powerup6Use") + 1);
        }
        else if (other.tag == "puMystery")
        {
            // PuMystery reads tempMystery, so it must be stored before the call; PuMystery clears
            // it again when done.
            powerups.tempMystery = other.gameObject;
            PuMystery();
            PlayerPrefs.SetFloat("Powerup7Use", PlayerPrefs.GetFloat("Powerup7Use") + 1);
        }
    }

    /// <summary>
    /// Drains heartTimer by frame time and floors it at -0.01, so a pickup from idle gives -0.01 +
    /// 1 = 0.99 s of spawnCntrlDisabled, and several pickups stack a second each.
    /// </summary>
    void HeartsSpawnControl()
    {
        powerups.heartTimer -= Time.deltaTime;
        if (powerups.heartTimer <= -0.01f)
        {
            powerups.heartTimer = -0.01f;
        }

        if (powerups.heartTimer > 0)
        {
            powerups.spawnCntrlDisabled = true;
        }
        else
        {
            powerups.spawnCntrlDisabled = false;
        }
    }

    /// <summary>
    /// Starts a run: restores speed 1.5 for both orbits, the start radii 1.2 and 2, hides the death
    /// animation and shows the sprite and exhaust. Only a call with startingGame true adds one to
    /// MatchesPlayed in PlayerPrefs.
    /// </summary>
    public void GameStart(bool startingGame)
    {
        speedMult = 1.5f;
        dummyCntrl.speedMult = 1.5f;
        width = 1.2f;
        height = 1.2f;
        dummyCntrl.width = 2;
        dummyCntrl.height = 2;
        anim_plyrDeath.SetActive(false);
        exhaust.SetActive(true);
        GetComponent<SpriteRenderer>().enabled = true;
        if (startingGame == true)
        {
            float temp = PlayerPrefs.GetFloat("MatchesPlayed");
            PlayerPrefs.SetFloat("MatchesPlayed", temp + 1);
            Debug.Log("Played");
        }
    }

    void AdmobEvents()
    {
    }

    /// <summary>
    /// Grants a random powerup through the object stored in tempMystery. Random.Range with int
    /// arguments excludes its upper bound, so nextPowerup falls between 0 and icons.Length - 2;
    /// each branch repeats the matching direct pickup with its own amounts.
    /// </summary>
    public void PuMystery()
    {
        int nextPowerup = Random.Range(0, powerups.icons.Length - 1);

        //shield
        if(nextPowerup == 0)
        {
            // Smaller than a direct pickup: 1.5 s of shield instead of 2.5.
            powerups.shieldTimer += 1.5f;
            powerups.tempMystery.transform.parent = powerups.tempMystery.GetComponent<SCR_ObjectController>().parent;
            powerups.tempMystery.GetComponent<SCR_ObjectController>().active.SetActive(false);
            powerups.tempMystery.GetComponent<SCR_ObjectController>().CallDestroyAnim();
            curActivePuSp = false;
            curActivePuMg = false;
            curActivePuMag = false;
            curActiveShield = true;
            for (int i = 0; i < powerups.icons.Length; i++)
            {
                if (i == 0)
                {
                    powerups.icons[i].SetActive(true);
                    powerups.icons[i].GetComponent<Animator>().SetTrigger("Activated");
                }
                else
                {
                    powerups.icons[i].SetActive(false);
                }
            }
        }
        //speedboost
       else if(nextPowerup == 1)
        {

            // From rest 0.5 - 1.15 = -0.65, about 0.65 s of boost, against 1.5 s for a direct
            // pickup.
            powerups.speedBstTimer -= 1.15f;
            dummyCntrl.powerups.speedBstActive = true;
            powerups.tempMystery.transform.parent = powerups.tempMystery.GetComponent<SCR_ObjectController>().parent;
            powerups.tempMystery.GetComponent<SCR_ObjectController>().active.SetActive(false);
            powerups.tempMystery.GetComponent<SCR_ObjectController>().CallDestroyAnim();
            curActivePuSp = true;
            curActivePuMg = false;
            curActivePuMag = false;
            curActiveShield = false;
            for (int i = 0; i < powerups.icons.Length; i++)
            {
                if (i == 1)
                {
                    powerups.icons[i].SetActive(true);
                    powerups.icons[i].GetComponent<Animator>().SetTrigger("Activated");
                }
                else
                {
                    powerups.icons[i].SetActive(false);
                }
            }
        }
        //bomb
        else if(nextPowerup == 2)
        {
            powerups.explosion = true;
            powerups.tempMystery.transform.parent = powerups.tempMystery.GetComponent<SCR_ObjectController>().parent;
            powerups.tempMystery.GetComponent<SCR_ObjectController>().active.SetActive(false);
            powerups.tempMystery.GetComponent<SCR_ObjectController>().CallDestroyAnim();
            for (int i = 0; i < powerups.icons.Length; i++)
            {
                if (i == 2)
                {
                    powerups.icons[i].SetActive(true);
                    powerups.icons[i].GetComponent<Animator>().SetTrigger("Activated");
                }
                else
                {
                    powerups.icons[i].SetActive(false);
                }
            }
        }
        //machinegun
        else if(nextPowerup == 3)
        {
            powerups.mgActive += powerups.mgPickupAmt;
            powerups.tempMystery.transform.parent = powerups.tempMystery.GetComponent<SCR_ObjectController>().parent;
            powerups.tempMystery.GetComponent<SCR_ObjectController>().active.SetActive(false);
            powerups.tempMystery.GetComponent<SCR_ObjectController>().CallDestroyAnim();
            curActivePuSp = false;
            curActivePuMg = true;
            curActivePuMag = false;
            curActiveShield = false;
            for (int i = 0; i < powerups.icons.Length; i++)
            {
                if (i == 3)
                {
                    powerups.icons[i].SetActive(true);
                    powerups.icons[i].GetComponent<Animator>().SetTrigger("Activated");
                }
                else
                {
                    powerups.icons[i].SetActive(false);
                }
            }
        }
        //magnet
        else if (nextPowerup == 4)
        {
            powerups.magTimer += powerups.magIncrease;
            powerups.tempMystery.transform.parent = powerups.tempMystery.GetComponent<SCR_ObjectController>().parent;
            powerups.tempMystery.GetComponent<SCR_ObjectController>().active.SetActive(false);
            powerups.tempMystery.GetComponent<SCR_ObjectController>().CallDestroyAnim();
            curActivePuSp = false;
            curActivePuMg = false;
            curActivePuMag = true;
            curActiveShield = false;
            for (int i = 0; i < powerups.icons.Length; i++)
            {
                if (i == 4)
                {
                    powerups.icons[i].SetActive(true);
                    powerups.icons[i].GetComponent<Animator>().SetTrigger("Activated");
                }
                else
                {
                    powerups.icons[i].SetActive(false);
                }
            }
        }
        //hearts
        else if (nextPowerup == 5)
        {
            // Same hearts handling as the direct pickup, passing the mystery object to the four
            // spawners.
            spawnerSCRs[0].Hearts(powerups.heartRate, powerups.tempMystery.gameObject);
            spawnerSCRs[1].Hearts(powerups.heartRate, powerups.tempMystery.gameObject);
            spawnerSCRs[2].Hearts(powerups.heartRate, powerups.tempMystery.gameObject);
            spawnerSCRs[3].Hearts(powerups.heartRate, powerups.tempMystery.gameObject);
            powerups.heartTimer++;
            powerups.tempMystery.transform.parent = powerups.tempMystery.GetComponent<SCR_ObjectController>().parent;
            powerups.tempMystery.GetComponent<SCR_ObjectController>().active.SetActive(false);
            powerups.tempMystery.GetComponent<SCR_ObjectController>().CallDestroyAnim();
            for (int i = 0; i < powerups.icons.Length; i++)
            {
                if (i == 5)
                {
                    powerups.icons[i].SetActive(true);
                    powerups.icons[i].GetComponent<Animator>().SetTrigger("Activated");
                }
                else
                {
                    powerups.icons[i].SetActive(false);
                }
            }
        }
        //unicorn
        else if (nextPowerup == 6)
        {
            for (int i = 0; i < powerups.icons.Length; i++)
            {
                if (i == 6)
                {
                    powerups.icons[i].SetActive(true);
                    powerups.icons[i].GetComponent<Animator>().SetTrigger("Activated");
                }
                else
                {
                    powerups.icons[i].SetActive(false);
                }
            }
            powerups.tempMystery.transform.parent = powerups.tempMystery.GetComponent<SCR_ObjectController>().parent;
            powerups.tempMystery.GetComponent<SCR_ObjectController>().active.SetActive(false);
            powerups.tempMystery.GetComponent<SCR_ObjectController>().CallDestroyAnim();
            powerups.unicornTimer += powerups.unicornAdd;
        }

            // Cleared so a later call can't reuse the object that was just consumed.
            powerups.tempMystery = null;
    }

    /// <summary>
    /// Destroys whichever break effect tempShDestroy holds when the wait ends; the null check
    /// covers a reference that is already cleared.
    /// </summary>
    IEnumerator DelayShieldDestroy(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        if (powerups.tempShDestroy != null)
        {
            Destroy(powerups.tempShDestroy);
            powerups.tempShDestroy = null;
        }
    }

    /// <summary>
    /// Grinding rule for the main player outside the death menu. With maxIn 1 and maxOut 3, the
    /// flag set at a limit stays on until the radius is back inside 1.2 to 2.8; while it is on,
    /// onRingTimer grows, and passing onRingMax kills the player.
    /// </summary>
    void OnRingCom()
    {
        if (isDummy == false && scr_Overlord.isDeathMenu == false)
        {
            if (width < maxOut - 0.2f && width > maxIn + 0.2f)
            {
                isOnRing = false;
                onRingTimer = 0;
                grindingEffect.SetActive(false);
            }

            // Tested after the clear above, so the frame that leaves the 0.2 band stops the timer
            // at once.
            if(isOnRing == true)
            {
                onRingTimer += Time.deltaTime;
                grindingEffect.SetActive(true);
            }

            // PlayerDeathCall zeroes onRingTimer, and its death menu flag stops this check on
            // later frames.
            if (onRingTimer > onRingMax)
            {
                Debug.Log("OnRing");
                PlayerDeathCall();
            }
        }
    }

    void UploadScore()
    {
    }

    /// <summary>
    /// Score is collected times laps: 12 collected over 5 laps scores 60, and zero laps scores 0
    /// however much was collected. Records are saved only when beaten, the upload starts, and both
    /// lifetime totals grow by the score.
    /// </summary>
    void FinalScore()
    {
        Debug.Log("FinalScore");
        score = collected * laps;
        uiTotal.text = score.ToString();

        // Overlord receives the score before any record changes.
        scr_Overlord.RunEndCall(score);

        if (score > highScore)
        {
            highScore = score;
            PlayerPrefs.SetFloat("Highscore", highScore);
        }
        if (laps > mostLaps)
        {
            mostLaps = laps;
            PlayerPrefs.SetFloat("MostLaps", mostLaps);
        }
        if (collected > mostCollected)
        {
            mostCollected = collected;
            PlayerPrefs.SetFloat("MostCollected", mostCollected);
        }

        // StartCoroutine runs the coroutine up to its first yield right away, so the form captures
        // this run's score and ID before anything else changes.
        StartCoroutine(UploadHighScore());
        accScore += score;
        PlayerPrefs.SetFloat("AccumulativeScore", accScore);
        uiAcc.text = "Total: "+ accScore;

        totalScore += score;
        PlayerPrefs.SetFloat("TotalScore", totalScore);

        // The death menu shows this run's laps and collects, read before PlayerDeathCall zeroes
        // them.
        uiDMLaps.text = laps.ToString();
        uiDmCol.text = collected.ToString();
        scr_Overlord.isDeathMenu = true;
    }

    /// <summary>
    /// Posts the game ID, score, the three Holder values, the saved username and the salted hash as
    /// form fields, then logs the server's reply or the error. The result changes no state here.
    /// </summary>
    IEnumerator UploadHighScore()
    {
        Debug.Log("hi");

        WWWForm form = new WWWForm();
        form.AddField("gameID", GameId);
        form.AddField("score", score.ToString());
        form.AddField("slot0", PlayerPrefs.GetInt("Holder0"));
        form.AddField("slot1", PlayerPrefs.GetInt("Holder1"));
        form.AddField("slot2", PlayerPrefs.GetInt("Holder2"));
        form.AddField("username", PlayerPrefs.GetString("Username"));
        form.AddField("md5hashing", Mdhash);

        // The using block disposes the request once the reply has been logged.
        using (UnityWebRequest www = UnityWebRequest.Post("http://scores.example/pulsator/app/uploadhighscores.php", form))
        {
            yield return www.Send();

            // A transport error or any HTTP status of 400 or more is logged as a failure.
            if (www.isError || www.responseCode >= 400)
            {
                Debug.Log(www.error);
            }
            else
            {
                Debug.Log(www.downloadHandler.text);
            }
        }
    }

    /// <summary>
    /// Runs every frame for the main player and needs textPumScore assigned in the inspector.
    /// </summary>
    void PumScoreDisplay()
    {
        textPumScore.text = "Total Score: " + accScore.ToString();
    }

    public Text textPumScore;

    /// <summary>
    /// Both controls held or neither held gives 0, so pressing both stops radius changes; only L
    /// gives 1 to shrink, only R gives 2 to grow.
    /// </summary>
    void ButtonUpdate()
    {
        if (touchL == true && touchR == true)
        {
            inOutSeq = 0;
        }
        else if (touchL == true && touchR == false)
        {
            inOutSeq = 1;

        }
        else if (touchR == true && touchL == false)
        {
            inOutSeq = 2;
        }
        else
        {
            inOutSeq = 0;
        }

    }

    /// <summary>
    /// Public hooks for UI press and release events. Each side has its own flag, so holding L while
    /// tapping R switches inOutSeq from 1 to 0 and back to 1 on release.
    /// </summary>
    public void gpIn()
    {
        touchL = true;
    }

    public void gpOut()
    {
        touchR = true;
    }

    public void UnTouchL()
    {
        touchL = false;
    }

    public void UnTouchR()
    {
        touchR = false;
    }

    /// <summary>
    /// Sets inOutSeq to 0 only until the next ButtonUpdate, which recomputes it from touchL and
    /// touchR.
    /// </summary>
    public void UnTouch()
    {
        inOutSeq = 0;
    }

    /// <summary>
    /// A and D mirror the in and out controls on key down and key up, feeding the same touch flags
    /// as the UI, so a key and a button for the same side share one flag.
    /// </summary>
    void KeyboardControls()
    {
        if (isDummy == false)
        {
            if (Input.GetKeyDown(KeyCode.A))
            {
                gpIn();
            }
            if (Input.GetKeyUp(KeyCode.A))
            {
                UnTouchL();
            }
            if (Input.GetKeyDown(KeyCode.D))
            {
                gpOut();
            }
            if (Input.GetKeyUp(KeyCode.D))
            {
                UnTouchR();
            }
        }
    }


    /// <summary>
    /// Plays soundEffects[clip] on audSource, replacing and restarting whatever it was playing;
    /// clip must be a valid index into the array.
    /// </summary>
    public void SoundEffects(int clip)
    {
        audSource.clip = soundEffects[clip];
        audSource.Play();
    }
}
