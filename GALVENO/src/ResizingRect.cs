using UnityEngine;

public class ResizingRect : MonoBehaviour {
	float sx, sy;
	float totalTime = 0;
	public float resizeSpeed = 1;
	public float resizeSize = 0.25f;

	// Use this for initialization
	void Start () {
		sx = transform.localScale.x;
		sy = transform.localScale.y;
	}
	
	// Update is called once per frame
	void Update () {
		totalTime += Time.deltaTime * resizeSpeed;
		float resize = Mathf.Cos(totalTime);

		resize = 1 + resize * resizeSize;
		transform.localScale = new Vector3(sx * resize, sy * resize, 1);
		
	}
}
