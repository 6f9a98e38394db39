/*
 * A lazily created singleton that is a plain class rather than a component, so it outlives scene
 * loads. It carries the next scene to load and the player names and materials, and setPlayers
 * copies the names into ScoreManager.
 */
using UnityEngine;

public class GlobalVariables {
	
		private static GlobalVariables instance;
	
		public string currentLoadingScene = string.Empty;
		public string[] PlayerNames;
		public Material[] PlayerMaterials;
		
		public GlobalVariables ()
		{ 
		}
	
		public static GlobalVariables Instance ()
		{
				if (instance == null) {
						instance = new GlobalVariables ();
				}
				return instance;
		}
		
		/// <summary>
		/// Throws if ScoreManager has no instance yet. Otherwise it clears the players and adds the
		/// names in array order, so PlayerNames must be assigned first.
		/// </summary>
		public void setPlayers(){
				if (ScoreManager.instance == null) { 
						throw new UnityException ("ScoreManager NOT SET !!!");
				}
				ScoreManager.instance.clearPlayers ();
				
				for(int c=0;c < PlayerNames.Length;c++) {
        				ScoreManager.instance.addPlayer(PlayerNames[c]);
    			} 
		}
}
