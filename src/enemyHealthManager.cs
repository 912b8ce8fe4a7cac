/*
 * Tracks an enemy's health with wave scaling and kills the enemy when hits bring it to zero, or at
 * once when it touches the player after damaging them. Each kill counts toward
 * WaveSpawner.enemiesKilled and may drop a heart.
 */
using UnityEngine;

public class enemyHealthManager : MonoBehaviour {
    public int health;
    int h;
    public GameObject particle;
    public GameObject shadow;
    public GameObject heart;
    // Start is called before the first frame update
    void Start()
    {
        // Adds wave/9 rounded down, and h is the working copy that Hit lowers.
        health += (WaveSpawner.wave-WaveSpawner.wave%9)/9;
        h = health;
    }

    // Update is called once per frame
    void Update()
    {
        if (h <= 0) {
            Kill();
        }
    }
    void Kill() {
        Instantiate(particle, transform.position, transform.rotation);
        WaveSpawner.enemiesKilled += 1;

        // Range(0,101) gives 0 to 100, so 6 of the 101 outcomes drop a heart, about 6 percent.
        if (Random.Range(0,101) <= 5) {
            Instantiate(heart, transform.position, Quaternion.Euler(0, 0, 0));
        }

        FindObjectOfType<soundManagerScript>().Play("enemyKilled");
        Destroy(gameObject);
    }
    public void Hit(int dmg) {
        h -= dmg;
    }
    void OnCollisionEnter2D(Collision2D collision) {
        if (collision.transform.tag == "Player") {
            collision.transform.GetComponent<playerHealthManager>().Hit();
            Instantiate(shadow, transform.position, transform.rotation);
            Kill();
        }
    }
}
