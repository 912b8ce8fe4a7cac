using UnityEngine;

public class circleActivator : MonoBehaviour {
    public Transform player;
    public SpriteRenderer sr;
    public float lightDist;

    // Update is called once per frame
    void Update() {
        // Inside lightDist the sprite becomes fully transparent.
        if (Vector2.Distance(player.position, transform.position) < lightDist) {
            sr.color = new Color(0, 0, 0, 0);
        }

        // Fades in over a band of one unit beyond lightDist plus 0.4.
        float c = Vector2.Distance(player.position, transform.position) - 0.4f - lightDist;
        if ((c>0)&&(c<1)) {
            sr.color = new Color(c, c, c, c);
        }

    }
}
