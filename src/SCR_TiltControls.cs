/*
 * While gyroOn is set on the stats manager, moves the object by device tilt plus A and D keys,
 * inside a rectangle. Otherwise it snaps back to its Awake position.
 */
using UnityEngine;

public class SCR_TiltControls : MonoBehaviour
{
    public SCR_StatsManager gyro;

    Vector2 defaultPos;

    public float tiltSpeed;

    public float constraintXPos, constraintXNeg, constraintYPos, constraintYNeg;

    void Awake()
    {
        defaultPos = transform.position;
    }
    

    // Update is called once per frame
    void Update()
    {
        if (gyro.gyroOn)
        {
            // Only stored. The movement below uses the x and y components directly.
            tiltSpeed = Input.acceleration.x + Input.acceleration.y + Input.acceleration.z;
        
        
            // Clamping runs before this frame's movement, so the object can pass a bound by one
            // frame's step until the next frame pulls it back.
            if(transform.position.x >= constraintXPos)
            {
                transform.position = new Vector3(constraintXPos, transform.position.y, transform.position.z);
            }
            if (transform.position.x <= constraintXNeg)
            {
                transform.position = new Vector3(constraintXNeg, transform.position.y, transform.position.z);
            }
            if (transform.position.y >= constraintYPos)
            {
                transform.position = new Vector3(transform.position.x, constraintYPos, transform.position.z);
            }
            if (transform.position.y <= constraintYNeg)
            {
                transform.position = new Vector3(transform.position.x, constraintYNeg, transform.position.z);
            }


            // A per-frame step of one eighth of the acceleration in g, not scaled by deltaTime,
            // applied in local space.
            transform.Translate(Input.acceleration.x / 8, Input.acceleration.y / 8, 0);

            if (Input.GetKey(KeyCode.A))
            {
                // 0.065 units per frame while the key is held.
                transform.Translate(-0.065f, 0, 0);
            }

            if (Input.GetKey(KeyCode.D))
            {
                transform.Translate(0.065f, 0, 0);
            }
        }
        else
        {
            transform.position = defaultPos;
        }

    }
}
