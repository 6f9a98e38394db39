using UnityEngine;

public class IntroScreenPositionScrollView : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
}
