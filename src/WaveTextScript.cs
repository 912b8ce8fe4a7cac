/*
 * Whenever WaveSpawner.wave changes, types out a wave-completed message one character at a time
 * with a key sound per character, then erases it the same way.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class WaveTextScript : MonoBehaviour
{
    float w;
    public float sec;
    public Text wave;

    string napis;
    char[] literki;
    string text;

    void Start()
    {
        w = 1;
    }

    void Update()
    {
        // w starts at 1 to match the first wave, so the message appears only after a wave
        // advances.
        if(w != WaveSpawner.wave)
        {
            StartCoroutine("Write");
            w = WaveSpawner.wave;
        }
    }

    IEnumerator Write()
    {
        // Names the wave just finished: when wave becomes 4 the message reads WAVE 3 COMPLETED.
        napis = "WAVE " + (WaveSpawner.wave-1) + " COMPLETED.";
        literki = napis.ToCharArray();
        for (int i = 0; i < literki.Length; i++)
        {
            yield return new WaitForSeconds(0.08f);
            FindObjectOfType<soundManagerScript>().Play("keyboard");
            text += literki[i];
            wave.text = text;

        }

        for (int i = 0; i < literki.Length; i++)
        {

            yield return new WaitForSeconds(0.05f);
            // Removes one trailing character per step, as many times as characters were added.
            text = text.Remove(text.Length - 1);
            wave.text = text;

        }

    }
}
