/*
 * Pushes the frog forward and drops an essence every 0.2 seconds, turning when it collides with
 * anything but the player.
 */
using UnityEngine;

public class essenceFrogScript : MonoBehaviour {
    float d;
    public float speed;
    public GameObject essence;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        d -= Time.deltaTime;
        if (Time.timeScale > 0) {
            GetComponent<Rigidbody2D>().AddForce(transform.up * speed);
        }
        if (d <=0) {
            // Adding to d rather than resetting it keeps the 0.2-second cadence, and since d
            // starts at 0 one essence drops at once.
            d += 0.2f;
            Instantiate(essence, transform.position, transform.rotation);
        }
    }
    void ChangeDirection(Collision2D collision) {
        // Objects tagged map reverse the frog exactly, and other obstacles turn it by 90 to 269
        // degrees.
        if (collision.transform.tag == "map") {
            transform.Rotate(0, 0, 180);
        } else {
            transform.Rotate(0, 0, UnityEngine.Random.Range(90, 270));
        }
    }
    void OnCollisionEnter2D(Collision2D collision) {
        if (collision.transform.tag != "Player") {
            ChangeDirection(collision);
        }
    }
}
