/*
 * Heals the player and is used up only while the player's health is under 3; otherwise the heart
 * stays.
 */
using UnityEngine;

public class heartPickup : MonoBehaviour {
    void OnTriggerEnter2D(Collider2D collision) {
        if ((collision.tag == "Player")&&(collision.GetComponent<playerHealthManager>().health<3)) {
            collision.GetComponent<playerHealthManager>().AddHealth();
            Destroy(gameObject);
        }
    }
}
