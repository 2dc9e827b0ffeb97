// The rules under the menus and the steering: prices and purchases, saved settings, grinding.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Game
{
    [Fact]
    public void TheFirstPowerupIsFreeALockedOneIsRefusedUntilTheTotalScoreCoversIt()
    {
        // No score is given before this drag, yet the power-up is saved as unlocked and counted as
        // owned, so the first one costs nothing.
        Drag(scene.icons[0], scene.holders[0].position);
        Assert.Equal(1, PlayerPrefs.GetInt("PowerupsOwned"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("Powerup0Unlocked"));

        // With one power-up owned, the next costs more than the score on hand. The holder stays
        // empty and the icon goes back to its start.
        Drag(scene.icons[1], scene.holders[1].position);

        Assert.Null(scene.overlord.activepus[1]);
        Assert.Null(scene.icons[1].prevHolder);
        Assert.Equal(scene.icons[1].startingPos.position, scene.icons[1].transform.position);
        Assert.Equal(1, PlayerPrefs.GetInt("PowerupsOwned"));

        // 3000 buys it and leaves 500, so the price at one owned is 2500. The score in memory and
        // its saved copy must agree.
        Player.accScore = 3000;
        Drag(scene.icons[1], scene.holders[1].position);

        Assert.Same(scene.powerups[1], scene.overlord.activepus[1]);
        Assert.Equal(500f, Player.accScore);
        Assert.Equal(500f, PlayerPrefs.GetFloat("AccumulativeScore"));
        Assert.Equal(2, PlayerPrefs.GetInt("PowerupsOwned"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("Powerup1Unlocked"));
        Assert.Equal(1, PlayerPrefs.GetInt("Holder1"));

        // Icon 0 is already owned, so moving it onto the taken holder costs nothing. It replaces
        // icon 1, which returns to its start, and holder 0 is left empty.
        Drag(scene.icons[0], scene.holders[1].position);

        Assert.Same(scene.powerups[0], scene.overlord.activepus[1]);
        Assert.Null(scene.overlord.activepus[0]);
        Assert.Equal(scene.icons[1].startingPos.position, scene.icons[1].transform.position);
        Assert.Equal(500f, Player.accScore);
    }

    [Fact]
    public void ThePriceGrowsWithThePowerupsOwned()
    {
        // At three owned the price is 7500. With 2500 at one owned, both cases fit 2500 per
        // power-up owned, and 8000 covers it, hence the green label.
        PlayerPrefs.SetInt("PowerupsOwned", 3);
        Player.accScore = 8000;
        Host.Run(1.6f);

        Assert.Equal(7500f, scene.icons[5].iconPrice);
        Assert.Equal("7500", GameObject.Find("UI_PUM_Cost").GetComponent<Text>().text);
        Assert.Equal(Color.green, GameObject.Find("UI_PUM_Cost").GetComponent<Text>().color);

        PlayerPrefs.SetInt("PowerupsOwned", 8);
        Host.Run(0.1f);
        Assert.Null(GameObject.Find("UI_PUM_Cost"));
    }

    [Fact]
    public void GyroAndMuteAreSavedAndLoadedAfterTheFirstStart()
    {
        Restart();
        scene.stats.GyroButton();
        scene.stats.MuteButton();

        // Both toggles must come back from saved settings. Mute also sets the listener volume: 0
        // when on and 1 when off.
        Restart();

        Assert.False(scene.stats.gyroOn);
        Assert.True(scene.stats.muteOn);
        Assert.Equal(0f, AudioListener.volume);
        scene.stats.MuteButton();
        Restart();
        Assert.False(scene.stats.muteOn);
        Assert.Equal(1f, AudioListener.volume);
    }

    [Fact]
    public void GrindingStopsWhenThePlayerLeavesTheRingEdge()
    {
        Quiet();
        Play();
        Player.gpOut();
        Host.Run(0.6f);
        Assert.True(Player.isOnRing);
        Assert.NotNull(GameObject.Find("Grinding_Effect"));
        Assert.Equal("Grinding", GameObject.Find("Sound_Grinding").GetComponent<AudioSource>().clip.name);

        Player.UnTouchR();
        Player.gpIn();
        Host.Run(0.3f);
        Player.UnTouchL();
        // Waiting a whole onRingMax after letting go checks that the ring timer is back at 0 and
        // that no death menu has opened.
        Host.Run(Player.onRingMax);

        Assert.False(Player.isOnRing);
        Assert.Equal(0f, Player.onRingTimer);
        Assert.Null(GameObject.Find("Grinding_Effect"));
        Assert.False(scene.overlord.isDeathMenu);
    }
}
