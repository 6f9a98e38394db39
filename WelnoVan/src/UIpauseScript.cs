using UnityEngine;

public class UIpauseScript : MonoBehaviour {

	void Start () {	
	}
	
	private bool zalriviaIsOpen;
	
	/// <summary>
	/// zalriviaIsOpen follows these two calls: opening hides the pub, closing shows it again.
	/// </summary>
	void ZALRIVIAListOpen(){
		PluginScript.Instance.hidePub();
		zalriviaIsOpen = true;
	}
	
	void ZALRIVIAListClose(){
		PluginScript.Instance.showPub();
		zalriviaIsOpen = false;
	}
	
	// Update is called once per frame
	void Update () {
	    // Escape (the Android back key) toggles pause, but is ignored while the ZALRIVIA list is
	    // open.
	    if(Input.GetKeyDown(KeyCode.Escape))
	    {
			if(zalriviaIsOpen){
				return;
			}
	        MainCameraGame.instance.switchPause();
	    	return;
		}
	}
}
