/*
 * Animates title art. It turns steadily about its x axis, its scale pulses between scaleMin and
 * scaleMax, and its z angle swings between rotMin and rotMax.
 */
using UnityEngine;

public class SCR_TitleArt : MonoBehaviour
{
    public float rotationSpeed;
    Vector3 rotationVector;

    [Header("Scale")]
    public float scaleSp;
    public float scaleMax, scaleMin, curScale;

    [Header("Rotation")]
    public float rotSp;
    public float rotMax, rotMin, curRot;

    bool dirMaxRot;
    bool dirMaxScale = true;

    void Start()
    {
        // The rotation below uses Vector3.right, not this vector.
        rotationVector = new Vector3(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f));
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(Vector3.right * (rotationSpeed * Time.deltaTime));
        ScaleUpdate();
        RotationUpdate();
    }

    void ScaleUpdate()
    {
        if (dirMaxScale)
        {
            curScale += Time.deltaTime * scaleSp;
        }
        else
        {
            curScale -= Time.deltaTime * scaleSp;
        }

        // The direction flips only after crossing a bound, so curScale can overshoot by one step.
        // dirMaxScale starts true, so scale first grows.
        if(curScale > scaleMax)
        {
            dirMaxScale = false;
        }

        if (curScale < scaleMin)
        {
            dirMaxScale = true;
        }

        // Converting a Vector2 to a Vector3 sets z to 0, so the z scale is 0.
        transform.localScale = new Vector2(curScale, curScale);

    }

    void RotationUpdate()
    {
        if (dirMaxRot)
        {
            curRot += Time.deltaTime * rotSp;
        }
        else
        {
            curRot -= Time.deltaTime * rotSp;
        }

        // dirMaxRot starts false, so the angle first decreases.
        if(curRot > rotMax)
        {
            dirMaxRot = false;
        }

        if(curRot < rotMin)
        {
            dirMaxRot = true;
        }

        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, curRot);
    }
}
