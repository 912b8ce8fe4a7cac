/*
 * Drives the main menu: scene buttons, the tutorial panel, a highscore label refreshed every
 * frame, and an auto-pause toggle saved to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class mainMenuManager : MonoBehaviour {
    public Text highScore;
    public GameObject tutorial;
    public Toggle autoPauseToggle;
    public void Play() {
        SceneManager.LoadScene("LoadingScene");
    }
    public void ReturnToMenu() {
        SceneManager.LoadScene("Menu");
    }

    void Update() {
        highScore.text = "HIGHSCORE: " + PlayerPrefs.GetFloat("highscore");
        // The setting is written every frame, so the saved value follows the toggle at once.
        if (autoPauseToggle.isOn) {
            PlayerPrefs.SetInt("autopause", 1);
        }
        else {
                PlayerPrefs.SetInt("autopause", 0);
        }
    }

    public void LoadTutorials() {
        tutorial.SetActive(true);
    }

    public void ActiveDeactive(GameObject obj) {
        obj.SetActive(!obj.active);
    }

    void Start() {
        // Start loads the saved setting into the toggle before the first Update writes it back.
        if (PlayerPrefs.GetInt("autopause") == 1) {
            autoPauseToggle.isOn = true;
        }
        else {
            autoPauseToggle.isOn = false;
        }
    }
}
