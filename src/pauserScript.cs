/*
 * Pauses and resumes by setting Time.timeScale and the pause canvas every frame from the paused
 * flag. When the autopause preference is 1, the flag follows the joystick and pauses whenever the
 * joystick is inactive. Otherwise the pause buttons are shown and PauseUnpause toggles the flag.
 */
using UnityEngine;

public class pauserScript : MonoBehaviour
{
    public GameObject PauseCanvas;
    private bool paused;
    public GameObject joyStick;
    public GameObject tutorial;
    public GameObject pauseButton;
    public GameObject unPauseButton;
    void Start()
    {
        if (PlayerPrefs.GetInt("tutorialSeen") != 1)
        {
            tutorial.SetActive(true);
        }

        if (PlayerPrefs.GetInt("autopause") != 1)
        {
            pauseButton.SetActive(true);
            unPauseButton.SetActive(true);
        }
    }

    void Update()
    {
        if(PlayerPrefs.GetInt("autopause") == 1)
        {
            // In this mode, this overwrites any PauseUnpause toggle every frame.
            paused = !joyStick.active;
        }

        if (paused)
        {
            PauseCanvas.SetActive(true);
            Time.timeScale = 0;
        }
        else
        {
            PauseCanvas.SetActive(false);
            Time.timeScale = 1;
        }
    }

    public void PauseUnpause()
    {
        paused = !paused;
    }
}
