/*
 * Drives the boss toward the player each frame by facing it and pushing forward, while turning a
 * separate sprite by one degree per frame.
 */
using UnityEngine;

public class matrioszkaBoss : MonoBehaviour
{
    public float speed;
    Transform player;
    Rigidbody2D rb;
    int r;
    public GameObject sprite;

    // Start is called before the first frame update
    void Start()
    {
        // Adds 30 speed per full nine waves, using integer division: wave 3 adds 0 and wave 18
        // adds 60.
        speed = speed + (((WaveSpawner.wave - WaveSpawner.wave % 9) / 9)*30); 
        player = GameObject.Find("player").GetComponent<Transform>();
        rb = GetComponent<Rigidbody2D>();

    }

    // Update is called once per frame
    void Update()
    {
        Vector3 diff = new Vector3(player.position.x, player.position.y, 0) - transform.position;

        // No force is applied while Time.timeScale is 0, which is how the pauser stops the game.
        if (Time.timeScale > 0)
        {
            rb.AddForce(transform.up * speed);
        }
            
            transform.rotation = Quaternion.LookRotation(Vector3.forward, diff);

        r++;

        sprite.transform.rotation = Quaternion.Euler(0, 0, r);
    }

    float scale = 0.1f;
}
