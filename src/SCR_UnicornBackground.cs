/*
 * Slowly drifts a sprite's colour. Every five seconds each RGB channel is re-seeded to a random
 * value between 0 and 1 with a random direction, and each frame the channel moves by its speed
 * times the frame time, optionally divided down for a dim glow.
 */
using UnityEngine;

public class SCR_UnicornBackground : MonoBehaviour
{
    SpriteRenderer myRenderer;
    public float r;
    public float g;
    public float b;
    public float rSp;
    public float gSp;
    public float bSp;
    int rRand;
    int gRand;
    int bRand;


    [Space]
    public bool isGlow;
    public int glowDivider;


    private void Awake()
    {
        myRenderer = GetComponent<SpriteRenderer>();
        // Runs at once and then every 5 s. With rSp 0.1, a rising red channel gains 0.5 between
        // reseeds, so a start of 0.8 reaches 1.3.
        InvokeRepeating("CallInitialValues", 0f, 5f);
    }

    void CallInitialValues()
    {
        r = Random.Range(0f, 1f);
        g = Random.Range(0f, 1f);
        b = Random.Range(0f, 1f);
        // Integer Range excludes 2, so each direction is 0 (rising) or 1 (falling).
        rRand = Random.Range(0, 2);
        gRand = Random.Range(0, 2);
        bRand = Random.Range(0, 2);

    }
    // Update is called once per frame
    void Update()
    {
        ColorValues();
    }

    private void ColorValues()
    {

        if(rRand == 0)
        {
            r += Time.deltaTime * rSp;
        }
        else
        {
            r -= Time.deltaTime * rSp;
        }
        if (gRand == 0)
        {
            g += Time.deltaTime * gSp;
        }
        else
        {
            g -= Time.deltaTime * gSp;
        }
        if (bRand == 0)
        {
            b += Time.deltaTime * bSp;
        }
        else
        {
            b -= Time.deltaTime * bSp;
        }
        if(!isGlow)
        {
            myRenderer.color = new Color(r, g, b);
        }
        else
        {
            // The channels are floats, so this is float division: a glowDivider of 4 turns 0.8
            // into 0.2.
            myRenderer.color = new Color(r / glowDivider, g / glowDivider, b / glowDivider);
        }
        

    }
    public void Disable()
    {
        if(!isGlow)
        {
            myRenderer.color = new Color(0, 0.97f, 1f);
        }
        else
        {
            myRenderer.color = new Color(0.04f, 0.01f, 0.04f);
        }
        

        // Disabling the component stops Update, which freezes the colour set above.
        this.enabled = false;
    }
}
