/*
 * Launches the bullet along its facing on start. On its first collision it shoves any body it
 * struck, hits the player and spawns a shadow if the player was struck, and is then destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class enemyBullet : MonoBehaviour {
    Transform player;
    Rigidbody2D rb;
    public float speed;
    public GameObject shadow;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("player").GetComponent<Transform>();
        rb = GetComponent<Rigidbody2D>();

        rb.AddForce(transform.up * speed);
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.GetComponent<Rigidbody2D>() != null)
        {
            // The shove uses the bullet's own up direction, so the struck body is pushed along the
            // bullet's path.
            collision.transform.GetComponent<Rigidbody2D>().AddForce(transform.up * 1000);
        }

        if (collision.transform.tag == "Player") {
            player.GetComponent<playerHealthManager>().Hit();
            Instantiate(shadow, transform.position, transform.rotation);
        }

        Destroy(gameObject);
    }
}
