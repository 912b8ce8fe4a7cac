/*
 * Drives a shooting enemy that keeps facing the player, closes in while beyond range, and fires
 * while within it, recoiling backward after each shot.
 */
using UnityEngine;

public class enemyS : MonoBehaviour {
    public float range;
    public float speed;
    Transform player;
    Rigidbody2D rb;
    public float delay;
    public GameObject bullet;
    public Transform rayPos;

    // Start is called before the first frame update
    void Start()
    {
        speed += (WaveSpawner.wave-WaveSpawner.wave%9)/9;
        // The first shot waits 3 seconds whatever the inspector sets, and later shots wait 1.2
        // seconds.
        delay = 3f;
        player = GameObject.Find("player").GetComponent<Transform>();
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (player != null)
        {
            Vector3 relativePosition = new Vector3(player.position.x, player.position.y, 0) - transform.position;
            transform.rotation = Quaternion.LookRotation(Vector3.forward, relativePosition);

            // The timer also runs down while the enemy approaches, so an enemy that has waited
            // long enough fires as soon as it enters range.
            delay -= Time.deltaTime;

            // At a distance of exactly range, neither branch runs.
            if (Vector2.Distance(player.position, transform.position) > range && Time.timeScale >0) {
                rb.AddForce(transform.up * speed);
            }
            else if (Vector2.Distance(player.position, transform.position) < range && Time.timeScale >0) {
                if (delay <= 0) {
                    delay = 1.2f;
                    Shoot();
                }
            }
        }
    }

void Shoot() {
        Instantiate(bullet, transform.position, transform.rotation);
        FindObjectOfType<soundManagerScript>().Play("enemyShoot");
        rb.AddForce(-transform.up * 1500);
}
}
