using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What every test shares: the engine back to no scene and empty PlayerPrefs, the scripts' static
/// state cleared, frames run, buttons clicked, and the proxy setting that points the time server's
/// fixed URL at this machine.
/// </summary>
public abstract class Game
{
    // A free loopback port for the time server stand-in; http_proxy is read once per process.
    protected static readonly int TimePort;
    protected readonly StringWriter log = new StringWriter();

    static Game()
    {
        TimePort = FreePort();
    }

    // The time server stand-in on TimePort, until disposed.
    protected static IDisposable TimeServerRunning()
        => TimeServer.Start("--urls", "http://127.0.0.1:" + TimePort, "--Logging:LogLevel:Default=Warning");

    static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
        return port;
    }

    protected Game()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", null);
        Host.Reset();
        Host.Log = log;
        Console.SetIn(new StringReader(""));
        AdsX2.doubleMoney = false;
        AdsLevelUp.levelUp = false;
        AdsSuperPower.superPower = false;
        UnityAdsScript.pubReload = false;
        GameController.isLose = false;
        GameController.parachute = 0;
        GameController.rateTime = 0;
    }

    protected static void Run(float seconds, float frame = 1f / 60)
    {
        for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / frame)); i++)
        {
            Host.Frame(frame);
        }
    }

    // Frames with the contacts the start's host loop delivers.
    protected static void RunContacts(float seconds)
    {
        for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds * 60)); i++)
        {
            Host.Frame(1f / 60);
            Program.Contacts();
        }
    }

    protected static void Tap()
    {
        Host.SetTouches(new Touch { position = new Vector2(540, 960), phase = TouchPhase.Began });
        RunContacts(0);
        Host.SetTouches();
    }

    protected static int Items() => GameObject.FindGameObjectsWithTag("Player").Length;

    // Runs frames until the condition holds, for waits on a real request; at most a few seconds.
    protected static void RunUntil(Func<bool> condition)
    {
        var end = DateTime.UtcNow.AddSeconds(5);
        while (!condition() && DateTime.UtcNow < end)
        {
            Host.Frame(1f / 60);
            System.Threading.Thread.Sleep(1);
        }
        Assert.True(condition());
    }

    // A scene of the start, by default scene 1 (stage 0), after its first frame.
    protected static void LoadStage(int scene = 1)
    {
        Scenes.Register();
        Host.LoadScene(scene);
        Run(0);
    }

    protected static GameController Controller => Camera.main.GetComponent<GameController>();

    // One piece of an item's debris reaches the "coins" collector.
    protected static void PayOnePiece(int item = 0)
    {
        GameObject[] items = { Controller.Ball, Controller.Carote };
        GameObject scratch = UnityEngine.Object.Instantiate(items[item].GetComponent<PlayerManager>().BallScratch);
        scratch.transform.GetChild(0).SendMessage("OnTriggerEnter2D", Find("coins").GetComponent<Collider2D>());
    }

    protected static GameObject Find(string name) => GameObject.Find(name);

    protected static string TextOf(string name) => Find(name).GetComponent<Text>().text;

    protected static bool Click(string name) => Host.Click(Find(name).GetComponent<Button>());

    protected static T Add<T>(string name, Action<T> wire = null) where T : Component, new()
    {
        T component = null;
        Host.Build(() =>
        {
            component = (Find(name) ?? new GameObject(name)).AddComponent<T>();
            wire?.Invoke(component);
        });
        return component;
    }

    // A script on a button (Image, Button, Animator) whose unset object, Text and Image fields get
    // objects of their own, as a scene would wire them.
    protected static T Wired<T>(string name, Action<T> wire = null) where T : Component, new() => Add<T>(name, c =>
    {
        if (!c.GetComponent<Image>()) c.gameObject.AddComponent<Image>();
        if (!c.GetComponent<Button>()) c.gameObject.AddComponent<Button>();
        if (!c.GetComponent<Animator>()) c.gameObject.AddComponent<Animator>();
        foreach (var field in typeof(T).GetFields().Where(f => f.GetValue(c) == null))
        {
            if (field.FieldType == typeof(GameObject))
                field.SetValue(c, Obj(field.Name, true, typeof(Image), typeof(Text), typeof(Animator), typeof(ParticleSystem)));
            else if (field.FieldType == typeof(Text) || field.FieldType == typeof(Image))
                field.SetValue(c, Obj(field.Name, true, field.FieldType).GetComponent<Graphic>());
        }
        wire?.Invoke(c);
    });

    protected static GameObject Obj(string name, bool active = true, params Type[] components)
    {
        var go = new GameObject(name);
        foreach (var type in components) go.AddComponent(type);
        go.SetActive(active);
        return go;
    }

    // Pairs of floats equal within a tolerance.
    protected class Near : System.Collections.Generic.IEqualityComparer<(float, float)>
    {
        readonly float tolerance;
        public Near(float tolerance) { this.tolerance = tolerance; }
        public bool Equals((float, float) x, (float, float) y) => Math.Abs(x.Item1 - y.Item1) < tolerance && Math.Abs(x.Item2 - y.Item2) < tolerance;
        public int GetHashCode((float, float) obj) => 0;
    }
}
