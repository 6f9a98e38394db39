/*
 * Start asynchronously loads the scene queued in GlobalVariables.currentLoadingScene, or HomeWP8
 * when none is queued.
 */
using UnityEngine;

public class CameraLoadingScene : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {
        PluginScript.Instance.hidePub();

        if (GlobalVariables.Instance().currentLoadingScene != "")
        {
            Application.LoadLevelAsync(GlobalVariables.Instance().currentLoadingScene);
            // Clearing the queue makes a later visit with nothing queued fall back to HomeWP8.
            GlobalVariables.Instance().currentLoadingScene = "";
        }
        else
        {
            Application.LoadLevelAsync("HomeWP8");
        }
	}

	// Update is called once per frame
	void Update () 
    {
	
	}
}
