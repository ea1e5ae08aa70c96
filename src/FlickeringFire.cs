/*
 * Makes the Light on this GameObject flicker. An endless coroutine, started in Start, sets the
 * light's intensity to a random value between min and max every 0.1 seconds.
 */
using UnityEngine;
using System.Collections;

public class FlickeringFire : MonoBehaviour {

    public float min = 0;
    public float max = 0.6f;

    // Use this for initialization
    void Start () {
        StartCoroutine(flicker(this.gameObject.GetComponent<Light>()));
    }
	
    IEnumerator flicker(Light light)
    {
        while (true)
        {
            light.intensity = Random.Range(min, max);
            yield return new WaitForSeconds(0.1f);
        }
    }
}
