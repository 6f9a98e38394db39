using UnityEngine;

public class Object2Record : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
		// Registers this object for replay recording once, when the component starts.
		EZReplayManager.mark4Recording(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
