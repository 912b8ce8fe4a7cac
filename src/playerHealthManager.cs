/*
 * Tracks player health up to three, shown by activating the first entries of healthBar. Hit takes
 * one health and starts a 0.2 second window with a white camera background, during which further
 * hits are ignored; AddHealth restores one. When health reaches zero, Update calls Kill, which
 * shows the game-over canvas, stops time, stores a new high score and destroys the player.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class playerHealthManager : MonoBehaviour
{
    public int health;
    public GameObject[] healthBar = new GameObject[3];

    public GameObject shadow;

    public GameObject OverCanvas;
    public GameObject joyStick;

    public GameObject hitParticle;

    bool hitAble;
    public GameObject pauseCanvas;
    void Start()
    {
        // Resets the time scale, since Kill leaves it at 0.
        Time.timeScale = 1;
        hitAble = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (health <= 0)
        {
            Kill();
        }
    }

    void Kill()
    {
        joyStick.SetActive(false);
        OverCanvas.SetActive(true);
        pauseCanvas.SetActive(false);
        // Made kinematic with zero velocity so the body stops in place before the object is
        // destroyed.
        gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
        gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0,0);
        Time.timeScale = 0f;
        // The hit flash stops with this object, so its colour is put back here, and the pauser
        // no longer sets the time or shows the pause screen over the game-over screen.
        Camera.main.GetComponent<Camera>().backgroundColor = Color.black;
        FindObjectOfType<pauserScript>().enabled = false;
        // Compares against WaveSpawner's static score, which is the wave times 100.
        if (PlayerPrefs.GetFloat("highscore") < WaveSpawner.score)
        {
            PlayerPrefs.SetFloat("highscore", WaveSpawner.score);
        }

        Destroy(gameObject);
    }

    public void Hit()
    {
        if (hitAble)
        {
            health--;

            // All three entries are cleared, then entries 0 to health - 1 are shown; with health
            // 2, entries 0 and 1 are shown.
            for (int i = 0; i <= 2; i++)
            {

                healthBar[i].SetActive(false);
            }

            for (int i = 0; i <= health - 1; i++)
            {

                healthBar[i].SetActive(true);

            }
            Instantiate(shadow, transform.position, transform.rotation);
            Instantiate(hitParticle, transform.position, transform.rotation);

            FindObjectOfType<soundManagerScript>().Play("playerHurt");
            StartCoroutine("Hitted");
        }
        
    }

    public IEnumerator Hitted()
    {
        hitAble = false;
        Camera.main.GetComponent<Camera>().backgroundColor = Color.white;
        yield return new WaitForSeconds(0.2f);
        Camera.main.GetComponent<Camera>().backgroundColor = Color.black;
        hitAble = true;
    }

    public void AddHealth()
    {
        // Capped at 3 so the loop below stays within the three entries.
        if (health < 3)
        {
            health++;
        }

        for (int i = 0; i <= 2; i++)
        {
            healthBar[i].SetActive(false);
        }

        for (int i = 0; i <= health - 1; i++)
        {
            healthBar[i].SetActive(true);
        }

        FindObjectOfType<soundManagerScript>().Play("heal");
    }

}
