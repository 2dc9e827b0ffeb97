/*
 * Player flight paths for the main menu and death menu. Every frame it measures the distance to
 * four edge points, stored in dfpTransforms as bottom, left, right, up. MMPlayInitiated flies to
 * the nearest edge and then to the matching flyBackTransforms point. DMDeathInitiated teleports to
 * the nearest edge and flies back to where the death happened. Both arrays need four entries in
 * that order.
 */
using UnityEngine;

public class SCR_TransitionPoints : MonoBehaviour
{
    //DFP
    public Transform[] dfpTransforms;

    /// <summary>
    /// Refreshed each Update, so the initiate methods use the last frame's values.
    /// </summary>
    public float dfpBottom, dfpLeft, dfpRight, dfpUp;


    //MM
    public Transform[] flyBackTransforms;
    public Transform setTarget;

    [Header("Main Menu")]
    public int mmStage;
    public bool mmTransitionActive;
    public float playerMMSpeed;
    public Transform flyBackPos;

    //DM
    [Header("Death Menu")]
    public int dmStage;
    public bool dmTransitionActive;
    public Vector2 deathPos;
    public float playerDMSpeed;

    // Update is called once per frame
    void Update()
    {
        DFPUpdates();
        MMTransitionEffect();
        DMTransitionEffect();
    }

    void DFPUpdates()
    {
        dfpBottom = Vector2.Distance(transform.position, dfpTransforms[0].position);
        dfpLeft = Vector2.Distance(transform.position, dfpTransforms[1].position);
        dfpRight = Vector2.Distance(transform.position, dfpTransforms[2].position);
        dfpUp = Vector2.Distance(transform.position, dfpTransforms[3].position);
    }

    //MM section
    public void MMPlayInitiated()
    {
        mmStage = 0;

        // The minimum is compared back to each distance, so ties go to the first in the order
        // bottom, left, right, up. With bottom 3, left 2, right 2, left wins.
        if (Mathf.Min(dfpBottom,dfpLeft,dfpRight,dfpUp) == dfpBottom)
        {
            setTarget = dfpTransforms[0];
            flyBackPos = flyBackTransforms[0];
        }
        else if (Mathf.Min(dfpBottom, dfpLeft, dfpRight, dfpUp) == dfpLeft)
        {
            setTarget = dfpTransforms[1];
            flyBackPos = flyBackTransforms[1];
        }
        else if (Mathf.Min(dfpBottom, dfpLeft, dfpRight, dfpUp) == dfpRight)
        {
            setTarget = dfpTransforms[2];
            flyBackPos = flyBackTransforms[2];
        }
        else if (Mathf.Min(dfpBottom, dfpLeft, dfpRight, dfpUp) == dfpUp)
        {
            setTarget = dfpTransforms[3];
            flyBackPos = flyBackTransforms[3];
        }

        mmTransitionActive = true;
    }

    void MMTransitionEffect()
    {
        if (mmTransitionActive)
        {
            if (mmStage == 0)
            {
                //stage 1
                transform.position = Vector2.MoveTowards(transform.position, setTarget.position, playerMMSpeed * Time.deltaTime);
                // Points transform.right away from the target, so the object's -x side faces it.
                transform.right = (setTarget.position - transform.position) * -1;

                // MoveTowards lands exactly on the target when within a step. Its Vector2 result
                // sets z to 0, so this holds only for a target at z 0.
                if (transform.position == setTarget.position)
                {
                    mmStage = 1;
                }
            }
            else
            {
                transform.position = Vector2.MoveTowards(transform.position, flyBackPos.position, playerMMSpeed * Time.deltaTime);
                // Uses only x and y, so a z difference does not tilt the facing.
                transform.right = (new Vector2(flyBackPos.position.x, flyBackPos.position.y) - new Vector2(transform.position.x, transform.position.y))*-1;

                if (transform.position == flyBackPos.position)
                {
                    mmTransitionActive = false;
                }
            }
        }
    }


    //DM section
    public void DMDeathInitiated()
    {
        dmStage = 0;

        if (Mathf.Min(dfpBottom, dfpLeft, dfpRight, dfpUp) == dfpBottom)
        {
            setTarget = dfpTransforms[0];
        }
        else if (Mathf.Min(dfpBottom, dfpLeft, dfpRight, dfpUp) == dfpLeft)
        {
            setTarget = dfpTransforms[1];
        }
        else if (Mathf.Min(dfpBottom, dfpLeft, dfpRight, dfpUp) == dfpRight)
        {
            setTarget = dfpTransforms[2];
        }
        else if (Mathf.Min(dfpBottom, dfpLeft, dfpRight, dfpUp) == dfpUp)
        {
            setTarget = dfpTransforms[3];
        }

        deathPos = transform.position;
        // Teleports at once, so stage 0 below only confirms arrival, normally on the first frame.
        transform.position = new Vector2(setTarget.position.x, setTarget.position.y);

        dmTransitionActive = true;
        Debug.Log("Death");
    }

    void DMTransitionEffect()
    {
        if (dmTransitionActive)
        {
            if (dmStage == 0)
            {
                //stage 1
                

                if (transform.position == setTarget.position)
                {
                    dmStage = 1;
                }
            }
            else
            {
                // Flies back to the death spot while still facing away from the edge point.
                transform.position = Vector2.MoveTowards(transform.position, deathPos, playerDMSpeed * Time.deltaTime);
                transform.right = (setTarget.position - transform.position) * -1;

                // deathPos is a Vector2, so only x and y are checked. MoveTowards reaches them
                // exactly at the end.
                if (transform.position.x == deathPos.x)
                {
                    if (transform.position.y == deathPos.y)
                    {
                        dmTransitionActive = false;
                    }
                }
            }
        }
    }

    

    
}
