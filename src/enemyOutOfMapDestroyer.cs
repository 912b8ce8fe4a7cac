using UnityEngine;

/// <summary>
/// Removes objects that go past 23.5 units on either axis; the check is a square, not a circle.
/// </summary>
public class enemyOutOfMapDestroyer : MonoBehaviour {
    float radius = 23.5f;

    // Update is called once per frame
    void Update()
    {
        // Compares each axis separately.
        if (Mathf.Abs(transform.position.x) > radius || Mathf.Abs(transform.position.y) > radius) {
            Destroy(gameObject);
        }
    }
}
