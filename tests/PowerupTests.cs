// The power-ups' rules: what each does when picked up, and how an obstacle meets the player under each protection.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test puts one power-up in the first holder, starts a quiet run with its pickup on the
/// player's path, and checks its effect and its saved use flag.
/// </summary>
public class PowerupTests : Game
{
    // The power-up chosen in the first holder, a quiet run, and one of it placed on the player's path.
    GameObject PlayWith(int puID)
    {
        scene.overlord.activepus[0] = scene.powerups[puID];
        Quiet();
        Play();
        // The pickup is returned so a test can check it after the run.
        return PlaceAhead(SCR_Op_Collectables.current.GetPooledObjectPu());
    }

    [Fact]
    public void AShieldTakesAnObstacleAndLosesTime()
    {
        PlayWith(0);
        Host.Run(0.3f);
        // This is read after the pickup has taken effect, so only the hit and the time that
        // follows change it.
        float before = Player.powerups.shieldTimer;
        GameObject obstacle = PlaceAhead(SCR_Op_Collectables.current.GetPooledObjectObs());

        Host.Run(0.3f);

        Assert.False(scene.overlord.isDeathMenu);
        Assert.False(obstacle.activeSelf);
        // The hit costs 0.75 and the 0.3 seconds count down as well, so 5.0 would end at 3.95,
        // compared to one decimal.
        Assert.Equal(before - 0.75f - 0.3f, Player.powerups.shieldTimer, 1);
        Assert.NotNull(GameObject.Find("Shield_Break(Clone)"));
        // The break effect is gone within half a second.
        Host.Run(0.5f);
        Assert.Null(GameObject.Find("Shield_Break(Clone)"));
    }

    [Fact]
    public void ASpeedBoostSpeedsUpBreaksObstaclesAndPlaysItsSounds()
    {
        PlayWith(1);
        Host.Run(0.3f);

        Assert.True(Player.powerups.speedBstActive);
        // The flag must be set on the dummy's control as well as on the player.
        Assert.True(Player.trDummy.GetComponent<SCR_PlayerControl>().powerups.speedBstActive);
        Assert.Equal(Color.green, Player.GetComponent<SpriteRenderer>().color);
        Assert.Equal(Color.green, Player.powerups.centerPieces[31].color);
        Assert.Equal("SpeedBoost_Start", GameObject.Find("Powerup_SpeedBoost").GetComponent<AudioSource>().clip.name);
        Assert.Equal(1f, PlayerPrefs.GetFloat("Powerup1Use"));
        float timer = Player.timer;
        Host.Run(1);
        // In one second the timer moves speedMult plus one, one unit more than speedMult alone.
        Assert.Equal(Player.speedMult + 1, Player.timer - timer, 1);
        Assert.Equal("SpeedBoost_Loop", GameObject.Find("Powerup_SpeedBoost").GetComponent<AudioSource>().clip.name);
        float boost = Player.powerups.speedBstTimer;
        PlaceAhead(SCR_Op_Collectables.current.GetPooledObjectObs());

        Host.Run(0.2f);

        Assert.False(scene.overlord.isDeathMenu);
        // The boost timer counts up: an obstacle hit adds 0.4 and the 0.2 seconds add too, so 1.0
        // becomes 1.6.
        Assert.Equal(boost + 0.4f + 0.2f, Player.powerups.speedBstTimer, 1);
    }

    [Fact]
    public void AnExplosionClearsTheObstaclesOnScreen()
    {
        // It is taken from the pool before the run starts, then placed three timer units ahead on
        // the orbit at radius 1.65.
        GameObject far = SCR_Op_Collectables.current.GetPooledObjectObs();
        PlayWith(2);
        far.transform.position = PulsatorScene.Orbit(Player.timer + 3, 1.65f);
        far.SetActive(true);

        Host.Run(1);

        Assert.False(far.activeSelf);
        Assert.Equal(1f, PlayerPrefs.GetFloat("Powerup2Use"));
        Assert.False(scene.overlord.isDeathMenu);
    }

    [Fact]
    public void AMachineGunFiresBulletsThatBreakObstaclesAhead()
    {
        PlayWith(3);
        Host.Run(0.3f);
        Assert.Equal(new Color(1, 0.43f, 0, 1), Player.GetComponent<SpriteRenderer>().color);
        GameObject obstacle = SCR_Op_Collectables.current.GetPooledObjectObs();
        // It is placed 1.2 timer units ahead on the player's own radius, in the path of the
        // bullets.
        obstacle.transform.position = PulsatorScene.Orbit(Player.timer + 1.2f, Player.width);
        obstacle.SetActive(true);

        Host.Run(0.6f);

        Assert.False(obstacle.activeSelf);
        Assert.False(scene.overlord.isDeathMenu);
        Assert.NotEmpty(Host.objects.Where(o => o.name == "MG_Bullet(Clone)"));
        Assert.True(Player.powerups.mgActive < 10);
        Assert.Equal(1f, PlayerPrefs.GetFloat("Powerup3Use"));
    }

