// The start: does Unity's part for the game. Loads scene 0 (the loader, which loads the main scene),
// plays frames and reads the player's input from stdin, one command a line (README lists them).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
    /// <summary>
    /// Name of a UISystemType member. It is parsed on the first frame where GameLauncher.instance
    /// exists, and a name that is not in the enum throws there.
    /// </summary>
    static string ui = "Default";
    static bool uiSet;

    static int Main(string[] args)
    {
        string data = "save";
        // Flags come in pairs, so an unknown flag skips its value, and a final flag with no value
        // is ignored.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--data") data = args[i + 1];
            else if (args[i] == "--ui") ui = args[i + 1];
            else if (args[i] == "--servers") LocalServers.Enabled = args[i + 1] == "on"; // the replacement servers (stubs/Servers)
        }
        Directory.CreateDirectory(data);
        // Set before scene 0 loads, so anything the game writes under persistentDataPath lands in
        // the data folder created just above.
        Application.persistentDataPath = Path.GetFullPath(data);
        SceneManager.LoadScene(0);
        // One frame lets the loader scene start before the first command is read.
        Step(1);
        string line;
        while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // Splits into at most two pieces, so only the command word is split off: "click
            // Panel/Button#2" gives "click" and "Panel/Button#2".
            string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            string arg = words.Length > 1 ? words[1] : "";
            Console.WriteLine("> " + line.Trim());
            switch (words[0])
            {
                case "frames": Step(int.Parse(arg)); break;
                // Seconds become frames at 60 per second, rounded, so "wait 1.5" runs 90 frames.
                case "wait": Step((int)Math.Round(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture) * 60)); break;
                case "click": Click(arg); break;
                case "tap": Touch(TouchPhase.Began); Touch(TouchPhase.Ended); break;
                case "hold":
                    Touch(TouchPhase.Began);
                    // Truncated rather than rounded: "hold 0.5" gives a Began frame, 30 Stationary
                    // frames and an Ended frame, and each Touch call runs one frame.
                    for (int n = (int)(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture) * 60); n > 0 && !EngineLoop.QuitRequested; n--) Touch(TouchPhase.Stationary);
                    Touch(TouchPhase.Ended);
                    break;
                // The argument must be a KeyCode member name written exactly, or Enum.Parse
                // throws.
                case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg)); Step(1); break;
                case "screen": PrintScreen(); break;
                case "pause": EngineLoop.SendApplicationPause(true); break; // the app put away, then brought back
                case "resume": EngineLoop.SendApplicationPause(false); Step(1); break;
                case "quit": Application.Quit(); break;
                default: Console.WriteLine("unknown command: " + words[0]); break;
            }
        }
        return 0;
    }

    static void Step(int frames)
    {
        for (int i = 0; i < frames && !EngineLoop.QuitRequested; i++)
        {
            // Applied once, before the frame runs, as soon as the launcher exists.
            if (!uiSet && GameLauncher.instance != null)
            {
                GameLauncher.instance.gameUISystem = (UISystemType)Enum.Parse(typeof(UISystemType), ui);
                TutorialManager.instance.isOpenTutorial &= GameLauncher.instance.gameUISystem != UISystemType.SkinChange; // the scene's prop tutorial points into the NGUI play view, which the ttb skin never opens
                uiSet = true;
            }
            EngineLoop.Frame();
            PrintProgress();
        }
    }

    // The loaders' progress labels (scene 0's LoadScene, then scene 1's Loading), as they change.
    static string progress;
    static void PrintProgress()
    {
        UILabel label = UnityEngine.Object.FindObjectOfType<LoadScene>()?.lblProgress ?? UnityEngine.Object.FindObjectOfType<Loading>()?.lblProgress;
        // Prints only when the text is non-empty and differs from the last printed text.
        if (label != null && label.text != "" && label.text != progress) Console.WriteLine("loading " + (progress = label.text));
    }

    static void Touch(TouchPhase phase)
    {
        var centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
        // A single finger, id 0, at the screen centre, followed by one frame.
        Input.SetTouches(new UnityEngine.Touch { fingerId = 0, position = centre, phase = phase, tapCount = 1 });
        Step(1);
    }

    static void Click(string path)
    {
        // `click NAME#N`: the Nth of several active objects with that name (list items).
        int n = path.Contains('#') ? int.Parse(path.Substring(path.IndexOf('#') + 1)) : 1;
        string[] parts = path.Split('#')[0].Split('/');
        var found = UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => Matches(t, parts)).ToList();
        // Objects with a Collider are counted first and the Nth of them is taken. When none
        // qualifies, any match is used, but only when N is 1.
        var target = found.Where(t => t.GetComponent<Collider>() != null).Skip(n - 1).FirstOrDefault() ?? (n == 1 ? found.FirstOrDefault() : null);
        if (target == null) { Console.WriteLine("no active object named " + path); return; }
        UICamera.DispatchClick(target.gameObject);
        Step(1);
    }

    static bool Matches(Transform t, string[] parts)
    {
        // Compares from the last name upward through the parents, so the path may start below the
        // root: Panel/Button matches Root/Panel/Button.
        for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
            if (t == null || t.name != parts[i]) return false;
        return true;
    }

    static void PrintScreen()
    {
        var shown = new HashSet<Transform>();
        foreach (var w in UnityEngine.Object.FindObjectsOfType<UIWidget>())
            for (Transform t = w.transform; t != null && shown.Add(t); t = t.parent) { }
        foreach (var root in shown.Where(t => t.parent == null).OrderBy(t => t.name))
            Print(root, 0, shown);
    }

    static void Print(Transform t, int depth, HashSet<Transform> shown)
    {
        string line = new string(' ', depth * 2) + t.name;
        var label = t.GetComponent<UILabel>();
        var sprite = t.GetComponent<UISprite>();
        if (label != null) line += " \"" + label.text + "\"";
        if (sprite != null) line += " [" + sprite.spriteName + "]";
        Console.WriteLine(line);
        // Prints only the children that lead to a widget, indented two spaces per level.
        for (int i = 0; i < t.childCount; i++)
            if (shown.Contains(t.GetChild(i))) Print(t.GetChild(i), depth + 1, shown);
    }
}
