/*
 * When the ball leaves this trigger, one of five close-up cameras is chosen at random. It then
 * starts recording, hides the bar and the scores, and makes the current pin set run
 * autoDestructVelocity.
 */
using System;
using UnityEngine;

public class CubeChangementCamera : MonoBehaviour {
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {		
	}
	
	
	void OnTriggerExit (Collider other)
	{
		if (other.name == "bowlingBall") {
			// The integer overload of Random.Range excludes the upper bound, so the values are 0
			// to 4 and CameraNear002 is never picked here.
			switch(UnityEngine.Random.Range(0,5)){
				case 0:
					CameraManager.setCamera(CameraManager.enumCamera.CameraNear001);
					break;
				case 1:
					CameraManager.setCamera(CameraManager.enumCamera.CameraNear003);
					break;
				case 2:
					CameraManager.setCamera(CameraManager.enumCamera.CameraNear004);
					break;
				case 3:
					CameraManager.setCamera(CameraManager.enumCamera.CameraNear005);
					break;
				case 4:
					CameraManager.setCamera(CameraManager.enumCamera.CameraNear006);
					break;
			}
			
			
			MainCameraGame.instance.Record();
			
			MainCameraGame.instance.Barre.SetActiveRecursively(false);
				
			ScoreManager.instance.hideScoresNow();
			
			MainCameraGame.instance.currentPins.GetComponent<PinManager>().autoDestructVelocity();
			
		}		
	}
}
