using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in and the game keep static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example host as a player would. Every test starts from a fresh engine and scene.
/// </summary>
static class Play
{
    /// <summary>A fresh lobby with levels up to maxLevel unlocked (saved as JF_MaxLevel).</summary>
    public static void Lobby(int maxLevel = 0, bool firstVisit = true)
    {
        GameData.m_bIsShowBeginBtn = firstVisit;
        Program.Start();
        if (maxLevel > 0)
        {
            PlayerPrefs.SetInt("JF_MaxLevel", maxLevel);
            SceneManager.LoadScene("Lobby_JF");
            EngineHost.Run(0.04f);
        }
    }

    /// <summary>From the lobby into level `level` of the game scene, after its first frames.</summary>
    public static JF_GameCtrl Level(int level)
    {
        Lobby(level, false);
        Assert.True(Click("Level" + level));
        EngineHost.Run(0.1f);
        Assert.Equal("JF_Game", SceneManager.GetActiveScene().name);
        return Find<JF_GameCtrl>("GameCtrl");
    }

    /// <summary>The gaze click on an active button; false when there is none of that name.</summary>
    public static bool Click(string name)
    {
        StringWriter output = new StringWriter();
        Program.Click(name, output);
        return output.ToString().Length == 0;
    }

    public static string Show(string name)
    {
        StringWriter output = new StringWriter();
        Program.Show(name, output);
        return output.ToString();
    }

    public static void Wait(float seconds) { EngineHost.Run(seconds); }

    public static T Find<T>(string name) where T : Component
    {
        GameObject go = GameObject.Find(name);
        return go == null ? null : go.GetComponent<T>();
    }

    public static T[] All<T>() where T : UnityEngine.Object
    {
        return (T[])UnityEngine.Object.FindObjectsOfType(typeof(T));
    }

    /// <summary>Runs frames until the condition holds; false if it did not within the time.</summary>
    public static bool Until(Func<bool> condition, float seconds)
    {
        for (int i = 0; i < seconds / Time.deltaTime; i++)
        {
            if (condition()) return true;
            EngineHost.Step();
        }
        return condition();
    }

    /// <summary>What the game logs while the action runs.</summary>
    public static List<string> Logs(Action action)
    {
        List<string> logs = new List<string>();
        Application.LogCallback record = (text, stack, type) => logs.Add(type + ": " + text);
        Application.logMessageReceived += record;
        try { action(); }
        finally { Application.logMessageReceived -= record; }
        return logs;
    }
}
