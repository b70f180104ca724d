using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test resets the engine stand-in, keeps PlayerPrefs in a fresh temporary folder, and builds
/// what it needs anew: MainScene as the start builds it, or a few plain objects.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly List<string> Log = new List<string>();
    protected readonly StringWriter Shown = new StringWriter();
    protected readonly Player Player;
    readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        PlayerPrefs.Folder = prefs;
        CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;   // the English table, whatever the machine's language
        StandIn.Reset();
        StandIn.Log = Log.Add;
        BulletTime.CancelAll();
        Player = new Player(Shown);
    }

    protected void LoadMainScene()
    {
        // As in a new player process: no fade tiles of a scene gone by (ScreenEffect keeps them in a static list).
        ((System.Collections.IList)typeof(ScreenEffect).GetField("objs", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        MainScene.Register();
        StandIn.LoadScene("MainScene");
    }

    /// <summary>The street after the logos and the start menu (MainUI.Goto_Street), with no opening
    /// story and no fight or pause left by an earlier test.</summary>
    protected void EnterStreet()
    {
        MainData.isFirstGame = false;
        Game.isFighting = false;
        ViewTouch.isTouchable = true;
        LoadMainScene();
        Player.Wait(12);
        Player.Call("UI", "MainUI.Goto_Street", null);
        Player.Wait(2.5f);
    }

    /// <summary>Runs frames until the condition holds, for at most the given seconds.</summary>
    protected static void WaitUntil(Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds && !done(); t += Player.FrameTime) StandIn.Frame(Player.FrameTime);
        Assert.True(done(), "not reached in " + seconds + " s");
    }

    /// <summary>One frame with one finger on the screen, in the given phase (the touch path runs
    /// on a mobile platform).</summary>
    protected static void TouchFrame(int finger, TouchPhase phase, Vector2 at)
    {
        Input.touches = new[] { new Touch { fingerId = finger, phase = phase, position = at } };
        StandIn.Frame(Player.FrameTime);
        Input.touches = new Touch[0];
    }

    protected static string TextAt(string path) { return Player.Find(path).GetComponent<Text>().text; }

    protected static T Make<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

    public void Dispose()
    {
        if (Directory.Exists(prefs)) Directory.Delete(prefs, true);
    }
}
