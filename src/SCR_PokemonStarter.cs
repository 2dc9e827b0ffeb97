using UnityEngine;

public class SCR_PokemonStarter : MonoBehaviour
{
    void Awake()
    {
        
        // GetInt yields 0 for a missing key, so first launch matches too.
        if (PlayerPrefs.GetInt("FirstTime") == 0)
        {
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
