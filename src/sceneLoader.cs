/*
 * Loads scene index 2 asynchronously and fills img as a progress bar meanwhile.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;


public class sceneLoader : MonoBehaviour
{
    public Image img;

    private void Start()
    {
        StartCoroutine(load(2));
    }

    IEnumerator load(int sceneIndex)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneIndex);

        while(!operation.isDone)
        {
            // Unity reports load progress up to 0.9 before activation, so dividing by 0.9 maps it
            // to a full 0 to 1 fill.
            float progress = Mathf.Clamp01(operation.progress / 0.9f);
            img.fillAmount = progress;
            yield return null;
        }
    }
}
