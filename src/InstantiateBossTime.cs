/*
 * On start, spawns a copy of the text prefab at the prefab's own position, tints its Image with
 * color, parents it under MainCanvas and plays the bossTime sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class InstantiateBossTime : MonoBehaviour {
    public GameObject text;
    public Color color;
    // Start is called before the first frame update
    void Start()
    {
       GameObject a = Instantiate(text, text.transform.position, text.transform.rotation);
        a.GetComponent<Image>().color = color;
        a.transform.parent = GameObject.Find("MainCanvas").transform;
        FindObjectOfType<soundManagerScript>().Play("bossTime");
    }
}
