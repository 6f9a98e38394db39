/*
 * Manages four player-name input fields and limits how many are active. setMaxPlayers enables the
 * first n fields, disables the rest, then calls Init. Init restores saved names and shows a "Hand"
 * marker on each active field that is still empty. OnSubmit uppercases filled names and, after a
 * short delay, moves selection to the next field. getPlayerNames stores and returns the uppercased
 * names, isAllPlayerNamesSet checks that none is blank, and displayError toggles the error label.
 */
using UnityEngine;
using System.Collections;

public class PanelInputPlayers : MonoBehaviour {
	
	public UIInput[] inputs;
	public UICamera UICameraPlayers;
	public UILabel LabelError;
	/// <summary>
	/// -1 means no field is selected; InputPlayer components set this value when their field is
	/// selected.
	/// </summary>
	public int selectedInput = -1;
	public int MaxPlayer = 1;
	
	// Use this for initialization
	void Start ()
	{
		// Init runs twice at start, because setMaxPlayers calls it again after changing which
		// fields are active.
		Init ();
		setMaxPlayers (MaxPlayer);
	}
	
	public void Init(){
		selectedInput = -1;
		inputs[0].defaultText = TextManager.GetText("Player 1");
		inputs[1].defaultText = TextManager.GetText("Player 2");
		inputs[2].defaultText = TextManager.GetText("Player 3");
		inputs[3].defaultText = TextManager.GetText("Player 4");
		inputs[0].text = Common.getPlayerName(1).ToUpper();
		inputs[1].text = Common.getPlayerName(2).ToUpper();
		inputs[2].text = Common.getPlayerName(3).ToUpper();
		inputs[3].text = Common.getPlayerName(4).ToUpper();
		LabelError.gameObject.SetActiveRecursively(false);
		
		// The first field's marker ignores MaxPlayer. The other fields also need to be within the
		// player count, so with MaxPlayer 2 only fields 0 and 1 can show it.
		if (inputs[0].text == string.Empty)
			inputs[0].transform.FindChild("Hand").gameObject.SetActiveRecursively(true);
		else
			inputs[0].transform.FindChild("Hand").gameObject.SetActiveRecursively(false);
		
		if (inputs[1].text == string.Empty && MaxPlayer >= 2)
			inputs[1].transform.FindChild("Hand").gameObject.SetActiveRecursively(true);
		else
			inputs[1].transform.FindChild("Hand").gameObject.SetActiveRecursively(false);
		
		if (inputs[2].text == string.Empty && MaxPlayer >= 3)
			inputs[2].transform.FindChild("Hand").gameObject.SetActiveRecursively(true);
		else
			inputs[2].transform.FindChild("Hand").gameObject.SetActiveRecursively(false);
		
		if (inputs[3].text == string.Empty && MaxPlayer == 4)
			inputs[3].transform.FindChild("Hand").gameObject.SetActiveRecursively(true);
		else
			inputs[3].transform.FindChild("Hand").gameObject.SetActiveRecursively(false);
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void OnSubmit(string inputString)
	{			
		// The coroutine waits 0.2 s before moving the selection, while the uppercase loop below
		// runs at once.
		StartCoroutine("selectNext");
				
		for (int i = 0; i < MaxPlayer; i++)
		{
			// on monte les lettre en haut
			if (inputs[i].text.Trim() != string.Empty)
			{
				inputs[i].text = inputs[i].text.ToUpper();
				inputs[i].transform.FindChild("Hand").gameObject.SetActiveRecursively(false);
			}
		}
        AndroidPlugin.Core.SetFullScreenAsync();
	}
	
	IEnumerator selectNext()
	{
		yield return new WaitForSeconds(0.2f);
		// With selectedInput at -1 this selects field 0; with MaxPlayer 3 and field 2 submitted,
		// the selection stays where it is.
		if (selectedInput < MaxPlayer-1)
		{
			UICamera.selectedObject = inputs[selectedInput+1].gameObject;
		}
	}
	
	public void setMaxPlayers(int n)
	{
		MaxPlayer = n;
		// Loops over all inputs, so fields past n are disabled as well as deactivated.
		for (int i = 0; i < inputs.Length; i++)
		{
			if (i < MaxPlayer)
			{
				inputs[i].gameObject.SetActiveRecursively(true);
				inputs[i].activeColor = new Color(1.0f,0.50980392156862745098039215686275f,0);
				inputs[i].enabled = true;
			}
			else
			{			
				inputs[i].enabled = false;
				inputs[i].gameObject.SetActiveRecursively(false);
			}
		}
		
		// Running Init again refreshes the hand markers for the new player count.
		Init ();
	}
	
	public string[] getPlayerNames()
	{
		string[] ret = new string[MaxPlayer];
		for (int i = 0; i < MaxPlayer; i++) 
		{
			// Names are passed under 1-based player numbers, matching the getPlayerName(1..4)
			// calls in Init.
			Common.setPlayerName(i+1, inputs [i].text.ToUpper());
			ret [i] = inputs [i].text.ToUpper();
		}
	
		return ret;
	}
	 
	public bool isAllPlayerNamesSet()
	{
		bool ret = true;
		for (int i = 0; i < MaxPlayer; i++) 
		{
			// Names made only of whitespace count as blank, and every active field is checked.
			if (inputs [i].text.Trim () == string.Empty) 
			{
				ret = false;
			}
		}
		
		return ret;
	}
	
	public void displayError(bool display)
	{
		LabelError.gameObject.SetActiveRecursively (display);
	}
}
