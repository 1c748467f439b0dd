/*
 * Drives the Main scene, and the scenes it leads to, through Game's helpers. Each test seeds
 * PlayerPrefs if needed, boots, plays commands or single frames, then checks positions, health,
 * health bars, prefs, the loaded level and the console text the stubs print. Objects are found by
 * name or tag in Engine.Scene. Messages such as Move and Hurt are sent straight to the enemy to
 * skip ahead.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class FightTests : Game {

    /// <summary>
    /// LINQ's First throws when no object is tagged Enemy, so call this only after the scene has
    /// booted.
    /// </summary>
    private static GameObject Enemy() {
        return Engine.Scene().First(o => o.CompareTag("Enemy"));
    }

    private static PlayerController Player() {
        return Find("Player").GetComponent<PlayerController>();
    }

    private static GameObject Spawn(GameObject prefab, float x, float y) {
        return (GameObject)Object.Instantiate(prefab, new Vector3(x, y, 0f), Quaternion.identity);
    }

    /// <summary>
    /// Atan2 gives degrees in (-180, 180]; adding 360 and taking the remainder maps that to [0,
    /// 360): straight down (0, -1) gives -90 + 360 = 270, and straight right stays 0.
    /// </summary>
    private static float Angle(Vector3 v) {
        return (Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg + 360f) % 360f;
    }

    [Fact]
    public void TheFightSpawnsTheCurrentEnemyAtGMAndTheCameraKeeps16By9() {
        // Current Enemy 3 shows up as Enemy 4. A 1024x768 (4:3) screen letterboxes the 16:9 view:
        // the height is (4/3)/(16/9) = 0.75, with (1 - 0.75)/2 = 0.125 below it. The wider
        // 2560x1080 screen puts the same 0.75 and 0.125 on width and x.
        PlayerPrefs.SetInt("Last Available", 3);
        PlayerPrefs.SetInt("Current Enemy", 3);
        Screen.width = 1024;
        Screen.height = 768;
        Engine.Boot("Main");
        Play("wait 0");
        GameObject e = Find("Enemy 4");
        Assert.Equal(Find("GM").transform.position.x, e.transform.position.x);
        Assert.Same(Find("Enemy Health").GetComponent<HealthBarScript>(), e.GetComponent<EnemyScript>().healthBar);
        Assert.Equal(0.125f, Camera.main.rect.y, 3);
        Assert.Equal(0.75f, Camera.main.rect.height, 3);

        Screen.width = 2560;
        Screen.height = 1080;
        Play("wait 0");
        Assert.Equal(0.125f, Camera.main.rect.x, 3);
        Assert.Equal(0.75f, Camera.main.rect.width, 3);
    }

    [Fact]
    public void ThePlayerMovesByKeysAndByTheOnScreenArrows() {
        Engine.Boot("Main");
        Play("wait 0");
        Transform p = Find("Player").transform;
        // UpArrow stays held through both horizontal moves. At gives the centre of the arrow's
        // rect in pixels.
        Input.SetKey(KeyCode.UpArrow, true);
        Play("key RightArrow 0.5");
        float x = p.position.x;
        Assert.True(x > -6.9f);
        Play("touch " + At(Find("Left Arrow").GetComponent<ArrowScript>().rect) + " 1");
        Assert.True(p.position.x < x);
        Input.SetKey(KeyCode.UpArrow, false);

        // While the Up Arrow is touched the player drops less than 0.1. Once released, it falls
        // more than 0.5 in half a second under the stub's gravity.
        float y = p.position.y;
        Play("touch " + At(Find("Up Arrow").GetComponent<ArrowScript>().rect) + " 0.5");
        Assert.True(p.position.y > y - 0.1f);
        Play("wait 0.5");
        Assert.True(p.position.y < y - 0.5f);
    }

    [Fact]
    public void ThePlayerFiresEveryIntervalAndAHitHurtsTheEnemyByTheDecayedDamage() {
        Engine.Boot("Main");
        // There are no bullets at 0.45 s, one by 0.55 s and two by 1.05 s.
        Play("wait 0.45");
        Assert.Equal(0, Count("Player Bullet"));
        Play("wait 0.1");
        Assert.Equal(1, Count("Player Bullet"));
        Play("wait 0.5");
        Assert.Equal(2, Count("Player Bullet"));

        // Move puts the enemy at (-3, 0, 0). An Explosion marks the first hit, after which the
        // bar's x scale must lie between 0.901 and 0.92.
        Enemy().SendMessage("Move", new Vector3(-3f, 0f, 0f));
        Until(() => Find("Explosion") != null, 0.5f);
        Play("wait 0.2");
        Assert.InRange(Bar("Enemy Health"), 0.901f, 0.92f);
    }

    [Fact]
    public void TheEnemyMovesThenFiresAPatternPausesAndMovesAgain() {
        Engine.Boot("Main");
        Play("wait 0.1");
        // Out of the enemy's reach, so that the player's bullets miss it.
        Find("Player").transform.position = new Vector3(-7f, 5.5f, 0f);
        EnemyScript e = Enemy().GetComponent<EnemyScript>();
        // The enemy moves, then stops within 5 s at x 4 to 8.3. It fires five shots, is still
        // stopped 0.9 s later, and moves within 0.3 s more without a sixth shot.
        Assert.False(e.IsStopped());
        Until(() => e.IsStopped(), 5f);
        Assert.InRange(e.transform.position.x, 4f, 8.3f);

        Until(() => Shots() == 5, 4f);
        Play("wait 0.9");
        Assert.True(e.IsStopped());
        Until(() => !e.IsStopped(), 0.3f);
        Assert.Equal(5, Shots());
    }

    /// <summary>
    /// Counts the whole captured console, since the sound stub prints each clip; the count covers
    /// every shot since boot.
    /// </summary>
    private int Shots() {
        return Regex.Matches(Output, "Sound enemy fire").Count;
    }

    // The velocities of the first volley of an enemy's pattern.
    private static List<Vector3> FirstVolley(int enemy) {
        PlayerPrefs.SetInt("Last Available", 8);
        PlayerPrefs.SetInt("Current Enemy", enemy);
        Engine.Boot("Main");
        Until(() => Count("Enemy Bullet") > 0, 5f);
        return Engine.Scene().Where(o => o.name == "Enemy Bullet").Select(o => o.rigidbody.velocity).ToList();
    }

    [Fact]
    public void PlayerFireAimsAtThePlayer() {
        List<Vector3> v = FirstVolley(0);
        Vector3 to = Find("Player").transform.position - Find("Enemy Bullet").transform.position;
        // The bullet aims at the player to the nearest degree, at speed 6.
        Assert.Single(v);
        Assert.Equal(Angle(to), Angle(v[0]), 0);
        Assert.Equal(6f, v[0].magnitude, 3);
    }

    [Fact]
    public void RndFireScattersIntoTheLeftHalfWithinItsSpeeds() {
        List<Vector3> v = FirstVolley(1);
        Assert.Equal(2, v.Count);
        // Both bullets point into 90 to 270 degrees at speeds of 4 to 7, with 0.001 of slack.
        Assert.All(v, b => Assert.InRange(Angle(b), 90f, 270f));
        Assert.All(v, b => Assert.InRange(b.magnitude, 3.999f, 7.001f));
    }

    [Fact]
    public void RoundFireSpreadsItsGroupsEvenlyAroundTheCircle() {
        List<float> a = FirstVolley(2).Select(Angle).OrderBy(x => x).ToList();
        // Rounding and then taking % 360 turns 359.6 into 360 and then 0, so a bullet just below
        // straight right still counts as 0.
        Assert.Equal(new[] { 0f, 120f, 240f }, a.Select(x => (float)System.Math.Round(x) % 360f).OrderBy(x => x));
    }

    [Fact]
    public void CosFireCentersItsFirstVolleyOnItsFireAngle() {
        List<Vector3> v = FirstVolley(3);
        // The two bullets sit 15 degrees either side of 180.
        Assert.Equal(new[] { 165f, 195f }, v.Select(b => (float)System.Math.Round(Angle(b))).OrderBy(x => x));
        Assert.All(v, b => Assert.Equal(6f, b.magnitude, 3));
    }

    [Fact]
    public void AnEnemyBulletHurtsThePlayerAndEndsOrDisappearsAfterItsLifetime() {
        Engine.Boot("Main");
        Play("wait 0.1");
        GameObject prefab = Find("GM").GetComponent<GMScript>().enemies[0].GetComponent<PlayerFire>().bulletPrefab;
        PlayerController p = Player();
        // A bullet spawned at (-7, 0) hits the player, 50 to 45 health, and is destroyed; the
        // overloaded == makes it equal null.
        GameObject hit = Spawn(prefab, -7f, 0f);
        GameObject idle = Spawn(prefab, 0f, 5f);
        Play("wait 0.1");
        Assert.Equal(45f, p.Health());
        Assert.True(hit == null);
        Assert.Contains("Sound bullet hurt", Output);

        Play("wait 3");
        // The unused bullet gets its Disappear trigger by 3 s and is gone 0.3 s later.
        Assert.Equal(true, idle.GetComponent<Animator>().values["Disappear"]);
        Play("wait 0.3");
        Assert.True(idle == null);
    }

    [Fact]
    public void HomingBulletsSteerToThePlayerAndWanderBulletsKeepTheirSpeed() {
        Engine.Boot("Main");
        Play("wait 0.1");
        GMScript gm = Find("GM").GetComponent<GMScript>();
        GameObject homing = Spawn(gm.enemies[4].GetComponent<RndFire>().bulletPrefab, 0f, 4f);
        GameObject wander = Spawn(gm.enemies[5].GetComponent<RoundFire>().bulletPrefab, 0f, -3f);
        Play("wait 1");
        Vector3 v = homing.rigidbody.velocity, to = Find("Player").transform.position - homing.transform.position;
        // A cosine above 0.95 means less than about 18 degrees between the homing bullet's
        // velocity and the direction to the player.
        Assert.True((v.x * to.x + v.y * to.y) / (v.magnitude * to.magnitude) > 0.95f);
        Assert.InRange(wander.rigidbody.velocity.magnitude, 0.5f, 3.001f);
        Play("wait 1.5");
        Assert.InRange(wander.rigidbody.velocity.magnitude, 2f, 3.001f);
    }

    [Fact]
    public void AnEnemyByContactAndWormsWithACoolDownHurtAndDeathBringsRestart() {
        Engine.Boot("Main");
        Play("wait 0.1");
        PlayerController p = Player();
        // A kinematic body ignores forces and gravity in the physics stub, so the player stays
        // where it is put.
        p.rigidbody.isKinematic = true;
        Enemy().SendMessage("Move", p.transform.position);
        Play("wait 0.1");
        Assert.Equal(30f, p.Health());

        p.transform.position = new Vector3(0f, -4.8f, 0f);
        Play("wait 0.1");
        // The worm hits for 10, does not hit again within 0.8 s, and hits again by 1.1 s: that gap
        // is the cool down.
        Assert.Equal(20f, p.Health());
        Play("wait 0.8");
        Assert.Equal(20f, p.Health());
        Play("wait 0.3");
        Assert.Equal(10f, p.Health());
        Assert.Null(Find("Restart"));

        Until(() => Find("Restart") != null, 2f);
        Assert.False(p.IsAlive());
        Assert.Equal(true, p.GetComponent<Animator>().values["Death"]);
        Click("Restart");
        Play("wait 0");
        // The restart reloads Main, so the console shows Scene Main twice and the new player has
        // 50 health.
        Assert.Equal(2, Regex.Matches(Output, "Scene Main").Count);
        Assert.Equal(50f, Player().Health());
    }

    [Fact]
    public void BeatingAnEnemyStopsTimeAndNextPassesTheAdSceneToTheNextEnemy() {
        Engine.Boot("Main");
        Play("wait 0.1");
        Enemy().SendMessage("Hurt", 1000f);
        Until(() => Find("Next") != null, 6f);
        Assert.Equal(0f, Time.timeScale);
        Assert.Null(Find("Pause"));
        // GetInt gives 0 for unset keys, so both prefs reaching 1 shows the win advanced and
        // unlocked the next enemy.
        Assert.Equal(1, PlayerPrefs.GetInt("Current Enemy"));
        Assert.Equal(1, PlayerPrefs.GetInt("Last Available"));

        Click("Next");
        Play("wait 0.1");
        Assert.Contains("Ad hasCachedInterstitial: False", Output);
        Assert.Equal("Main", Application.loadedLevelName);
        Assert.NotNull(Find("Enemy 2"));

        // The ad scene asked for an ad on its way out: this time it is shown.
        Enemy().SendMessage("Hurt", 1000f);
        Until(() => Find("Next") != null, 6f);
        // Key N works like Next: the cached ad is shown and Enemy 3 loads.
        Play("key N 0.1");
        Assert.Contains("Ad shown: AdScene", Output);
        Assert.NotNull(Find("Enemy 3"));
        Assert.Equal(2, PlayerPrefs.GetInt("Last Available"));
    }

    [Fact]
    public void BeatingTheLastEnemySavesVictoryAndTheEndLeadsToTheMenu() {
        PlayerPrefs.SetInt("Last Available", 8);
        PlayerPrefs.SetInt("Current Enemy", 8);
        Engine.Boot("Main");
        Play("wait 0.1");
        Enemy().SendMessage("Hurt", 1000f);
        Until(() => Application.loadedLevelName == "TheEnd", 6f);
        Assert.Equal(1, PlayerPrefs.GetInt("Victory"));
        // TheEnd lasts between 6.9 and 7.1 s before the Menu loads.
        Play("wait 6.9");
        Assert.Equal("TheEnd", Application.loadedLevelName);
        Play("wait 0.2");
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void PauseStopsTimePlayResumesAndExitLeadsToTheMenu() {
        Engine.Boot("Main");
        Play("wait 0.6");
        Click("Pause");
        Assert.Equal(0f, Time.timeScale);
        Assert.Null(Find("Pause"));
        float x = Find("Player Bullet").transform.position.x;
        Play("wait 1");
        // With timeScale 0, the bullet's x stays exactly the same over a whole second.
        Assert.Equal(x, Find("Player Bullet").transform.position.x);

        Play("key Space 0.1");
        Assert.Equal(1f, Time.timeScale);
        Assert.NotNull(Find("Pause"));
        Play("key Escape 0.1");
        Assert.Equal("Menu", Application.loadedLevelName);
    }
}
