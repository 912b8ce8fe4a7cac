// The host's part: builds the game's three scenes in code from its scripts, with the fields, names, tags and
// sounds that the scripts read. Art is blank: sprites, clips, particles and shadows are named placeholders.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Engine.Open runs one of these builders with its loading flag set and only then switches on the
/// active root objects, so scripts added through Engine.Add are not woken while their fields are
/// still being filled in.
/// </summary>
public static class Scenes {
    /// <summary>
    /// Layer numbers for the pairs ignored in Register, in order: the player, its bullet template,
    /// the enemy bullet and hook templates, enemies and bosses, and the matrioszka's star child.
    /// </summary>
    public const int PlayerLayer = 8, PlayerShot = 9, EnemyShot = 10, Enemies = 11, Star = 12;
    /// <summary>
    /// Each name becomes one Sound of the sound manager built in Game, in this order, with a
    /// placeholder clip made from the name.
    /// </summary>
    public static readonly string[] Sounds = { "shoot", "collision", "enemyKilled", "enemyShoot", "playerHurt", "heal", "essenceEat",
        "keyboard", "bossTime", "ohNo", "matrioszkaHit", "cowardHit", "magnetoShoot", "magnetoHit", "magnetoHoked" };
    /// <summary>
    /// Names listed here get stackAble set; the rest of Sounds get it cleared.
    /// </summary>
    static readonly string[] Stackable = { "shoot", "collision", "enemyShoot", "essenceEat", "keyboard", "matrioszkaHit", "cowardHit", "magnetoHit" };
    /// <summary>
    /// Holder of the Game scene's templates, made at the start of Game. Prefab and Blank parent
    /// under it, so calling them before that line would attach to an earlier build's holder or to
    /// none.
    /// </summary>
    static Transform prefabs;

    /// <summary>
    /// Host.Start calls this once before opening scene 0, the menu; Engine.Open looks up the
    /// indexes given here.
    /// </summary>
    public static void Register() {
        Screen.width = 1920;
        Screen.height = 1080;
        // What spawns inside its maker does not touch it, as the project's physics settings would have it.
        Physics2D.IgnoreLayerCollision(PlayerLayer, PlayerShot);
        // Enemy bullets and hooks pass through enemies and bosses, and player shots pass through
        // the matrioszka's star.
        Physics2D.IgnoreLayerCollision(EnemyShot, Enemies);
        Physics2D.IgnoreLayerCollision(PlayerShot, Star);
        SceneManager.Register(0, "Menu", Menu);
        SceneManager.Register(1, "LoadingScene", Loading);
        SceneManager.Register(2, "Game", Game);
    }

