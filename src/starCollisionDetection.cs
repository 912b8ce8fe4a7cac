/*
 * Forwards collisions with Player-tagged objects to the assigned matrioszkaHealthManager's
 * PlayerCollision.
 */
using UnityEngine;

public class starCollisionDetection : MonoBehaviour
{
    public matrioszkaHealthManager mhm;
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.tag == "Player")
        {
            mhm.PlayerCollision(collision);
        }
    }
}
