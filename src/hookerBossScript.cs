/*
 * Runs a boss that fires a hook and then pulls itself along to it. Shoot waits delay seconds,
 * spawns the hook, links the hook back to this boss and clears hooked. The hook sets hooked when
 * it lands on anything but the player, or restarts Shoot when it strikes the player. While hooked,
 * Update pulls the boss toward the hook, and within 2 units it destroys the hook and starts the
 * next shot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class hookerBossScript : MonoBehaviour {
    public GameObject Hook;
    GameObject newHook;
    public bool hooked;
    public float delay;
    public int health;
    public GameObject particle;
    public GameObject heart;
    public GameObject shadow;
    LineRenderer lr;
    public float speed;
    public GameObject newBossText;
    // Start is called before the first frame update
    void Start()
    {
        // Shows the new-boss text only at tutorial stage 1 and moves the stage to 2.
        if (PlayerPrefs.GetInt("tutorialSize") == 1) {
            PlayerPrefs.SetInt("tutorialSize", 2);
            GameObject h = Instantiate(newBossText, newBossText.transform.position, newBossText.transform.rotation);
            h.transform.parent = GameObject.Find("MainCanvas").transform;
        }
        health += ((WaveSpawner.wave - WaveSpawner.wave % 9) / 9) * 2;
        // Both bonuses use wave/9 rounded down, so at wave 27 the boss gets 6 more health and 150
        // more speed.
        speed += ((WaveSpawner.wave - WaveSpawner.wave % 9) / 9) * 50;
        StartCoroutine("Shoot");
        WaveSpawner.bossIn = true;
        lr = GetComponent<LineRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        GameObject.Find("ObjectiveText").GetComponent<Text>().text = "KILL BOSS: " + health;
        if (newHook != null) {
            Vector3 relativePosition = new Vector3(newHook.transform.position.x, newHook.transform.position.y, 0) - transform.position;
            transform.rotation = Quaternion.LookRotation(Vector3.forward, relativePosition);
            // Arrival counts only once hooked is set, so a hook still in flight is not destroyed
            // when it passes close to the boss.
            if ((Vector2.Distance(newHook.transform.position, transform.position) <= 2)&&(hooked)) {
                Destroy(newHook);
                StartCoroutine("Shoot");
            }
            if ((hooked)&&(Time.timeScale>0)) {
                GetComponent<Rigidbody2D>().AddForce(transform.up * speed);
            }
            // The line from boss to hook is shown only while a hook exists.
            lr.enabled = true;
                lr.SetPosition(0, transform.position);
                lr.SetPosition(1, newHook.transform.position);
        }
        else if (newHook == null) {
            lr.enabled = false;
        }
        if (health <= 0) {
            Kill();
        }
    }
    IEnumerator Shoot() {
        yield return new WaitForSeconds(delay);
        FindObjectOfType<soundManagerScript>().Play("magnetoShoot");
        newHook = Instantiate(Hook, transform.position, transform.rotation);
        newHook.GetComponent<hookScript>().hbs = this;
        hooked = false;
    }
    public void Hit(int dmg) {
        health-=dmg;
        FindObjectOfType<soundManagerScript>().Play("magnetoHit");
    }
    void Kill() {
        Instantiate(particle, transform.position, transform.rotation);
        Instantiate(heart, transform.position, Quaternion.Euler(0, 0, 0));
        if (newHook != null) {
            Destroy(newHook);
        }
        WaveSpawner.bossIn = false;
        WaveSpawner.wave += 1;
        FindObjectOfType<soundManagerScript>().Play("ohNo");
        Destroy(gameObject);
    }
    void OnCollisionEnter2D(Collision2D collision) {
        if (collision.transform.tag == "Player") {
            collision.transform.GetComponent<playerHealthManager>().Hit();
            // Ramming the player costs both sides: the player is hit and pushed along its own
            // backward direction, and the boss loses 1 health.
            collision.transform.GetComponent<Rigidbody2D>().AddForce(-collision.transform.up * 8000);
            Hit(1);
            Instantiate(shadow, transform.position, transform.rotation);
        }
    }
}
