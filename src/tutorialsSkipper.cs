/*
 * Pages through tutorial sprites with left and right buttons and shows the gotIt button only on
 * the last page. Quit records that the tutorial was seen and hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class tutorialsSkipper : MonoBehaviour
{
    public Sprite[] tutorial = new Sprite[3];
    int showed;
    public int size;

    public Image img;

    public GameObject gotIt;

    public GameObject leftButton;
    public GameObject rightButton;

    private void OnEnable()
    {
        // tutorialSize becomes 1 once the boss notice has shown, making size 4; tutorial must then
        // hold at least size sprites.
        size = 3 + PlayerPrefs.GetInt("tutorialSize");
        // Starts at the first page each time it is enabled.
        showed = 0;
        UpdateImages();
    }

    void UpdateImages()
    {
        img.sprite = tutorial[showed];

        // On the last page, index size - 1, gotIt is shown and the right button is hidden.
        if(showed == size - 1)
        {
            gotIt.SetActive(true);
        }
        else
        {
            gotIt.SetActive(false);
        }

        if(showed == 0)
        {
            leftButton.SetActive(false);
        }

        else
        {
            leftButton.SetActive(true);
        }

        if (showed == size -1)
        {
            rightButton.SetActive(false);
        }

        else
        {
            rightButton.SetActive(true);
        }
    }

    public void Next()
    {
        // Stops at the last page, index size - 1.
        if (showed < size-1) 
        {
            showed++;
        }

        UpdateImages();

    }

    public void Previous()
    {
        if (showed > 0)
        {
            showed--;
        }

        UpdateImages();
    }

    public void Quit()
    {
        PlayerPrefs.SetInt("tutorialSeen", 1);
        gameObject.SetActive(false);
    }
}
