/*
 * Runs a boss that wanders and turns at random after each delay or collision, and that takes
 * damage only once it has come within 7.35 units of the player. That first approach latches close
 * to true, shows the circle and drops the extra drive force. From then on, if the player stays
 * outside that radius for hurtDelay seconds, the player is hit. Killing the boss drops a heart and
 * advances WaveSpawner's wave.
 */
using UnityEngine;
using UnityEngine.UI;

public class cowardBossScript : MonoBehaviour {
    public float delay;
    float d;
    public float speed;
    public int health;
    public GameObject shadow;
    public GameObject particle;
    public GameObject heart;
    Transform player;
    public float hurtDelay;
    float pH;
    bool close;
    public GameObject circle;
    public GameObject newBossText;
    // Start is called before the first frame update
    void Start() {
        // Shows the new-boss text only at tutorial stage 2 and moves the stage to 3, so the text
        // appears once.
        if (PlayerPrefs.GetInt("tutorialSize") == 2) {
            PlayerPrefs.SetInt("tutorialSize", 3);
            GameObject h = Instantiate(newBossText, newBossText.transform.position, newBossText.transform.rotation);
            h.transform.parent = GameObject.Find("MainCanvas").transform;
        }
        d = delay;
        player = GameObject.Find("player").transform;
        pH = hurtDelay;
        close = false;
        WaveSpawner.bossIn = true;
        // (wave - wave % 9) / 9 is wave/9 rounded down, so at wave 20 it is 2, which adds 4 health
        // and 20 speed.
        health += ((WaveSpawner.wave - WaveSpawner.wave % 9) / 9) * 2;
        speed += ((WaveSpawner.wave - WaveSpawner.wave % 9) / 9) * 10;
    }

    // Update is called once per frame
    void Update() {
        GameObject.Find("ObjectiveText").GetComponent<Text>().text = "KILL BOSS: " + health;
        circle.SetActive(close);
        d -= Time.deltaTime;

        if (Time.timeScale > 0) {
            GetComponent<Rigidbody2D>().AddForce(transform.up * speed);
        }
        if (d <= 0) {
            ChangeDirection();
        }
        if (health <= 0) {
            Kill();
        }
        if (close) {
            // Staying outside 7.35 units drains pH and coming back inside refills it to hurtDelay,
            // so the player is hit only after staying away that long.
            if (Vector2.Distance(player.position, transform.position) > 7.35f) { pH -= Time.deltaTime;}
            else if (Vector2.Distance(player.position, transform.position) < 7.35f) { pH = hurtDelay; }
            if (pH <= 0) {
                player.GetComponent<playerHealthManager>().Hit();
                Instantiate(shadow, transform.position, transform.rotation);
                pH = hurtDelay;
            }
        }
        if (!close) {
            if (Time.timeScale > 0) {
                // Until the player first comes close, this force is added to the base force above,
                // so the boss is pushed with three times speed.
                GetComponent<Rigidbody2D>().AddForce(transform.up * speed * 2);
            }
            if (Vector2.Distance(player.position, transform.position) < 7.35f) {
                close = true;
            }
        }
    }
    void ChangeDirection() {
        // The integer Range gives a turn of 90 to 269 degrees, which always sends the boss
        // somewhat backward.
        transform.Rotate(0, 0, UnityEngine.Random.Range(90, 270));
        d = delay;
    }
    void OnCollisionEnter2D(Collision2D collision) {
        ChangeDirection();
    }
    public void Hit(int dmg) {
        // A hit taken before the boss has come close only plays the sound; once close, the damage
        // also shoves the boss forward at eight times speed.
        if (close) {
            health -= dmg;
            GetComponent<Rigidbody2D>().AddForce(transform.up * speed * 8);
        }
        FindObjectOfType<soundManagerScript>().Play("cowardHit");
    }
    public void Kill() {
        Instantiate(particle, transform.position, transform.rotation);
        Instantiate(heart, transform.position, Quaternion.Euler(0, 0, 0));
        WaveSpawner.bossIn = false;
        // Raising the wave here also raises the wave/9 scaling that other scripts read.
        WaveSpawner.wave += 1;

        FindObjectOfType<soundManagerScript>().Play("ohNo");
        Destroy(gameObject);
    }
}
