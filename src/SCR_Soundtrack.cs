/*
 * Plays menu and game music as an intro clip followed by the matching track, chosen at random on
 * Start. TrackSequence counts time against the current clip's length to switch from intro to track
 * and, outside a game, to advance to the next song, wrapping at the end of the list. Transitions
 * then fades volume in over the first 2.75 seconds and out over the last 2.75 seconds, with 0.2 as
 * the ceiling. PlayUnicorn and EndUnicorn swap in a special clip and back, zeroing volume and
 * timer so the fade-in replays.
 */
using UnityEngine;

public class SCR_Soundtrack : MonoBehaviour
{
    private SCR_Overlord scr_Overlord;

    public int tracknumber;
    /// <summary>
    /// True while the intro is playing; the intro-to-track switch only happens when it is set, and
    /// NextSong sets it again.
    /// </summary>
    public bool freshplay;
    public float curLength;
    public float curTimer;

    [Space]
    public AudioSource audSource;
    /// <summary>
    /// Paired by index with tracks, so both arrays need the same length.
    /// </summary>
    public AudioClip[] intros;
    public AudioClip[] tracks;

    [Space]
    public AudioClip unicornClip;

    [Space]
    public float transitionSp;

    // Start is called before the first frame update
    void Start()
    {
        scr_Overlord = GameObject.Find("Overlord").GetComponent<SCR_Overlord>();
        tracknumber = Random.Range(0, tracks.Length);
        PlayIntro(tracknumber);
    }

    public void PlayIntro(int clip)
    {
        audSource.clip = intros[clip];
        audSource.Play();
    }

    public void PlayTrack(int clip)
    {
        audSource.clip = tracks[clip];
        audSource.Play();
    }

    // Update is called once per frame
    void Update()
    {
        TrackSequence();
    }

    void TrackSequence()
    {
        curTimer += Time.deltaTime;
        if (freshplay == true)
        {
            curLength = intros[tracknumber].length;
            if (curTimer > curLength)
            {
                PlayTrack(tracknumber);
                curTimer = 0;
                freshplay = false;
            }
        }
        else
        {
            curLength = tracks[tracknumber].length;
            if (curTimer > curLength)
            {
                // In a game the timer restarts instead of moving on, keeping the same track index.
                if(scr_Overlord.isingame == false)
                {
                    NextSong();
                }
                else
                {
                    curTimer = 0;
                }
            }
        }

        // Caps the volume at 0.2 after any fade-in step from the previous frame.
        if (audSource.volume >= 0.2f)
        {
            audSource.volume = 0.2f;
        }

        Transitions();
    }

    void Transitions()
    {
        // With transitionSp 0.1, a fade from 0 to 0.2 takes two seconds; the fade-out applies only
        // to full tracks outside a game.
        if (curTimer > (curLength - 2.75f) && freshplay == false && scr_Overlord.isingame == false)
        {
            audSource.volume -= transitionSp * Time.deltaTime;
        }
        else if (curTimer < 2.75f)
        {
            audSource.volume += transitionSp * Time.deltaTime;
        }
        else
        {
            audSource.volume = 0.2f;
        }
    }

    public void NextSong()
    {
        // Volume starts at zero so the next intro fades in through Transitions.
        audSource.volume = 0f;
        curTimer = 0;
        tracknumber += 1;
        if(tracknumber == tracks.Length)
        {
            tracknumber = 0;
        }
        PlayIntro(tracknumber);
        freshplay = true;
    }

    public void PlayUnicorn()
    {
        audSource.clip = unicornClip;
        audSource.volume = 0f;
        curTimer = 0;
        audSource.Play();
    }

    public void EndUnicorn()
    {
        audSource.clip = tracks[tracknumber];
        audSource.volume = 0f;
        curTimer = 0;
        audSource.Play();
    }

   
}
