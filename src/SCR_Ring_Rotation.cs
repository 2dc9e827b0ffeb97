/*
 * Turns the object about its z axis by rotAngle degrees at rotSpeed degrees per second each time
 * triggerLapRot is set, then clears the flag.
 */
using UnityEngine;

public class SCR_Ring_Rotation : MonoBehaviour
{
    public bool triggerLapRot;

    public float rotAngle;
    public float rotSpeed;

    float curRot;

    // Update is called once per frame
    void Update()
    {
        if (triggerLapRot)
        {
            // The last step is cut to what remains: with 85 of 90 degrees turned, it is 5, so the
            // lap ends exactly on rotAngle.
            float step = Mathf.Min(rotSpeed * Time.deltaTime, rotAngle - curRot);
            transform.Rotate(Vector3.forward * step);
            curRot += step;

            if (curRot >= rotAngle)
            {
                curRot = 0;
                triggerLapRot = false;
            }
        }
    }
}
