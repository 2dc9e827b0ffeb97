// One test for each job of the game, driven as a player drives it: buttons, keys, pointer, frames.
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;

public class JobTests : Game
{
    [Fact]
    public void MainMenuOrbitsShowsSavedScoresAndPlaysTheSoundtrack()
    {
        PlayerPrefs.SetInt("GameReset16", 1);
        PlayerPrefs.SetFloat("Highscore", 12);
        PlayerPrefs.SetFloat("AccumulativeScore", 30);
        Restart();
        Vector3 playerBefore = Player.transform.position;
        AudioSource music = GameObject.Find("Soundtrack").GetComponent<AudioSource>();
        string intro = music.clip.name;
        Color buttonBefore = GameObject.Find("RestartButton").GetComponent<Image>().color;

        Host.Run(4.2f);

        Assert.Equal("High Score: 12", Text("UI_HighScore"));
        Assert.Equal("Total Score: 30", Text("UI_TotalScore"));
        Assert.NotEqual(playerBefore, Player.transform.position);
        Assert.Equal(1.2f, Vector2.Distance(Player.transform.position, Vector3.zero), 3);
        Assert.Equal(2.2f, Vector2.Distance(Player.trDummy.position, Vector3.zero), 3);
        Assert.StartsWith("Intro", intro);
        // The intro's number carries over to the track, so Intro1 is followed by Track1.
        Assert.Equal("Track" + intro.Substring(5), music.clip.name);
        Assert.True(music.isPlaying);
        Host.Run(30.1f);
        // After the track, the next intro plays, its number wrapping modulo 3: after Intro2 comes
        // Intro0.
        Assert.Equal("Intro" + (int.Parse(intro.Substring(5)) + 1) % 3, music.clip.name);
        Assert.NotEqual(1f, GameObject.Find("TitleArt").transform.localScale.x);
        Assert.NotEqual(buttonBefore.r, GameObject.Find("RestartButton").GetComponent<Image>().color.r);
        Assert.Equal(0.25f, GameObject.Find("Slider_Bar").GetComponent<Image>().fillAmount);
    }

    [Fact]
    public void PlayFillsThePowerupPoolFliesOutAndBackAndStartsTheSpawners()
    {
        // The magnet (icon 4) is chosen in holder 1 before playing, so the power-up pool fills
        // only with magnets.
        Drag(scene.icons[4], scene.holders[1].position);
        SCR_TransitionPoints transitions = Player.GetComponent<SCR_TransitionPoints>();
        Vector3 from = Player.transform.position;
        // This is found before Play because the player moves during the fly-out, and Play must
        // pick the point nearest its menu position.
        Transform nearest = transitions.dfpTransforms.OrderBy(t => Vector2.Distance(from, t.position)).First();

        Play();

        Assert.Same(nearest, transitions.setTarget);

        Assert.Equal(20, SCR_Op_Collectables.current.pooledObjectsPu.Count);
        Assert.All(SCR_Op_Collectables.current.pooledObjectsPu, pu => Assert.Equal("puMagnet", pu.tag));
        // With all 20 in use, asking for another grows the pool to 21 instead of failing. They are
        // put away again so that none shows during the run.
        SCR_Op_Collectables.current.pooledObjectsPu.ForEach(pu => pu.SetActive(true));
        Assert.Equal("puMagnet", SCR_Op_Collectables.current.GetPooledObjectPu().tag);
        Assert.Equal(21, SCR_Op_Collectables.current.pooledObjectsPu.Count);
        SCR_Op_Collectables.current.pooledObjectsPu.ForEach(pu => pu.SetActive(false));
        Assert.Equal(1f, PlayerPrefs.GetFloat("MatchesPlayed"));
        Assert.All(scene.spawners, s => Assert.True(s.gameObject.activeInHierarchy));
        Assert.False(GameObject.Find("Overlord").GetComponent<SCR_Overlord>().isMainMenu);
        Assert.Null(GameObject.Find("MainMenu"));
        // A run starts at a speed multiplier of 1.5. After one frame the player is back on the 1.2
        // orbit.
        Assert.Equal(1.5f, Player.speedMult);
        Host.Frame();
        Assert.Equal(1.2f, Vector2.Distance(Player.transform.position, Vector3.zero), 2);
    }

