using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the engine's part: registers the scenes, loads Loading, and runs frames from the commands
/// read on standard input, one a line.
/// </summary>
public static class Program {

    public static void Main() {
        Scenes.Register();
        Engine.Boot(GScript.LOADING_SCENE);
        Run(Console.In);
    }

    // Runs commands until the input ends or the game quits. A line it cannot read is skipped.
    public static void Run(TextReader input) {
        string line;
        while (!Engine.quit && (line = input.ReadLine()) != null) {
            if (!Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries))) {
                Console.WriteLine("Cannot read: " + line);
            }
        }
    }

    private static bool Command(string[] w) {
        float x, y, s;
        KeyCode key;
        if (w.Length == 0) return true;
        if (w[0] == "wait" && w.Length == 2 && Number(w[1], out s)) {
            Frames(s);
        }
        else if (w[0] == "key" && w.Length == 3 && Enum.TryParse(w[1], out key) && Number(w[2], out s)) {
            Input.SetKey(key, true);
            Frames(s);
            Input.SetKey(key, false);
        }
        else if (w[0] == "click" && w.Length == 3 && Number(w[1], out x) && Number(w[2], out y)) {
            Input.SetMouse(true, new Vector3(x, y));
            Frames(0f);
            Input.SetMouse(false, new Vector3(x, y));
            Frames(0f);
        }
        else if (w[0] == "touch" && w.Length == 4 && Number(w[1], out x) && Number(w[2], out y) && Number(w[3], out s)) {
            Touch t = new Touch { position = new Vector2(x, y), phase = TouchPhase.Began };
            for (int n = Math.Max(1, (int)Math.Round(s * 60)); n > 0; n--) {
                Input.touches = new[] { t };
                Frames(0f);
                t.phase = TouchPhase.Stationary;
            }
            t.phase = TouchPhase.Ended;
            Input.touches = new[] { t };
            Frames(0f);
            Input.touches = new Touch[0];
        }
        else if (w[0] == "look" && w.Length == 1) {
            Look();
        }
        else {
            return false;
        }
        return true;
    }

    private static bool Number(string word, out float value) {
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value) && value >= 0f;
    }

    // At least one frame; a frame is 1/60 s.
    private static void Frames(float seconds) {
        for (int n = Math.Max(1, (int)Math.Round(seconds * 60)); n > 0 && !Engine.quit; n--) {
            Engine.Frame();
        }
    }

    // The screen's stand-in: each active object with its position and scale, and its animator's
    // parameters where it has one.
    private static void Look() {
        Console.WriteLine("Scene " + Application.loadedLevelName);
        foreach (GameObject o in Engine.Scene()) {
            Animator a = o.GetComponent<Animator>();
            string values = a == null ? "" : string.Concat(a.values.Select(p => " " + p.Key + "=" + p.Value));
            Console.WriteLine("  " + o.name + " at " + o.transform.position + " scale " + o.transform.localScale + values);
        }
    }
}
