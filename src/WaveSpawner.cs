/*
 * Runs the wave loop. Each frame it updates the score, time and objective text and spawns regular
 * enemies at a set delay until the wave's kill quota is met. It advances the wave once the quota
 * is met and no tagged enemies remain. Every third wave spawns a boss instead through a coroutine,
 * which sets the static bossIn flag and so blocks spawning until another script clears it. The
 * static wave, enemiesKilled, bossIn and score values are shared with other scripts.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class WaveSpawner : MonoBehaviour
{
    public GameObject[] enemy = new GameObject[2];

    public GameObject[] boss = new GameObject[3];
    
    public float radius;

    public Transform pos;

    public int enemiesToKillperWave;

    /// <summary>
    /// Compared against the wave's quota and reset to zero when the wave advances.
    /// </summary>
    public static int enemiesKilled;

    public static int wave;

    public float SpawnDelay;
    private float delayCounter;

    public static bool bossIn;
    private int bossInt;

    bool spawning;

    public Text waveText;
    public Text timeText;
    public Text scoreText;
    public Text scoreTextDead;
    public Text highScoreText;
    public Text objectiveText;

    public static float score;
    float time;

    // Start is called before the first frame update
    void Start()
    {
        
        wave = 1;
        bossIn = false;
        bossInt = 0;
        time = 0;
        enemiesKilled = 0;
    }


    void Update()
    {
        // Score is only the wave times 100, so it reads 300 during wave 3.
        score = wave * 100;
        scoreText.text = "SCORE: " + score;
        scoreTextDead.text = "SCORE: " + score;
        highScoreText.text = "HIGHSCORE: " + PlayerPrefs.GetFloat("highscore");

        int enemiesInGame = GameObject.FindGameObjectsWithTag("enemy").Length;
        waveText.text = "WAVE: " + wave;

        time += Time.deltaTime;

        float min;
        float sec;

        // Whole minutes and seconds of the rounded time, with two-digit seconds: 65 s shows as 1:05.
        min = (((Mathf.Round(time)) - Mathf.Round(time) % 60) / 60);
        sec = Mathf.Round(time) % 60;

        timeText.text = min + ":" + sec.ToString("00");

        // The quota is enemiesToKillperWave + wave % 9; with a base of 5 it is 6 in wave 1 and
        // back to 5 in wave 9. Spawning also waits while four or more tagged enemies exist or a
        // boss is in.
        if (enemiesKilled < enemiesToKillperWave + wave % 9 && enemiesInGame < 4 && !bossIn)
        {
            delayCounter += Time.deltaTime;
            if (delayCounter >= SpawnDelay) 
            {
                delayCounter = 0f;
                // The spawning flag keeps a second SpawnBoss from starting during the first one's
                // one-second wait, and bossIn only turns true after that wait.
                if (wave % 3 == 0 && !spawning)
                {
                    spawning = true;
                    StartCoroutine("SpawnBoss");
                }
                else
                {
                    Spawn();
                }
            }
        }
        else if (enemiesInGame == 0 && enemiesKilled >= enemiesToKillperWave + wave % 9 && !bossIn)
            {
                enemiesKilled = 0;
                wave++;
            }


        // Objective text is written only on non-boss waves; on boss waves it keeps whatever
        // another script has set.
        if (enemiesKilled < enemiesToKillperWave + wave % 9 && wave % 3 != 0)
        {
            objectiveText.text = "KILL MOBS: " + (enemiesToKillperWave + wave % 9 - enemiesKilled);
        }
        else
        {
            if (enemiesKilled >= enemiesToKillperWave + wave % 9 && enemiesInGame != 0 && wave % 3 != 0)
            {
                objectiveText.text = "FINISH REMAINING MOBS";
            }
        }


    }

    void Spawn()
    {
        // With int bounds the top is excluded, so n is 0 or 1 and picks one of the first two enemy
        // prefabs.
        int n = Random.Range(0, 2);

        // pos is moved along x within plus or minus radius while this object is unrotated. This
        // object is then turned by a random whole angle from 0 to 359, and the spawn uses pos's
        // resulting position and this rotation.
        transform.rotation = Quaternion.Euler(0, 0, 0);
        pos.position = new Vector2(Random.Range(-radius, radius), 0);
        float r = Random.Range(0, 360);
        transform.rotation = Quaternion.Euler(0, 0, r);

        Instantiate(enemy[n], pos.position, transform.rotation);
        
    }

    IEnumerator SpawnBoss()
    {
        spawning = true;
        yield return new WaitForSeconds(1f);
        bossIn = true;
        transform.rotation = Quaternion.Euler(0, 0, 0);
        pos.position = new Vector2(Random.Range(-radius, radius), 0);
        float r = Random.Range(0, 360);
        transform.rotation = Quaternion.Euler(0, 0, r);

        // Bosses cycle through boss[0], boss[1] and boss[2], then back to boss[0].
        Instantiate(boss[bossInt], pos.position, transform.rotation);
        bossInt++;
        if(bossInt > 2)
        {
            bossInt = 0;
        }
        spawning = false;
    }
}
