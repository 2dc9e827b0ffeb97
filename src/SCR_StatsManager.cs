/*
 * Drives the main-menu side screens: it loads lifetime stats from PlayerPrefs and shows them with
 * powerup icons ranked by use, toggles gyro and mute settings, steps through tutorial panels, and
 * fetches an online highscore table. Awake must run first, because it resolves the SCR_Overlord
 * component that every sound and menu-flag call goes through, and it restores the saved gyro, mute
 * and username. Menu buttons flip the overlord's isMainMenu, isStatsMenu and isSettingsMenu flags
 * and swap which panels are active. Update keeps the toggle icons and the saved username in sync
 * each frame. The highscore table is filled by a coroutine that posts a form and parses a
 * delimited text response into fixed row slots.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.Linq;

public class SCR_StatsManager : MonoBehaviour
{

    /// <summary>
    /// Resolved by name in Awake. All sound playback and menu-state flags go through it, so every
    /// method here depends on the Overlord object and its component being present.
    /// </summary>
    SCR_Overlord scrOverlord;

    public Transform player;
    /// <summary>
    /// Supplies GameId and Mdhash, the two form fields sent by UploadInfo.
    /// </summary>
    public SCR_PlayerControl playerCntrl;

    [Header("values")]
    public float highscore;
    public float mostLaps;
    public float mostCollected;
    public float matchesPlayed;
    public float totalScore;
    public float totalLaps;
    public float totalCollected;
    public float avgScore;
    public float avgLaps;
    public float avgCollected;
    /// <summary>
    /// StatsPage fills this from the PlayerPrefs keys Powerup0Use, Powerup1Use and so on, one key
    /// per index. The placement chain there reads indices 0 to 7 directly, so the array needs at
    /// least eight entries.
    /// </summary>
    public float[] powerupUsage;

    [Header("Ui")]
    public Text uiHighScore;
    public Text uiMostLaps;
    public Text uiMostCollected;
    public Text uiTotalScore;
    public Text uiTotalLaps;
    public Text uiTotalCollected;
    public Text uiAvgScore;
    public Text uiAvgLaps;
    public Text uiAvgCollected;
    bool inStats;

    public GameObject ui;
    /// <summary>
    /// Stat panels are selected by index: 0 for totals, 1 for averages, 2 for highs and 3 for the
    /// powerup ranking, as chosen by the four tab buttons.
    /// </summary>
    public GameObject[] menus;

    public GameObject powerupiconsvfxcntrl;

    //sorting algo
    public int sortingActive;
    /// <summary>
    /// Each entry carries an SCR_StatsIcons component. The icon at index i stands for
    /// powerupUsage[i] and is moved to a powerupPos slot according to its rank.
    /// </summary>
    public GameObject[] powerupIcons;
    /// <summary>
    /// Rank slots, highest use first. StatsPage advances sortingActive once per sorted value, so
    /// this array needs as many entries as powerupUsage has.
    /// </summary>
    public Transform[] powerupPos;

    [Header("Settings")]
    public GameObject settingsui;
    public GameObject[] tutorials;
    public GameObject titleart;

    [Header("Highscores Online")]

    public Text[] places;
    /// <summary>
    /// Indices 0 to 17 hold server rows and index 18 holds the local player's own highscore, so
    /// scores, usernames and the three slot arrays each need 19 entries.
    /// </summary>
    public Text[] scores;
    public Image[] slots1;
    public Image[] slots2;
    public Image[] slots3;
    /// <summary>
    /// Powerup sprites, looked up by the digit codes 0 to 7 in each server row.
    /// </summary>
    public Sprite[] icons;
    public Text[] usernames;

    public InputField mainInputField;

    /// <summary>
    /// Persisted as the PlayerPrefs key Gyro. IconUpdates shows gyroSprites[1] when this is true
    /// and gyroSprites[0] when it is false; muteSprites follow the same order.
    /// </summary>
    public bool gyroOn;
    public Image gyroImage;
    public Sprite[] gyroSprites;
    public bool muteOn;
    public Image muteImage;
    public Sprite[] muteSprites;

    public Transform highScoreContainer;

    public List<GameObject> _scoreRow;

    public string textfieldDefault;
    public InputField inputfield;
    public Text textfield;
    private void Awake()
    {
        // Done in Awake so that scrOverlord is set before any Start, Update or button call, and
        // before the loaders below, since UsernameStart writes into it.
        scrOverlord = GameObject.Find("Overlord").GetComponent<SCR_Overlord>();

        LoadIsGyroOn();
        LoadIsGameMuted();
        UsernameStart();

    }

    void Start()
    {
        // Every character typed into mainInputField passes through MyValidate, so lowercase
        // letters become upper-case before they reach the text.
        mainInputField.onValidateInput += delegate (string input, int charIndex, char addedChar) { return MyValidate(addedChar); };
    }

    public void StatsPage()
    {
        SoundEffects(0);


        powerupiconsvfxcntrl.SetActive(false);

        // Rank counter for the placement loop. Each sorted value advances it by one, so the value
        // at rank n goes to powerupPos[n].
        sortingActive = 0;

        scrOverlord.isStatsMenu = true;
        scrOverlord.isMainMenu = false;
        // Every stat is reread from PlayerPrefs on each visit, and keys that don't exist yet read
        // as 0.
        highscore = PlayerPrefs.GetFloat("Highscore");
        totalScore = PlayerPrefs.GetFloat("TotalScore");
        matchesPlayed = PlayerPrefs.GetFloat("MatchesPlayed");
        // Averages divide by at least one, so a player with no recorded matches sees the totals
        // instead of a division by zero. With TotalScore 300 and MatchesPlayed 4, avgScore is 75,
        // shown as 75.00.
        avgScore = PlayerPrefs.GetFloat("TotalScore") / Mathf.Max(1, matchesPlayed);
        totalLaps = PlayerPrefs.GetFloat("TotalLaps");
        avgLaps = PlayerPrefs.GetFloat("TotalLaps") / Mathf.Max(1, matchesPlayed);
        totalCollected = PlayerPrefs.GetFloat("TotalCollected");
        avgCollected = PlayerPrefs.GetFloat("TotalCollected") / Mathf.Max(1, matchesPlayed);
        mostLaps = PlayerPrefs.GetFloat("MostLaps");
        mostCollected = PlayerPrefs.GetFloat("MostCollected");
        //sort out highest powerup collection
        for (int i = 0; i < powerupUsage.Length; i++)
        {
            powerupUsage[i] = PlayerPrefs.GetFloat("Powerup" + i + "Use");
        }

        // Walks the usage values from highest to lowest. For each value, it places the first
        // not-yet-placed icon whose usage matches at rank sortingActive. The hasBeenPlaced check
        // keeps ties apart: with usage 5, 5, 2 for icons 0, 1, 2, the first 5 places icon 0 at
        // slot 0, the second 5 skips icon 0 and places icon 1 at slot 1, and the 2 places icon 2
        // at slot 2.
        foreach (int sorted in powerupUsage.OrderByDescending(sorted => sorted))
        {
            Debug.Log(sorted);

            // An unlocked icon also loses its lock overlay. A locked icon keeps the overlay but
            // still takes its rank slot.
            if (powerupUsage[0] == sorted && !powerupIcons[0].GetComponent<SCR_StatsIcons>().hasBeenPlaced)
            {
                powerupIcons[0].transform.position = powerupPos[sortingActive].position;
                powerupIcons[0].GetComponent<SCR_StatsIcons>().hasBeenPlaced = true;
                if (!powerupIcons[0].GetComponent<SCR_StatsIcons>().iconcntrl.isLocked)
                {
                    powerupIcons[0].GetComponent<SCR_StatsIcons>().lockedicon.SetActive(false);
                }
            }
            else if (powerupUsage[1] == sorted && !powerupIcons[1].GetComponent<SCR_StatsIcons>().hasBeenPlaced)
            {
                powerupIcons[1].transform.position = powerupPos[sortingActive].position;
                powerupIcons[1].GetComponent<SCR_StatsIcons>().hasBeenPlaced = true;
                if (!powerupIcons[1].GetComponent<SCR_StatsIcons>().iconcntrl.isLocked)
                {
                    powerupIcons[1].GetComponent<SCR_StatsIcons>().lockedicon.SetActive(false);
                }
            }
            else if (powerupUsage[2] == sorted && !powerupIcons[2].GetComponent<SCR_StatsIcons>().hasBeenPlaced)
            {
                powerupIcons[2].transform.position = powerupPos[sortingActive].position;
                powerupIcons[2].GetComponent<SCR_StatsIcons>().hasBeenPlaced = true;
                if (!powerupIcons[2].GetComponent<SCR_StatsIcons>().iconcntrl.isLocked)
                {
                    powerupIcons[2].GetComponent<SCR_StatsIcons>().lockedicon.SetActive(false);
                }
            }
            else if (powerupUsage[3] == sorted && !powerupIcons[3].GetComponent<SCR_StatsIcons>().hasBeenPlaced)
            {
                powerupIcons[3].transform.position = powerupPos[sortingActive].position;
                powerupIcons[3].GetComponent<SCR_StatsIcons>().hasBeenPlaced = true;
                // Only icons 3 to 7 have top3VFX switched off in this chain; icons 0 to 2 leave
                // theirs as they are.
                powerupIcons[3].GetComponent<SCR_StatsIcons>().top3VFX.SetActive(false);
                if (!powerupIcons[3].GetComponent<SCR_StatsIcons>().iconcntrl.isLocked)
                {
                    powerupIcons[3].GetComponent<SCR_StatsIcons>().lockedicon.SetActive(false);
                }
            }
            else if (powerupUsage[4] == sorted && !powerupIcons[4].GetComponent<SCR_StatsIcons>().hasBeenPlaced)
            {
                powerupIcons[4].transform.position = powerupPos[sortingActive].position;
                powerupIcons[4].GetComponent<SCR_StatsIcons>().hasBeenPlaced = true;
                powerupIcons[4].GetComponent<SCR_StatsIcons>().top3VFX.SetActive(false);
                if (!powerupIcons[4].GetComponent<SCR_StatsIcons>().iconcntrl.isLocked)
                {
                    powerupIcons[4].GetComponent<SCR_StatsIcons>().lockedicon.SetActive(false);
                }
            }
            else if (powerupUsage[5] == sorted && !powerupIcons[5].GetComponent<SCR_StatsIcons>().hasBeenPlaced)
            {
                powerupIcons[5].transform.position = powerupPos[sortingActive].position;
                powerupIcons[5].GetComponent<SCR_StatsIcons>().hasBeenPlaced = true;
                powerupIcons[5].GetComponent<SCR_StatsIcons>().top3VFX.SetActive(false);
                if (!powerupIcons[5].GetComponent<SCR_StatsIcons>().iconcntrl.isLocked)
                {
                    powerupIcons[5].GetComponent<SCR_StatsIcons>().lockedicon.SetActive(false);
                }
            }
            else if (powerupUsage[6] == sorted && !powerupIcons[6].GetComponent<SCR_StatsIcons>().hasBeenPlaced)
            {
                powerupIcons[6].transform.position = powerupPos[sortingActive].position;
                powerupIcons[6].GetComponent<SCR_StatsIcons>().hasBeenPlaced = true;
                powerupIcons[6].GetComponent<SCR_StatsIcons>().top3VFX.SetActive(false);
                if (!powerupIcons[6].GetComponent<SCR_StatsIcons>().iconcntrl.isLocked)
                {
                    powerupIcons[6].GetComponent<SCR_StatsIcons>().lockedicon.SetActive(false);
                }
            }
            else if (powerupUsage[7] == sorted && !powerupIcons[7].GetComponent<SCR_StatsIcons>().hasBeenPlaced)
            {
                powerupIcons[7].transform.position = powerupPos[sortingActive].position;
                powerupIcons[7].GetComponent<SCR_StatsIcons>().hasBeenPlaced = true;
                powerupIcons[7].GetComponent<SCR_StatsIcons>().top3VFX.SetActive(false);
                if (!powerupIcons[7].GetComponent<SCR_StatsIcons>().iconcntrl.isLocked)
                {
                    powerupIcons[7].GetComponent<SCR_StatsIcons>().lockedicon.SetActive(false);
                }
            }

            // Advances on every pass, whether or not an icon was placed.
            sortingActive++;
        }

        // Writes the freshly loaded values into the labels and shows the stats root.
        UiCall();
    }

    void UiCall()
    {
        uiHighScore.text = "Score: " + highscore;
        uiMostLaps.text = "Laps: " + mostLaps;
        uiMostCollected.text = "Collected: " + mostCollected;

        uiTotalScore.text = "Overall Score: " + totalScore;
        uiTotalLaps.text = "Laps: " + totalLaps;
        uiTotalCollected.text = "Collected: " + totalCollected;

        // Averages are fractional, so they are formatted to two decimals. Totals and bests print
        // the float as stored.
        uiAvgScore.text = "Score: " + avgScore.ToString("F2");
        uiAvgLaps.text = "Laps: " + avgLaps.ToString("F2");
        uiAvgCollected.text = "Collected: " + avgCollected.ToString("F2");

        ui.SetActive(true);
    }

    /// <summary>
    /// Closes the stats and settings screens and sets the overlord back to main-menu state.
    /// </summary>
    public void MainMenu()
    {
        powerupiconsvfxcntrl.SetActive(false);
        scrOverlord.isSettingsMenu = false;
        scrOverlord.isStatsMenu = false;
        scrOverlord.isMainMenu = true;
        for (int i = 0; i < menus.Length; i++)
        {
            menus[i].SetActive(false);
        }
        // Clearing hasBeenPlaced lets the next StatsPage call re-rank every icon. Without this, no
        // icon would match the placement checks and all would stay where they were last put.
        for (int d = 0; d < powerupIcons.Length; d++)
        {
            powerupIcons[d].GetComponent<SCR_StatsIcons>().hasBeenPlaced = false;
        }
        ui.SetActive(false);
        settingsui.SetActive(false);
        for (int d = 0; d < powerupIcons.Length; d++)
        {
            powerupIcons[d].GetComponent<SCR_StatsIcons>().top3VFX.SetActive(false);
        }

    }

    /// <summary>
    /// Shows menus[0] and hides the rest. AvgButton, HighButton and PowerupButton do the same for
    /// indices 1, 2 and 3.
    /// </summary>
    public void TotalButton()
    {
        powerupiconsvfxcntrl.SetActive(false);
        SoundEffects(1);
        for (int i = 0; i < menus.Length; i++)
        {
            if (i == 0)
            {
                menus[i].SetActive(true);
            }
            else
            {
                menus[i].SetActive(false);
            }
        }
    }
    public void AvgButton()
    {
        powerupiconsvfxcntrl.SetActive(false);
        SoundEffects(1);
        for (int i = 0; i < menus.Length; i++)
        {
            if (i == 1)
            {
                menus[i].SetActive(true);
            }
            else
            {
                menus[i].SetActive(false);
            }
        }
    }
    public void HighButton()
    {
        powerupiconsvfxcntrl.SetActive(false);
        SoundEffects(1);
        for (int i = 0; i < menus.Length; i++)
        {
            if (i == 2)
            {
                menus[i].SetActive(true);
            }
            else
            {
                menus[i].SetActive(false);
            }
        }
    }
    public void PowerupButton()
    {

        // Only the powerup tab turns the icon effect controller on. The other tabs, StatsPage and
        // MainMenu turn it off.
        powerupiconsvfxcntrl.SetActive(true);
        SoundEffects(1);
        for (int i = 0; i < menus.Length; i++)
        {
            if (i == 3)
            {
                menus[i].SetActive(true);
            }
            else
            {
                menus[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Polls each frame instead of reacting to events. The toggle icons follow gyroOn and muteOn
    /// however they change, and the username is saved as soon as the input text differs from the
    /// stored one.
    /// </summary>
    void Update()
    {
        IconUpdates();

        UsernameUpdate();

    }

    /// <summary>
    /// Opens settings on top of the main menu; MainMenu is what closes it again.
    /// </summary>
    public void SettingsPage()
    {
        SoundEffects(0);
        scrOverlord.isSettingsMenu = true;
        scrOverlord.isMainMenu = false;
        settingsui.SetActive(true);
    }

    void IconUpdates()
    {
        if (gyroOn == true)
        {
            gyroImage.sprite = gyroSprites[1];
        }
        else
        {
            gyroImage.sprite = gyroSprites[0];
        }
        if (muteOn == true)
        {
            muteImage.sprite = muteSprites[1];
        }
        else
        {
            muteImage.sprite = muteSprites[0];
        }
    }

    /// <summary>
    /// Flips gyroOn and saves it at once as 0 or 1. The icon catches up on the next Update.
    /// </summary>
    public void GyroButton()
    {
        SoundEffects(1);
        if (gyroOn == true)
        {
            gyroOn = false;
            PlayerPrefs.SetInt("Gyro", 0);
        }
        else
        {
            gyroOn = true;
            PlayerPrefs.SetInt("Gyro", 1);
        }
    }
    void LoadIsGyroOn()
    {
        // On the first run the marker key is absent, so gyro defaults to on (1). The marker then
        // stops this block from overriding any later choice.
        if (PlayerPrefs.GetInt("FirstTimePlayingGyro", 0) == 0)
        {
            PlayerPrefs.SetInt("Gyro", 1);
            PlayerPrefs.SetInt("FirstTimePlayingGyro", 1);
        }

        // A stored value other than 0 or 1 matches neither check and leaves gyroOn at its
        // serialized value.
        if (PlayerPrefs.GetInt("Gyro", 0) == 1)
        {
            gyroOn = true;
        }
        if (PlayerPrefs.GetInt("Gyro", 0) == 0)
        {
            gyroOn = false;
        }
    }

    public void MuteButton()
    {
        SoundEffects(1);
        // AudioListener.volume silences or restores all audio globally. The saved Mute value is
        // reapplied by LoadIsGameMuted on the next Awake.
        if (muteOn == true)
        {
            muteOn = false;
            AudioListener.volume = 1;
            PlayerPrefs.SetInt("Mute", 0);
        }
        else
        {
            muteOn = true;
            AudioListener.volume = 0;
            PlayerPrefs.SetInt("Mute", 1);
        }
    }

    /// <summary>
    /// Starts the tutorial sequence at panel 0. It hides the player's sprite and exhaust, plus the
    /// settings screen and title art behind the panel.
    /// </summary>
    public void TutorialButton()
    {
        SoundEffects(1);
        tutorials[1].SetActive(false);
        tutorials[2].SetActive(false);
        tutorials[3].SetActive(false);
        tutorials[0].SetActive(true);
        player.GetComponent<SpriteRenderer>().enabled = false;
        player.GetComponent<SCR_PlayerControl>().exhaust.SetActive(false);
        settingsui.SetActive(false);
        titleart.SetActive(false);
    }

    /// <summary>
    /// Each numbered step hides the earlier panels and shows the next: Tutorial0Button shows 1,
    /// Tutorial1Button shows 2, Tutorial2Button shows 3, and the InSettings variants continue to 4,
    /// 5 and 6. The player stays hidden at every step.
    /// </summary>
    public void Tutorial0Button()
    {
        tutorials[0].SetActive(false);
        tutorials[2].SetActive(false);
        tutorials[3].SetActive(false);
        tutorials[1].SetActive(true);
        player.GetComponent<SpriteRenderer>().enabled = false;
        player.GetComponent<SCR_PlayerControl>().exhaust.SetActive(false);
    }
    public void Tutorial1Button()
    {
        tutorials[1].SetActive(false);
        tutorials[0].SetActive(false);
        tutorials[3].SetActive(false);
        tutorials[2].SetActive(true);
        player.GetComponent<SpriteRenderer>().enabled = false;
        player.GetComponent<SCR_PlayerControl>().exhaust.SetActive(false);
    }
    public void Tutorial2Button()
    {
        tutorials[1].SetActive(false);
        tutorials[0].SetActive(false);
        tutorials[2].SetActive(false);
        tutorials[3].SetActive(true);
        player.GetComponent<SpriteRenderer>().enabled = false;
        player.GetComponent<SCR_PlayerControl>().exhaust.SetActive(false);
    }
    public void Tutorial3ButtonInSettings()
    {
        tutorials[1].SetActive(false);
        tutorials[0].SetActive(false);
        tutorials[2].SetActive(false);
        tutorials[3].SetActive(false);
        tutorials[4].SetActive(true);
        player.GetComponent<SpriteRenderer>().enabled = false;
        player.GetComponent<SCR_PlayerControl>().exhaust.SetActive(false);
    }
    public void Tutorial4ButtonInSettings()
    {
        tutorials[1].SetActive(false);
        tutorials[0].SetActive(false);
        tutorials[2].SetActive(false);
        tutorials[3].SetActive(false);
        tutorials[4].SetActive(false);
        tutorials[5].SetActive(true);
        player.GetComponent<SpriteRenderer>().enabled = false;
        player.GetComponent<SCR_PlayerControl>().exhaust.SetActive(false);
    }
    public void Tutorial5ButtonInSettings()
    {
        tutorials[1].SetActive(false);
        tutorials[0].SetActive(false);
        tutorials[2].SetActive(false);
        tutorials[3].SetActive(false);
        tutorials[4].SetActive(false);
        tutorials[5].SetActive(false);
        tutorials[6].SetActive(true);
        player.GetComponent<SpriteRenderer>().enabled = false;
        player.GetComponent<SCR_PlayerControl>().exhaust.SetActive(false);
    }
    /// <summary>
    /// Final step: hides every panel up to 6 and restores the player, its exhaust, the settings
    /// screen and the title art that TutorialButton hid.
    /// </summary>
    public void Tutorial6ButtonInSettings()
    {
        tutorials[1].SetActive(false);
        tutorials[0].SetActive(false);
        tutorials[2].SetActive(false);
        tutorials[3].SetActive(false);
        tutorials[4].SetActive(false);
        tutorials[5].SetActive(false);
        tutorials[6].SetActive(false);
        player.GetComponent<SpriteRenderer>().enabled = true;
        player.GetComponent<SCR_PlayerControl>().exhaust.SetActive(true);
        settingsui.SetActive(true);
        titleart.SetActive(true);
    }

    /// <summary>
    /// Uses the same two-check pattern as LoadIsGyroOn but has no first-run step, so an absent key
    /// reads as 0 and the game starts unmuted.
    /// </summary>
    void LoadIsGameMuted()
    {
        if (PlayerPrefs.GetInt("Mute", 0) == 1)
        {
            muteOn = true;
            AudioListener.volume = 0;
        }
        if (PlayerPrefs.GetInt("Mute", 0) == 0)
        {
            muteOn = false;
            AudioListener.volume = 1;
        }
    }

    /// <summary>
    /// Leaves the online table and undoes what HighscoresCallOut hid.
    /// </summary>
    public void OnlineHome()
    {
        player.GetComponent<SpriteRenderer>().enabled = true;
        player.GetComponent<SCR_PlayerControl>().exhaust.SetActive(true);
        highScoreContainer.gameObject.SetActive(false);
    }

    //only use once the first time the tutorial is shown
    public void OnlineHighscoreTutorialOneTimeUseOnly()
    {
        // Hides panel 6 only. The player and the settings screen are not restored here.
        tutorials[6].SetActive(false);
    }

    public void HighscoresCallOut()
    {
        // An absent key reads as 0, so the first call only triggers the overlord's username
        // tutorial and sets the flag. The table is shown and fetched from the second call on.
        if (PlayerPrefs.GetInt("HighscoreTutorial") == 0)
        {
            scrOverlord.UsernameTutorialCall();
            PlayerPrefs.SetInt("HighscoreTutorial", 1);
        }
        else
        {
            player.GetComponent<SpriteRenderer>().enabled = false;
            player.GetComponent<SCR_PlayerControl>().exhaust.SetActive(false);
            highScoreContainer.gameObject.SetActive(true);
            StartCoroutine(UploadInfo());
        }


    }


    /// <summary>
    /// Posts the game id and hash, then fills the table from the response. Rows are separated by
    /// '|' and fields within a row by '%'. A row needs at least seven fields: field 1 is the score,
    /// 5 the username, 4, 3 and 2 the icon codes for slots1, slots2 and slots3, and 6 the marker
    /// that highlights the row.
    /// </summary>
    IEnumerator UploadInfo()
    {

        WWWForm form = new WWWForm();

        form.AddField("gameID", playerCntrl.GameId);
        form.AddField("md5hashing", playerCntrl.Mdhash);

        UnityWebRequest www = UnityWebRequest.Post("http://scores.example/pulsator/app/highscores.php", form);
        www.downloadHandler = new DownloadHandlerBuffer();
        // Yields until the request completes. Network errors and HTTP status 400 or above are only
        // logged, and they leave the table as it was.
        yield return www.Send();

        if (www.isError || www.responseCode >= 400)
        {
            Debug.Log(www.error);
        }
        else
        {
            Debug.Log("Form upload complete!");
            Debug.Log(www.downloadHandler.text);
            // For example, the row "a%1200%2%10%5%abc%YES" shows score 1200 and username ABC. Slot
            // 1 gets icon 5, slot 2 is hidden, slot 3 gets icon 2, and the row is drawn in yellow.
            string[] isolate = (www.downloadHandler.text).Split('|');
            int sub = 0;
            foreach (string slot in isolate)
            {

                // Only the first 18 counted rows are shown. Later rows still advance sub but
                // change nothing.
                if (sub < 18)
                {
                    string[] singleRowElements = slot.Split('%');
                    if (singleRowElements.Length < 7)
                    {
                        // Skipping with continue also skips sub++, so short rows, such as the
                        // empty piece after a trailing '|', don't leave a gap in the table.
                        continue;
                    }
                    string mirror = singleRowElements[6];

                    Debug.Log(slot);
                    //post score
                    scores[sub].text = singleRowElements[1];

                    //post username
                    usernames[sub].text = singleRowElements[5];
                    // Names are shown upper-case regardless of how the server returned them.
                    usernames[sub].text = usernames[sub].text.ToUpper();

                    //post power up icon slot 1
                    slots1[sub].color = new Color(1f, 1f, 1f, 1f);
                    // Each slot is first reset to opaque white. Codes 0 to 7 pick icons[code],
                    // "10" makes the slot fully transparent, and any other code keeps the sprite
                    // from the previous fill.
                    if (singleRowElements[4] == "0")
                    {
                        slots1[sub].sprite = icons[0];
                    }
                    else if (singleRowElements[4] == "1")
                    {
                        slots1[sub].sprite = icons[1];
                    }
                    else if (singleRowElements[4] == "2")
                    {
                        slots1[sub].sprite = icons[2];
                    }
                    else if (singleRowElements[4] == "3")
                    {
                        slots1[sub].sprite = icons[3];
                    }
                    else if (singleRowElements[4] == "4")
                    {
                        slots1[sub].sprite = icons[4];
                    }
                    else if (singleRowElements[4] == "5")
                    {
                        slots1[sub].sprite = icons[5];
                    }
                    else if (singleRowElements[4] == "6")
                    {
                        slots1[sub].sprite = icons[6];
                    }
                    else if (singleRowElements[4] == "7")
                    {
                        slots1[sub].sprite = icons[7];
                    }
                    else if (singleRowElements[4] == "10")
                    {
                        slots1[sub].color = new Color(0f, 0f, 0f, 0f);
                    }

                    //post power up icon slot 2
                    slots2[sub].color = new Color(1f, 1f, 1f, 1f);
                    if (singleRowElements[3] == "0")
                    {
                        slots2[sub].sprite = icons[0];
                    }
                    else if (singleRowElements[3] == "1")
                    {
                        slots2[sub].sprite = icons[1];
                    }
                    else if (singleRowElements[3] == "2")
                    {
                        slots2[sub].sprite = icons[2];
                    }
                    else if (singleRowElements[3] == "3")
                    {
                        slots2[sub].sprite = icons[3];
                    }
                    else if (singleRowElements[3] == "4")
                    {
                        slots2[sub].sprite = icons[4];
                    }
                    else if (singleRowElements[3] == "5")
                    {
                        slots2[sub].sprite = icons[5];
                    }
                    else if (singleRowElements[3] == "6")
                    {
                        slots2[sub].sprite = icons[6];
                    }
                    else if (singleRowElements[3] == "7")
                    {
                        slots2[sub].sprite = icons[7];
                    }
                    else if (singleRowElements[3] == "10")
                    {
                        slots2[sub].color = new Color(0f, 0f, 0f, 0f);
                    }

                    //post power up icon slot 3
                    slots3[sub].color = new Color(1f, 1f, 1f, 1f);
                    if (singleRowElements[2] == "0")
                    {
                        slots3[sub].sprite = icons[0];
                    }
                    else if (singleRowElements[2] == "1")
                    {
                        slots3[sub].sprite = icons[1];
                    }
                    else if (singleRowElements[2] == "2")
                    {
                        slots3[sub].sprite = icons[2];
                    }
                    else if (singleRowElements[2] == "3")
                    {
                        slots3[sub].sprite = icons[3];
                    }
                    else if (singleRowElements[2] == "4")
                    {
                        slots3[sub].sprite = icons[4];
                    }
                    else if (singleRowElements[2] == "5")
                    {
                        slots3[sub].sprite = icons[5];
                    }
                    else if (singleRowElements[2] == "6")
                    {
                        slots3[sub].sprite = icons[6];
                    }
                    else if (singleRowElements[2] == "7")
                    {
                        slots3[sub].sprite = icons[7];
                    }
                    else if (singleRowElements[2] == "10")
                    {
                        slots3[sub].color = new Color(0f, 0f, 0f, 0f);
                    }

                    //loads color yellow if theres a match
                    if (mirror == ("YES"))
                    {
                        // Rows marked YES are drawn yellow. All others are reset to white, so a
                        // highlight from an earlier fetch doesn't linger.
                        places[sub].color = Color.yellow;
                        scores[sub].color = Color.yellow;
                        usernames[sub].color = Color.yellow;
                    }
                    else
                    {
                        places[sub].color = Color.white;
                        scores[sub].color = Color.white;
                        usernames[sub].color = Color.white;

                    }
                }
                sub++;
            }

            //posts users highest score at position # + 1
            scores[18].text = (PlayerPrefs.GetFloat("Highscore")).ToString();
            // Row 18 shows the locally saved Highscore in yellow with all three icon slots hidden.
            // Its username text is only upper-cased here, not filled from the response.
            scores[18].color = Color.yellow;
            slots1[18].color = new Color(0f, 0f, 0f, 0f);
            slots2[18].color = new Color(0f, 0f, 0f, 0f);
            slots3[18].color = new Color(0f, 0f, 0f, 0f);
            usernames[18].text = usernames[18].text.ToUpper();

        }
        // Reached in both the error and the success branch, so the request is released either way.
        www.Dispose();
    }

    #region UserName Customization

    /// <summary>
    /// Maps a to z onto A to Z, one check at a time. Digits, punctuation, letters that are already
    /// upper-case and non-ASCII letters come back unchanged, so every character is accepted,
    /// possibly altered.
    /// </summary>
    char MyValidate(char charToValidate)
    {
        if (charToValidate == 'a')
        {

            charToValidate = 'A';

        }
        if (charToValidate == 'b')
        {

            charToValidate = 'B';

        }
        if (charToValidate == 'c')
        {

            charToValidate = 'C';

        }
        if (charToValidate == 'd')
        {

            charToValidate = 'D';

        }
        if (charToValidate == 'e')
        {

            charToValidate = 'E';

        }
        if (charToValidate == 'f')
        {

            charToValidate = 'F';

        }
        if (charToValidate == 'g')
        {

            charToValidate = 'G';

        }
        if (charToValidate == 'h')
        {

            charToValidate = 'H';

        }
        if (charToValidate == 'i')
        {

            charToValidate = 'I';

        }
        if (charToValidate == 'j')
        {

            charToValidate = 'J';

        }
        if (charToValidate == 'k')
        {

            charToValidate = 'K';

        }
        if (charToValidate == 'l')
        {

            charToValidate = 'L';

        }
        if (charToValidate == 'm')
        {

            charToValidate = 'M';

        }
        if (charToValidate == 'n')
        {

            charToValidate = 'N';

        }
        if (charToValidate == 'o')
        {

            charToValidate = 'O';

        }
        if (charToValidate == 'p')
        {

            charToValidate = 'P';

        }
        if (charToValidate == 'q')
        {

            charToValidate = 'Q';

        }
        if (charToValidate == 'r')
        {

            charToValidate = 'R';

        }
        if (charToValidate == 's')
        {

            charToValidate = 'S';

        }
        if (charToValidate == 't')
        {

            charToValidate = 'T';

        }
        if (charToValidate == 'u')
        {

            charToValidate = 'U';

        }
        if (charToValidate == 'v')
        {

            charToValidate = 'V';

        }
        if (charToValidate == 'w')
        {

            charToValidate = 'W';

        }
        if (charToValidate == 'x')
        {

            charToValidate = 'X';

        }
        if (charToValidate == 'y')
        {

            charToValidate = 'Y';

        }
        if (charToValidate == 'z')
        {

            charToValidate = 'Z';

        }

        return charToValidate;
    }

    #endregion

    /// <summary>
    /// Plays one clip through the overlord's shared source. The callers here use 0 when a page
    /// opens and 1 for button presses. Calling Play restarts that source with the new clip, cutting
    /// off whatever it was playing.
    /// </summary>
    void SoundEffects(int clip)
    {
        scrOverlord.audSource.clip = scrOverlord.soundEffects[clip];
        scrOverlord.audSource.Play();
    }

    void UsernameStart()
    {
        // On the first run this stores "999" as the username and sets a marker, so later runs keep
        // whatever name the player has entered since.
        if (PlayerPrefs.GetInt("FirstTimeLoadingUsername") == 0)
        {
            PlayerPrefs.SetString("Username", "999");
            PlayerPrefs.SetInt("FirstTimeLoadingUsername", 1);
        }
        // The overlord gets the name only at load. Later edits are saved by UsernameUpdate, but
        // nothing here pushes them to scrOverlord.username.
        scrOverlord.username = PlayerPrefs.GetString("Username");
        inputfield.text = (PlayerPrefs.GetString("Username"));
    }
    void UsernameUpdate()
    {
        // Writes on every change, including an emptied field, so the stored name follows the input
        // text.
        if (inputfield.text != PlayerPrefs.GetString("Username"))
        {
            PlayerPrefs.SetString("Username", inputfield.text);
        }
    }
}
