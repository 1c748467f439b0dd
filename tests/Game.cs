using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is global: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's own scenes with its commands, with prefs in a temporary file.
/// </summary>
public abstract class Game : IDisposable {
    private readonly TextWriter console = Console.Out;
    private readonly StringWriter output = new StringWriter();

    protected Game() {
        PlayerPrefs.path = Path.GetTempFileName();
        Console.SetOut(output);
        Scenes.Register();
        // Each test starts as a fresh run, with no ad cached.
        if (ChartboostAndroid.hasCachedInterstitial(GScript.AD_SCENE)) ChartboostAndroid.showInterstitial(GScript.AD_SCENE);
        output.GetStringBuilder().Clear();
    }

    public void Dispose() {
        Console.SetOut(console);
        File.Delete(PlayerPrefs.path);
        Screen.width = 1280;
        Screen.height = 720;
    }

    protected string Output { get { return output.ToString(); } }

    protected static void Play(string commands) {
        Program.Run(new StringReader(commands));
    }

    protected static GameObject Find(string name) {
        return GameObject.Find(name);
    }

    protected static int Count(string name) {
        return Engine.Scene().Count(o => o.name == name);
    }

    // Screen pixels of a point in a viewport rect, by fractions of its width and of its height
    // from the top.
    protected static string At(Rect r, float across = 0.5f, float down = 0.5f) {
        return FormattableString.Invariant(
            $"{(r.x + across * r.width) * Screen.width} {(r.y + r.height - down * r.height) * Screen.height}");
    }

    protected static void Click(string button) {
        Play("click " + At(Find(button).GetComponent<ButtonScript>().rect));
    }

    // Plays frame by frame until done holds, for at most the given seconds.
    protected static void Until(Func<bool> done, float seconds) {
        for (int n = (int)(seconds * 60); n > 0 && !done(); n--) Play("wait 0");
        Assert.True(done());
    }

    protected static float Bar(string name) {
        return Find(name).transform.Find("Health").localScale.x;
    }
}
