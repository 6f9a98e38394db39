/*
 * Handles clicks on UI buttons. Each button sets its buttonType in the inspector, and OnClick
 * sends it to a scene load, a pause toggle, retry, replay skip, tutorial close or plugin call.
 */
using System;
using UnityEngine;

public class GameButtons : MonoBehaviour {
		public enum enumButtonType {
				None,
				Pause,
				Resume,
				MainMenu,
				OtherGames,
				HomeFromBallSelection,
				Retry,
				SkipReplay,
				RateTheGame,
				CloseTuto
		}
	
		public enumButtonType buttonType;
		
	// Use this for initialization
		void Start ()
		{		
		}
	
	// Update is called once per frame
		void Update ()
		{		
		}
	
		void OnClick ()
		{				
				// None has no case, so a button left at None does nothing.
				switch (buttonType) {
				
						case enumButtonType.MainMenu:
								// The replay manager singleton is destroyed before the scene
								// changes, and currentLoadingScene is cleared so Loading gets an
								// empty target. HomeFromBallSelection below clears the target but
								// does not destroy the manager.
								UnityEngine.Object.DestroyImmediate (EZReplayManager.singleton);
								GlobalVariables.Instance ().currentLoadingScene = string.Empty;
								Application.LoadLevel ("Loading");
								PluginScript.Instance.track("backToMenu");
								break;
						
				
						case enumButtonType.OtherGames:
								PluginScript.Instance.showOtherGames();                
                    			PluginScript.Instance.track("OtherGames");
								break;
								
						
						// Pause and Resume both call the same toggle, so the result depends on the
						// current pause state, not on which button was pressed.
						case enumButtonType.Pause:
								MainCameraGame.instance.switchPause ();
								break;
						
						case enumButtonType.Resume:
								MainCameraGame.instance.switchPause ();
								break;
	
						case enumButtonType.HomeFromBallSelection:
								GlobalVariables.Instance ().currentLoadingScene = string.Empty;
								Application.LoadLevel ("Loading");
								break;

						case enumButtonType.Retry:
								MainCameraGame.instance.RetryNewGame();
								break;	
						
						
						case enumButtonType.SkipReplay:
								MainCameraGame.instance.StopReplay();
								break;
						case enumButtonType.RateTheGame:
								Application.OpenURL("market://details?id=com.renrivan.game.Bowling3D");
								break;
						case enumButtonType.CloseTuto:
							MainCameraGame.instance.CloseTuto();
							break;

				}
		}
}