    [Fact]
    public void KeysSteerBetweenTheRingsAndGrindingTooLongKills()
    {
        Quiet();
        Play();
        Input.SetKey(KeyCode.D, true);
        // Holding D moves outward. 0.4 s reaches maxOut, and the outer ring dims to alpha 0.5.
        Host.Run(0.4f);
        Assert.Equal(Player.maxOut, Player.width);
        Assert.Equal(0.5f, Player.ringMangement[1].GetComponent<SpriteRenderer>().color.a);
        Input.SetKey(KeyCode.D, false);
        Input.SetKey(KeyCode.A, true);
        Host.Run(0.2f);
        Assert.True(Player.width < Player.maxOut - 0.3f);
        Assert.Equal(0.5f, Player.ringMangement[0].GetComponent<SpriteRenderer>().color.a);
        // The dummy keeps its own width of 2 while the player steers.
        Assert.Equal(2f, Player.trDummy.GetComponent<SCR_PlayerControl>().width);
        Input.SetKey(KeyCode.A, false);
        Input.SetKey(KeyCode.D, true);

        // Grinding the outer edge longer than onRingMax ends the run. The extra 0.6 s covers the
        // way back out from the inner ring.
        Host.Run(Player.onRingMax + 0.6f);

        Assert.True(scene.overlord.isDeathMenu);
        Assert.True(GameObject.Find("DeathMenu").activeSelf);
        Host.Run(1f);
        Play();
        Host.Frame();
        Assert.Equal(1.2f, Vector2.Distance(Player.transform.position, Vector3.zero), 2);
    }

    [Fact]
    public void PassingSpawner12CountsALapAndTheSpawnersFillTheirGroups()
    {
        foreach (SCR_SpawnControl spawner in scene.spawners)
        {
            // This is raised on every spawner so that the spawns checked below are all rings (tag
            // Collectable).
            spawner.ringsOnlyEnd = 60;
        }
        Play();
        Host.Frame();
        // This is set after the run's first frame, so spawner 0 fills exactly three slots.
        scene.spawners[0].spawnAmount = 3;
        for (int i = 0; i < 400 && Player.laps == 0; i++)
        {
            Host.Frame();
        }

        Assert.Equal(1f, Player.laps);
        Assert.Equal(1f, PlayerPrefs.GetFloat("TotalLaps"));
        // Each lap adds 0.04 to the speed multiplier, so 1.5 becomes 1.54.
        Assert.Equal(1.54f, Player.speedMult, 3);
        Assert.Equal(new Color(0f, 1f, 0f, 0.39f), GameObject.Find("LapTracker").GetComponent<SpriteRenderer>().color);
        Assert.Equal("+1", Text("UI_Lap_Plus1"));
        Host.Run(1.6f);
        Assert.Equal(90f, GameObject.Find("LapRing").transform.eulerAngles.z, 3);
        Assert.Equal(1f, GameObject.Find("LapTracker").GetComponent<SpriteRenderer>().color.r);
        Assert.Null(GameObject.Find("UI_Lap_Plus1"));
        Assert.Equal("1", Text("UI_Laps"));
        // These are all five groups of spawner 0. Empty slots are null and are left out.
        Transform[] spawned = scene.spawners[0].spawnG01.activeSpawns.Concat(scene.spawners[0].spawnG02.activeSpawns).Concat(scene.spawners[0].spawnG03.activeSpawns)
            .Concat(scene.spawners[0].spawnG04.activeSpawns).Concat(scene.spawners[0].spawnG05.activeSpawns).Where(t => t != null).ToArray();
        Assert.Equal(3, spawned.Length);
        Assert.All(spawned, t => Assert.Equal("Collectable", t.gameObject.tag));
        Assert.Contains(spawned, t => t.gameObject.activeInHierarchy);
    }

