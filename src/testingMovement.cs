/*
 * Turns this object toward the mouse each frame and pushes it forward while the left button is
 * held.
 */
using UnityEngine;

public class testingMovement : MonoBehaviour
{
    public Rigidbody2D rb;
    public float speed;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 mouse = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        mouse = Camera.main.ScreenToWorldPoint(mouse);

        Vector3 diff = mouse - transform.position;

        // Keeps z as the forward axis and points local up along diff, which is the direction
        // AddForce below pushes along.
        transform.rotation = Quaternion.LookRotation(Vector3.forward, diff);

        if (Input.GetMouseButton(0))
            rb.AddForce(transform.up * speed);
    }
}
