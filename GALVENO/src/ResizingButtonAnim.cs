/*
 * Pulses the x and y scale around their starting values with a cosine, by ±resizeSize (2.5% by
 * default) at resizeSpeed radians per second; z is forced to 1.
 */
using UnityEngine;

public class ResizingButtonAnim : MonoBehaviour 
{

    private float sx, sy;
    private float totalTime = 0;

    public float resizeSpeed = 5;
    public float resizeSize = 0.025f;
	// Use this for initialization
	void Start () 
    {
        sx = transform.localScale.x;
        sy = transform.localScale.y;
	}
	
	// Update is called once per frame
	void Update () 
    {
        totalTime += Time.deltaTime * resizeSpeed;
        float s = Mathf.Cos(totalTime);
        s = 1 + s * resizeSize;

        transform.localScale = new Vector3(sx * s, sy * s, 1);
	}
}
