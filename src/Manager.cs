/*
 * Scene UI handlers that return to the Menu scene, show or hide the question panel and show the
 * tutorial panel; disabling this component also hides the question panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Manager: MonoBehaviour
{
    public GameObject question, tutorial;

    public void ReturnToMenu()
    {
        SceneManager.LoadScene("Menu");
    }

    public void Request()
    {
        question.SetActive(true);
    }

    public void Cancel()
    {
        question.SetActive(false);
    }

    private void OnDisable()
    {
        question.SetActive(false);
    }

    public void ShowTutorials()
    {
        tutorial.SetActive(true);
    }
}
