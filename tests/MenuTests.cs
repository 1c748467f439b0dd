/*
 * Drives the Loading and Menu scenes, plus ButtonScript, ObjectPoolScript and EditorButton on
 * objects built in the test. Tests check objects by name, Animator parameters, PlayerPrefs and the
 * loaded level. Any saved progress is written to PlayerPrefs before Engine.Boot.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : Game {

    [Fact]
    public void LoadingShowsTheTitleAfterTheLogoThenTheMenu() {
        Engine.Boot("Loading");
        // The Logo lasts between 1.9 and 2.1 s, an AdScene interstitial is already cached by 1.9
        // s, and the Menu loads by 4.1 s.
        Play("wait 1.9");
        Assert.NotNull(Find("Logo"));
        Assert.Null(Find("Title"));
        Assert.True(ChartboostAndroid.hasCachedInterstitial("AdScene"));
        Play("wait 0.2");
        Assert.Null(Find("Logo"));
        Assert.NotNull(Find("Title"));
        Play("wait 2");
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void ThePickerSelectsAnUnlockedEnemyAndRefusesALockedOne() {
        PlayerPrefs.SetInt("Last Available", 1);
        Engine.Boot("Menu");
        Play("wait 0");
        Rect r = Find("Enemy Select").GetComponent<EnemySelectScript>().rect;
        GameObject second = Find("Enemy Icon 2");

        // The rect is read as a 3 by 3 grid: 1.5/3 across and 0.5/3 down is the centre of the top
        // middle cell. That cell is Enemy Icon 2, which sets Current Enemy 1 and moves the Halo to
        // it.
        Play("click " + At(r, 1.5f / 3f, 0.5f / 3f));
        Assert.Equal(1, PlayerPrefs.GetInt("Current Enemy"));
        Assert.Equal(true, second.GetComponent<Animator>().values["Selected"]);
        Assert.Equal(false, Find("Enemy Icon 1").GetComponent<Animator>().values["Selected"]);
        Assert.Equal(second.transform.position.x, Find("Halo").transform.position.x);

        // The top-right cell is enemy 2, beyond Last Available 1, so neither the pref nor the Halo
        // changes.
        Play("touch " + At(r, 2.5f / 3f, 0.5f / 3f) + " 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("Current Enemy"));
        Assert.Equal(second.transform.position.x, Find("Halo").transform.position.x);
    }

    [Fact]
    public void MenuButtonsPlayClearAndOpenAll() {
        PlayerPrefs.SetInt("Current Enemy", 2);
        PlayerPrefs.SetInt("Last Available", 3);
        PlayerPrefs.SetInt("Victory", 1);
        Engine.Boot("Menu");
        Play("wait 0");
        Assert.Null(Find("Quit"));

        // Key O unlocks all eight without changing the current enemy and reloads the Menu. Clear
        // Progress then zeros all three prefs.
        Play("key O 0.1");
        Assert.Equal(8, PlayerPrefs.GetInt("Last Available"));
        Assert.Equal(2, PlayerPrefs.GetInt("Current Enemy"));
        Assert.Contains("Scene Menu", Output);

        Click("Clear Progress");
        Assert.Equal(0, PlayerPrefs.GetInt("Current Enemy"));
        Assert.Equal(0, PlayerPrefs.GetInt("Last Available"));
        Assert.Equal(0, PlayerPrefs.GetInt("Victory"));
        Assert.Equal("Menu", Application.loadedLevelName);

        Play("wait 0");
        Click("Play");
        Assert.Equal("Main", Application.loadedLevelName);
    }

    [Theory]
    [InlineData(0, "Star", "Victory Star")]
    [InlineData(1, "Victory Star", "Star")]
    public void TheStarShownFollowsTheVictoryFlag(int victory, string shown, string hidden) {
        PlayerPrefs.SetInt("Victory", victory);
        Engine.Boot("Menu");
        Play("wait 0");
        Assert.NotNull(Find(shown));
        Assert.Null(Find(hidden));
    }

    [Fact]
    public void ProgressOutlastsTheRun() {
        Engine.Boot("Menu");
        Play("wait 0\nkey O 0.1");

        // A new run reads the same file afresh.
        string saved = PlayerPrefs.path;
        // PlayerPrefs reloads whenever path differs from the one it last read, so the new path
        // makes it read the copied file afresh.
        PlayerPrefs.path = Path.GetTempFileName();
        File.Copy(saved, PlayerPrefs.path, true);
        File.Delete(saved);
        Engine.Boot("Menu");
        Play("wait 0");
        Assert.Null(Find("Unknown Enemy"));
        Assert.NotNull(Find("Enemy Icon 9"));
    }

    [Fact]
    public void AButtonCountsAReleaseInsideOnceButNotADragOff() {
        Engine.Boot("Menu");
        ButtonScript b = new GameObject("Button").AddComponent<ButtonScript>();
        b.rect = new Rect(0f, 0f, 0.5f, 0.5f);
        Play("wait 0");
        // The rect covers the left half: at a width of 1280, x 1000 lies outside it and x 100
        // inside.
        Vector3 inside = new Vector3(100f, 100f), outside = new Vector3(1000f, 100f);

        Input.SetMouse(true, inside);
        Play("wait 0");
        Assert.True(b.IsPressed());
        Input.SetMouse(false, inside);
        Play("wait 0");
        // A release inside counts as just released for one frame only.
        Assert.True(b.IsJustReleased());
        Play("wait 0");
        Assert.False(b.IsJustReleased());

        Input.SetMouse(true, inside);
        Play("wait 0");
        Input.SetMouse(true, outside);
        Play("wait 0");
        // Dragging off while held clears the press, and the later release outside is not counted.
        Assert.False(b.IsPressed() || b.IsJustReleased());
        Input.SetMouse(false, outside);
        Play("wait 0");
        Assert.False(b.IsJustReleased());
    }

    [Fact]
    public void ThePoolReusesAnInactiveObjectAndAnEditorButtonHidesItself() {
        Engine.Boot("Menu");
        ObjectPoolScript pool = new GameObject("Pool").AddComponent<ObjectPoolScript>();
        pool.prefab = Engine.Prefab("Thing");
        GameObject editor = new GameObject("Editor Button");
        editor.AddComponent<EditorButton>();
        Play("wait 0");
        Assert.False(editor.activeSelf);

        GameObject a = pool.makeObject(), b = pool.makeObject();
        Assert.NotSame(a, b);
        a.SetActive(false);
        // The inactive object is handed back and reactivated, so there are still only two Things.
        Assert.Same(a, pool.makeObject());
        Assert.True(a.activeSelf);
        Assert.Equal(2, Count("Thing"));
    }
}
