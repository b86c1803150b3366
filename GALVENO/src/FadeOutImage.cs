/*
 * Once fadeOut is called, fades the sibling RawImage from opaque white to fully transparent over
 * one second; until then its color is untouched.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeOutImage : MonoBehaviour
{
    bool fadingOut;
    float alpha;
    RawImage raw;

    void Awake()
    {
        raw = GetComponent<RawImage>();
    }

    public void fadeOut()
    {
        fadingOut = true;
        alpha = 1; 
    }

	// Update is called once per frame
	void Update ()
	{
	    if (fadingOut)
	    {
	        alpha -= Time.deltaTime;

	        if (alpha < 0) alpha = 0;
	        raw.color = new Color(1, 1, 1, alpha);
	    }
	}
}
