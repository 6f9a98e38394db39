/*
 * Turns a click on a home or ball-selection button into one action, chosen by the buttonType set
 * on that object. OnClick switches on that value, and most cases call into HomeManager.instance,
 * GlobalVariables.Instance() and PluginScript.Instance, so those objects must exist before a click
 * arrives. Every scene change here uses the same order: it sets
 * GlobalVariables.currentLoadingScene first and then loads the "Loading" scene. Most cases also
 * send a tracking event, and a few also submit an achievement with the value 100.
 */
using UnityEngine;

public class HomeButton : MonoBehaviour {

	public enum enumButtonType{
		None,
		Play,
		MoreGames,
		Player1,
		Player2,
		Player3,
		Player4,
		StartGame,
		SelectBallDone,
		SelectBallNextPlayer,
		QuitGameYes,
		QuitGameNo,
		Back,
		HighScores,
		Facebook,
		NewsZALRIVIA,
		GameCenter,
		HomeShare,
		BowlingWestern,		
		GameServices
	}

	/// <summary>
	/// Selects which OnClick case runs. None has no case, so a button left at None does nothing
	/// when clicked.
	/// </summary>
	public enumButtonType buttonType;

	/// <summary>
	/// Short link that the HomeShare case puts in place of %2s in the share text.
	/// </summary>
	private string googl="http://goo.gl/SgfKK7";
	private string miniSite="http://m.renrivan.example/Bowling3D/";

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick(){
		switch(buttonType){
		case enumButtonType.Play:
			HomeManager.instance.switchToCameraRoot( HomeManager.enumCameraRoot.PlayersAmount);
			PluginScript.Instance.track("home/Play");
			break;
		case enumButtonType.Player1:
			// For ja, ko, zhcn and ru, name entry is skipped: each player gets a default name (P1
			// to Pn) and the game goes straight to ball selection. Otherwise the name screen is
			// shown. TextManager turns these languages into "en" when the Android SDK version is
			// 20 or more, so those devices take the else branch. Player2 to Player4 repeat this
			// with their own counts.
			if(TextManager.GetLang()=="ja" || TextManager.GetLang()=="ko" || TextManager.GetLang()=="zhcn" || TextManager.GetLang()=="ru")
			{
				HomeManager.instance.setMaxPlayers(1);
				GlobalVariables.Instance().PlayerNames = new string[]{"P1"};
				GlobalVariables.Instance().currentLoadingScene = "BallSelection";
				HomeManager.instance.panelInputPlayers.displayError( false );
				PluginScript.Instance.track("NameSetted");
				Application.LoadLevel("Loading");
			}
			else
			{
				// Shows the name entry screen, then tells the panel how many players to expect.
				// StartGame later reads the names back from that panel.
				HomeManager.instance.switchToCameraRoot( HomeManager.enumCameraRoot.SetPlayerNames );
				HomeManager.instance.setMaxPlayers(1);
			}
			PluginScript.Instance.track("PlayerAmount1");
			break;
		case enumButtonType.Player2:
			if(TextManager.GetLang()=="ja" || TextManager.GetLang()=="ko" || TextManager.GetLang()=="zhcn" || TextManager.GetLang()=="ru")
			{
				HomeManager.instance.setMaxPlayers(2);
				GlobalVariables.Instance().PlayerNames = new string[]{"P1","P2"};
				GlobalVariables.Instance().currentLoadingScene = "BallSelection";
				HomeManager.instance.panelInputPlayers.displayError( false );
				PluginScript.Instance.track("NameSetted");
				Application.LoadLevel("Loading");
			}
			else
			{
				HomeManager.instance.switchToCameraRoot( HomeManager.enumCameraRoot.SetPlayerNames );
				HomeManager.instance.setMaxPlayers(2);
			}
			PluginScript.Instance.track("PlayerAmount2");
			break;
		case enumButtonType.Player3:
			if(TextManager.GetLang()=="ja" || TextManager.GetLang()=="ko" || TextManager.GetLang()=="zhcn" || TextManager.GetLang()=="ru")
			{
				HomeManager.instance.setMaxPlayers(3);
				GlobalVariables.Instance().PlayerNames = new string[]{"P1", "P2", "P3"};
				GlobalVariables.Instance().currentLoadingScene = "BallSelection";
				HomeManager.instance.panelInputPlayers.displayError( false );
				PluginScript.Instance.track("NameSetted");
				Application.LoadLevel("Loading");
			}
			else
			{
				HomeManager.instance.switchToCameraRoot( HomeManager.enumCameraRoot.SetPlayerNames );
				HomeManager.instance.setMaxPlayers(3);
			}
			PluginScript.Instance.track("PlayerAmount3");
			break;
		case enumButtonType.Player4:
			if(TextManager.GetLang()=="ja" || TextManager.GetLang()=="ko" || TextManager.GetLang()=="zhcn" || TextManager.GetLang()=="ru")
			{
				HomeManager.instance.setMaxPlayers(4);
				GlobalVariables.Instance().PlayerNames = new string[]{"P1", "P2", "P3", "P4"};
				GlobalVariables.Instance().currentLoadingScene = "BallSelection";
				HomeManager.instance.panelInputPlayers.displayError( false );
				PluginScript.Instance.track("NameSetted");
				Application.LoadLevel("Loading");
			}
			else
			{
				HomeManager.instance.switchToCameraRoot( HomeManager.enumCameraRoot.SetPlayerNames );
				HomeManager.instance.setMaxPlayers(4);
			}
			PluginScript.Instance.track("PlayerAmount4");
			break;
		case enumButtonType.StartGame:
			// The game moves on only when the panel's isAllPlayerNamesSet() check passes, and the
			// names it returns replace any defaults in GlobalVariables. A failed check shows the
			// panel's error and keeps the screen.
			if( HomeManager.instance.panelInputPlayers.isAllPlayerNamesSet() ){
				GlobalVariables.Instance().PlayerNames = HomeManager.instance.panelInputPlayers.getPlayerNames();
				GlobalVariables.Instance().currentLoadingScene = "BallSelection";
				HomeManager.instance.panelInputPlayers.displayError( false );
				PluginScript.Instance.track("NameSetted");
				Application.LoadLevel("Loading");
			}else{
				HomeManager.instance.panelInputPlayers.displayError( true );
			}
			break;
		case enumButtonType.SelectBallNextPlayer:
			// The object is looked up by name on every click. GameObject.Find returns only active
			// objects, so GroupBallSelection must exist and be active here.
			GameObject.Find("GroupBallSelection").GetComponent<BallSelectionManager>().nextPlayerSelection();
			break;
		case enumButtonType.SelectBallDone:
			// Sends one event per player; for i = 1 this is "Player2/BallMaterial/" followed by
			// that material's name. PlayerMaterials needs at least as many entries as PlayerNames.
			for(int i=0; i<GlobalVariables.Instance().PlayerNames.Length; i++)
			{
				PluginScript.Instance.track("Player"+(i+1)+"/BallMaterial/"+GlobalVariables.Instance().PlayerMaterials[i].name);
			}
			GlobalVariables.Instance().currentLoadingScene = "Bowling003";
			Application.LoadLevel("Loading");
			break;
		case enumButtonType.MoreGames:
			PluginScript.Instance.showMoreGames();
			PluginScript.Instance.track("ShowMoreGame");
			Common.submitAchievement("com.renrivan.game.Bowling3D.MoreGames", 100);
			break;
		case enumButtonType.QuitGameNo:
			HomeManager.instance.hideQuit();
			break;
		case enumButtonType.QuitGameYes:
			PluginScript.Instance.track("QuitGameYes");
			// The quit is tracked before Application.Quit, which has no effect in the editor.
			Application.Quit();
			break;
		case enumButtonType.Back:
			HomeManager.instance.Back();
			break;
		case enumButtonType.HighScores:
			HomeManager.instance.displayHighScore();
			PluginScript.Instance.track("HighScores");
			break;
		case enumButtonType.Facebook:
			Application.OpenURL("https://m.facebook.com/RenriVan?v=feed");
			PluginScript.Instance.track("FacebookButton");
			Common.submitAchievement("com.renrivan.game.Bowling3D.Social", 100);
			break;
		case enumButtonType.NewsZALRIVIA:
			PluginScript.Instance.showNews();
			Common.submitAchievement("com.renrivan.game.Bowling3D.News", 100);
			break;
		case enumButtonType.GameCenter:
			PluginScript.Instance.showLeaderboardAchievements();
			break;
		case enumButtonType.HomeShare:
			// Builds the message from the localized "Share" template: %1s becomes the app name and
			// %2s the googl link. If the key is missing, GetText returns "Share" itself and
			// neither Replace changes it.
			string share=TextManager.GetText("Share");
			share=share.Replace("%1s", TextManager.GetText("app_name"));
			share=share.Replace("%2s", googl);
			PluginScript.Instance.share(share, TextManager.GetText("app_name"), TextManager.GetText("app_name"), miniSite);
			PluginScript.Instance.track("Home/Share");
			Common.submitAchievement("com.renrivan.game.Bowling3D.Share", 100);
			break;
		case enumButtonType.BowlingWestern:
			Application.OpenURL("market://details?id=com.renrivan.game.Bowling3D.Western&referrer=utm_source%3DBowling3D%26utm_medium%3DBowling3DHome%26utm_campaign%3DBowling3DHomeButton");
			break;
		case enumButtonType.GameServices:
			HomeManager.instance.switchToCameraRoot( HomeManager.enumCameraRoot.GamesServices );
			PluginScript.Instance.track("Home/GameServices");
			break;
		}
	}
}
