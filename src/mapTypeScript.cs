/*
 * Keeps the map type choice in PlayerPrefs, 0 for light and 1 for heavy, and shows the matching
 * label and overlays. Start reapplies the saved value, and the two public methods switch it.
 */
using UnityEngine;

public class mapTypeScript : MonoBehaviour
{
    public GameObject lightText;
    public GameObject heavyText;

    public GameObject lightOverlay;
    public GameObject heavyOverlay;

    void Start()
    {
        // An unset key reads as 0, so light is the default.
        if (PlayerPrefs.GetInt("mapType") == 0)
        {
            AsteroidsLight();
        }
         if (PlayerPrefs.GetInt("mapType") == 1)
        {
            AsteroidsHeavy();
        }


    }

    public void AsteroidsLight()
    {
        PlayerPrefs.SetInt("mapType", 0);
        Debug.Log("light");

        heavyText.SetActive(false);
        lightText.SetActive(true);

        // The overlay is shown on the option that is not chosen.
        lightOverlay.SetActive(false);
        heavyOverlay.SetActive(true);
    }

    public void AsteroidsHeavy()
    {
        PlayerPrefs.SetInt("mapType", 1);
        Debug.Log("heavy");


        heavyText.SetActive(true);
        lightText.SetActive(false);

        lightOverlay.SetActive(true);
        heavyOverlay.SetActive(false);
    }
}
