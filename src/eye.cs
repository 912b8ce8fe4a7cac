/*
 * Controls the player ship, which faces the joystick's rotation, pushes forward and spends essence
 * to fire. Essence regenerates each frame up to about three shot costs. As it grows it slows the
 * ship and fills the bar, and it enables the power-up button once one shot's worth is stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class eye : MonoBehaviour {
    Rigidbody2D rb;
    float speed;
    public GameObject bullet;
    public Transform firePoint;
    public Image bar;
    Vector2 vel;
    public GameObject shootParticle;
    [HideInInspector]
    public float essence;
    public float essenceCost;
    public Transform joyStick;
    public Button PuButton;

    // Start is called before the first frame update
    void Start() {
        essence = 0;
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update() {
        // Speed is 100 plus 5 for every nine waves, so at wave 18 it is 110.
        speed = 100 + ((WaveSpawner.wave - WaveSpawner.wave % 9) / 9) * 5;
        if (essence >= essenceCost) {
            PuButton.interactable = true;
        }
        else {
            PuButton.interactable = false;
        }
        if (Time.timeScale > 0) {
            // Stored essence lowers thrust; with 30 stored, the force drops by 10.
            rb.AddForce(transform.up * (speed - (essence / 3)));
        }
        transform.rotation = joyStick.rotation;

        // essence
        bar.type = Image.Type.Filled;
        bar.fillMethod = Image.FillMethod.Horizontal;
        bar.fillAmount =  essence / (essenceCost*3);
        // The check comes before the addition, so essence can exceed three costs by up to 0.02,
        // and the gain is per frame rather than per second.
        if (essence <= essenceCost * 3 && Time.timeScale > 0) {
            essence += 0.02f;
        }
    }
    public void Shoot() {
        if (essence >= essenceCost) {
            essence -= essenceCost;
            GameObject newBullet = Instantiate(bullet, firePoint.position, firePoint.rotation);
            newBullet.GetComponent<Rigidbody2D>().AddForce(transform.up * 600);
            // Firing kicks the ship backward with ten times the force given to the bullet.
            rb.AddForce(-transform.up * 6000);
            FindObjectOfType<soundManagerScript>().Play("shoot");
            Instantiate(shootParticle, firePoint.position, firePoint.rotation);
        }
    }
}
