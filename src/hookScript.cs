using UnityEngine;

/// <summary>
/// Hook fired by the boss; it flies toward the player and stops on the first thing it touches.
/// </summary>
public class hookScript : MonoBehaviour {
    Transform player;
    public hookerBossScript hbs;
    public GameObject shadow;
    public GameObject particle;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("player").GetComponent<Transform>();
        Vector3 relativePosition = new Vector3(player.position.x, player.position.y, 0) - transform.position;
        transform.rotation = Quaternion.LookRotation(Vector3.forward, relativePosition);
        // A hook fired while paused gets no force and just sits there.
        if (Time.timeScale > 0) {
            GetComponent<Rigidbody2D>().AddForce(transform.up * 4000);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnCollisionEnter2D(Collision2D collision) {
        FindObjectOfType<soundManagerScript>().Play("magnetoHoked");
        if (collision.transform.tag == "Player") {
            collision.transform.GetComponent<playerHealthManager>().Hit();
            // Hitting the player starts the boss's next shot directly, since the hook is destroyed
            // and the distance check can no longer see it.
            hbs.StartCoroutine("Shoot");
            
        Instantiate(shadow, transform.position, transform.rotation);
        Instantiate(particle, transform.position, transform.rotation);
            Destroy(gameObject);
            return;
        }
        // Any other contact freezes the hook and sets hooked, so the boss begins to pull toward it.
        GetComponent<Rigidbody2D>().simulated = false;
        hbs.hooked = true;
    }
}
