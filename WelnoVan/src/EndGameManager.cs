/*
 * Lays out the end-of-game results. setPlayerAmount hides unused player labels and shifts the
 * remaining ones, and setLabelPlayer fills one label with rank, name and points and shows it.
 * There are fixed fields for at most four players.
 */
using System;
using UnityEngine;

public class EndGameManager : MonoBehaviour {
	
	public UILabel LabelPlayer1;
	public UILabel LabelPlayer2;
	public UILabel LabelPlayer3;
	public UILabel LabelPlayer4;

	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Offsets are relative to the current positions, so a second call shifts the labels again.
	/// With 1 player, label 1 is set to y = 0. With 2, labels 1 and 2 move down 111 units. With 3,
	/// labels 1 to 3 move down 71. Any other count, 4 included, leaves every label as it is.
	/// </summary>
	public void setPlayerAmount(int cnt){
		if(cnt == 1){
			
			LabelPlayer1.transform.localPosition = new Vector3(LabelPlayer1.transform.localPosition.x,0,LabelPlayer1.transform.localPosition.z);
			
			LabelPlayer2.gameObject.SetActiveRecursively(false);
			LabelPlayer3.gameObject.SetActiveRecursively(false);
			LabelPlayer4.gameObject.SetActiveRecursively(false);
		}else if(cnt == 2){
			LabelPlayer1.transform.localPosition = new Vector3(LabelPlayer1.transform.localPosition.x,LabelPlayer1.transform.localPosition.y-111,LabelPlayer1.transform.localPosition.z);
			LabelPlayer2.transform.localPosition = new Vector3(LabelPlayer2.transform.localPosition.x,LabelPlayer2.transform.localPosition.y-111,LabelPlayer2.transform.localPosition.z);

			LabelPlayer3.gameObject.SetActiveRecursively(false);
			LabelPlayer4.gameObject.SetActiveRecursively(false);
		}else if(cnt == 3){
			LabelPlayer1.transform.localPosition = new Vector3(LabelPlayer1.transform.localPosition.x,LabelPlayer1.transform.localPosition.y-71,LabelPlayer1.transform.localPosition.z);
			LabelPlayer2.transform.localPosition = new Vector3(LabelPlayer2.transform.localPosition.x,LabelPlayer2.transform.localPosition.y-71,LabelPlayer2.transform.localPosition.z);
			LabelPlayer3.transform.localPosition = new Vector3(LabelPlayer3.transform.localPosition.x,LabelPlayer3.transform.localPosition.y-71,LabelPlayer3.transform.localPosition.z);	
			LabelPlayer4.gameObject.SetActiveRecursively(false);
		}
		
		
	}
	
	/// <summary>
	/// A PlayerNum outside 1 to 4 matches no case and changes nothing. Each case reactivates its
	/// label, so calling this for a label that setPlayerAmount hid shows it again.
	/// </summary>
	public void setLabelPlayer(int PlayerNum, string PlayerName, int PlayerScore){
		switch(PlayerNum){
			case 1:
				// The bracketed tag colours the first line and [-] ends the colour. For example,
				// player 1 with 150 points gives "#1 : name" on one line and "150 Points" on the
				// next.
				LabelPlayer1.text = String.Format("[00AAFF]#1 : {0}[-]" + Environment.NewLine + "{1} Points", PlayerName, PlayerScore);
				LabelPlayer1.gameObject.SetActiveRecursively(true);
			break;
			case 2:
				LabelPlayer2.text = String.Format("[00AAFF]#2 : {0}[-]" + Environment.NewLine + "{1} Points", PlayerName, PlayerScore);
				LabelPlayer2.gameObject.SetActiveRecursively(true);
			break;
			case 3:
				LabelPlayer3.text = String.Format("[00AAFF]#3 : {0}[-]" + Environment.NewLine + "{1} Points", PlayerName, PlayerScore);
				LabelPlayer3.gameObject.SetActiveRecursively(true);
			break;
			case 4:
				LabelPlayer4.text = String.Format("[00AAFF]#4 : {0}[-]" + Environment.NewLine + "{1} Points", PlayerName, PlayerScore);
				LabelPlayer4.gameObject.SetActiveRecursively(true);
			break;
		}
	}
}
