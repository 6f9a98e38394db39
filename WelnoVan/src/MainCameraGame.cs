using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using WelnoVan;

/// <summary>
/// The lane's controller: scores each throw once the pins are still, plays its replay, sets up the
/// next throw and ends the game on the end panel.
/// </summary>
public class MainCameraGame : MonoBehaviour {

	public static MainCameraGame instance;

	public GameObject BowlingBall;
	public GestureScript gestureScript;
	// The full rack copied for each new rack, and the rack on the lane.
	public GameObject pinsPrefab;
	public GameObject currentPins;
	// The aim bar.
	public GameObject Barre;
	public GameObject PanelPause;
	public GameObject PanelTuto;
	public GameObject PanelEndGame;
	public GameObject ButtonSkipReplay;
	public EndGameManager endGameManager;
	public PauseController pauseController;

	public bool isPaused;
	public bool canPauseGame;
	public bool launchedBall;

	private Vector3 ballStartPosition;
	private Quaternion ballStartRotation;
	// Pins standing when the current throw started, and whether they are a full rack not yet thrown at.
	private int pinsBeforeThrow = 10;
	private bool freshRack = true;
	private bool replaying;

	void Start () {
		instance = this;
		ballStartPosition = BowlingBall.transform.position;
		ballStartRotation = BowlingBall.transform.rotation;

		PanelPause.SetActiveRecursively(false);
		PanelEndGame.SetActiveRecursively(false);
		ButtonSkipReplay.SetActiveRecursively(false);

		// The tutorial shows until it has been closed once; pausing waits for it.
		canPauseGame = Common.getTutoShowCount() > 0;
		PanelTuto.SetActiveRecursively(!canPauseGame);

		StartCoroutine(startGame());
	}

	/// <summary>
	/// ScoreManager's Start rebuilds its player list, so the players are set a frame later.
	/// </summary>
	IEnumerator startGame () {
		yield return null;
		GlobalVariables.Instance().setPlayers();
		ScoreManager.instance.setScorePosition();
		ScoreManager.instance.displayScore();
		ScoreManager.instance.displayScoresNow();
		showCurrentPlayer();
	}

	void Update () {
		if (replaying && !EZReplayManager.singleton.isPlaying) {
			replaying = false;
			nextThrow();
		}
	}

	public void Record () {
		EZReplayManager.singleton.record();
	}

	/// <summary>
	/// The pins knocked down are those standing before the throw less those standing now.
	/// </summary>
	public void finishedThrow () {
		int standing = currentPins.GetComponent<PinManager>().countPinUp();
		BowlingPlayer player = ScoreManager.instance.currentPlayer();
		player.Score.submitScore(player.CurrentFrame, player.CurrentThrow, pinsBeforeThrow - standing);
		player.Score.computeScore();

		// A fresh rack cleared is a strike; a rack already thrown at and then cleared is a spare.
		if (standing == 0 && freshRack) {
			Common.addStrikeCount();
		} else if (standing == 0) {
			Common.addSpareCount();
		}
		pinsBeforeThrow = standing;
		freshRack = false;

		ScoreManager.instance.nextFrameAndThrow();
		ScoreManager.instance.displayScore();
		ScoreManager.instance.displayScoresNow();

		EZReplayManager.singleton.play();
		ButtonSkipReplay.SetActiveRecursively(true);
		replaying = true;
	}

	public void StopReplay () {
		if (!replaying) {
			return;
		}
		replaying = false;
		EZReplayManager.singleton.stop();
		nextThrow();
	}

	/// <summary>
	/// A new player or a cleared rack gets a full rack; otherwise the fallen pins are taken away.
	/// </summary>
	void nextThrow () {
		ButtonSkipReplay.SetActiveRecursively(false);

		if (ScoreManager.instance.GameIsOver) {
			endGame();
			return;
		}

		if (ScoreManager.instance.MustChangePlayer) {
			ScoreManager.instance.NextPlayer();
			newRack();
		} else if (pinsBeforeThrow == 0) {
			newRack();
		} else {
			removeFallenPins();
		}

		BowlingBall.transform.position = ballStartPosition;
		BowlingBall.transform.rotation = ballStartRotation;
		BowlingBall.GetComponent<Rigidbody>().velocity = Vector3.zero;
		BowlingBall.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		BowlingBall.GetComponent<Ballscript>().resetBall();
		gestureScript.ballIsRolling = false;
		launchedBall = false;

		CameraManager.setCamera(CameraManager.enumCamera.MainCamera);
		Barre.SetActiveRecursively(true);
		ScoreManager.instance.displayScoresNow();
		showCurrentPlayer();
	}

	void newRack () {
		GameObject rack = (GameObject)Instantiate(pinsPrefab);
		Destroy(currentPins);
		currentPins = rack;
		pinsBeforeThrow = 10;
		freshRack = true;
	}

	/// <summary>
	/// Called at most once per rack, while every slot still holds its pin.
	/// </summary>
	void removeFallenPins () {
		PinManager pinManager = currentPins.GetComponent<PinManager>();
		pinManager.StopPin();
		for (int i = 0; i < pinManager.pins.Length; i++) {
			if (pinManager.pins[i] != null && pinManager.pins[i].GetComponent<Pin>().hasFall()) {
				Destroy(pinManager.pins[i]);
				pinManager.pins[i] = null;
			}
		}
		pinManager.setLights();
	}

	void showCurrentPlayer () {
		ScoreManager.instance.HighLightPlayer();
		BowlingBall.GetComponent<Renderer>().material = GlobalVariables.Instance().PlayerMaterials[ScoreManager.instance.getCurrentPlayerIndex()];
	}

	/// <summary>
	/// Ranks the players by total on the end panel and keeps each score; the game is counted once.
	/// </summary>
	void endGame () {
		canPauseGame = false;
		Barre.SetActiveRecursively(false);

		List<BowlingPlayer> ranking = ScoreManager.instance.players.OrderByDescending(p => p.Score.ScoreTotal).ToList();
		PanelEndGame.SetActiveRecursively(true);
		endGameManager.setPlayerAmount(ranking.Count);
		for (int i = 0; i < ranking.Count; i++) {
			endGameManager.setLabelPlayer(i + 1, ranking[i].PlayerName, ranking[i].Score.ScoreTotal);
		}

		foreach (BowlingPlayer player in ScoreManager.instance.players) {
			HighScoreManager._instance.SaveHighScore(player.PlayerName, player.Score.ScoreTotal);
			Common.addCumulatedScore(player.Score.ScoreTotal);
		}
		Common.addGameFinishedCount();
	}

	public void switchPause () {
		if (!canPauseGame) {
			return;
		}
		isPaused = !isPaused;
		pauseController.activatePause = isPaused;
		PanelPause.SetActiveRecursively(isPaused);
	}

	/// <summary>
	/// The same players start again on a fresh lane, through Loading as the main-menu button
	/// leaves; the replay singleton goes the same way.
	/// </summary>
	public void RetryNewGame () {
		replaying = false;
		UnityEngine.Object.DestroyImmediate(EZReplayManager.singleton);
		GlobalVariables.Instance().currentLoadingScene = "Bowling003";
		Application.LoadLevel("Loading");
	}

	public void CloseTuto () {
		PanelTuto.SetActiveRecursively(false);
		Common.addTutoShowCount();
		canPauseGame = true;
	}
}
