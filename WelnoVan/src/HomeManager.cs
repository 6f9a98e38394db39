/*
 * Shows one home menu screen at a time and records which one in lastUI. Apart from the setup in
 * Start and the quit dialog, screens change through switchToCameraRoot: it records the target,
 * hides every screen root, shows the target, and shows the Back button on every screen except
 * Main. Back and Escape both lead each screen to its parent. Buttons reach the first manager to
 * start through the static instance.
 */
using UnityEngine;

public class HomeManager : MonoBehaviour {
	public enum enumCameraRoot{
		Main, PlayersAmount, SetPlayerNames, Quit, HighScores, GamesServices
	}

	public GameObject UIRootMain;
	public GameObject UIRootPlayersAmount;
	public GameObject UIRootSetPlayerNames;
	public GameObject UIQuit;
	public GameObject UIBackButton;
	public GameObject UIHighScores;
	public GameObject UIGamesServices;

	public PanelInputPlayers panelInputPlayers;

	private enumCameraRoot lastUI;
	public int PlayerAmount=1;
	/// <summary>
	/// Set by the first HomeManager whose Start runs; a later one leaves it and skips the UI setup.
	/// </summary>
	public static HomeManager instance;
	
	// Use this for initialization
	void Start () {
		PluginScript.Instance.track("home");
		if(instance==null){
			instance=this;
			UIRootMain.SetActiveRecursively(true);
			Camera.main.GetComponent<HomeCamera>().setButtons();
			UIRootPlayersAmount.SetActiveRecursively(false);
			UIRootSetPlayerNames.SetActiveRecursively(false);	
			UIQuit.SetActiveRecursively(false);
			UIBackButton.SetActiveRecursively(false);
			UIHighScores.SetActiveRecursively(false);	
			UIGamesServices.SetActive(false);
			lastUI=enumCameraRoot.Main;
		}

		// Runs in every Start, not only the first. On a first launch when IsAmazon() is false, it
		// records the launch and calls GPGSLogin once.
		if(!AndroidPlugin.Core.IsAmazon() && Common.firstLaunch ()){
			Common.setFirstLaunch ();
			PluginScript.Instance.GPGSLogin ();
		}
	}
	
	/// <summary>
	/// While true, Escape does nothing; ZALRIVIAListOpen and ZALRIVIAListClose set it and hide or
	/// show the ad to match.
	/// </summary>
	public bool zalriviaIsOpen;	
	private void ZALRIVIAListOpen () {
		PluginScript.Instance.hidePub();
		zalriviaIsOpen = true;
	}
	
	private void ZALRIVIAListClose () {
		PluginScript.Instance.showPub();
		zalriviaIsOpen = false;
	}

	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(!zalriviaIsOpen){
				if(lastUI==enumCameraRoot.Main){
					// On Main, Escape toggles the quit dialog. Opening it hides the roots but
					// leaves lastUI at Main, so hideQuit brings Main back.
					if(!UIQuit.active){
						hideUIs ();
						UIQuit.SetActiveRecursively(true);
					}else{
						hideQuit();
					}
				}else if(lastUI==enumCameraRoot.PlayersAmount){
					switchToCameraRoot (enumCameraRoot.Main);
				}else if(lastUI==enumCameraRoot.SetPlayerNames){
					switchToCameraRoot (enumCameraRoot.PlayersAmount);
				}else if( lastUI == enumCameraRoot.HighScores){
					switchToCameraRoot (enumCameraRoot.Main);
				}else if( lastUI == enumCameraRoot.GamesServices){
					switchToCameraRoot (enumCameraRoot.Main);
				}

			}
		}
	}

	public void hideQuit(){
		UIQuit.SetActiveRecursively(false);
		switchToCameraRoot(lastUI);
	}
	
	/// <summary>
	/// UIQuit and UIBackButton are not touched here; callers handle them.
	/// </summary>
	private void hideUIs(){
		UIRootMain.SetActiveRecursively(false);
		UIRootPlayersAmount.SetActiveRecursively(false);
		UIRootSetPlayerNames.SetActiveRecursively(false);	
		UIHighScores.SetActiveRecursively(false);
		UIGamesServices.SetActive(false);
	}

	/// <summary>
	/// Example: Back from SetPlayerNames passes PlayersAmount, which is stored in lastUI; then all
	/// five roots are hidden, the players amount root is shown and the Back button stays visible.
	/// </summary>
	public void switchToCameraRoot( enumCameraRoot cam ){
		lastUI = cam;
		hideUIs ();
		switch(cam){
		case enumCameraRoot.Main:
			UIRootMain.SetActiveRecursively(true);
			Camera.main.GetComponent<HomeCamera>().setButtons();
			break;
		case enumCameraRoot.PlayersAmount:
			UIRootPlayersAmount.SetActiveRecursively(true);
			break;
		case enumCameraRoot.SetPlayerNames:
			UIRootSetPlayerNames.SetActiveRecursively(true);
			break;
		case enumCameraRoot.HighScores:
			UIHighScores.SetActiveRecursively(true);	
			UIHighScores.GetComponent<HomeHighscoreLoader>().loadHighScores();
			break;			
		case enumCameraRoot.GamesServices:
			UIGamesServices.SetActive(true);
			break;
		}

		if(cam==enumCameraRoot.Main){
			UIBackButton.SetActiveRecursively(false);
		}else{
			UIBackButton.SetActiveRecursively(true);
		}
	}
	public void setMaxPlayers( int n ){
		panelInputPlayers.setMaxPlayers(n);
	}
	public void setPlayerAmount( int p ){
		PlayerAmount=p;
	}
	/// <summary>
	/// Main and Quit use the default case, which shows Main again.
	/// </summary>
	public void Back(){
		switch (lastUI) {
		case enumCameraRoot.PlayersAmount:
			switchToCameraRoot( enumCameraRoot.Main);
			break;
		case enumCameraRoot.SetPlayerNames:
			switchToCameraRoot( enumCameraRoot.PlayersAmount);
			break;
		case enumCameraRoot.HighScores:
				switchToCameraRoot( enumCameraRoot.Main);
			break;
		case enumCameraRoot.GamesServices:
				switchToCameraRoot( enumCameraRoot.Main);
			break;
		default:
			switchToCameraRoot( enumCameraRoot.Main);
			break;
		};
		
	}
	
	public void displayHighScore( ){
		switchToCameraRoot(enumCameraRoot.HighScores);
	}
}
