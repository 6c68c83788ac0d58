using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the program afresh through the host's scenes and commands.</summary>
static class Play
{
    public static void Start(params (string key, int value)[] prefs) => Start(true, prefs);

    /// <summary>The splash, online or not, with these prefs saved beforehand.</summary>
    public static void Start(bool online, params (string key, int value)[] prefs)
    {
        EngineHost.Reset();
        Scenes.Register();
        EngineHost.Online = online;
        foreach (var (key, value) in prefs)
            PlayerPrefs.SetInt(key, value);
        EngineHost.LoadScene(0);
    }

    public static MainMenu Menu(params (string key, int value)[] prefs)
    {
        Start(prefs);
        EngineHost.Run(5.1f);
        return Canvas<MainMenu>();
    }

    public static StartGame Game(bool team, params (string key, int value)[] prefs)
    {
        Menu(prefs);
        Do(team ? "tap Canvas TeamAttack" : "tap Canvas TimeAttack", "wait 0.1");
        return Canvas<StartGame>();
    }

    /// <summary>Loads the menu again, as a return from a round does.</summary>
    public static MainMenu Reload()
    {
        SceneManager.LoadScene(2);
        EngineHost.Run(0.1f);
        return Canvas<MainMenu>();
    }

    public static T Canvas<T>() => GameObject.Find("Canvas").GetComponent<T>();

    public static string Do(params string[] commands) => string.Concat(commands.Select(Program.Run));

    public static bool Printed(string line) => EngineHost.Printed.Contains(line);

    public static int Gems => PlayerPrefs.GetInt("Gems");

    /// <summary>The text of the object of this name in the scene, shown or not.</summary>
    public static string Text(string name) => EngineHost.FindAny(name).GetComponent<UnityEngine.UI.Text>().text;

    public static bool Shown(string name) => EngineHost.FindAny(name).activeInHierarchy;
}
