/*
 * Handles a player bullet's collisions. It pushes any struck rigidbody and deals damage through
 * Hit to objects tagged as enemies or bosses. It then counts a bounce and grows, so it is
 * destroyed on its third collision at the latest.
 */
using UnityEngine;

public class PlayerBullet : MonoBehaviour
{
    public int damage;
    public GameObject particle;
    int bounces;
    public TrailRenderer trail;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        

        if (collision.transform.GetComponent<Rigidbody2D>() != null)
        {
            // The push grows with bounces already made: 5000 on the first contact, 7000 after one
            // bounce and 9000 after two.
            collision.transform.GetComponent<Rigidbody2D>().AddForce(transform.up * (5000 + bounces*2000));
        }

        if (collision.transform.tag == "enemy")
        {
            // Damage also rises by one per earlier bounce, so a bullet with damage 1 that hits
            // after two bounces deals 3.
            collision.transform.GetComponent<enemyHealthManager>().Hit(damage + bounces);
            Destroy(gameObject);
        }
        else if (collision.transform.tag == "matrioszka")
        {
            collision.transform.GetComponent<matrioszkaHealthManager>().Hit(damage + bounces);
            Destroy(gameObject);
        }
        else if (collision.transform.tag == "coward")
        {
            collision.transform.GetComponent<cowardBossScript>().Hit(damage + bounces);
            Destroy(gameObject);
        }
        else if (collision.transform.tag == "hooker")
        {
            collision.transform.GetComponent<hookerBossScript>().Hit(damage + bounces);
            Destroy(gameObject);
        }

       
        // This still runs after a hit above, since Destroy only removes the object at the end of
        // the frame.
        bounces++;

        // Scale is 1 + bounces on x and y: 2 after the first collision and 3 after the second.
        transform.localScale = new Vector3(1 + bounces, 1 + bounces, 1);

        trail.startWidth = trail.startWidth + 0.2f;

        FindObjectOfType<soundManagerScript>().Play("collision");
        
        if(bounces > 2)
        {
            Destroy(gameObject);
        }
    }
}
