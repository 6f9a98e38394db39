/*
 * On start, scales and moves the object by the screen's width-to-height ratio, but only on screens
 * narrower than 480 pixels.
 */
using UnityEngine;

public class SpriteResize : MonoBehaviour {

	// Use this for initialization
	void Start () {
		float padding = (float)Screen.width / (float)Screen.height;

		// For example, a 320x480 screen gives a ratio of 0.667, which shrinks scale and position
		// in x and y to two thirds; z is unchanged.
		if (Screen.width < 480)
		{				
			transform.localScale = new Vector3( transform.localScale.x * padding, transform.localScale.y * padding, transform.localScale.z);
			transform.localPosition = new Vector3(transform.localPosition.x  * padding , transform.localPosition.y  * padding, transform.localPosition.z);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
