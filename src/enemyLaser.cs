/*
 * Stretches a two-point line each frame from this object to the player, as long as the player was
 * found.
 */
using UnityEngine;

public class enemyLaser : MonoBehaviour {
    public LineRenderer lr;
    Transform player;
    void Start()
    {
        player = GameObject.Find("player").transform;
    }
    // Update is called once per frame
    void Update()
    {
        if (player != null)
        {
            lr.SetPosition(0, transform.position);
            lr.SetPosition(1, player.position);
        }
    }
}
