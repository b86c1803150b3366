/*
 * Grows the object from zero scale to full size linearly over fadeInTime seconds, then stops
 * updating with its scale left at 1.
 */
using UnityEngine;

public class AppearFadeIn : MonoBehaviour 
{

    float totalTime = 0;
    public float fadeInTime = 2;

	// Use this for initialization
    void Awake()
    {
        transform.localScale = Vector3.zero;
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (totalTime < fadeInTime)
        {
            totalTime += Time.deltaTime;
            if (totalTime > fadeInTime)
            {

                // Clamping lands the final scale at exactly 1 and ends further updates.
                totalTime = fadeInTime;
            } 

            float scalar = (totalTime / fadeInTime);
            transform.localScale = new Vector3(scalar, scalar, scalar);
        }
	}
}
