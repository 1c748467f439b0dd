/*
 * Builds every scene's objects in code. Register hands Engine one builder per scene name, each
 * wrapped by Add so it prints the scene's name first, and it also sets the layer collision matrix
 * once. Engine runs a builder each time its scene loads, after the previous scene's objects were
 * dropped, so each builder starts from nothing and must create and wire everything its scripts
 * reach. The builders create objects with Make, attach scripts and fill their fields with other
 * objects or with prefabs from Engine.Prefab, which stay out of the scene. View turns a box on the
 * plane z = 0 into the viewport rect given to buttons, arrows and the enemy select.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The engine's part in place of scene files: builds, in code, the objects that each scene's
/// scripts look up by name or are wired to. The camera sits at (0, 0, -10), so the plane z = 0
/// shows x from about -10.3 to 10.3 and y from about -5.8 to 5.8.
/// </summary>
public static class Scenes {

    /// <summary>
    /// Layer numbers start at 8 because Unity keeps layers 0 to 7 for its built-in layers; these
    /// numbers matter only through the collision matrix set in Register.
    /// </summary>
    public const int PLAYER = 8;
    public const int PLAYER_BULLET = 9;
    public const int ENEMY = 10;
    public const int ENEMY_BULLET = 11;
    public const int WORM = 12;

    /// <summary>
    /// The camera at z = -10 looks at the plane z = 0 from 10 away, with the 60 degree vertical
    /// field of view of the Camera stub, so half the visible height is 10 × tan 30° ≈ 5.77.
    /// </summary>
    private static readonly float halfHeight = 10f * (float)Math.Tan(30 * Mathf.Deg2Rad);
    /// <summary>
    /// This assumes the 16:9 ratio of the default 1280 × 720 Screen, giving about 10.26. If Screen
    /// is set to another ratio, the rects from View stop matching what the camera shows.
    /// </summary>
    private static readonly float halfWidth = halfHeight * 16f / 9f;

    public static void Register() {
        Add(GScript.LOADING_SCENE, Loading);
        Add(GScript.MENU_SCENE, Menu);
        Add(GScript.MAIN_SCENE, MainScene);
        // The ad scene and the end scene each have a single object carrying its script.
        Add(GScript.AD_SCENE, () => Make("Ad", 0f, 0f).AddComponent<AdSceneScript>());
        Add(GScript.END_SCENE, () => Make("The End", 0f, 0f).AddComponent<TheEndScript>());

        // Only these contacts happen: player bullets with enemies; enemy bullets, worms and
        // enemies with the player.
        int[] layers = { 0, PLAYER, PLAYER_BULLET, ENEMY, ENEMY_BULLET, WORM };
        // This turns off every pair among the listed layers, both orders and each layer with
        // itself, layer 0 included, so the four calls below leave exactly those pairs on. A layer
        // that is left out of this array is not touched by the loop.
        foreach (int a in layers) {
            foreach (int b in layers) Physics.IgnoreLayerCollision(a, b);
        }
        Physics.IgnoreLayerCollision(PLAYER_BULLET, ENEMY, false);
        Physics.IgnoreLayerCollision(PLAYER, ENEMY_BULLET, false);
        Physics.IgnoreLayerCollision(PLAYER, WORM, false);
        Physics.IgnoreLayerCollision(PLAYER, ENEMY, false);
    }

    /// <summary>
    /// Engine.Register keeps one builder per name, so adding the same scene name twice replaces the
    /// earlier builder.
    /// </summary>
    private static void Add(string scene, Action build) {
        Engine.Register(scene, () => {
            Console.WriteLine("Scene " + scene);
            build();
        });
    }

    private static void Loading() {
        LoadingSceneScript s = Make("Loading", 0f, 0f).AddComponent<LoadingSceneScript>();
        s.logo = Make("Logo", 0f, 0f);
        s.title = Make("Title", 0f, 0f);
        // The title is built inactive, so Engine.Scene and the look output leave it out until
        // something activates it.
        s.title.SetActive(false);
        s.logoTime = 2f;
        s.titleTime = 2f;
    }

    private static void Menu() {
        // The camera comes first, so Camera.main can find it during the builds and Starts that
        // follow.
        Camera();
        // This one GScript instance is handed to the clear, open-all and both star scripts below,
        // so they all share it.
        GScript g = Make("G", 0f, 0f).AddComponent<GScript>();
        Make("Menu", 0f, 0f).AddComponent<MenuScript>();

        // Icons 2 apart in rows of 3 from (-6, 3): the rect covers their cells.
        GameObject select = Make("Enemy Select", -6f, 3f);
        Make("Halo", -6f, 3f, select.transform);
        EnemySelectScript s = select.AddComponent<EnemySelectScript>();
        s.hdist = 2f;
        s.vdist = 2f;
        // View(-4, 1, 3, 3) covers x from -7 to -1 and y from -2 to 4. That is about viewport
        // (0.16, 0.33) with size 0.29 × 0.52.
        s.rect = View(-4f, 1f, 3f, 3f);
        // There are nine icons, matching the nine enemies built in Enemies. They are prefabs, so
        // none of them is in the scene until it is copied.
        s.enemies = Enumerable.Range(1, 9).Select(i => Icon("Enemy Icon " + i)).ToArray();
        // The unknown-enemy placeholder is a bare prefab with no components.
        s.unknownEnemy = Engine.Prefab("Unknown Enemy");
        s.buttonSound = new AudioClip("button");

        // Each menu button is two components on one object: the ButtonScript from Button, which
        // holds the rect and the key, and an action script whose button field points back to it.
        ButtonScript play = Button("Play", 4f, 2f, KeyCode.Return);
        play.gameObject.AddComponent<MenuPlayButtonScript>().button = play;
        ButtonScript clear = Button("Clear Progress", 4f, 0f, KeyCode.C);
        ClearProgressScript c = clear.gameObject.AddComponent<ClearProgressScript>();
        c.button = clear;
        c.g = g;
        ButtonScript open = Button("Open All", 4f, -2f, KeyCode.O);
        OpenAllButtonScript o = open.gameObject.AddComponent<OpenAllButtonScript>();
        o.button = open;
        o.g = g;
        ButtonScript quit = Button("Quit", 4f, -4f, KeyCode.Escape);
        quit.gameObject.AddComponent<MenuQuitButtonScript>().button = quit;

        // Both stars sit at (0, -4) and share the same GScript.
        Make("Star", 0f, -4f).AddComponent<Star02Script>().g = g;
        Make("Victory Star", 0f, -4f).AddComponent<VictoryStarScript>().g = g;
    }

    /// <summary>
    /// Because the icon is a prefab, Engine's InScene is false for it, and its behaviours get no
    /// Start or Update until Instantiate copies it into the scene.
    /// </summary>
    private static GameObject Icon(string name) {
        GameObject o = Engine.Prefab(name);
        o.AddComponent<RadioButtonScript>();
        o.AddComponent<Animator>();
        return o;
    }

    private static void MainScene() {
        Camera();
        Make("G", 0f, 0f).AddComponent<GScript>();

        ButtonScript restart = Button("Restart", 0f, 0f, KeyCode.R);
        restart.gameObject.AddComponent<RestartButtonScript>().button = restart;
        ButtonScript exit = Button("Exit", -9f, 5f, KeyCode.Escape);
        exit.gameObject.AddComponent<ExitButtonScript>().button = exit;
        // Pause and Play share the spot (9, 5), and Play is deactivated below, so only Pause shows
        // at first. Each of the two scripts holds the other's object.
        ButtonScript pause = Button("Pause", 9f, 5f, KeyCode.P);
        ButtonScript play = Button("Play", 9f, 5f, KeyCode.Space);
        PauseButtonScript ps = pause.gameObject.AddComponent<PauseButtonScript>();
        ps.button = pause;
        ps.playButton = play.gameObject;
        PlayButtonScript pl = play.gameObject.AddComponent<PlayButtonScript>();
        pl.button = play;
        pl.pauseButton = pause.gameObject;
        // Next sits at (0, 0) like Restart, and both start inactive.
        ButtonScript next = Button("Next", 0f, 0f, KeyCode.N);
        next.gameObject.AddComponent<NextButtonScript>().button = next;

        // This one explosion prefab is the destroyEffect of the player bullet and of all three
        // enemy bullet kinds.
        GameObject effect = Engine.Prefab("Explosion");
        effect.AddComponent<Expl01Script>();

        GameObject gmObj = Make("GM", 7f, 0f);
        GMScript gm = gmObj.AddComponent<GMScript>();
        gm.restartButton = restart.gameObject;
        gm.exitButton = exit.gameObject;
        gm.pauseButton = pause.gameObject;
        gm.playButton = play.gameObject;
        gm.nextButton = next.gameObject;
        gm.enemyHealthBar = HealthBar("Enemy Health", 6f, 5f);
        gm.enemySound = new AudioClip("enemy");
        // These are the nine enemy prefabs, which stay out of the scene until they are copied.
        gm.enemies = Enemies(effect);
        // The sounds component goes on the GM object itself, with two enemy fire clips.
        gmObj.AddComponent<Sounds>().enemyFire = new[] { new AudioClip("enemy fire 1"), new AudioClip("enemy fire 2") };

        // The buttons are deactivated only after all the wiring is done. Engine gives Start and
        // Update only to behaviours whose object is active in the hierarchy, so these scripts stay
        // idle until their objects are activated.
        restart.gameObject.SetActive(false);
        play.gameObject.SetActive(false);
        next.gameObject.SetActive(false);

        Player(effect);

        // One wide sphere whose top lies along the bottom of the screen.
        GameObject worms = Make("Worms", 0f, -55f);
        worms.layer = WORM;
        worms.AddComponent<WormGroupScript>();
        SphereCollider wc = worms.AddComponent<SphereCollider>();
        wc.radius = 50f;
        wc.isTrigger = true;
        for (int i = 0; i < 5; i++) {
            // This makes five worms at x = -8, -4, 0, 4 and 8, y = -5.5, as children of the group.
            // When the group is destroyed, Engine's Kill marks them gone along with it.
            GameObject w = Make("Worm", -8f + 4f * i, -5.5f, worms.transform);
            w.AddComponent<WormScript>();
            w.AddComponent<Animator>();
        }
    }

    // Starts without gravity, which the first move turns on. Holding Up about balances gravity.
    private static void Player(GameObject effect) {
        GameObject p = Make("Player", -7f, 0f);
        p.tag = "Player";
        p.layer = PLAYER;
        PlayerController pc = p.AddComponent<PlayerController>();
        p.AddComponent<Animator>();
        Rigidbody r = p.AddComponent<Rigidbody>();
        r.useGravity = false;
        r.drag = 1f;
        // Freezing z and all rotation keeps the player moving only in the x-y plane the camera
        // shows.
        r.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
        p.AddComponent<SphereCollider>();
        // BulletPos at (-6.3, 0) is 0.7 to the right of the player at (-7, 0).
        Make("BulletPos", -6.3f, 0f, p.transform);

        pc.maxHealth = 50f;
        pc.hforce = 5f;
        pc.vforce = 10f;
        // The player's bar at (-6, 5) mirrors the enemy's bar at (6, 5).
        pc.healthBar = HealthBar("Player Health", -6f, 5f);
        // Left and Right sit at the bottom left and Up at the bottom right. Each ArrowScript gets
        // the viewport rect of a 1.6 × 1.6 square around its own position.
        pc.leftArrow = Arrow("Left Arrow", -9f, -4.5f);
        pc.rightArrow = Arrow("Right Arrow", -7f, -4.5f);
        pc.upArrow = Arrow("Up Arrow", 9f, -4.5f);
        pc.bulletHurtSnd = new AudioClip("bullet hurt");
        pc.wormHurtSnd = new AudioClip("worm hurt");
        pc.enemyHurtSound = new AudioClip("enemy hurt");

        GameObject b = Engine.Prefab("Player Bullet");
        b.layer = PLAYER_BULLET;
        PlayerBullet01Script s = b.AddComponent<PlayerBullet01Script>();
        s.destroyEffect = effect;
        s.hitSnd = new AudioClip("hit");
        Body(b, 0.5f);
        pc.bulletPrefab = b;
    }

    private static GameObject[] Enemies(GameObject effect) {
        // These three bullet prefabs are shared by all nine enemies; Homing and Wander differ from
        // the plain bullet only by their extra script.
        GameObject plain = EnemyBullet("Enemy Bullet", effect);
        GameObject homing = EnemyBullet("Homing Bullet", effect);
        HomingBulletScript h = homing.AddComponent<HomingBulletScript>();
        h.desiredVel = 5f;
        h.maxForce = 3f;
        GameObject wander = EnemyBullet("Wander Bullet", effect);
        wander.AddComponent<WanderBulletScript>();

        GameObject[] enemies = new GameObject[9];
        for (int i = 0; i < enemies.Length; i++) {
            GameObject o = Engine.Prefab("Enemy " + (i + 1));
            o.tag = "Enemy";
            o.layer = ENEMY;
            EnemyScript e = o.AddComponent<EnemyScript>();
            // Health rises by 25 per enemy, from 100 for Enemy 1 to 300 for Enemy 9.
            e.maxHealth = 100f + 25f * i;
            e.deathSnd = new AudioClip("enemy death");
            EnemyAI ai = o.AddComponent<EnemyAI>();
            ai.e = e;
            // Kinematic, so physics forces do not move the enemy.
            o.AddComponent<Rigidbody>().isKinematic = true;
            o.AddComponent<SphereCollider>().radius = 1f;
            Make("BulletPos", -1f, 0f, o.transform);
            // Enemies 1 to 4 get one fire component, 5 to 7 two, 8 three, and the default case,
            // reached only by Enemy 9 (i = 8), four. Each component is added to the enemy
            // separately.
            switch (i) {
                case 0: ai.fireArray = new FireBase[] { Aimed(o, plain, 1) }; break;
                case 1: ai.fireArray = new FireBase[] { Scattered(o, plain, 2) }; break;
                case 2: ai.fireArray = new FireBase[] { Round(o, plain, 1) }; break;
                case 3: ai.fireArray = new FireBase[] { Waved(o, plain, 2) }; break;
                case 4: ai.fireArray = new FireBase[] { Aimed(o, plain, 3), Scattered(o, homing, 1) }; break;
                case 5: ai.fireArray = new FireBase[] { Round(o, wander, 1), Waved(o, plain, 3) }; break;
                case 6: ai.fireArray = new FireBase[] { Aimed(o, homing, 1), Round(o, plain, 2) }; break;
                case 7: ai.fireArray = new FireBase[] { Scattered(o, wander, 3), Waved(o, homing, 2), Aimed(o, plain, 3) }; break;
                default: ai.fireArray = new FireBase[] { Aimed(o, homing, 3), Scattered(o, plain, 3), Round(o, wander, 2), Waved(o, plain, 3) }; break;
            }
            enemies[i] = o;
        }
        return enemies;
    }

    /// <summary>
    /// Each of these four helpers adds one fire component with a fixed speed, shot count and delay;
    /// only the bullet prefab and bulletNum differ from enemy to enemy.
    /// </summary>
    private static PlayerFire Aimed(GameObject o, GameObject bullet, int bulletNum) {
        PlayerFire f = o.AddComponent<PlayerFire>();
        f.bulletPrefab = bullet;
        f.bulletNum = bulletNum;
        f.bulletVel = 6f;
        f.shotNum = 5;
        f.delay = 0.6f;
        return f;
    }

    /// <summary>
    /// Here speed and delay are ranges, 4 to 7 and 0.3 to 0.8, instead of single values.
    /// </summary>
    private static RndFire Scattered(GameObject o, GameObject bullet, int bulletNum) {
        RndFire f = o.AddComponent<RndFire>();
        f.bulletPrefab = bullet;
        f.bulletNum = bulletNum;
        f.bulletVelMin = 4f;
        f.bulletVelMax = 7f;
        f.delayMin = 0.3f;
        f.delayMax = 0.8f;
        return f;
    }

    private static RoundFire Round(GameObject o, GameObject bullet, int bulletNum) {
        RoundFire f = o.AddComponent<RoundFire>();
        f.bulletPrefab = bullet;
        f.bulletNum = bulletNum;
        f.bulletVel = 5f;
        f.shotNum = 6;
        f.delay = 0.5f;
        return f;
    }

    private static CosFire Waved(GameObject o, GameObject bullet, int bulletNum) {
        CosFire f = o.AddComponent<CosFire>();
        f.bulletPrefab = bullet;
        f.bulletNum = bulletNum;
        f.bulletVel = 6f;
        f.shotNum = 8;
        f.delay = 0.4f;
        return f;
    }

    // Its Disappear animation ends by calling DestrObj.
    private static GameObject EnemyBullet(string name, GameObject effect) {
        GameObject b = Engine.Prefab(name);
        b.layer = ENEMY_BULLET;
        b.AddComponent<EnemyBulletScript>().destroyEffect = effect;
        b.AddComponent<Animator>().events["Disappear"] = ("DestrObj", 0.25f);
        b.AddComponent<DestroyScript>();
        Body(b, 0.3f);
        return b;
    }

    /// <summary>
    /// This gives a bullet a rigidbody without gravity and a trigger sphere of the given radius.
    /// </summary>
    private static void Body(GameObject o, float radius) {
        o.AddComponent<Rigidbody>().useGravity = false;
        SphereCollider c = o.AddComponent<SphereCollider>();
        c.radius = radius;
        c.isTrigger = true;
    }

    private static void Camera() {
        GameObject c = Make("Main Camera", 0f, 0f);
        // The position Make gave is replaced so the camera sits 10 in front of the plane z = 0;
        // halfWidth and halfHeight rely on that distance.
        c.transform.position = new Vector3(0f, 0f, -10f);
        // Camera.main searches the active scene objects for this tag and takes the first one with
        // a Camera component.
        c.tag = "MainCamera";
        c.AddComponent<Camera>();
        c.AddComponent<CameraAspect>();
    }

    /// <summary>
    /// The HealthBarScript goes on the outer object, with a child named Health at the same spot.
    /// </summary>
    private static HealthBarScript HealthBar(string name, float x, float y) {
        GameObject o = Make(name, x, y);
        Make("Health", x, y, o.transform);
        return o.AddComponent<HealthBarScript>();
    }

    private static ArrowScript Arrow(string name, float x, float y) {
        ArrowScript a = Make(name, x, y).AddComponent<ArrowScript>();
        a.rect = View(x, y, 0.8f, 0.8f);
        return a;
    }

    private static ButtonScript Button(string name, float x, float y, KeyCode key) {
        ButtonScript b = Make(name, x, y).AddComponent<ButtonScript>();
        // Half sizes 1 × 0.5 make a 2 × 1 box. For Pause at (9, 5) that is x from 8 to 10 and y
        // from 4.5 to 5.5, which is viewport x from 0.89 to 0.99 and y from 0.89 to 0.98.
        b.rect = View(x, y, 1f, 0.5f);
        b.keyCode = key;
        return b;
    }

    // The viewport rect of a box on the plane z = 0, by its center and half sizes.
    private static Rect View(float x, float y, float halfW, float halfH) {
        // World x from -halfWidth to halfWidth maps to 0 to 1, and y likewise. For View(0, 0, 1,
        // 0.5): x = (0 - 1 + 10.26) / 20.53 ≈ 0.45 and width = 1 / 10.26 ≈ 0.097, which is the
        // full box width 2 over the 20.53 span.
        return new Rect((x - halfW + halfWidth) / (2f * halfWidth), (y - halfH + halfHeight) / (2f * halfHeight),
                        halfW / halfWidth, halfH / halfHeight);
    }

    /// <summary>
    /// Every object starts on z = 0, the plane the view sizes and View are worked out for.
    /// </summary>
    private static GameObject Make(string name, float x, float y, Transform parent = null) {
        GameObject o = new GameObject(name);
        o.transform.position = new Vector3(x, y, 0f);
        o.transform.parent = parent;
        return o;
    }
}
