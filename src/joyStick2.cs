/*
 * Turns touches on the left half of the screen into a direction. The first touch anchors the
 * joystick, later positions rotate it toward the touch, and that rotation is copied to controll.
 * With no touches the joystick hides and anchors again on the next touch.
 */
using UnityEngine;

public class joyStick2 : MonoBehaviour {
    public GameObject joystick;
    public Transform controll;
    bool placed;

    // Update is called once per frame
    void Update() {
        if (Input.touchCount > 0) {
            foreach (Touch touch in Input.touches) {
                if (touch.position.x < Screen.width / 2) {
                    if (!placed) {
                        joystick.transform.position = new Vector3(touch.position.x, touch.position.y, 0);
                        placed = true;
                    }
                    joystick.SetActive(true);

                    // When there are several left-half touches, the last one processed sets the
                    // rotation.
                    Vector3 relativePosition = new Vector3(touch.position.x, touch.position.y, 0) - joystick.transform.position;
                    joystick.transform.rotation = Quaternion.LookRotation(Vector3.forward, relativePosition);
                    controll.transform.rotation = joystick.transform.rotation;
                }
            }
        }
        else {
            joystick.SetActive(false);
            placed = false;
        }
    }
}
