using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in's state is static: one test at a time, each from a fresh start.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the host's scenes and runs its typed lines, keeping what they print.</summary>
static class Session
{
    static StringWriter output;

    /// <summary>A fresh run of the first scene, after saved settings given as key, value pairs.</summary>
    public static void Start(params object[] prefs)
    {
        Engine.Reset();
        UnityCallSDK.refreshbanner = UnityCallSDK.banner30 = UnityCallSDK.banner60 = UnityCallSDK.finishInitialize = false;
        UnityCallSDK.bannerid = null;
        for (int i = 0; i < prefs.Length; i += 2)
        {
            string key = (string)prefs[i];
            if (prefs[i + 1] is int n) PlayerPrefs.SetInt(key, n);
            else if (prefs[i + 1] is float f) PlayerPrefs.SetFloat(key, f);
            else PlayerPrefs.SetString(key, (string)prefs[i + 1]);
        }
        Console.SetOut(output = new StringWriter());
        Host.Start();
    }

    public static void Menu(params object[] prefs)
    {
        Start(prefs);
        Run("UnityCallSDK SDKCallU3D 802", "wait 0.04");
    }

    public static void Game(params object[] prefs)
    {
        Menu(prefs);
        Run("gameManageMain btnPlay", "wait 0.04");
    }

    /// <summary>What the lines printed.</summary>
    public static string Run(params string[] lines)
    {
        int from = output.GetStringBuilder().Length;
        foreach (string line in lines) Host.Exec(line);
        return output.ToString().Substring(from);
    }

    public static string Printed { get { return output.ToString(); } }
    public static int Count(string text, string part) { return Regex.Matches(text, Regex.Escape(part)).Count; }
    public static GameObject Find(string name) { return Engine.objects.First(o => o.name == name); }
    public static T Get<T>(string name) { return Find(name).GetComponent<T>(); }
    public static string Text(string name) { return Get<Text>(name).text; }
    public static string Price(string box) { return Find(box).transform.Find("price").GetComponent<Text>().text; }
    public static bool Active(string name) { return Find(name).activeInHierarchy; }
    public static int Pref(string key) { return PlayerPrefs.GetInt(key); }
    public static UnityCallSDK Sdk { get { return UnityCallSDK.Instance; } }
}
