using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the start as a player would: boots the scenes and types commands.</summary>
static class Play
{
    public static readonly List<string> log = new List<string>();

    /// <summary>A new player, with no stored settings or progress.</summary>
    public static void Boot(int levelReached = -1)
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Host.Reset();
        if (levelReached >= 0) PlayerPrefs.SetInt("levelReached", levelReached);
        Start();
    }

    /// <summary>Ends the program as its end of input does, and starts it again.</summary>
    public static void Restart()
    {
        PlayerPrefs.Save();
        Host.Reset();
        Start();
    }

    static void Start()
    {
        log.Clear();
        Host.log = log.Add;
        World.Boot();
    }

    public static void Run(params string[] lines)
    {
        foreach (string line in lines) Commands.Run(line);
    }

    public static void ToLevelSelect() => Run("key space", "wait 4");

    public static void ToPuzzle(int door) => Run("key space", "wait 4", "click Door " + door, "wait 4");

    public static GameObject Find(string name) => GameObject.Find(name);

    public static string Text(string name) =>
        Find(name).GetComponent<Text>()?.text ?? Find(name).GetComponent<TextMeshProUGUI>().text;

    public static bool Shown(string name) => Find(name) != null;

    /// <summary>The lines printed by the commands.</summary>
    public static List<string> Printed(params string[] lines)
    {
        log.Clear();
        Run(lines);
        return new List<string>(log);
    }
}
