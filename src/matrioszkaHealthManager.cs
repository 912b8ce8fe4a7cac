/*
 * Manages health for the splitting boss and its clones, which are told apart by Rigidbody2D mass.
 * The original has mass 100, and each split halves mass, starting health and scale and scales
 * speed by 20/35. When health runs out, Kill splits the body while its mass is above 100 /
 * 2^clones and drops a heart from the full-size one. It advances the wave when the last mass-25
 * piece dies. Bullets call Hit, and starCollisionDetection routes player contacts to
 * PlayerCollision.
 */
using UnityEngine;
using UnityEngine.UI;

public class matrioszkaHealthManager : MonoBehaviour
{
    public int health;
    int h;
    float counter = 0.2f;
    public GameObject particle;
    public GameObject shadow;
    public TrailRenderer trail;
    public int clones;
    public GameObject heart;
    public Collider2D col;
    public GameObject newBossText;

    // Start is called before the first frame update
    void Start()
    {
        // The new-boss notice appears only once. Setting tutorialSize to 1 also makes
        // tutorialsSkipper show four pages instead of three.
        if(PlayerPrefs.GetInt("tutorialSize") == 0)
        {
            PlayerPrefs.SetInt("tutorialSize", 1);
            GameObject t = Instantiate(newBossText, newBossText.transform.position, newBossText.transform.rotation);
            t.transform.parent = GameObject.Find("MainCanvas").transform;
        }
        // Only the original, at mass 100, keeps InstantiateBossTime on. Clones are copies of this
        // object, so their Start sees the halved mass and turns it off.
        if (GetComponent<Rigidbody2D>().mass == 100)
        {
            GetComponent<InstantiateBossTime>().enabled = true;
        }
        else
        {
            GetComponent<InstantiateBossTime>().enabled = false;
        }
        if (GetComponent<Rigidbody2D>().mass < 100)
        {
            GameObject.Find("ObjectiveText").GetComponent<Text>().text = "FINISH CLONES";
        }

        // Adds 2 health per full nine waves, the same pattern matrioszkaBoss uses for speed.
        health = health + (((WaveSpawner.wave - WaveSpawner.wave % 9) / 9) * 2);

        // Pieces of mass 12.5 or less die in one hit.
        if (GetComponent<Rigidbody2D>().mass <= 12.5)
        {
            health = 1;
        }

        // h is the running health; health keeps the starting value, which Clone halves for the
        // next pieces.
        h = health;

        // Trail width follows scale: halved at scale 1, quartered at scale 0.5.
        trail.startWidth *= transform.localScale.x / 2;
    }

    // Update is called once per frame
    void Update()
    {
        if (GetComponent<Rigidbody2D>().mass == 100)
        {
            GameObject.Find("ObjectiveText").GetComponent<Text>().text = "KILL BOSS: " + h; 
        }
       

        // Set every frame while any piece exists, which undoes the false that a dying piece's Kill
        // writes.
        WaveSpawner.bossIn = true;

        // col is enabled once counter has run down from its starting 0.2 seconds; Clone disables
        // it on new pieces.
        if (counter > 0)
        {
            counter -= Time.deltaTime;
        }

        if(counter <= 0)
        {
            col.enabled = true;
        }

        if (h <= 0)
        {
            Kill();
        }
    }

    void Kill()
    {
        Instantiate(particle, transform.position, transform.rotation);

        // Splits while mass exceeds 100 / 2^clones. With clones at 2 the limit is 25, so pieces of
        // mass 100 and 50 split and pieces of mass 25 do not.
        if (GetComponent<Rigidbody2D>().mass > 100/Mathf.Pow(2, clones))
        {
            Clone();
        }

        // Only the full-scale original drops a heart.
        if(transform.localScale.x == 1)
        {       
            Instantiate(heart, transform.position, Quaternion.EulerRotation(0, 0, 0));
        }

        WaveSpawner.bossIn = false;

        // The wave advances when this mass-25 piece is the last object tagged matrioszka.
        if(GameObject.FindGameObjectsWithTag("matrioszka").Length == 1 && GetComponent<Rigidbody2D>().mass == 25)
        {
            WaveSpawner.wave++;
            FindObjectOfType<soundManagerScript>().Play("ohNo");
        }

        Destroy(gameObject);
    }

    public void Hit(int dmg)
    {
        h = h - dmg;

        FindObjectOfType<soundManagerScript>().Play("matrioszkaHit");
    }

    public void PlayerCollision(Collision2D collision)
    {
        

        collision.transform.GetComponent<playerHealthManager>().Hit();

        GameObject sh = Instantiate(shadow, transform.position, transform.rotation);

        sh.transform.localScale = transform.localScale;

        // Knockback scales with this piece's mass: 9000 along transform.up for the original.
        collision.transform.GetComponent<Rigidbody2D>().AddForce(transform.up * 90 * GetComponent<Rigidbody2D>().mass);

        // Touching the player also costs this piece one health.
        Hit(1);
    }

    void Clone()
    {
        for(int i = 1; i <=2; i++)
        {
            // The two copies appear 1 and 2 units to the right.
            Vector2 pos = new Vector2(transform.position.x + (i * 1), transform.position.y);
            GameObject m = Instantiate(gameObject, pos, transform.rotation);
            m.GetComponent<Rigidbody2D>().mass = GetComponent<Rigidbody2D>().mass / 2;
            // Speed scales by 20/35, so 35 becomes 20.
            m.GetComponent<matrioszkaBoss>().speed = GetComponent<matrioszkaBoss>().speed/35*20;
            m.GetComponent<Transform>().localScale = new Vector2(transform.localScale.x/2, transform.localScale.y / 2);
            // health is halved, not h, so each piece starts from half of its parent's starting
            // health; its own Start then adds the wave bonus again.
            m.GetComponent<matrioszkaHealthManager>().health = health / 2;
            m.GetComponent<matrioszkaHealthManager>().col.enabled = false;
        }
    }
}
