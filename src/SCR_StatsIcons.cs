using UnityEngine;

public class SCR_StatsIcons : MonoBehaviour
{
    public bool hasBeenPlaced; //used for grid sequencing 

    public GameObject lockedicon;

    public SCR_PumIcons iconcntrl;
    public GameObject top3VFX;

    // Update is called once per frame
    void Update()
    {
       // Keeps top3VFX on this icon every frame without parenting it.
       top3VFX.transform.position = transform.position;
    }
}
