/*
 * Lerps the scale toward endPt each frame and destroys the object once its x-scale is at most
 * endPt + 0.25. Each enable detaches it and restarts it at startPt.
 */
using UnityEngine;

public class SCR_ObjectDespawns : MonoBehaviour
{
    public float startPt;
    public float endPt;
    public float growSpd;

    // Update is called once per frame
    void Update()
    {
        transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(endPt, endPt, endPt), Time.deltaTime * growSpd);

        // Lerp only approaches endPt, so this margin is what ends the effect. A startPt already at
        // or below endPt + 0.25 is destroyed on the first frame.
        if (transform.localScale.x <= endPt + 0.25f)
        {
            Destroy(gameObject);
        }
    }

    void OnEnable()
    {
        transform.parent = null;
        transform.localScale = new Vector3(startPt, startPt, startPt);
    }

    void OnDisable()
    {

    }
}
