/*
 * Holds the power-up prefabs indexed by number and puts the chosen prefab's puName from its
 * SCR_ObjectController into a UI text.
 */
using UnityEngine;
using UnityEngine.UI;

public class SCR_PumControl : MonoBehaviour
{
    //Power-Up prefabs by puID
    public GameObject[] powerups;

    [Header("Ui")]
    public Text textPuName;

    public void CallTextUpdate(int puNum)
    {
        textPuName.text = powerups[puNum].GetComponent<SCR_ObjectController>().puName;
    }
}
