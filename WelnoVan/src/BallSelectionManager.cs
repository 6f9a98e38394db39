/*
 * Runs a ball-choosing screen that takes players one at a time. On start it fills the shared
 * player material list with the base material. Clicking an object named "bowlingBallSelect" copies
 * its material onto the preview ball and into the current player's slot. nextPlayerSelection moves
 * to the next player, shows that player's name, and swaps the Next button for Done on the last
 * player. Escape clears the loading scene name and loads the "Loading" scene.
 */
using UnityEngine;

public class BallSelectionManager : MonoBehaviour {
	
	public Material BallMaterialsBase;
	public GameObject SelectedBall;
	public UILabel LabelPlayerName;
	public int playerCount = 2;
	private int currentPlayerSelection = 0;
	private static BallSelectionManager instance;
	
	public AudioClip selectSound;
	
	public GameObject buttonNextPlayer;
	public GameObject buttonDone;
	
	// Use this for initialization
	void Start () 
	{
		PluginScript.Instance.showPub();

        // Falls back to two default names, so the arrays below are never sized from null.
        if (GlobalVariables.Instance().PlayerNames == null)
            GlobalVariables.Instance().PlayerNames = new string[] { "nix", "nox" };

		GlobalVariables.Instance().PlayerMaterials = new Material[GlobalVariables.Instance().PlayerNames.Length];
		for (int i = 0; i < GlobalVariables.Instance ().PlayerMaterials.Length; i++) 
		{
			GlobalVariables.Instance().PlayerMaterials[i] = BallMaterialsBase;
		}
		
		instance = this;
        // The player count follows the names array and replaces the inspector value.
        playerCount = GlobalVariables.Instance().PlayerNames.Length;
		nextPlayerSelection ();
		
	}
	
	public void	nextPlayerSelection()
	{
		// The counter is 1-based after this step: the first call from Start makes it 1, so the
		// name index currentPlayerSelection-1 is 0.
		currentPlayerSelection++;
		LabelPlayerName.text = string.Format (TextManager.GetText("Player : [FF0000]{0}[-]"), GlobalVariables.Instance().PlayerNames[(currentPlayerSelection-1)]);
		
		// With 2 players, the second call makes the counter 2 and shows Done instead of Next.
		if (playerCount == currentPlayerSelection) {
			buttonDone.SetActiveRecursively(true);
			buttonNextPlayer.SetActiveRecursively(false);
		} else {
			buttonDone.SetActiveRecursively(false);
			buttonNextPlayer.SetActiveRecursively(true);
		}
		
		// Resets the preview ball so each player starts from the base material.
		SelectedBall.GetComponent<Renderer>().material = BallMaterialsBase;
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			GlobalVariables.Instance().currentLoadingScene = string.Empty;
			Application.LoadLevel("Loading");		
		} else if(Input.GetButtonUp("Fire1"))
		{
			//Diffusion du raycast
			GameObject objClicked = Common.GetClickedItem(Camera.main);
			if (objClicked != null)
			{
				if (objClicked.name == "bowlingBallSelect")
				{					
					SelectedBall.GetComponent<Renderer>().material = objClicked.GetComponent<Renderer>().sharedMaterial;
					// Each click overwrites the current player's earlier choice.
					GlobalVariables.Instance().PlayerMaterials[(currentPlayerSelection-1)] = objClicked.GetComponent<Renderer>().sharedMaterial;
					NGUITools.PlaySound(selectSound);
				}
			}
		}
	}
}
