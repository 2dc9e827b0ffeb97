/*
 * Animates a UI Image. Each colour channel bounces between about 0.25 and 1 at its own random
 * speed, rerolled every five seconds, and the image spins at rotSp degrees per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class SCR_Restartbtn : MonoBehaviour
{
    private Image myRenderer;

    public float r, g, b;
    public float rSp, gSp, bSp;

    [Space]
    public float rotSp;
    public float curRot;

    bool rplus, gplus, bplus;

    void Awake()
    {
        myRenderer = GetComponent<Image>();

        CallInitialValues();
        // Called by method name, so renaming CallRBGSpeeds stops the reroll. The first call at
        // time 0 sets speeds before any Update.
        InvokeRepeating("CallRBGSpeeds",0,5);
    }

    void CallInitialValues()
    {
        r = Random.Range(0.25f,0.9f);
        g = Random.Range(0.25f, 0.9f);
        b = Random.Range(0.25f, 0.9f);
    }

    void CallRBGSpeeds()
    {
        rSp = Random.Range(0.1f, 0.35f);
        gSp = Random.Range(0.1f, 0.35f);
        bSp = Random.Range(0.1f, 0.35f);
    }

    // Update is called once per frame
    void Update()
    {
        ColorValues();
        RotationUpdate();
    }

    void ColorValues()
    {
        // Bounds are checked before the step, so a channel can overshoot 0.25 or 1 by one frame's
        // step. Starting values lie in 0.25–0.9 and the flags start false, so every channel first
        // falls.
        if (r < 0.25f)
        {
            rplus = true;
        }
        else if (r > 1)
        {
            rplus = false;
        }


        if (g < 0.25f)
        {
            gplus = true;
        }
        else if (g > 1)
        {
            gplus = false;
        }

        if (b < 0.25f)
        {
            bplus = true;
        }
        else if (b > 1)
        {
            bplus = false;
        }

        DirectionFunctionality();

        myRenderer.color = new Color(r, g, b);
    }

    void DirectionFunctionality()
    {
        //r
        if (rplus)
        {
            r += Time.deltaTime * rSp;
        }
        else
        {
            r -= Time.deltaTime * rSp;
        }


        //g
        if (gplus)
        {
            g += Time.deltaTime * gSp;
        }
        else
        {
            g -= Time.deltaTime * gSp;
        }


        //b
        if (bplus)
        {
            b += Time.deltaTime * bSp;
        }
        else
        {
            b -= Time.deltaTime * bSp;
        }
    }

    void RotationUpdate()
    {
        // curRot grows without limit. Only the angle it maps to matters for display.
        curRot += Time.deltaTime * rotSp;
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, curRot);
    }
}
