/*
 * Opens the lane scene with the given players, plays typed or direct throws through the host,
 * advances engine time with Run, and checks what the scene shows. Lane must run first in each
 * test, because Rack, Ball, Card and Current all look up objects that the loaded scene creates.
 * Roll feeds Rolls, which feeds Play. Each throw depends on the replay from the last throw having
 * ended, so Roll and Current wait for it before acting. The rule tests further down use these same
 * helpers and also read PlayerPrefs counters and the Java calls the game makes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using WelnoVan.PauseTypes;
using Xunit;

/// <summary>
/// The lane as its builder makes it: throws through the host, the cards, the end panel, the lane's
/// buttons and the pause; then the rules of a game that they rest on.
/// </summary>
public class LaneTests : GameTest
{
	// What the last typed throw printed.
	string shown;

	/// <summary>Opens the lane for these players, as ball selection leaves them.</summary>
	void Lane(params string[] names)
	{
		// The names and materials go into GlobalVariables before LoadLevel so the lane finds them
		// when it starts. The base class clears the singleton for every test, so nothing carries
		// over from a previous test.
		GlobalVariables.Instance().PlayerNames = names;
		// Each material is looked up as "Ball" plus the name, so Ann gets "BallAnn", which Current
		// later reports as the ball's material.
		GlobalVariables.Instance().PlayerMaterials = names.Select(n => Scenes.Material("Ball" + n)).ToArray();
		Player.LoadLevel(Scenes.Lane);
		Run(0.5f);
	}

	/// <summary>
	/// The rack is read from MainCameraGame on every call, so after a frame ends this returns the
	/// fresh rack and never the destroyed one.
	/// </summary>
	static PinManager Rack() { return MainCameraGame.instance.currentPins.GetComponent<PinManager>(); }
	static GameObject Ball() { return GameObject.Find("bowlingBall"); }

	/// <summary>Types a throw down the middle that knocks down the first `count` pins still standing, once the last replay has ended.</summary>
	void Roll(int count)
	{
		// Waiting two seconds while a replay plays keeps the next throw from being typed into the
		// replay.
		if (EZReplayManager.singleton.isPlaying) Run(2);
		// Pins knocked out of the rack can leave null entries, so those are skipped. The query is
		// lazy and is evaluated when the command string is built.
		IEnumerable<int> pins = Rack().pins.Where(p => p != null && !p.GetComponent<Pin>().hasFall()).Select(p => p.GetComponent<Pin>().pinNumber);
		StringWriter output = new StringWriter();
		// Take(count) picks standing pins in rack order and stops at what is left. Roll(10) after
		// a 7 therefore knocks only the 3 remaining pins, which is how "/" and "X" both clear the
		// rack.
		host.Execute("throw 240 " + string.Join(" ", pins.Take(count)), output);
		shown = output.ToString();
		// A reply containing "? throw" is treated as a refused command, so the test fails at the
		// throw itself instead of at a later card check.
		Assert.DoesNotContain("? throw", shown);
	}

	/// <summary>Throws as the card marks them: X (all), / (all left), a digit.</summary>
	void Rolls(string marks)
	{
		// Spaces are dropped and each remaining character is one throw. A digit knocks that many
		// pins; any other mark asks for 10, which Roll trims to the pins still standing.
		foreach (char c in marks.Replace(" ", "")) Roll(char.IsDigit(c) ? c - '0' : 10);
	}

	/// <summary>Each player's frames as his card marks them, played turn by turn.</summary>
	void Play(params string[] games)
	{
		// Frames are counted from zero on every call, so a second Play continues whatever frames
		// the game is on. In Play("7/ 4", "81", "00") Ann throws 7/, then Bob 81, then Cid 00,
		// then Ann's 4 alone, because the others have no second entry.
		string[][] frames = games.Select(g => g.Split(' ')).ToArray();
		for (int f = 0; f < 10; f++)
			foreach (string[] game in frames.Where(g => f < g.Length)) Rolls(game[f]);
	}

	/// <summary>A player's card as shown: the frames' marks, their totals, then the game's total.</summary>
	static string Card(int player)
	{
		// Cards are the children of ScoreContainer in the order they were added, so index 0 is the
		// first player.
		Transform card = GameObject.Find("ScoreContainer").transform.GetChild(player);
		Func<string, string> text = name => card.Find(name).GetComponent<UILabel>().text;
		// Frame labels are named with a three-digit number, from LabelScore001 to LabelScore010.
		IEnumerable<string> frames = Enumerable.Range(1, 10).Select(f => "LabelScore" + f.ToString("000"));
		// Only frame 10 has a third mark label, picked out by the name ending in "10". Empty
		// labels appear as "-" in the expected strings, so an unplayed frame reads "--".
		return string.Join(" ", frames.Select(f => text(f + "01") + text(f + "02") + (f.EndsWith("10") ? text(f + "03") : "")))
			+ " | " + string.Join(" ", frames.Select(f => text(f + "Total"))) + " | " + text("LabelScoreTotalTotal");
	}

	/// <summary>The highlighted player's name (red on the cards) and the ball's material, once the replay has ended.</summary>
	static string Current()
	{
		if (EZReplayManager.singleton.isPlaying) Run(2);
		// Single fails the test if no card, or more than one card, has a red name, so it also
		// checks that exactly one player is highlighted.
		UIScoreManager card = UnityEngine.Object.FindObjectsOfType(typeof(UIScoreManager)).Cast<UIScoreManager>().Single(c => c.LabelName.color == Color.red);
		return card.LabelName.text + " " + Ball().GetComponent<Renderer>().material.name;
	}

	static bool Shows(string name) { return GameObject.Find(name) != null; }

	// ---- a game on the lane ----

	[Fact]
	public void AThrowRollsFromWhereTheBallIsAimedAndEndsWhenThePinsAreStill()
	{
		Lane("Ann");
		GameObject ball = Ball();
		Assert.True(host.Throw(300, new[] { 1, 2, 3 }));
		Assert.Equal(0.6f, ball.transform.position.x, 3);
		Assert.Equal(new[] { "BallRolling", "PinsBowling" }, Player.Sounds);
		// During the throw the main camera is off and a near camera films the pins. That is why
		// Camera.main is null and the only other camera is the one checked next.
		Assert.Null(Camera.main);
		Assert.StartsWith("CameraNear", UnityEngine.Object.FindObjectsOfType(typeof(Camera)).Single(c => c.name != "CameraScore").name);
		Assert.True(EZReplayManager.singleton.isRecording);
		Assert.False(Shows("Barre") || Shows("ScoreContainer/UIScore(Clone)"));

		// A pin still rolling keeps the throw open until the rack is stopped, 4 s after the ball left.
		Rigidbody rolling = Rack().pins[5].GetComponent<Rigidbody>();
		rolling.WakeUp();
		// At this point the throw is still open because the woken pin keeps moving, so the first
		// frame is still unmarked.
		Run(2);
		Assert.StartsWith("-- ", Card(0));
		Run(1.5f);
		// Once the rack is stopped, the woken pin has gravity off, the first ball is marked 3 and
		// the replay runs.
		Assert.False(rolling.useGravity);
		Assert.StartsWith("3 ", Card(0));
		Assert.True(EZReplayManager.singleton.isPlaying);
		// After the replay the pin's gravity is back on, the ball is reset to (0, 0.11, 0) and the
		// main camera, bar and card return.
		Run(4.5f);
		Assert.True(rolling.useGravity);
		Assert.Equal(new Vector3(0, 0.11f, 0), ball.transform.position);
		Assert.Equal("MainCamera", Camera.main.name);
		Assert.True(Shows("Barre") && Shows("ScoreContainer/UIScore(Clone)"));

		// A drag past the lane's edge is dropped; a ball in the gutter sounds twice, on it and the back wall.
		Player.Sounds.Clear();
		Assert.True(host.Throw(480, new int[0]));
		// The ball stays at x = 0 because the drag was dropped, so the throw runs straight down
		// the middle.
		Assert.Equal(0, ball.transform.position.x);
		Assert.Equal(new[] { "BallRolling", "BallBackShock", "BallBackShock" }, Player.Sounds);
		Run(2);
		// The card reads "30": the first ball scored 3 and the gutter ball 0.
		Assert.StartsWith("30 -- ", Card(0));
		NoExceptions();
	}

	[Fact]
	public void TheCardsScoreEachPlayersThrowsAndTheTurnPasses()
	{
		Lane("Ann", "Bob", "Cid");
		Assert.Equal("Ann BallAnn", Current());
		Transform[] cards = GameObject.Find("ScoreContainer").transform.Cast<Transform>().ToArray();
		// The cards are stacked 60 units apart, with the first player's card on top.
		Assert.Equal(60, cards[0].localPosition.y - cards[1].localPosition.y);
		Play("X", "90", "00");
		// A strike shows no total until the next two balls are thrown. The turn comes back to Ann
		// after all three players have thrown.
		Assert.Equal("X -- -- -- -- -- -- -- -- --- | - - - - - - - - - - | 0", Card(0));
		Assert.Equal("Ann BallAnn", Current());
		Play("7/ 4", "81", "00");
		// Worked totals: frame 1 is 10 + 7 + 3 = 20. Frame 2 is the spare plus Ann's next ball, 20
		// + 10 + 4 = 34. Frame 3 stays open after a single ball.
		Assert.Equal("X 7/ 4 -- -- -- -- -- -- --- | 20 34 - - - - - - - - | 34", Card(0));
		Assert.Equal("90 81 -- -- -- -- -- -- -- --- | 9 18 - - - - - - - - | 18", Card(1));
		Assert.Equal("Ann BallAnn", Current());
		// This ball completes Ann's third frame (4 then 5), so the turn passes to Bob.
		Rolls("5");
		Assert.Equal("Bob BallBob", Current());

		// Players cleared and added again get their own cards, and the turn starts over.
		ScoreManager.instance.clearPlayers();
		ScoreManager.instance.addPlayer("Dan");
		ScoreManager.instance.HighLightPlayer();
		ScoreManager.instance.displayScore();
		Run(0.1f);
		// Single also shows that the cards of the cleared players were removed.
		UIScoreManager card = (UIScoreManager)Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(UIScoreManager)));
		Assert.Equal("Dan", card.LabelName.text);
		Assert.Equal(Color.red, card.LabelName.color);
		NoExceptions();
	}

	[Fact]
	public void TheEndPanelRanksThePlayersAndTheScoresAndCountersAreKept()
	{
		// Answering true to the sign-in check lets the game make the unlock and submit calls
		// asserted below.
		Player.JavaAnswers["up/GameServices.isSignedIn"] = true;
		Lane("Ann", "Bob");
		Play("81 0/ X 72 05 X 5/ 90 X 81", "X 7/ 90 X X 81 X 6/ X X9/");
		// Ann's tenth frame has no strike or spare, so its third label stays empty and shows as
		// "81-".
		Assert.Equal("81 0/ X 72 05 X 5/ 90 X 81- | 9 29 48 57 62 82 101 110 129 138 | 138", Card(0));
		Assert.Equal("X 7/ 90 X X 81 X 6/ X X9/ | 20 39 48 76 95 104 124 144 173 193 | 193", Card(1));
		// shown holds the output of the last throw typed, which is the one that ended the game, so
		// it contains the ranking with the highest score first.
		Assert.Contains("  #1 : Bob / 193 Points", shown);
		Assert.Contains("  #2 : Ann / 138 Points", shown);
		Assert.False(Shows("LabelPlayer3") || Shows("LabelPlayer4"));
		Assert.Equal(new[] { "Bob 193", "Ann 138" }, HighScoreManager._instance.GetHighScore().Select(s => s.name + " " + s.score));

		// Counts traced from the two cards. Strikes: Ann 3 and Bob 6, giving 9. Spares: Ann 2 and
		// Bob 3, giving 5. The cumulated score is 138 + 193 = 331. The game counts as finished
		// once, even with two players.
		Assert.Equal(new[] { 9, 5, 1, 331 }, new[] { "strikecount", "sparecount", "gamecountfinished", "cumulatedscore" }.Select(k => PlayerPrefs.GetInt(k)));
		List<string> calls = Calls().Where(c => c.Contains("unlockAchievement") || c.Contains("submitScore")).ToList();
		// The filter keeps unlock and submit calls in call order. The submitted scores are 138 and
		// the cumulated 331.
		Assert.Equal(new[] {
			"up/GameServices.unlockAchievement(ACHIEVEMENT_ID_STRIKE1)", "up/GameServices.unlockAchievement(ACHIEVEMENT_ID_SPARE1)",
			"up/GameServices.submitScore(LEADERBOARD_ID, 138)", "up/GameServices.submitScore(LEADERBOARD_ID, 331)",
			"up/GameServices.unlockAchievement(ACHIEVEMENT_ID_FINISHED1)" }, calls);
		NoExceptions();
	}

	[Fact]
	public void TheLaneButtonsPauseSkipRateAndLeave()
	{
		Lane("Ann");
		Assert.True(Shows("PanelTuto"));
		// While the tutorial panel is open, the pause button does not pause.
		host.Click("ButtonPause");
		Assert.False(MainCameraGame.instance.isPaused);
		host.Click("ButtonCloseTuto");
		Assert.False(Shows("PanelTuto"));
		// Closing the tutorial records one showing in the counter.
		Assert.Equal(1, Common.getTutoShowCount());

		host.Click("ButtonPause");
		Assert.True(MainCameraGame.instance.isPaused && Shows("PanelPause"));
		host.Click("ButtonRateTheGame");
		Assert.Equal("market://details?id=com.renrivan.game.Bowling3D", Player.OpenedURLs.Single());
		host.Click("ButtonOtherGames");
		// Skip compares only the last two calls, because earlier calls depend on the scene's
		// start-up.
		Assert.Equal(new[] { "up/Zalrivia.showOtherGames()", "up/Analytics.trackAndDispatch(OtherGames)" }, Calls().Skip(Calls().Count - 2));
		host.Click("ButtonResume");
		Assert.False(MainCameraGame.instance.isPaused || Shows("PanelPause"));

		// Escape pauses and resumes, unless the publisher's list is open.
		host.Key(KeyCode.Escape);
		Assert.True(MainCameraGame.instance.isPaused);
		host.Key(KeyCode.Escape);
		Player.SendToAll("ZALRIVIAListOpen", null);
		// While the publisher's list is open, Escape leaves the game unpaused. The close message
		// afterwards keeps the list from blocking later key presses.
		host.Key(KeyCode.Escape);
		Assert.False(MainCameraGame.instance.isPaused);
		Player.SendToAll("ZALRIVIAListClose", null);

		// The replay can be skipped: the next throw is set up at once.
		Roll(1);
		Assert.True(EZReplayManager.singleton.isPlaying);
		host.Click("ButtonSkipReplay");
		Assert.False(EZReplayManager.singleton.isPlaying || Shows("ButtonSkipReplay"));
		// A skipped replay resets the ball to z = 0 at once, without waiting.
		Assert.Equal(0, Ball().transform.position.z);

		// Retry starts the same players again on a fresh lane through Loading, without the tutorial;
		// the main menu leaves through Loading too.
		host.Click("ButtonPause");
		host.Click("ButtonRetry");
		// An == comparison is used instead of Assert.Null because Unity objects compare equal to
		// null once destroyed, even though the reference itself is still set.
		Assert.True(EZReplayManager.singleton == null);
		Run(1);
		Assert.Equal(Scenes.Lane, Application.loadedLevelName);
		Assert.Equal("-- -- -- -- -- -- -- -- -- --- | - - - - - - - - - - | 0", Card(0));
		Assert.Equal("Ann BallAnn", Current());
		// The tutorial count was raised earlier in this test, so the fresh lane does not show the
		// tutorial again.
		Assert.False(Shows("PanelTuto"));
		host.Click("ButtonPause");
		host.Click("ButtonMainMenu");
		Assert.Equal("up/Analytics.trackAndDispatch(backToMenu)", Calls().Last());
		Run(1);
		Assert.Equal(Scenes.Home, Application.loadedLevelName);
		NoExceptions();
	}

	[Fact]
	public void ThePauseStopsTheLanesBodiesAndScriptsAndKeepsTheUILive()
	{
		Lane("Ann");
		host.Click("ButtonCloseTuto");
		Rigidbody ball = Ball().GetComponent<Rigidbody>();
		// The velocity is set before pausing so the check after resuming can prove it was restored
		// and not zeroed.
		ball.velocity = new Vector3(0, 0, 8);
		TrailRenderer trail = GameObject.Find("Trail").GetComponent<TrailRenderer>();
		ParticleSystem particles = GameObject.Find("Particles").GetComponent<ParticleSystem>();
		// These scripts must stop while paused; the objects in live must keep running so the pause
		// menu and the sound still work.
		Behaviour[] scripts = { MainCameraGame.instance, GameObject.Find("Gestures").GetComponent<GestureScript>(), GameObject.Find("Gestures").GetComponent<FingerGestures>(),
			GameObject.Find("CubeColliderUnder").GetComponent<CubeColliderUnder>(), EZReplayManager.singleton, GameObject.Find("Trail").GetComponent<Trail>() };
		Behaviour[] live = { Camera.main, GameObject.Find("PinLight1").GetComponent<Light>(), Camera.main.GetComponent<AudioListener>(),
			GameObject.Find("UIRoot").GetComponent<UIpauseScript>(), ScoreManager.instance, PluginScript.Instance };

		host.Key(KeyCode.Escape);
		Assert.True(ball.isKinematic);
		Assert.Equal(RigidbodyConstraints.FreezeAll, ball.constraints);
		Assert.True(Rack().pins.All(p => p.GetComponent<Rigidbody>().isKinematic));
		Assert.All(scripts, s => Assert.False(s.enabled));
		Assert.All(live, s => Assert.True(s.enabled));
		// An infinite trail time stops the trail from fading while paused. Resuming puts back its
		// time of 5.
		Assert.Equal(float.PositiveInfinity, trail.time);
		Assert.False(particles.isPlaying);

		host.Key(KeyCode.Escape);
		Assert.False(ball.isKinematic);
		Assert.Equal(RigidbodyConstraints.None, ball.constraints);
		Assert.Equal(new Vector3(0, 0, 8), ball.velocity);
		Assert.All(scripts, s => Assert.True(s.enabled));
		Assert.Equal(5, trail.time);
		Assert.True(particles.isPlaying);

		// A particle system destroyed after its listing was made is left out when the listing pauses again.
		PausingListing listing = MainCameraGame.instance.pauseController.GetFilteredPauseProtocols(particles.gameObject);
		UnityEngine.Object.DestroyImmediate(particles);
		listing.Pause();
		Assert.Empty(listing.currentlyPauseList);
		NoExceptions();
	}

	/// <summary>A custom pause filter that picks the pins.</summary>
	public class PinsFilter : PauseCustomFilter
	{
		/// <summary>
		/// This filter picks any object tagged pinToPlay, so it selects the pins without a tag
		/// list.
		/// </summary>
		public override bool ShouldFilterThisObject(GameObject gameObj, WelnoVan.PauseController pause_controller, UnityEngine.Object object_data) { return gameObj.tag == "pinToPlay"; }
	}

	/// <summary>
	/// Each row gives the active filters, what the tag list does, and whether the ball and the pins
	/// are expected to be paused. In the last row the layer filter would include the pins, but the
	/// tag list marked DontPause keeps them out.
	/// </summary>
	[Theory]
	[InlineData(ActiveFilterMask.TagsFilter, PauseInclusion.Pause, false, true)]
	[InlineData(ActiveFilterMask.GameObjectsFilter, PauseInclusion.Pause, true, false)]
	[InlineData(ActiveFilterMask.CustomFilter, PauseInclusion.Pause, false, true)]
	[InlineData(ActiveFilterMask.LayerFilter | ActiveFilterMask.TagsFilter, PauseInclusion.DontPause, true, false)]
	public void ThePauseSelectsByTagObjectOrFilterAndTheDontPauseListWins(ActiveFilterMask mask, PauseInclusion byTag, bool ballPaused, bool pinsPaused)
	{
		Lane("Ann");
		host.Click("ButtonCloseTuto");
		WelnoVan.PauseController pause = MainCameraGame.instance.pauseController;
		pause.activeFilterMask = mask;
		pause.tagPausing = byTag;
		pause.gameObjectTags = new List<string> { "pinToPlay" };
		// Only the ball is listed by object, so the GameObjects row pauses the ball and leaves the
		// pins alone.
		pause.gameObjectAttributes = new List<GameObjectAttributes> { new GameObjectAttributes { gameObject = Ball() } };
		pause.customFilters = new List<PauseCustomFilter> { new GameObject("Filter").AddComponent<PinsFilter>() };
		host.Key(KeyCode.Escape);
		Assert.Equal(ballPaused, Ball().GetComponent<Rigidbody>().isKinematic);
		// A paused pin is kinematic and has its Pin script disabled; an unpaused pin has neither.
		Assert.True(Rack().pins.All(p => p.GetComponent<Rigidbody>().isKinematic == pinsPaused && p.GetComponent<Pin>().enabled != pinsPaused));
		// Only the layer filter reaches MainCameraGame, so it is disabled exactly in the rows that
		// include LayerFilter.
		Assert.Equal(mask.HasFlag(ActiveFilterMask.LayerFilter), !MainCameraGame.instance.enabled);
		NoExceptions();
	}

	[Fact]
	public void ThePauseSelectsByScriptTypeSendsItsMessagesAndFollowsTheNextScene()
	{
		Lane("Ann");
		host.Click("ButtonCloseTuto");
		WelnoVan.PauseController pause = MainCameraGame.instance.pauseController;
		Trail trail = GameObject.Find("Trail").GetComponent<Trail>();
		pause.activeFilterMask = ActiveFilterMask.BehaviourFilter | ActiveFilterMask.AdvanceOptions;
		// The type is picked by an object's name, and "Trail" matches the Trail script on the
		// trail object.
		pause.selectedTypes = new List<TypeAttributes> { new TypeAttributes { script = new UnityEngine.Object { name = "Trail" } } };
		pause.pauseActivatedWillPauseMessageCalls = new List<MessageAttributes> { new MessageAttributes { messageCall = "pauseMeNow" } };
		pause.pauseDeactivatedMessageCalls = new List<MessageAttributes> { new MessageAttributes { messageCall = "unPauseMeNow" } };
		host.Key(KeyCode.Escape);
		// DontRecord switching on with the pause and off again with the resume shows that the
		// pause and unpause messages reached the Trail.
		Assert.True(!trail.enabled && trail.DontRecord);
		// Only the selected script type is paused, so the camera script and the ball's body carry
		// on.
		Assert.True(MainCameraGame.instance.enabled && !Ball().GetComponent<Rigidbody>().isKinematic);
		host.Key(KeyCode.Escape);
		Assert.True(trail.enabled && !trail.DontRecord);

		// ResetMe runs with DontDestroyOnLoad so the controller's object survives the load. The
		// setting is then changed so that only the component goes at the next scene.
		pause.levelDestroySettings = LevelDestroySettings.DontDestroyOnLoad;
		pause.ResetMe();
		pause.levelDestroySettings = LevelDestroySettings.DestroyComponentOnNextScene;
		Player.LoadLevel(Scenes.Loading);
		Run(Host.Frame);
		// Find must still return the surviving object here, or this line would throw instead of
		// reaching Assert.Null.
		Assert.Null(GameObject.Find("PauseController").GetComponent<WelnoVan.PauseController>());
		NoExceptions();
	}

	// ---- the rules ----

	[Fact]
	public void APerfectGameScores300()
	{
		Player.JavaAnswers["up/GameServices.isSignedIn"] = true;
		Lane("Ann");
		// Twelve strikes: one in each of frames 1 to 9 and three in the tenth, each frame worth
		// 30.
		Rolls("XXXXXXXXXXXX");
		Assert.Equal("X X X X X X X X X XXX | 30 60 90 120 150 180 210 240 270 300 | 300", Card(0));
		Assert.Contains("#1 : Ann / 300 Points", Host.Screen());
		Assert.Contains("up/GameServices.unlockAchievement(ACHIEVEMENT_ID_PERFECTSCORE)", Calls());
		NoExceptions();
	}

	[Theory]
	[InlineData("7/7", "7/7")]
	[InlineData("X05", "X05")]
	[InlineData("XX0", "XX0")]
	public void TheTenthFrameGivesAThirdBallOnlyAfterAStrikeOrASpare(string tenth, string marks)
	{
		Lane("Ann");
		// For "X05" this first throws nine strikes and then "X0". Only the final "5" should bring
		// up the end panel.
		Rolls("XXXXXXXXX" + tenth.Substring(0, tenth.Length - 1));
		Assert.False(Shows("PanelEndGame"));
		Rolls(tenth.Substring(tenth.Length - 1));
		Assert.True(Shows("PanelEndGame"));
		// The marks are taken from the part of the card before the first bar, where the tenth
		// frame comes last.
		Assert.EndsWith(" " + marks, Card(0).Split('|')[0].Trim());
		NoExceptions();
	}

	[Fact]
	public void TheSecondThrowCountsThePinsLeftAndANewFrameGetsAFreshRack()
	{
		Lane("Ann");
		GameObject rack = MainCameraGame.instance.currentPins;
		host.Throw(240, new[] { 1, 2, 3 });
		Run(2);
		Assert.Equal(new[] { 4, 5, 6, 7, 8, 9, 10 }, Rack().pins.Where(p => p != null).Select(p => p.GetComponent<Pin>().pinNumber));
		Assert.Equal(7, Rack().pinLights.Count(l => l.activeSelf));
		host.Throw(240, new[] { 1, 2, 3, 4 });
		Run(2);
		Assert.StartsWith("31 ", Card(0));
		// The old rack compares equal to null, in Unity's way for destroyed objects, because a new
		// frame brings a new rack.
		Assert.True(rack == null);
		// Of the second throw's pins, 1 to 3 were already down, so only pin 4 counts, which gives
		// the card's "31".
		Assert.True(Rack().pins.All(p => p != null && !p.GetComponent<Pin>().hasFall()) && Rack().pinLights.All(l => l.activeSelf));
		NoExceptions();
	}

	[Theory]
	[InlineData("strikecount", 9, true, "ACHIEVEMENT_ID_STRIKE10")]
	[InlineData("strikecount", 10, true, null)]
	[InlineData("sparecount", 49, true, "ACHIEVEMENT_ID_SPARE50")]
	[InlineData("gamecountfinished", 99, true, "ACHIEVEMENT_ID_FINISHED100")]
	[InlineData("cumulatedscore", 800, true, "ACHIEVEMENT_ID_CUMULATEDSCORE1000")]
	[InlineData("strikecount", 0, false, null)]
	public void AchievementsUnlockAtTheirThresholdsWhenSignedIn(string counter, int count, bool signedIn, string achievement)
	{
		Player.JavaAnswers["up/GameServices.isSignedIn"] = signedIn;
		Scenes.Plugin();
		PlayerPrefs.SetInt(counter, count);
		Dictionary<string, Action> add = new Dictionary<string, Action> {
			{ "strikecount", Common.addStrikeCount }, { "sparecount", Common.addSpareCount },
			{ "gamecountfinished", Common.addGameFinishedCount }, { "cumulatedscore", () => Common.addCumulatedScore(250) } };
		add[counter]();
		Assert.Equal(count + (counter == "cumulatedscore" ? 250 : 1), PlayerPrefs.GetInt(counter));
		// Splitting on both brackets leaves the achievement id at index 1. SingleOrDefault gives
		// null when nothing was unlocked and fails if more than one achievement was unlocked.
		Assert.Equal(achievement, Calls().Where(c => c.Contains("unlockAchievement")).Select(c => c.Split('(', ')')[1]).SingleOrDefault());
	}
}
