using UnityEngine;

/// <summary>
/// Destroys its object once lifeTime seconds have passed.
/// </summary>
public class DestroyOverTime : MonoBehaviour {
    public float lifeTime;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        lifeTime -= Time.deltaTime;
        if (lifeTime <= 0) {
            Destroy(gameObject);
        }
    }
}
