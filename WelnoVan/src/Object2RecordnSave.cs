using UnityEngine;

public class Object2RecordnSave : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
		// The true argument also puts this object forward for saving.
		EZReplayManager.mark4Recording(gameObject,true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
