// Stand-in for the rest of the Unity 4 engine that the scripts use: Time, Application, PlayerPrefs,
// sound, Animator and Debug. Sounds are printed, not played; an AudioClip is only a name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

public static class Time {
    public static float deltaTime { get; internal set; }
    public static float unscaledDeltaTime { get; internal set; }
    public static float timeScale { get; set; } = 1f;
}

public static class Application {
    public static string loadedLevelName { get { return Engine.loaded; } }

    // Takes effect at the end of the frame.
    public static void LoadLevel(string name) { Engine.pending = name; }

    public static void Quit() { Engine.quit = true; }
}

/// <summary>
/// Kept in a small text file, one key=value a line, so that progress outlasts a run.
/// </summary>
public static class PlayerPrefs {
    public static string path = "playerprefs.txt";
    private static Dictionary<string, int> values;
    private static string loadedFrom;

    private static Dictionary<string, int> Values() {
        if (loadedFrom != path) {
            loadedFrom = path;
            values = File.Exists(path)
                ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                : new Dictionary<string, int>();
        }
        return values;
    }

    public static int GetInt(string key) {
        int v;
        return Values().TryGetValue(key, out v) ? v : 0;
    }

    public static void SetInt(string key, int value) {
        Values()[key] = value;
        File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
    }
}

public class AudioClip : Object {
    public AudioClip(string name) { this.name = name; }
}

public static class AudioSource {
    public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) {
        Console.WriteLine("Sound " + (clip == null ? "none" : clip.name));
    }
}

/// <summary>
/// Keeps the parameters set on it. For a trigger named in events, it sends that message to its
/// object after the delay (an animation event); the trigger is used up then.
/// </summary>
public class Animator : Component {
    public Dictionary<string, object> values = new Dictionary<string, object>();
    public Dictionary<string, (string message, float delay)> events = new Dictionary<string, (string message, float delay)>();

    public void SetBool(string name, bool value) { values[name] = value; }
    public void SetInteger(string name, int value) { values[name] = value; }

    public void SetTrigger(string name) {
        (string message, float delay) e;
        if (values.ContainsKey(name)) return;
        values[name] = true;
        if (events.TryGetValue(name, out e)) {
            Engine.After(e.delay, gameObject, () => {
                values.Remove(name);
                gameObject.SendMessage(e.message);
            });
        }
    }

    internal override void Copied() { values = new Dictionary<string, object>(values); }
}

public static class Debug {
    public static void Log(object message) { Console.WriteLine(message); }
}
}
