/*
 * Switches the game between main menu, run and death menu, and starts or stops a run's pieces in
 * order. PlayButton hides both menus, has SCR_Op_Collectables.current fill the spawners, disables
 * the player and starts its transition. Update then waits for the player to be disabled and the
 * transition flag to clear. Only then does it re-enable the player, show the spawners and call
 * GameStart(true). RunEndCall and MainMenuButton undo this. The disabled state of scrPlayer is the
 * signal that PlayButton and Update share.
 */
using UnityEngine;

public class SCR_Overlord : MonoBehaviour
{
    [Header("Scripts")]
    public SCR_PlayerControl scrPlayer;
    public SCR_TransitionPoints playerTransitions;
    public SCR_PlayerAnalytics playerAnalytics;

    [Header("Menu states")]
    public bool isMainMenu = true;
    public bool isingame;
    public bool isDeathMenu;
    public bool isStatsMenu;
    public bool isSettingsMenu;

    [Header("Powerups")]
    public GameObject[] activepus;

    [Header("Menus")]
    public GameObject mainMenu;
    public GameObject deathMenu;
    public GameObject usernameTutorial;

    [Header("Spawning related")]
    public GameObject[] spawners;

    [Space]
    public string username;

    [Header("Sound effects")]
    public AudioClip[] soundEffects;
    public AudioSource audSource;

    // Update is called once per frame
    void Update()
    {
        //fly-out and fly-back finished
        if (isingame && !scrPlayer.enabled && !playerTransitions.mmTransitionActive)
        {
            scrPlayer.enabled = true;
            SpawnersActive(true);
            scrPlayer.GameStart(true);
        }
    }

    void SpawnersActive(bool active)
    {
        for (int i = 0; i < spawners.Length; i++)
        {
            spawners[i].SetActive(active);
        }
    }

    public void PlayButton()
    {
        isMainMenu = false;
        isDeathMenu = false;
        isStatsMenu = false;
        isSettingsMenu = false;
        isingame = true;
        mainMenu.SetActive(false);
        deathMenu.SetActive(false);

        SCR_Op_Collectables.current.FillSpawners();

        scrPlayer.enabled = false;
        playerTransitions.MMPlayInitiated();
    }

    public void RunEndCall(float score)
    {
        isingame = false;
        deathMenu.SetActive(true);
        SpawnersActive(false);

        scrPlayer.enabled = false;
        // Invoke with zero delay calls the method by name on playerTransitions.
        playerTransitions.Invoke("DMDeathInitiated", 0);

        playerAnalytics.Dispatch(score, PowerupName(0), PowerupName(1), PowerupName(2));
    }

    string PowerupName(int holder)
    {
        if (activepus[holder] == null)
        {
            return "";
        }
        return activepus[holder].GetComponent<SCR_ObjectController>().puName;
    }

    public void MainMenuButton()
    {
        isDeathMenu = false;
        isMainMenu = true;
        deathMenu.SetActive(false);
        mainMenu.SetActive(true);
        SpawnersActive(false);

        scrPlayer.enabled = true;
        scrPlayer.GameStart(false);
    }

    public void UsernameTutorialCall()
    {
        usernameTutorial.SetActive(true);
    }
}
