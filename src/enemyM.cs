/*
 * Moves a chaser enemy at the player. Each frame it pushes along its current facing and then turns
 * to face the player, so it steers over successive frames.
 */
using UnityEngine;

public class enemyM : MonoBehaviour {
    public float speed;
    Transform player;
    private float scale = 0.1f;
    Rigidbody2D rb;

    // Start is called before the first frame update
    void Start()
    {
        // The bonus is wave/9 rounded down, for example 1 extra speed at wave 9.
        speed += (WaveSpawner.wave-WaveSpawner.wave%9)/9;
        player = GameObject.Find("player").GetComponent<Transform>();
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (player != null)
        {
            Vector3 relativePosition = new Vector3(player.position.x, player.position.y, 0) - transform.position;
            if (Time.timeScale >0) {
                rb.AddForce(transform.up * speed);
            }
            transform.rotation = Quaternion.LookRotation(Vector3.forward, relativePosition);
        }
    }
}
