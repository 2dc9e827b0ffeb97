/*
 * Fills one power-up holder slot when an icon is dropped on it, and clears the slot when the icon
 * leaves. Each change goes into the Overlord's activepus at holderNum and is saved in PlayerPrefs
 * under "Holder" plus holderNum. A locked power-up is first bought from the player's accumulated
 * score. If the score is too low, the icon is sent back to its starting position and nothing is
 * stored.
 */
using UnityEngine;

public class SCR_PumHolders : MonoBehaviour
{
    //Scripts
    private SCR_Overlord scrOvrLrd;
    private SCR_PumControl scrPumCntrl;
    private SCR_PlayerControl playerCntrl;

    public int holderNum;

    void Awake()
    {
        // Find and FindWithTag see only active objects, so Overlord, Manager_PUM and a
        // Player-tagged object must be active when this wakes, or GetComponent is called on null.
        scrOvrLrd = GameObject.Find("Overlord").GetComponent<SCR_Overlord>();
        scrPumCntrl = GameObject.Find("Manager_PUM").GetComponent<SCR_PumControl>();
        playerCntrl = GameObject.FindWithTag("Player").GetComponent<SCR_PlayerControl>();
    }

    public void CallFromIconPlacement(int puNum, bool isLocked, float iconPrice, Transform icon, Transform startingPos, bool starterPoke)
    {
        if (isLocked)
        {
            //not enough total score to buy it
            if (playerCntrl.accScore < iconPrice)
            {
                icon.position = startingPos.position;
                icon.GetComponent<SCR_PumIcons>().prevHolder = null;
                return;
            }

            playerCntrl.accScore -= iconPrice;
            PlayerPrefs.SetFloat("AccumulativeScore", playerCntrl.accScore);
            PlayerPrefs.SetFloat(icon.GetComponent<SCR_PumIcons>().lockedPref, 1);
            PlayerPrefs.SetInt("PowerupsOwned", PlayerPrefs.GetInt("PowerupsOwned") + 1);
        }

        scrOvrLrd.activepus[holderNum] = scrPumCntrl.powerups[puNum];
        PlayerPrefs.SetInt("Holder" + holderNum, puNum);
    }

    public void CallFromIconDeparture()
    {
        scrOvrLrd.activepus[holderNum] = null;
        PlayerPrefs.SetInt("Holder" + holderNum, 10);
    }
}