    [Fact]
    public void AMagnetPullsRingsToThePlayer()
    {
        PlayWith(4);
        Host.Run(0.3f);
        GameObject ring = SCR_Op_Collectables.current.GetPooledObjectCol();
        // The ring sits off the player's radius at 0.75, so collecting it within 1.5 seconds shows
        // the pull.
        ring.transform.position = PulsatorScene.Orbit(Player.timer + 2, 0.75f);
        ring.SetActive(true);

        Host.Run(1.5f);

        Assert.Equal(1f, Player.collected);
        Assert.Equal("Magnet_Loop", GameObject.Find("Powerup_Magnet").GetComponent<AudioSource>().clip.name);
        Assert.Equal(1f, PlayerPrefs.GetFloat("Powerup4Use"));
    }

    [Fact]
    public void HeartsTurnAnObstacleOfEachSpawnerIntoARing()
    {
        SCR_SpawnControl spawner = scene.spawners[2];
        GameObject hearts = PlayWith(5);
        GameObject obstacle = SCR_Op_Collectables.current.GetPooledObjectObs();
        // The first obstacle sits in slot 1 of the G04 group and is listed there.
        obstacle.transform.position = spawner.spawnG04.spawnPositions[1].position;
        obstacle.transform.parent = spawner.spawnG04.spawnHolders[1];
        obstacle.SetActive(true);
        spawner.spawnG04.activeSpawns[1] = obstacle.transform;
        GameObject second = SCR_Op_Collectables.current.GetPooledObjectObs();
        // The second sits at position and holder 3 of G02 but is listed in activeSpawns[0]. The
        // asserts then show that the new ring takes the obstacle's place and parent, not the
        // slot's.
        second.transform.position = spawner.spawnG02.spawnPositions[3].position;
        second.transform.parent = spawner.spawnG02.spawnHolders[3];
        second.SetActive(true);
        spawner.spawnG02.activeSpawns[0] = second.transform;

        Host.Run(0.3f);

        Assert.False(obstacle.activeSelf);
        Assert.False(second.activeSelf);
        Assert.Equal(spawner.spawnG02.spawnPositions[3].position, spawner.spawnG02.activeSpawns[0].position);
        Assert.Same(spawner.spawnG02.spawnHolders[3], spawner.spawnG02.activeSpawns[0].parent);
        // The listed entry is replaced by an active object tagged Collectable.
        Assert.Equal("Collectable", spawner.spawnG04.activeSpawns[1].gameObject.tag);
        Assert.True(spawner.spawnG04.activeSpawns[1].gameObject.activeSelf);
        Assert.Contains(Host.objects, o => o.name == "Hearts_Effect(Clone)");
        // The pickup is used up, and spawn control is flagged by spawnCntrlDisabled.
        Assert.False(hearts.activeSelf);
        Assert.True(Player.powerups.spawnCntrlDisabled);
        Assert.Equal(1f, PlayerPrefs.GetFloat("Powerup5Use"));
    }

    [Fact]
    public void AUnicornDoublesRingsAndColoursTheBackgroundWithItsSong()
    {
        GameObject unicorn = PlayWith(6);
        Host.Run(0.3f);
        // The pickup swaps the soundtrack, turns on the background effect and brings up the
        // Spectrulizer.
        Assert.Equal("Unicorn", GameObject.Find("Soundtrack").GetComponent<AudioSource>().clip.name);
        Assert.True(GameObject.Find("Background").GetComponent<SCR_UnicornBackground>().enabled);
        Assert.NotNull(GameObject.Find("Spectrulizer"));
        GameObject ring = PlaceAhead(SCR_Op_Collectables.current.GetPooledObjectCol());

        Host.Run(0.3f);

        // One ring counts twice.
        Assert.Equal(2f, Player.collected);
        // what the spawner does with its groups before the player comes round again
        unicorn.GetComponent<SCR_ObjectController>().DespawningFunct();
        ring.GetComponent<SCR_ObjectController>().DespawningFunct();
        // Eight seconds after both are despawned, the plain background and a Track soundtrack are
        // back.
        Host.Run(8);
        Assert.False(GameObject.Find("Background").GetComponent<SCR_UnicornBackground>().enabled);
        Assert.StartsWith("Track", GameObject.Find("Soundtrack").GetComponent<AudioSource>().clip.name);
        Assert.Equal(1f, PlayerPrefs.GetFloat("Powerup6Use"));
    }

    [Fact]
    public void AMysteryGivesOneOfTheOtherPowerups()
    {
        GameObject mystery = PlayWith(7);

        Host.Run(0.3f);

        // Exactly one power-up icon shows, and its index lies in 0 to 6, so the mystery's own
        // number 7 is excluded.
        GameObject shown = Assert.Single(Player.powerups.icons, icon => icon.activeSelf);
        Assert.InRange(System.Array.IndexOf(Player.powerups.icons, shown), 0, 6);
        Assert.False(mystery.GetComponent<SCR_ObjectController>().active.activeSelf);
        Assert.Equal(1f, PlayerPrefs.GetFloat("Powerup7Use"));
        // Only the mystery is saved as used; the power-up it gave keeps a use flag of 0.
        Assert.Equal(0f, PlayerPrefs.GetFloat("Powerup" + System.Array.IndexOf(Player.powerups.icons, shown) + "Use"));
    }
}
