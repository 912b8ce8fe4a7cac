using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Opens the example's scenes with clean settings and statics, and drives them as a player would.
static class Play {
    static Play() => Scenes.Register();

    public static void Open(int scene, params (string key, int value)[] prefs) {
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        WaveSpawner.wave = WaveSpawner.enemiesKilled = 0;
        WaveSpawner.bossIn = false;
        WaveSpawner.score = 0;
        Time.timeScale = 1;
        Input.touches = new Touch[0];
        Random.InitState(3);
        Engine.Open(scene);
        Engine.Frame();
        AudioSource.played.Clear();
    }

    // Clears the field of asteroids, the frog and spawns, and holds the ship still, so that only what a test
    // places meets.
    public static void Quiet() {
        foreach (GameObject g in Engine.Active().Where(g => g.GetComponent<asteroidShaper>() != null || g.GetComponent<essence>() != null
                     || g.GetComponent<essenceFrogScript>() != null).ToList()) Object.Destroy(g);
        One<WaveSpawner>().enabled = false;
        Player.GetComponent<Rigidbody2D>().isKinematic = true;
        Engine.Frame();
    }

    public static void Tap(string name) => Assert.Null(Host.Tap(name));
    public static GameObject Named(string name) => GameObject.Find(name);
    public static string Text(string name) => Named(name).GetComponent<Text>().text;
    public static T One<T>() => Object.FindObjectOfType<T>();
    public static int Count<T>() => Engine.Active().Count(g => g.GetComponent<T>() != null);
    public static int Played(string name) => AudioSource.played.Count(n => n == name);
    public static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);
    public static GameObject Heart => One<WaveSpawner>().enemy[0].GetComponent<enemyHealthManager>().heart;
    public static Transform Player => Named("player").transform;
    public static GameObject Spawn(GameObject prefab, Vector3 at) => Object.Instantiate(prefab, at, Quaternion.Euler(0, 0, 0));

    // A player's bullet that appears on the target and meets it at the next step.
    public static void Shoot(GameObject target) {
        Spawn(One<eye>().bullet, target.transform.position);
        Engine.Frame();
    }
}
