/*
 * Points an arrow image from the player toward a boss target and shows it only while the target is
 * off screen; when there is no target the image stays hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class bossTrackerScript : MonoBehaviour {
    public Transform target;
    private Transform player;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("player").transform;
    }

    // Update is called once per frame
    void Update()
    {
        if (target != null) {
        Vector3 worldPosition = new Vector3(target.position.x, target.position.y, 0);
        Vector3 screenPosition = Camera.main.WorldToScreenPoint(worldPosition);
        // A screen position outside the screen rectangle on either axis means the target cannot be
        // seen, so the arrow is shown.
        if (screenPosition.y > Screen.height || screenPosition.y < 0 || screenPosition.x > Screen.width || screenPosition.x < 0) {
            GetComponent<Image>().enabled = true;
        }
        else {
            GetComponent<Image>().enabled = false;
        }
        Vector3 relativePosition = worldPosition - player.position;
            transform.rotation = Quaternion.LookRotation(Vector3.forward, relativePosition);
        }
        else if (target == null) {
            GetComponent<Image>().enabled = false;
        }
    }
}
