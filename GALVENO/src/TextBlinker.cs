/*
 * Alternates the Text between white and red: white for the first blinkSpeedInSeconds of each
 * cycle, then red until twice that, when the timer restarts, so 0.5 gives a cycle of about one
 * second.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextBlinker : MonoBehaviour 
{
    Text text;

    public float blinkSpeedInSeconds = 0.5f;
    float time;

	// Use this for initialization
	void Start () 
    {
        text = GetComponent<Text>();

	}
	
	// Update is called once per frame
	void Update () 
    {
        time += Time.deltaTime;

        if (time < blinkSpeedInSeconds)
        {
            text.color = Color.white;
        }
        else
        {
            text.color = Color.red;
        }	

        if (time > blinkSpeedInSeconds * 2)
        {
            time = 0;
        }
	}
}
