/*
 * Each pulse call scales the Text from about 2 back down to 1, linearly at pulseSpeed units per
 * second, then stops; at 3, this takes a third of a second.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZoomOutOnLevelUp : MonoBehaviour
{
    public float pulseSpeed = 3;

    Text text;
    float time = 0;

	// Use this for initialization
	void Start ()
	{
	    text = GetComponent<Text>();
	}

    bool zoomOutMode = false;

    public void pulse()
    {
        zoomOutMode = true;
        time = 0;
    }

	// Update is called once per frame
	void Update ()
	{
        if (zoomOutMode)
        {
            time += Time.deltaTime;
            float scalar = 2 - (time * pulseSpeed);

            if (scalar <= 1)
            {
                scalar = 1;
                zoomOutMode = false;
            }

            text.rectTransform.localScale = new Vector3(scalar, scalar, 1);
        }
	}
}
