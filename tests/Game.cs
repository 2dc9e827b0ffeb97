// Test helper: each test starts from an empty scene and empty PlayerPrefs, builds the example's scene and
// runs its first frame; the score server stand-in runs in-process, reached through http_proxy.
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests run one at a time (see the assembly attribute) because they share the host's scene,
/// PlayerPrefs, the score server and the proxy setting.
/// </summary>
public abstract class Game
{
    public static readonly ScoreServer server;

    protected PulsatorScene scene;

    static Game()
    {
        server = StartServer();
    }

    protected Game()
    {
        Restart(true);
    }

    static ScoreServer StartServer()
    {
        // Port 0 makes the system pick a free port. The probe is stopped so that the score server
        // can bind that port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        ScoreServer started = new ScoreServer();
        started.Start(port);
        // This is set before any request is sent, so the stub's single HttpClient sends score
        // requests to this server.
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
        return started;
    }

    // A restart of the game: a new scene; PlayerPrefs are read again from their file unless wiped.
    protected void Restart(bool wipePrefs = false)
    {
        Host.Clear();
        if (wipePrefs)
        {
            PlayerPrefs.DeleteAll();
        }
        scene = PulsatorScene.Build();
        Host.Frame();
    }

    protected SCR_PlayerControl Player => scene.player;

    protected static string Text(string name) => GameObject.Find(name).GetComponent<UnityEngine.UI.Text>().text;

    // PlayButton, then the fly-out and fly-back until the run has started.
    protected void Play()
    {
        scene.overlord.PlayButton();
        // The wait is capped at 500 frames, so a run that never starts fails the assert below
        // instead of hanging.
        for (int i = 0; i < 500 && !Player.enabled; i++)
        {
            Host.Frame();
        }
        Assert.True(Player.enabled);
    }

    // No spawning during the run, so that only what a test places is on the orbit.
    protected void Quiet()
    {
        foreach (SCR_SpawnControl spawner in scene.spawners)
        {
            spawner.spawnPoint = 1e6f;
        }
    }

    // Drags a power-up menu icon from where it is to a point, as a finger does.
    protected void Drag(SCR_PumIcons icon, Vector3 to)
    {
        Input.mousePosition = icon.transform.position;
        Input.mouseButton = true;
        Host.Run(0.1f);
        Input.mousePosition = to;
        Host.Run(0.1f);
        Input.mouseButton = false;
        Host.Run(0.1f);
    }

    // Puts a pooled object of the run where the player will be in a few frames.
    protected GameObject PlaceAhead(GameObject pooled)
    {
        // timer grows by about speedMult each second, so this is about 0.1 s of travel ahead.
        float angle = Player.timer + Player.speedMult * 0.1f;
        pooled.transform.position = PulsatorScene.Orbit(angle, Player.width);
        pooled.SetActive(true);
        return pooled;
    }
}
