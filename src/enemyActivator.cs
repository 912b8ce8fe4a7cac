/*
 * Grows a newly spawned enemy from scale 0.1 to 1 with its collider and physics turned off, then
 * turns them on and removes only this component.
 */
using UnityEngine;

public class enemyActivator : MonoBehaviour {
    private float scale;
    private Color cl;
    // Start is called before the first frame update
    void Start()
    {
        scale = 0.1f;
        transform.GetComponent<Collider2D>().enabled = false;
        transform.GetComponent<Rigidbody2D>().simulated = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Scale rises by 0.5 per second, so growth takes about 1.8 seconds.
        if (scale < 1) {scale += Time.deltaTime / 2;
            transform.localScale = new Vector3(scale, scale, scale);
        }

        if (scale >= 1) {
            Born();
        }
    }
    void Born() {
        transform.GetComponent<Collider2D>().enabled = true;
        transform.GetComponent<Rigidbody2D>().simulated = true;
        transform.localScale = new Vector3(1, 1, 1);

        Destroy(this);
    }
}
