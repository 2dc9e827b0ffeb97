/*
 * One component type serves several AudioSources, chosen by flags: speed boost, magnet, music
 * tracklist and grinding. Update runs all four handlers, and each does nothing unless its flag is
 * set. Each handler watches player or Overlord state and starts or stops clips only on changes,
 * using its Active flag so a clip is not restarted every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SCR_SoundEffectControl : MonoBehaviour
{
    SCR_PlayerControl scrPlayer;
    SCR_Overlord scr_Overlord;

    //script identifcations
    [Header("Identifications")]
    public bool puSpeedBoost;
    public bool puMagnet;
    public bool tracklist;
    public bool grinding;

    [Header("IdTraits")]
    public bool puSpeedBoostActivation;
    public bool puMagnetActive;
    public bool grindingActive;

    //sound effects
    [Header("Sound effects")]
    public int seTest;
    public AudioClip[] soundEffects;
    public AudioSource audSource;

    //Tracklist control
    [Header("Tracklist")]
    public int tracknum;
    public float tracktimer;
    public float[] tracklengths;
    
    //grinding sound effect
    public float grindVolSp;

    void Start()
    {
        scr_Overlord = GameObject.Find("Overlord").GetComponent<SCR_Overlord>();
        scrPlayer = GameObject.FindWithTag("Player").GetComponent<SCR_PlayerControl>();

        if (puMagnet)
        {
            // The magnet clip loops for the whole powerup and is stopped by clearing the clip.
            audSource.loop = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        IdPuSpeedBoost();
        IdPuMagnet();
        TrackUpdater();
        IdGrinding();
    }

    void IdPuSpeedBoost()
    {
        if (puSpeedBoost)
        {
            // Starts only once speedBstTimer drops below -1. It resets once the timer is 0 or
            // more. Between -1 and 0 neither branch runs, so nothing changes.
            if (scrPlayer.powerups.speedBstTimer < -1 && !audSource.loop && !puSpeedBoostActivation)
            {
                puSpeedBoostActivation = true;
                SpeedBoostActivation();
            }
            else if (scrPlayer.powerups.speedBstTimer >= 0)
            {
                puSpeedBoostActivation = false;
                audSource.clip = null;
                audSource.loop = false;
            }
        }
    }

    /// <summary>
    /// Plays clip 0 as an intro and, after 0.95 s, switches to looping clip 1. The loop flag then
    /// also blocks a new trigger until the timer resets.
    /// </summary>
    void SpeedBoostActivation()
    {
        SoundEffects(0);
        audSource.loop = false;
        StartCoroutine(DelaySpeedBoostActive(0.95f));
    }

    IEnumerator DelaySpeedBoostActive(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        SoundEffects(1);
        audSource.loop = true;
    }

    void IdPuMagnet()
    {
        if (puMagnet)
        {
            // The Active flag makes these branches fire once per change of magTimer's sign rather
            // than every frame.
            if (scrPlayer.powerups.magTimer <= 0 && puMagnetActive)
            {
                puMagnetActive = false;
                audSource.clip = null;
            }
            else if (scrPlayer.powerups.magTimer > 0 && !puMagnetActive)
            {
                puMagnetActive = true;
                SoundEffects(0);
            }
        }
    }

    public void SoundEffects(int clip)
    {
        audSource.clip = soundEffects[clip];
        audSource.Play();
    }

    /// <summary>
    /// Steps through soundEffects in a cycle: with three clips, 0→1→2→0. Here soundEffects holds
    /// the music tracks.
    /// </summary>
    public void NextSong()
    {
        tracknum++;
        if (tracknum == soundEffects.Length)
        {
            tracknum = 0;
        }
        SoundEffects(tracknum);
        tracktimer = 0f;
        
    }

    void RepeatSong()
    {
        tracktimer = 0f;
    }

    /// <summary>
    /// Only tracks 0–2 are timed against tracklengths, so any other tracknum never advances.
    /// Outside a game a finished track moves on. In a game only the timer resets, and the clip is
    /// not replayed here.
    /// </summary>
    void TrackUpdater()
    {
        if (tracklist)
        {
            tracktimer += Time.deltaTime;

            if (tracknum == 0)
            {
                if (tracktimer > tracklengths[0])
                {
                    if (!scr_Overlord.isingame)
                    {
                        NextSong();
                    }
                    else
                    {
                        RepeatSong();
                    }
                }
            }
            else if (tracknum == 1)
            {
                if (tracktimer > tracklengths[1])
                {
                    if (!scr_Overlord.isingame)
                    {
                        NextSong();
                    }
                    else
                    {
                        RepeatSong();
                    }
                }
            }
            else if (tracknum == 2)
            {
                if (tracktimer > tracklengths[2])
                {
                    if (!scr_Overlord.isingame)
                    {
                        NextSong();
                    }
                    else
                    {
                        RepeatSong();
                    }
                }
            }
        }
    }

    void IdGrinding()
    {
        if (grinding)
        {
            // Caps volume at 0.125, while the ramp below adds grindVolSp per second. A grindVolSp
            // of 0.25 reaches the cap from silence in 0.5 s.
            if (audSource.volume >= 0.125f)
            {
                audSource.volume = 0.125f;
            }

            if (scr_Overlord.isDeathMenu)
            {
                // Clears the clip every frame on the death menu but leaves grindingActive
                // unchanged.
                audSource.clip = null;
            }

            if (!scrPlayer.isOnRing && grindingActive)
            {
                grindingActive = false;
                // Zeroed so the next grind ramps up from silence.
                audSource.volume = 0;
                audSource.clip = null;
            }
            else if (scrPlayer.isOnRing && !grindingActive)
            {
                grindingActive = true;
                SoundEffects(0);   
            }

            if (grindingActive)
            {
                audSource.volume += grindVolSp * Time.deltaTime;
            }
        }
    }
}