    /// <summary>
    /// The parent is set before the position, so x and y are offsets from the parent, or world
    /// coordinates for a root object.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0) {
        var g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y);
        return g;
    }

    /// <summary>
    /// Host.OnCanvas looks for a Canvas up the parent chain, so everything under one of these
    /// counts as UI and is left out of Show's position lines.
    /// </summary>
    static GameObject Canvas(string name) {
        GameObject g = Make(name);
        g.AddComponent<Canvas>();
        return g;
    }

    static Text Label(string name, Transform parent, string text = "") {
        Text t = Make(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// The name is what a user types after tap; Host.Tap invokes the first active button with that
    /// name, so when two active buttons share a name only the first one listed is pressed.
    /// </summary>
    static Button Press(string name, Transform parent, Action click) {
        Button b = Make(name, parent).AddComponent<Button>();
        b.onClick.AddListener(click);
        return b;
    }

    static Image Picture(string name, Transform parent, string sprite) {
        Image i = Make(name, parent).AddComponent<Image>();
        i.sprite = new Sprite(sprite);
        return i;
    }

    // Templates lie under an inactive holder, as prefabs outside the scene; their copies are active.
    static GameObject Prefab(string name, float mass, float radius, int layer = 0, string tag = "Untagged", float drag = 1) {
        // A mass of 0 leaves out the Rigidbody2D and a radius of 0 leaves out the
        // CircleCollider2D. The heart (0, 0.5) gets only a collider; the asteroid (1, 0) gets a
        // body and adds its PolygonCollider2D later.
        GameObject g = Make(name, prefabs);
        g.tag = tag;
        g.layer = layer;
        if (mass > 0) {
            var body = g.AddComponent<Rigidbody2D>();
            body.mass = mass;
            body.drag = drag;
        }
        if (radius > 0) g.AddComponent<CircleCollider2D>().radius = radius;
        return g;
    }

    /// <summary>
    /// Placeholder effects: only a given sprite adds an Image, which Show then prints, and lifeTime
    /// goes to DestroyOverTime. Shadows here use 0.3, particles 0.5, the boss banner 2 and the
    /// intros 4.
    /// </summary>
    static GameObject Blank(string name, float lifeTime, string sprite = null) {
        GameObject g = Make(name, prefabs);
        if (sprite != null) g.AddComponent<Image>().sprite = new Sprite(sprite);
        g.AddComponent<DestroyOverTime>().lifeTime = lifeTime;
        return g;
    }

    /// <summary>
    /// Built once in the menu and once for the pause canvas. The panel is an inactive root, so
    /// Engine.Open does not wake its script, while its buttons are already bound to that script's
    /// methods.
    /// </summary>
    static GameObject Tutorial() {
        GameObject panel = Canvas("Tutorial");
        var skipper = panel.AddComponent<tutorialsSkipper>();
        skipper.tutorial = Enumerable.Range(1, 6).Select(i => new Sprite("page" + i)).ToArray();
        skipper.img = Picture("Page", panel.transform, "page1");
        skipper.leftButton = Press("Left", panel.transform, skipper.Previous).gameObject;
        skipper.rightButton = Press("Right", panel.transform, skipper.Next).gameObject;
        skipper.gotIt = Press("GotIt", panel.transform, skipper.Quit).gameObject;
        panel.SetActive(false);
        return panel;
    }

    static void Menu() {
        Transform canvas = Canvas("Menu").transform;
        var menu = canvas.gameObject.AddComponent<mainMenuManager>();
        menu.highScore = Label("HighScore", canvas);
        menu.tutorial = Tutorial();
        Press("Play", canvas, menu.Play);
        Press("Tutorials", canvas, menu.LoadTutorials);
        GameObject settings = Make("SettingsPanel", canvas);
        // The toggle sits under SettingsPanel, which starts inactive, so Host.Tap cannot flip
        // AutoPause until that panel is active.
        menu.autoPauseToggle = Make("AutoPause", settings.transform).AddComponent<Toggle>();
        Press("Settings", canvas, () => menu.ActiveDeactive(settings));
        settings.SetActive(false);
        var map = Make("MapType", canvas).AddComponent<mapTypeScript>();
        map.lightText = Label("LightText", canvas, "LIGHT ASTEROIDS").gameObject;
        map.heavyText = Label("HeavyText", canvas, "HEAVY ASTEROIDS").gameObject;
        map.lightOverlay = Picture("LightOverlay", canvas, "overlay").gameObject;
        map.heavyOverlay = Picture("HeavyOverlay", canvas, "overlay").gameObject;
        Press("Light", canvas, map.AsteroidsLight);
        Press("Heavy", canvas, map.AsteroidsHeavy);
    }

    /// <summary>
    /// The bar starts with a fill of 0, so Show prints it as fill 0.00 until something changes
    /// fillAmount.
    /// </summary>
    static void Loading() {
        Transform canvas = Canvas("Loading").transform;
        Image bar = Make("Bar", canvas).AddComponent<Image>();
        bar.type = Image.Type.Filled;
        bar.fillAmount = 0;
        Make("Loader", canvas).AddComponent<sceneLoader>().img = bar;
    }

    static void Game() {
        prefabs = Make("Prefabs").transform;
        // Deactivating the holder keeps every template inactive in the hierarchy, so their scripts
        // get no callbacks and Show skips them. Engine.Copy makes root copies that keep the
        // template's own active flag, so the copies come out active.
        prefabs.gameObject.SetActive(false);
        Make("SoundManager").AddComponent<soundManagerScript>().sounds = Sounds.Select(n =>
            new Sound { name = n, clip = new AudioClip(n, 0.3f), volume = 1, stackAble = Stackable.Contains(n) }).ToArray();

        // The player is a scene object, not a template: mass 20, drag 1 and a collider of default
        // radius.
        GameObject player = Make("player");
        player.tag = "Player";
        player.layer = PlayerLayer;
        var body = player.AddComponent<Rigidbody2D>();
        body.mass = 20;
        body.drag = 1;
        player.AddComponent<CircleCollider2D>();
        var ship = player.AddComponent<eye>();
        var health = player.AddComponent<playerHealthManager>();
        // The camera is a child of the player, so it moves with the player.
        GameObject cam = Make("Main Camera", player.transform);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>().orthographicSize = 8;
        cam.AddComponent<showFPS>();

        Transform hud = Canvas("MainCanvas").transform;
        var spawner = Make("WaveSpawner").AddComponent<WaveSpawner>();
        spawner.waveText = Label("Wave", hud);
        spawner.timeText = Label("Time", hud);
        spawner.scoreText = Label("Score", hud);
        spawner.highScoreText = Label("HighScore", hud);
        spawner.objectiveText = Label("ObjectiveText", hud);
        Text completed = Label("WaveCompleted", hud);
        completed.gameObject.AddComponent<WaveTextScript>().wave = completed;
        Image energy = Make("Energy", hud).AddComponent<Image>();
        energy.type = Image.Type.Filled;
        // Three heart icons, Health1 to Health3, matching the starting health of 3 given below.
        GameObject[] icons = Enumerable.Range(1, 3).Select(i => Picture("Health" + i, hud, "heart").gameObject).ToArray();
        Button fire = Press("Fire", hud, ship.Shoot);
        var joy = Make("Joystick", hud).AddComponent<joyStick2>();
        joy.joystick = Picture("Stick", joy.transform, "stick").gameObject;
        // The stick image starts hidden; the pauser and the health manager are both given this
        // same object.
        joy.joystick.SetActive(false);
        joy.controll = Make("Control", joy.transform).transform;

        GameObject pause = Canvas("PauseCanvas");
        var manager = pause.AddComponent<Manager>();
        Press("Menu", pause.transform, manager.Request);
        Press("Tutorials", pause.transform, manager.ShowTutorials);
        manager.question = Make("Question", pause.transform);
        Label("Sure", manager.question.transform, "RETURN TO MENU?");
        Press("Yes", manager.question.transform, manager.ReturnToMenu);
        Press("No", manager.question.transform, manager.Cancel);
        manager.question.SetActive(false);
        GameObject over = Canvas("OverCanvas");
        spawner.scoreTextDead = Label("DeadScore", over.transform);
        Press("MainMenu", over.transform, manager.ReturnToMenu);
        over.SetActive(false);
        var pauser = Make("Pauser").AddComponent<pauserScript>();
        pauser.PauseCanvas = pause;
        pauser.joyStick = joy.joystick;
        pauser.tutorial = manager.tutorial = Tutorial();
        pauser.pauseButton = Press("Pause", hud, pauser.PauseUnpause).gameObject;
        pauser.unPauseButton = Press("Unpause", pause.transform, pauser.PauseUnpause).gameObject;
        // Both start inactive, so tap Pause finds no button until a script shows it.
        pauser.pauseButton.SetActive(false);
        pauser.unPauseButton.SetActive(false);
        // The pause canvas is deactivated only after its children are built, so all of them start
        // hidden with it.
        pause.SetActive(false);

        GameObject heart = Prefab("heart", 0, 0.5f);
        heart.GetComponent<Collider2D>().isTrigger = true;
        heart.AddComponent<heartPickup>();
        GameObject bullet = Prefab("bullet", 0.5f, 0.2f, PlayerShot, drag: 0);
        var shot = bullet.AddComponent<PlayerBullet>();
        shot.damage = 1;
        shot.particle = Blank("bulletParticle", 0.5f);
        shot.trail = bullet.AddComponent<TrailRenderer>();
        shot.trail.startWidth = 0.2f;
        bullet.AddComponent<enemyOutOfMapDestroyer>();

        ship.bullet = bullet;
        ship.firePoint = Make("firePoint", player.transform, 0, 0.8f).transform;
        ship.bar = energy;
        ship.shootParticle = Blank("shootParticle", 0.5f);
        ship.essenceCost = 1;
        ship.joyStick = joy.controll;
        ship.PuButton = fire;
        health.health = 3;
        health.healthBar = icons;
        health.shadow = Blank("playerShadow", 0.3f);
        health.OverCanvas = over;
        health.joyStick = joy.joystick;
        health.hitParticle = Blank("hitParticle", 0.5f);
        health.pauseCanvas = pause;

        // Each call makes its own particle and shadow blanks. Every enemy template gets tag enemy,
        // layer Enemies, mass 20, radius 0.5 and health 2, and holds the shared heart template.
        GameObject Enemy(string name) {
            GameObject g = Prefab(name, 20, 0.5f, Enemies, "enemy");
            var h = g.AddComponent<enemyHealthManager>();
            h.health = 2;
            h.particle = Blank("enemyParticle", 0.5f);
            h.shadow = Blank("enemyShadow", 0.3f);
            h.heart = heart;
            g.AddComponent<enemyActivator>();
            g.AddComponent<enemyOutOfMapDestroyer>();
            return g;
        }
        GameObject melee = Enemy("enemyM");
        melee.AddComponent<enemyM>().speed = 60;
        GameObject ranged = Enemy("enemyS");
        var gunner = ranged.AddComponent<enemyS>();
        gunner.range = 6;
        gunner.speed = 60;
        gunner.bullet = Prefab("enemyBullet", 1, 0.2f, EnemyShot, drag: 0);
        var enemyShot = gunner.bullet.AddComponent<enemyBullet>();
        enemyShot.speed = 600;
        enemyShot.shadow = Blank("playerShadow", 0.3f);
        gunner.bullet.AddComponent<enemyOutOfMapDestroyer>();
        // The laser is a child of the ranged template, so each copy carries its own laser, and
        // Engine.Copy points that copy's rayPos at it.
        GameObject laser = Make("laser", ranged.transform);
        laser.AddComponent<enemyLaser>().lr = laser.AddComponent<LineRenderer>();
        gunner.rayPos = laser.transform;

        // All three bosses share this banner template, each with its own colour.
        GameObject banner = Blank("bossBanner", 2, "bossTime");
        GameObject Boss(string name) {
            // A boss's tag is its name. The arrow child tracks its own boss, and in a copy that
            // target is remapped to the copy.
            GameObject g = Prefab(name, 30, 1, Enemies, name);
            Picture("arrow", g.transform, "arrow").gameObject.AddComponent<bossTrackerScript>().target = g.transform;
            return g;
        }
        void Banner(GameObject boss, Color color) {
            var b = boss.AddComponent<InstantiateBossTime>();
            b.text = banner;
            b.color = color;
        }

        GameObject matrioszka = Boss("matrioszka");
        matrioszka.GetComponent<Rigidbody2D>().mass = 100;
        // The star is a child on layer Star with a radius of 1.1, so player shots pass through it.
        GameObject star = Make("star", matrioszka.transform);
        star.layer = Star;
        star.AddComponent<SpriteRenderer>();
        star.AddComponent<CircleCollider2D>().radius = 1.1f;
        var spin = matrioszka.AddComponent<matrioszkaBoss>();
        spin.speed = 300;
        spin.sprite = star;
        var pieces = matrioszka.AddComponent<matrioszkaHealthManager>();
        pieces.health = 6;
        pieces.clones = 2;
        pieces.particle = Blank("bossParticle", 0.5f);
        pieces.shadow = Blank("bossShadow", 0.3f);
        pieces.heart = heart;
        pieces.trail = matrioszka.AddComponent<TrailRenderer>();
        pieces.trail.startWidth = 1;
        pieces.col = matrioszka.GetComponent<Collider2D>();
        pieces.col.enabled = false;
        pieces.newBossText = Blank("matrioszkaIntro", 4, "matrioszkaIntro");
        star.AddComponent<starCollisionDetection>().mhm = pieces;
        Banner(matrioszka, new Color(1, 0, 0));

        GameObject hook = Prefab("hook", 5, 0.3f, EnemyShot, drag: 0);
        var claw = hook.AddComponent<hookScript>();
        claw.shadow = Blank("playerShadow", 0.3f);
        claw.particle = Blank("hookParticle", 0.5f);
        GameObject hooker = Boss("hooker");
        var puller = hooker.AddComponent<hookerBossScript>();
        puller.Hook = hook;
        puller.delay = 2;
        puller.health = 8;
        puller.speed = 150;
        puller.particle = Blank("bossParticle", 0.5f);
        puller.shadow = Blank("bossShadow", 0.3f);
        puller.heart = heart;
        puller.newBossText = Blank("hookerIntro", 4, "hookerIntro");
        hooker.AddComponent<LineRenderer>();
        Banner(hooker, new Color(0, 0, 1));

        // The circle refers to the scene's player; Engine.Copy remaps only parts of the copied
        // tree, so every copy points at this same player.
        GameObject coward = Boss("coward");
        GameObject circle = Make("circle", coward.transform);
        var light = circle.AddComponent<circleActivator>();
        light.sr = circle.AddComponent<SpriteRenderer>();
        light.player = player.transform;
        light.lightDist = 7.35f;
        circle.SetActive(false);
        var runner = coward.AddComponent<cowardBossScript>();
        runner.delay = 2;
        runner.speed = 30;
        runner.health = 10;
        runner.hurtDelay = 3;
        runner.circle = circle;
        runner.particle = Blank("bossParticle", 0.5f);
        runner.shadow = Blank("bossShadow", 0.3f);
        runner.heart = heart;
        runner.newBossText = Blank("cowardIntro", 4, "cowardIntro");
        Banner(coward, new Color(1, 1, 0));

        // Two normal enemy kinds and three bosses; the spawn point is a child of the spawner.
        spawner.enemy = new[] { melee, ranged };
        spawner.boss = new[] { matrioszka, hooker, coward };
        spawner.pos = Make("pos", spawner.transform).transform;
        spawner.radius = 15;
        spawner.enemiesToKillperWave = 1;
        spawner.SpawnDelay = 1.5f;

        // Mass 1 and radius 0 give a body without a circle collider, because the asteroid gets a
        // PolygonCollider2D instead; four corner children fill rogi.
        GameObject rock = Prefab("asteroid", 1, 0);
        rock.AddComponent<LineRenderer>();
        rock.AddComponent<PolygonCollider2D>();
        var shaper = rock.AddComponent<asteroidShaper>();
        shaper.size = 2;
        shaper.rogi = Enumerable.Range(0, 4).Select(i => Make("corner", rock.transform).transform).ToArray();
        var field = Make("Asteroids").AddComponent<spawnAsteroids>();
        field.asteroid = rock;
        field.radius = 20;
        field.pos = Make("pos", field.transform).transform;

        GameObject essence = Prefab("essence", 0, 0.3f);
        essence.GetComponent<Collider2D>().isTrigger = true;
        essence.AddComponent<essence>();
        GameObject frog = Make("essenceFrog", null, 5, 5);
        frog.AddComponent<Rigidbody2D>().mass = 5;
        frog.GetComponent<Rigidbody2D>().drag = 1;
        frog.AddComponent<CircleCollider2D>().radius = 0.4f;
        var frogScript = frog.AddComponent<essenceFrogScript>();
        frogScript.speed = 10;
        frogScript.essence = essence;

        // Each wall is 1 thick and 50 long, centred 24 from the origin. The right wall spans x
        // 23.5 to 24.5 and y -25 to 25, so the four walls enclose a 47 by 47 square and overlap at
        // the corners.
        foreach (var (x, y, w, h) in new[] { (24f, 0f, 1f, 50f), (-24f, 0f, 1f, 50f), (0f, 24f, 50f, 1f), (0f, -24f, 50f, 1f) }) {
            GameObject wall = Make("wall", null, x, y);
            wall.tag = "map";
            wall.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
        }
    }
}
