/*
 * Lets the player collect this essence only while the player's eye essence is below three times
 * the shot cost; otherwise the essence stays.
 */
using UnityEngine;

public class essence : MonoBehaviour {
    void OnTriggerEnter2D(Collider2D collision) {
        if (collision.tag == "Player" && collision.GetComponent<eye>().essence < collision.GetComponent<eye>().essenceCost*3) {
            collision.GetComponent<eye>().essence += 1;
            FindObjectOfType<soundManagerScript>().Play("essenceEat");
            Destroy(gameObject);
        }
    }
}
