/*
 * Checks the shared helpers through the GameTest harness. Each test sets screen size, player prefs
 * or scene objects, loads a level or calls a static helper, and advances time with Run. It then
 * asserts on scene objects, recorded plugin calls from Calls() or returned values.
 */
using System;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

/// <summary>The helpers that the game rests on: Common, MiniJsonExtensions, CameraManager, GlobalVariables, Trail, SpriteResize, IOSLocalNotif.</summary>
public class UtilityTests : GameTest
{
	[Fact]
	public void SmallScreenShrinksTheLogoAndNotificationTextsAreKeptOnce()
	{
		// A 320-pixel-wide screen is the small case, where the logo is expected at scale 120 and y
		// 100.
		Screen.width = 320;
		Player.LoadLevel(Scenes.Home);
		Run(1);
		// The notifier is captured after the first Home load. Assert.Single then proves the second
		// load left exactly that one instance.
		IOSLocalNotif notif = IOSLocalNotif.Instance;
		Player.LoadLevel(Scenes.Home);
		Run(1);
		Transform logo = GameObject.Find("SpriteLogo").transform;
		Assert.Equal(120f, logo.localScale.x, 3);
		Assert.Equal(100f, logo.localPosition.y, 3);
		Assert.Same(notif, Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(IOSLocalNotif))));
		NoExceptions();
	}

	[Fact]
	public void ZeroPaddingAndTimeFormat()
	{
		Assert.Equal("007", Common.int2String000(7));
		Assert.Equal("0042", Common.int2String0000(42));
		// Values too wide for the padding throw: 1000 for three digits and -1000 for four.
		Assert.Throws<ArgumentOutOfRangeException>(() => Common.int2String000(1000));
		Assert.Throws<ArgumentOutOfRangeException>(() => Common.int2String0000(-1000));
		// 75.5 seconds is 1 minute 15.5 seconds, so it reads 01:15.50 with hundredths and 01:15
		// without.
		Assert.Equal("01:15.50", Common.FormatSeconds(75.5f, true));
		Assert.Equal("01:15", Common.FormatSeconds(75.5f, false));
	}

	[Fact]
	public void ShuffleGivesEveryOrder()
	{
		int[] numbers = Enumerable.Range(0, 10).ToArray();
		// The shuffle works in place and returns the same array, which must still hold 0 to 9 once
		// each.
		Assert.Same(numbers, Common.RandomizeIntArray(numbers));
		Assert.Equal(Enumerable.Range(0, 10), numbers.OrderBy(n => n));
		// Three items have 3! = 6 orders. 300 shuffles joined as strings such as 012 or 210 must
		// produce all six.
		Assert.Equal(6, Enumerable.Range(0, 300).Select(_ => string.Concat(Common.RandomizeIntArray(new[] { 0, 1, 2 }))).Distinct().Count());
	}

	[Fact]
	public void TabletCheckPicksTheTabletBanner()
	{
		// The default screen is not a tablet, while 1200 by 1920 is.
		Assert.False(Common.isTablet());
		Screen.width = 1200;
		Screen.height = 1920;
		Assert.True(Common.isTablet());
		Player.LoadLevel(Scenes.DialogDemo);
		// DialogDemo must add the tablet ad view and never the phone one.
		Assert.Contains(Calls(), c => c.StartsWith("up/Adskit.addAdView(ad-tablet"));
		Assert.DoesNotContain(Calls(), c => c.Contains("ad-phone"));
	}

	[Fact]
	public void ClickedItemAndWorldPositionFromTheMainCamera()
	{
		// BallSelection is loaded with one player name set.
		GlobalVariables.Instance().PlayerNames = new[] { "ANN" };
		Player.LoadLevel(Scenes.BallSelection);
		Camera camera = Camera.main;
		Vector3 ball = camera.WorldToScreenPoint(GameObject.Find("BallRed/bowlingBallSelect").transform.position);
		// With no mouse-up, at x -5 and near the top centre nothing is hit. Only the red ball's
		// screen point returns its child, whose parent is BallRed.
		Assert.Null(Common.GetClickedItem(camera));
		Player.MouseUp(new Vector2(-5, 10));
		Assert.Null(Common.GetClickedItem(camera));
		Player.MouseUp(new Vector2(Screen.width / 2, Screen.height - 5));
		Assert.Null(Common.GetClickedItem(camera));
		Player.MouseUp(ball);
		Assert.Equal("BallRed", Common.GetClickedItem(camera).transform.parent.name);
		// The ball's screen point maps back to world x -3 and z 0.
		Assert.Equal(-3f, Common.GetWorldPos(ball).x, 3);
		Assert.Equal(0f, Common.GetWorldPos(ball).z, 3);
	}

	[Fact]
	public void JsonHelpersGiveNullForTheOtherKind()
	{
		// Each JSON helper returns null when the text is the other container kind: an object for
		// the array reader, an array for the hashtable reader.
		Assert.Null("{\"a\":1}".arrayListFromJson());
		Assert.Null("[1]".hashtableFromJson());
	}

	[Fact]
	public void CameraManagerKeepsOneCameraOn()
	{
		CameraManager manager = new GameObject("CameraManager").AddComponent<CameraManager>();
		// Seven cameras are created, and one Run(Host.Frame) lets the component start before the
		// static setCamera call.
		manager.Cameras = Enumerable.Range(0, 7).Select(i => new GameObject("Camera" + i).AddComponent<Camera>()).ToArray();
		Run(Host.Frame);
		CameraManager.setCamera(CameraManager.enumCamera.CameraNear002);
		// Only camera 2 stays active and gets depth 1, while camera 0 is at depth -10.
		Assert.Equal(new[] { false, false, true, false, false, false, false }, manager.Cameras.Select(c => c.gameObject.activeSelf));
		Assert.Equal(1f, manager.Cameras[2].depth);
		Assert.Equal(-10f, manager.Cameras[0].depth);
	}

	[Fact]
	public void PlayersNeedTheScoreManagerAndATrailNeedsAFinger()
	{
		// setPlayers throws this exact message while no ScoreManager is assigned.
		Assert.Equal("ScoreManager NOT SET !!!", Assert.Throws<UnityException>(() => GlobalVariables.Instance().setPlayers()).Message);
		GameObject trail = new GameObject("Trail");
		trail.AddComponent<Trail>();
		Run(Host.Frame);
		// A Trail with no finger deactivates its own object within one frame.
		Assert.False(trail.activeSelf);
	}
}
