/*
 * At Awake, places asteroids at random angles and distances around this object and gives each a
 * random size.
 */
using UnityEngine;

public class spawnAsteroids : MonoBehaviour
{
    public GameObject asteroid;
    public int number;
    public float radius;

    public Transform pos;

    void Awake()
    {

        // Overrides the inspector value; the loop spawns number, that is 20 asteroids.
        number = 20;
        
        for(int i = 0; i < number; i++)
        {
            Spawn();
        }
    }

    void Spawn()
    {
        // With int bounds the top is excluded, so size is 1, 2 or 3.
        float m = Random.Range(1, 4);
        transform.rotation = Quaternion.Euler(0, 0, 0);
        // pos is set along x from 2 up to radius, then this object is turned by r, and the
        // asteroid is placed at pos's resulting position.
        pos.position = new Vector2(Random.Range(2f, radius), 0);
        float r = Random.Range(0, 360);
        transform.rotation = Quaternion.Euler(0, 0, r);

        GameObject temp = Instantiate(asteroid, pos.position, Quaternion.Euler(0, 0, 0));
        temp.GetComponent<asteroidShaper>().size = m;
    }
}
