/*
 * Plays a sound when the object is enabled and, unless isOnEnableSoundEffect is set, destroys the
 * object lifeSpan seconds later. With hasSound and ring both set, a random clip is picked from
 * soundEffects. With hasSound alone, the clip at index seTest plays.
 */
using UnityEngine;

public class SCR_DestroyAnimations : MonoBehaviour
{
    public float lifeSpan;
    public float timer;

    [Header("Sound effects")]
    public int seTest;
    public AudioClip[] soundEffects;
    public AudioSource audSource;

    public bool hasSound;
    public bool ring;

    [Space]
    public bool isOnEnableSoundEffect;

    void OnEnable()
    {
        if (hasSound && ring)
        {
            SoundEffects(Random.Range(0, soundEffects.Length));
        }
        else if (hasSound)
        {
            SoundEffects(seTest);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Objects flagged as on-enable sound effects skip this timer, so they are never destroyed
        // here.
        if (!isOnEnableSoundEffect)
        {
            timer += Time.deltaTime;
            if (timer > lifeSpan)
            {
                Destroy(gameObject);
            }
        }
    }

    void SoundEffects(int clip)
    {
        audSource.clip = soundEffects[clip];
        audSource.Play();
    }
}
