/*
 * Gives each asteroid a random four-cornered shape in Awake, with one corner in each quadrant. The
 * corners are written to the polygon collider, copied to the corner transforms and added to the
 * body's mass. Update then redraws the outline from those transforms every frame, so the line
 * follows them wherever they move.
 */
using System;
using UnityEngine;

public class asteroidShaper : MonoBehaviour {
 
    Vector2[] pos = new Vector2[4];
    private LineRenderer lr; // перамен. с линией
    private PolygonCollider2D cl;
    public Transform[] rogi = new Transform[4];
    public float size;
    private void Awake()
    {
            lr = GetComponent<LineRenderer>();
            cl = GetComponent<PolygonCollider2D>();
            // Corner offsets are bounded by rad, which lies between size/2 and size; pos[0] falls
            // lower-left, 1 lower-right, 2 upper-right and 3 upper-left, giving a four-sided
            // outline in winding order.
            float rad = UnityEngine.Random.Range(size/2, size);
            pos[0].x = UnityEngine.Random.Range(0.00f, -rad);
            pos[0].y = UnityEngine.Random.Range(0.00f, -rad);
            pos[1].x = UnityEngine.Random.Range(0.00f, rad);
            pos[1].y = UnityEngine.Random.Range(0.00f, -rad);
            pos[2].x = UnityEngine.Random.Range(0.00f, rad);
            pos[2].y = UnityEngine.Random.Range(0.00f, rad);
            pos[3].x = UnityEngine.Random.Range(0.00f, -rad);
            pos[3].y = UnityEngine.Random.Range(0.00f, rad);
            cl.SetPath(0, pos);

            for (int i = 0; i <= 3; i++) {
                rogi[i].position = new Vector3(transform.position.x + pos[i].x, transform.position.y + pos[i].y, transform.position.z);
                // Each corner adds 25 per unit of |x|+|y|, so a corner at (-1, -2) adds 75 and
                // wider asteroids are heavier.
                GetComponent<Rigidbody2D>().mass += (Mathf.Abs(pos[i].x)+Mathf.Abs(pos[i].y))*25;
            }

            Color random = new Color(UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value, 255);
            lr.SetColors(random, random);

        // With map type 1 the Rigidbody2D is removed after its mass is set, which leaves only the
        // collider on the asteroid.
        if (PlayerPrefs.GetInt("mapType") == 1) {
            Destroy(GetComponent<Rigidbody2D>());
        }
    }

    private void Update()
    {
        for (int i = 0; i <= 3; i++) {
            lr.SetPosition(i, rogi[i].position);
        }
    }
}