    [Fact]
    public void ARingOnThePathIsCollected()
    {
        Quiet();
        Play();
        GameObject ring = PlaceAhead(SCR_Op_Collectables.current.GetPooledObjectCol());

        Host.Run(0.3f);

        Assert.Equal(1f, Player.collected);
        Assert.Equal("Collected: 1", Text("UI_Collected"));
        Assert.Equal("+1", Text("UI_Plus1_0"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("TotalCollected"));
        Assert.False(ring.GetComponent<SCR_ObjectController>().active.activeSelf);
        // The +1 label is gone within 1.6 s.
        Host.Run(1.6f);
        Assert.Null(GameObject.Find("UI_Plus1_0"));
    }

    [Fact]
    public void DeathScoresSavesReportsUploadsAndOffersPlayAgainAndMainMenu()
    {
        Drag(scene.icons[0], scene.holders[0].position);
        Play();
        // The score is collected times laps: 3 × 2 = 6.
        Player.collected = 3;
        Player.laps = 2;
        // The obstacle sits in a spawner slot so the test can check that the death clears that
        // slot.
        scene.spawners[1].spawnG03.activeSpawns[0] = PlaceAhead(SCR_Op_Collectables.current.GetPooledObjectObs()).transform;

        Host.Run(0.3f);

        Assert.True(scene.overlord.isDeathMenu);
        Assert.Equal("6", Text("UI_DM_Score"));
        Assert.Equal("3", Text("UI_DM_Collected"));
        Assert.Equal("2", Text("UI_DM_Laps"));
        Assert.Equal("Total: 6", Text("UI_DM_Total"));
        Assert.Equal(6f, PlayerPrefs.GetFloat("Highscore"));
        Assert.Equal(2f, PlayerPrefs.GetFloat("MostLaps"));
        Assert.Equal(3f, PlayerPrefs.GetFloat("MostCollected"));
        Assert.Equal(6f, PlayerPrefs.GetFloat("AccumulativeScore"));
        Assert.Equal(6f, PlayerPrefs.GetFloat("TotalScore"));
        // PowerupOne is the shield in holder 0. Holder 1 is empty, which gives an empty string.
        var run = Assert.Single(Analytics.events);
        Assert.Equal("RunFinished", run.Key);
        Assert.Equal(6f, run.Value["Score"]);
        Assert.Equal("Shield", run.Value["PowerupOne"]);
        Assert.Equal("", run.Value["PowerupTwo"]);
        Assert.Null(scene.spawners[1].spawnG03.activeSpawns[0]);
        lock (server.best)
        {
            Assert.Equal(6f, server.best[Player.GameId].score);
            // slot0 holds the id of the power-up in holder 0: the shield, 0.
            Assert.Equal("0", server.best[Player.GameId].slot0);
        }

        Host.Run(1);
        Play();
        Assert.Equal(2f, PlayerPrefs.GetFloat("MatchesPlayed"));
        Assert.False(scene.overlord.isDeathMenu);
        // Dying and going back to the main menu does not count a match. Only Play does, so
        // MatchesPlayed stays at 2.
        Player.PlayerDeathCall();
        scene.overlord.MainMenuButton();
        Host.Run(0.5f);
        Assert.True(scene.overlord.isMainMenu);
        Assert.NotNull(GameObject.Find("UI_HighScore"));
        Assert.Null(GameObject.Find("Spawner_12"));
        Assert.Equal(2f, PlayerPrefs.GetFloat("MatchesPlayed"));
        Assert.Equal(1.2f, Vector2.Distance(Player.transform.position, Vector3.zero), 2);
    }

    [Fact]
    public void AShieldIsPickedUpWithItsIconCountdownAndUse()
    {
        Drag(scene.icons[0], scene.holders[0].position);
        Quiet();
        Play();
        // The pooled power-up is the shield chosen in holder 0.
        PlaceAhead(SCR_Op_Collectables.current.GetPooledObjectPu());

        Host.Run(0.3f);

        Assert.True(Player.powerups.shieldActivated);
        Assert.True(GameObject.Find("PuIcon_Shield").activeSelf);
        Assert.Contains("Activated", GameObject.Find("PuIcon_Shield").GetComponent<Animator>().triggers);
        Assert.Equal(1f, PlayerPrefs.GetFloat("Powerup0Use"));
        Assert.Equal(Color.yellow.b, Player.GetComponent<SpriteRenderer>().color.b);
        Assert.Equal(new Color(1, 1, 0).b, Player.powerups.centerPieces[31].color.b);
        // The shield runs out within 2.8 s of pickup, and its bubble is removed.
        Host.Run(2.5f);
        Assert.False(Player.powerups.shieldActivated);
        Assert.Null(GameObject.Find("Shield"));
    }

    [Fact]
    public void DraggingIconsChoosesFreesAndBuysPowerups()
    {
        // Icon 2 is the Explosion. As the first power-up taken, it costs nothing.
        Drag(scene.icons[2], scene.holders[2].position);
        Assert.Equal("Explosion", Text("UI_PUM_Name"));
        Assert.Same(scene.powerups[2], scene.overlord.activepus[2]);
        Assert.Equal(2, PlayerPrefs.GetInt("Holder2"));
        Host.Run(0.5f);
        Assert.Equal(Color.red, GameObject.Find("UI_PUM_Cost").GetComponent<Text>().color);

        // Dropping the icon away from every holder frees its holder, which is saved as 10, and
        // sends the icon back to its start.
        Drag(scene.icons[2], new Vector3(9, -3, 0));

        Assert.Null(scene.overlord.activepus[2]);
        Assert.Equal(10, PlayerPrefs.GetInt("Holder2"));
        Assert.Equal(scene.icons[2].startingPos.position, scene.icons[2].transform.position);
    }

    [Fact]
    public void StatsPageShowsTotalsAveragesHighsAndRanksPowerupsByUse()
    {
        scene.stats.StatsPage();
        // With no match played, the average shows 0.00 instead of dividing by zero.
        scene.stats.AvgButton();
        Assert.Equal("Score: 0.00", Text("Stats_AvgScore"));
        scene.stats.MainMenu();

        PlayerPrefs.SetFloat("Highscore", 40);
        PlayerPrefs.SetFloat("TotalScore", 90);
        PlayerPrefs.SetFloat("MatchesPlayed", 4);
        PlayerPrefs.SetFloat("TotalLaps", 10);
        PlayerPrefs.SetFloat("Powerup5Use", 7);
        PlayerPrefs.SetFloat("Powerup2Use", 3);

        // The page is opened again after the values are saved.
        GameObject.Find("StatsManager").GetComponent<SCR_StatsManager>().StatsPage();
        scene.stats.TotalButton();

        Assert.Equal("Overall Score: 90", Text("Stats_TotalScore"));
        scene.stats.AvgButton();
        Assert.Null(GameObject.Find("Stats_TotalScore"));
        // Averages divide by MatchesPlayed: 90 / 4 = 22.50 and 10 / 4 = 2.50.
        Assert.Equal("Score: 22.50", Text("Stats_AvgScore"));
        Assert.Equal("Laps: 2.50", Text("Stats_AvgLaps"));
        scene.stats.HighButton();
        Assert.Equal("Score: 40", Text("Stats_HighScore"));
        scene.stats.PowerupButton();
        // Power-ups are ranked by use: 7 uses put Hearts (5) first, and 3 uses put Explosion (2)
        // second.
        Assert.Equal(scene.stats.powerupPos[0].position, GameObject.Find("StatsIcon_Hearts").transform.position);
        Assert.Equal(scene.stats.powerupPos[1].position, GameObject.Find("StatsIcon_Explosion").transform.position);
        Assert.True(scene.overlord.isStatsMenu);

        scene.stats.MainMenu();

        Assert.Null(GameObject.Find("StatsUI"));
        Assert.True(scene.overlord.isMainMenu);
    }

    [Fact]
    public void SettingsToggleGyroAndMuteAndPageThroughTheTutorials()
    {
        scene.stats.SettingsPage();
        Transform tilted = GameObject.Find("Stars").transform;
        // A tilt of 0.8 along x moves the stars to between 0.5 and 0.61 in 0.2 s. With the gyro
        // off they return to 0.
        Input.acceleration = new Vector3(0.8f, 0, 0);
        Host.Run(0.2f);
        Assert.InRange(tilted.position.x, 0.5f, 0.61f);

        scene.stats.GyroButton();
        scene.stats.MuteButton();
        Host.Run(0.1f);

        Assert.Equal(0f, tilted.position.x);
        Assert.Equal(0, PlayerPrefs.GetInt("Gyro"));
        Assert.Equal("Gyro_Off", GameObject.Find("Settings_Gyro").GetComponent<Image>().sprite.name);
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal(1, PlayerPrefs.GetInt("Mute"));
        scene.stats.TutorialButton();
        // Tutorial objects count from 0, and their pages count from 1.
        Assert.Equal("Tutorial page 1", Text("Tutorial0"));
        Assert.Null(GameObject.Find("SettingsUI"));
        scene.stats.Tutorial0Button();
        scene.stats.Tutorial1Button();
        scene.stats.Tutorial2Button();
        scene.stats.Tutorial3ButtonInSettings();
        scene.stats.Tutorial4ButtonInSettings();
        Assert.Equal("Tutorial page 6", Text("Tutorial5"));
        Assert.Null(GameObject.Find("Tutorial4"));
        // Opened from settings, the last pages lead back to the settings page.
        scene.stats.Tutorial5ButtonInSettings();
        scene.stats.Tutorial6ButtonInSettings();
        Assert.NotNull(GameObject.Find("SettingsUI"));
        Assert.Null(GameObject.Find("Tutorial6"));
    }

    [Fact]
    public void OnlineHighscoresShowTheTutorialFirstThenTheServersTable()
    {
        // The table is emptied so that only this test's rows are on the server.
        lock (server.best)
        {
            server.best.Clear();
        }
        // The first call shows the tutorial page instead. Only the second call opens the table.
        scene.stats.HighscoresCallOut();
        Assert.NotNull(GameObject.Find("Tutorial6"));
        Assert.Null(GameObject.Find("Highscores"));
        scene.stats.HighscoresCallOut();
        Host.Run(0.1f);
        // Row 18 is the player's own best, which is 0 before any upload.
        Assert.Equal("0", Text("HS_Score18"));
        scene.stats.OnlineHome();
        lock (server.best)
        {
            // Slots hold power-up ids: 3 is the machine gun, 7 is the mystery, and 10 is an empty
            // holder.
            server.best["other"] = new ScoreServer.Entry { gameID = "other", score = 50, slot0 = "3", slot1 = "10", slot2 = "7", username = "ann" };
        }
        Play();
        Player.collected = 4;
        Player.laps = 5;
        Player.PlayerDeathCall();

        scene.stats.HighscoresCallOut();
        Host.Run(0.1f);

        Assert.Equal("50", Text("HS_Score0"));
        // Names are shown upper-cased. The player's default name is 999.
        Assert.Equal("ANN", Text("HS_Name0"));
        // This run scores 4 × 5 = 20.
        Assert.Equal("20", Text("HS_Score1"));
        Assert.Equal("999", Text("HS_Name1"));
        Assert.Equal(Color.yellow, scene.stats.scores[1].color);
        Assert.Equal(Color.white, scene.stats.scores[0].color);
        Assert.Equal("20", Text("HS_Score18"));
        Assert.Equal("Machine Gun", scene.stats.slots1[0].sprite.name);
        Assert.Equal(0f, scene.stats.slots2[0].color.a);
        Assert.Equal("Mystery", scene.stats.slots3[0].sprite.name);
        Assert.Equal(1f, scene.stats.slots3[0].color.a);
    }

    [Fact]
    public void ATypedUsernameIsUpperCasedSavedAndSentWithUploads()
    {
        InputField field = scene.stats.inputfield;
        Assert.Equal("999", field.text);
        field.text = "";
        foreach (char c in "bob-7Z")
        {
            // The stub InputField never calls its validator, so each character is fed through it
            // as typing would.
            field.text += field.onValidateInput(field.text, field.text.Length, c);
        }
        Host.Frame();

        // Letters are upper-cased, while the hyphen and the digits are kept.
        Assert.Equal("BOB-7Z", PlayerPrefs.GetString("Username"));
        Play();
        Player.PlayerDeathCall();
        lock (server.best)
        {
            Assert.Equal("BOB-7Z", server.best[Player.GameId].username);
        }

        // The host is cleared so that Program.Main starts from an empty scene. Console output is
        // captured, and Console.Out is restored afterwards.
        Host.Clear();
        System.IO.TextWriter console = System.Console.Out;
        System.IO.StringWriter shown = new System.IO.StringWriter();
        System.Console.SetIn(new System.IO.StringReader("type Overlord bob\n"));
        System.Console.SetOut(shown);
        Program.Main();
        System.Console.SetOut(console);
        Assert.Contains("bad or missing argument: type Overlord bob", shown.ToString());
    }
}
