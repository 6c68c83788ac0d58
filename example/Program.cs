// The host: plays the engine's part for the game's scripts. It registers the scenes, loads the
// splash and then runs the commands read from standard input until they end or the game quits.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        EngineHost.Mobile = true;
        EngineHost.LoadScene(0);
        string line;
        while (!EngineHost.QuitCalled && (line = Console.ReadLine()) != null)
            Console.Write(Run(line));
    }

    /// <summary>
    /// Runs one command: wait S, tap OBJECT METHOD [ARG], key NAME, axis NAME VALUE, net on|off,
    /// look OBJECT, prefs, type OBJECT TEXT, click LABEL or remote KEY VALUE. A tap, key or click is
    /// seen by the frame that follows it. Returns what it prints.
    /// </summary>
    public static string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                return "";
            case "wait":
                EngineHost.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                return "";
            case "tap":
                GameObject target = GameObject.Find(words[1]), arg = words.Length > 3 ? GameObject.Find(words[3]) : null;
                if (target == null || (words.Length > 3 && arg == null))
                    return "no active object " + (target == null ? words[1] : words[3]) + "\n";
                target.SendMessage(words[2], arg);
                EngineHost.Frame();
                return "";
            case "key":
                EngineHost.PressKey(Enum.Parse<KeyCode>(words[1]));
                EngineHost.Frame();
                return "";
            case "axis":
                EngineHost.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
                return "";
            case "net":
                EngineHost.Online = words[1] == "on";
                return "";
            case "look":
                GameObject found = EngineHost.FindAny(words[1]);
                return found == null ? "no object " + words[1] + "\n" : Look(found, (found.activeInHierarchy ? "active" : "inactive") + " " + found.name + Place(found.transform) + "\n");
            case "prefs":
                return string.Concat(EngineHost.Prefs.OrderBy(p => p.Key).Select(p => p.Key + " = " + p.Value + "\n"));
            case "type":
                Text field = GameObject.Find(words[1])?.GetComponent<Text>();
                if (field == null)
                    return "no active text " + words[1] + "\n";
                field.text = Rest(line, 2);
                return "";
            case "click":
                EngineHost.Click(Rest(line, 1));
                EngineHost.Frame();
                return "";
            case "remote":
                EngineHost.SetRemote(words[1], bool.TryParse(words[2], out bool flag) ? flag : int.Parse(words[2], CultureInfo.InvariantCulture));
                return "";
            default:
                return "unknown command: " + line + "\n";
        }
    }

    /// <summary>The line after its first n words.</summary>
    static string Rest(string line, int n) => line.Split(' ', n + 1, StringSplitOptions.RemoveEmptyEntries).ElementAtOrDefault(n) ?? "";

    static string Place(Transform t) => string.Format(CultureInfo.InvariantCulture, " ({0:0.###}, {1:0.###}) rotation {2:0.#} scale {3:0.###}",
        t.position.x, t.position.y, t.rotation.eulerAngles.z, t.localScale.x);

    static string Look(GameObject go, string shown)
    {
        Text text = go.GetComponent<Text>();
        if (text != null && text.text != "")
            shown += "  " + go.name + (go.activeInHierarchy ? "" : " (hidden)") + ": " + text.text + "\n";
        for (int i = 0; i < go.transform.childCount; i++)
            shown = Look(go.transform.GetChild(i).gameObject, shown);
        return shown;
    }
}
