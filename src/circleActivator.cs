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

        // Fades in over a thin band beyond lightDist plus 0.4; Color channels run from 0 to 1, so
        // the value reaches full opacity roughly 0.004 units past the start of the band.
        float c = (Vector2.Distance(player.position, transform.position) - 0.4f - lightDist) * 255;
        if ((c>0)&&(c<255)) {
            sr.color = new Color(c, c, c, c);
        }

    }
}
