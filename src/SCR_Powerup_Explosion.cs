/*
 * Expanding blast effect. Each enable resets the scale to 2.55 and plays clip seTest. It then
 * lerps toward endPt and deactivates once within 2 of it.
 */
using UnityEngine;

public class SCR_Powerup_Explosion : MonoBehaviour
{
    public float endPt;
    public float growSpd;


    //sound effects
    public int seTest;
    public AudioClip[] soundEffects;
    public AudioSource audSource;

    // Update is called once per frame
    void Update()
    {
        transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(endPt, endPt, endPt), Time.deltaTime * growSpd);

        // Lerp never quite reaches endPt, so the margin is needed. With endPt 20, the effect
        // deactivates when its x-scale reaches 18.
        if (transform.localScale.x >= endPt - 2)
        {
            gameObject.SetActive(false);
        }

    }
    void OnEnable()
    {
        transform.localScale = new Vector3(2.55f, 2.55f, 2.55f);
        SoundEffects(seTest);
    }

    void OnDisable()
    {
        // Resetting on disable as well leaves the object small while it sits inactive.
        transform.localScale = new Vector3(2.55f, 2.55f, 2.55f);
    }

    void SoundEffects(int clip)
    {
        audSource.clip = soundEffects[clip];
        audSource.Play();
    }
}
