using System;
using System.IO;
using System.Linq;
using ApiServerStub;
using Example;
using UnityEngine;
using Xunit;

/// <summary>
/// The publisher's web parts: the intro screen's list of games, the app of the
/// day and the cross-promotion component zalrivia, against ApiServer serving example/data.
/// </summary>
public class WebTests : GameTest
{
	const string Darts = "market://details?id=com.renrivan.game.Darts";
	const string DartsIcon = "http://cdn.games-publisher.example/icons/darts.png";
	/// <summary>
	/// These paths hold the intro's and zalrivia's cached answers, which tests write to force the
	/// cache path.
	/// </summary>
	static string IntroCache { get { return Application.persistentDataPath + "/mmusiaprehomejsoncache"; } }
	static string ZalriviaCache { get { return Application.persistentDataPath + "/mmusiajsoncache"; } }

	/// <summary>
	/// Game builds one list item with all five keys. Answer wraps items with an OK flag, so
	/// Answer("1", Game("Kept")) gives {"OK":"1","items":[{...}]}.
	/// </summary>
	static string Game(string name) { return "{\"appid\":\"1\",\"name\":\"" + name + "\",\"pname\":\"p\",\"url\":\"u\",\"iconurl\":\"" + DartsIcon + "\"}"; }
	static string Answer(string ok, params string[] items) { return "{\"OK\":\"" + ok + "\",\"items\":[" + string.Join(",", items) + "]}"; }

	/// <summary>A second web stand-in on an empty folder (every request answered 404), where WWW goes from now on.</summary>
	ApiServer FailingServer()
	{
		// Port 0 lets the system pick a free port, and the new temp folder holds no files.
		ApiServer server = ApiServer.Start(0, Directory.CreateTempSubdirectory().FullName, serverLog);
		WWW.redirect = server.Url;
		return server;
	}

	void OpenHome()
	{
		host.Start();
		host.Click("ButtonPlayNow");
		Run(1.5f);
	}

	static GameObject AppOfDay() { return GameObject.Find("NGUIButtonAppOfTheDayAndroid"); }
	/// <summary>
	/// Counts how often the device plugin was asked for the app of the day.
	/// </summary>
	static int Asks() { return Calls().Count(c => c == "up/Zalrivia.sendAppOfTheDay()"); }

	/// <summary>A scene with only the plugin and zalrivia.</summary>
	static void Home()
	{
		// Zalrivia is attached to a Home object so it runs without the rest of the Home scene.
		Player.RegisterLevel("Zalrivia", 9, () => { Scenes.Plugin(); WebScenes.AddZalrivia(Scenes.Obj("Home")); });
		Player.LoadLevel("Zalrivia");
	}

	// ---- the intro, the app of the day, zalrivia ----

	[Fact]
	public void IntroListsGamesWithIconsOpensStoreAndReportsClick()
	{
		host.Start();
		// The first two screen texts are skipped, and the rest are the game names in list order.
		Assert.Equal(new[] { "Mini Golf", "Air Hockey", "Darts" }, Host.Screen().Skip(2));
		Assert.True(GameObject.Find("0002button/Icon").GetComponent<UITexture>().mainTexture != null);
		float listX = GameObject.Find("ScrollView").transform.localPosition.x;
		// After three seconds the list has scrolled left by more than 20 units and the progress
		// label reads 100%.
		Run(3);
		Assert.True(GameObject.Find("ScrollView").transform.localPosition.x < listX - 20);
		Assert.Equal("100%", GameObject.Find("LabelProgress").GetComponent<UILabel>().text);
		// Button 0002 is Darts, the third item. Clicking it opens its store link and posts a cph
		// report naming both packages.
		host.Click("0002button");
		Run(0.2f);
		Assert.Equal(new[] { Darts }, Player.OpenedURLs);
		Assert.Contains("POST /api/mmusiaph.ashx di= a=cph lng=en pn=com.renrivan.game.Bowling3D pn2=com.renrivan.game.Darts os=android", ServerLog());
		Assert.StartsWith("https://", MagmaIntroScreen.apiUrl);

		// A second start reads the icons from the disk cache.
		string log = ServerLog();
		host.Start();
		Assert.True(GameObject.Find("0002button/Icon").GetComponent<UITexture>().mainTexture != null);
		Assert.DoesNotContain("/icons/", ServerLog().Substring(log.Length));
		NoExceptions();
	}

	[Fact]
	public void AppOfTheDayShowsIconAndClickLogsAndOpensLink()
	{
		OpenHome();
		// The device answer has four §-separated fields: a first value, the icon URL, id 21 and
		// the store link. The click then logs id 21.
		host.Device("Zalrivia_AppOfTheDayReady", "x§" + DartsIcon + "§21§" + Darts);
		Run(0.2f);
		Assert.True(AppOfDay().GetComponent<AppOfTheDay>().spriteButton.mainTexture != null);
		host.Click("NGUIButtonAppOfTheDayAndroid");
		Assert.Equal("up/Zalrivia.logAppOfDayClick(21)", Calls().Last());
		Assert.Equal(new[] { Darts }, Player.OpenedURLs);
		NoExceptions();
	}

	[Fact]
	public void ZalriviaLoadsApiShowsListsAndReportsClicks()
	{
		OpenHome();
		// Reaching Home posts to the zalrivia API with the language, lid 0, version 1 and the
		// game's package.
		Assert.Contains("POST /api/zalrivia.ashx di= lng=en lid=0 ver=1 pn=com.renrivan.game.Bowling3D", ServerLog());
		Assert.StartsWith("https://", zalrivia.apiUrl);
		Assert.True(GameObject.Find("ZALRIVIAAppOfDay").GetComponent<UITexture>().mainTexture != null);
		host.Click("ZALRIVIAAppOfDay");
		// While the news list is open ads are hidden, and closing it shows them again.
		zalrivia.Instance.showNews();
		Run(0.2f);
		Assert.Contains("Mini Golf is out", Host.Screen());
		Assert.Equal("up/Adskit.hideAds(0)", Calls().Last());
		host.Click("0000NewsItem");
		host.Click("ButtonCloseList");
		Run(0.2f);
		Assert.DoesNotContain("Mini Golf is out", Host.Screen());
		Assert.Equal("up/Adskit.showAds(0)", Calls().Last());
		zalrivia.Instance.showMoreGames();
		Run(0.2f);
		host.Click("0001MoreGameItem");
		Run(0.2f);
		// URLs are listed in click order: app of the day, the news item's link with its trailing
		// &-, then Darts from more games.
		Assert.Equal(new[] { Darts, "market://details?id=com.renrivan.game.MiniGolf&-", Darts }, Player.OpenedURLs);
		string log = ServerLog();
		// Each click is reported to the server: appoday with id 21, click with nid 7, and moregame
		// with the target package.
		Assert.Contains("aodid=21 pn=com.renrivan.game.Bowling3D a=appoday", log);
		Assert.Contains("nid=7 a=click", log);
		Assert.Contains("pn2=com.renrivan.game.Darts a=moregame", log);
		// Setting reset_prefs puts the launch count back to 0 within the next 0.1 seconds.
		zalrivia.Instance.reset_prefs = true;
		Run(0.1f);
		Assert.Equal(0, PlayerPrefs.GetInt("ZALRIVIA_launchCount", -1));
		NoExceptions();
	}

	// ---- the intro's list: cache, answers, failures ----

	[Theory]
	[InlineData(14, "Cached")]
	[InlineData(16, "Mini Golf")]
	public void IntroCacheUsedWhileFreshElseAnswerReadAndCached(int minutesOld, string first)
	{
		// The cache counts as fresh under 15 minutes. At 14 the cached item shows, while at 16 the
		// server answer is read and written over the cache.
		File.WriteAllText(IntroCache, Answer("1", Game("Cached")));
		File.SetLastWriteTime(IntroCache, DateTime.Now.AddMinutes(-minutesOld));
		host.Start();
		Assert.Equal(first, Host.Screen()[2]);
		if (minutesOld > 15) Assert.Equal(File.ReadAllText(Host.DataFolder + "/api/mmusiaph.ashx"), File.ReadAllText(IntroCache));
		NoExceptions();
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void IntroRetriesThenFallsBackOnCache(bool cached)
	{
		if (cached)
		{
			File.WriteAllText(IntroCache, Answer("1", Game("Cached")));
			File.SetLastWriteTime(IntroCache, DateTime.Now.AddHours(-1));
		}
		// With every request failing, the intro makes four POST attempts within two seconds. It
		// then shows the cached list even when that is an hour old, or nothing without one.
		using (FailingServer())
		{
			host.Start();
			Run(2);
		}
		Assert.Equal(4, ServerLog().Split('\n').Count(l => l.StartsWith("POST /api/mmusiaph.ashx")));
		Assert.Equal(cached ? new[] { "Cached" } : new string[0], Host.Screen().Skip(2));
		NoExceptions();
	}

	[Theory]
	[InlineData("1", "Kept")]
	[InlineData("0", null)]
	public void IntroAnswerNeedsOkAndItemsNeedEveryKey(string ok, string shown)
	{
		// The second item spells pname as pn, so it is dropped. With OK 0 the whole freshly cached
		// answer is ignored.
		File.WriteAllText(IntroCache, Answer(ok, Game("Kept"), Game("Partial").Replace("\"pname\"", "\"pn\"")));
		host.Start();
		Assert.Equal(shown == null ? new string[0] : new[] { shown }, Host.Screen().Skip(2));
		NoExceptions();
	}

	[Theory]
	[InlineData(KeyCode.None)]
	[InlineData(KeyCode.Escape)]
	public void IntroPlayNowOrEscapeOpensHome(KeyCode key)
	{
		host.Start();
		// KeyCode.None stands for clicking Play Now. Escape must reach Home the same way and track
		// the same analytics event.
		if (key == KeyCode.None) host.Click("ButtonPlayNow"); else host.Key(key);
		Run(0.2f);
		Assert.Equal(Scenes.Home, Application.loadedLevelName);
		Assert.Contains("up/Analytics.trackAndDispatch(IntroScreen/PlayButton/NOTClickedItem)", Calls());
	}

	// ---- the app of the day: the device's answer ----

	[Theory]
	[InlineData("x§" + DartsIcon + "§21", 0, true)]
	[InlineData("NOAPPOFDAY", 1, true)]
	[InlineData("x§http://cdn.games-publisher.example/icons/missing.png§21§" + Darts, 0, false)]
	public void AppOfTheDayNeedsFourPartsRetriesAndHidesOnFailedIcon(string answer, int asks, bool shown)
	{
		// A three-field answer is rejected without asking again and leaves the button bare.
		// NOAPPOFDAY asks once more between 0.5 and 1.2 seconds later. A missing icon removes the
		// button.
		OpenHome();
		int before = Asks();
		host.Device("Zalrivia_AppOfTheDayReady", answer);
		Run(0.5f);
		Assert.Equal(before, Asks());
		Run(0.7f);
		Assert.Equal(before + asks, Asks());
		Assert.Equal(shown, AppOfDay() != null);
		if (shown) Assert.Null(AppOfDay().GetComponent<AppOfTheDay>().spriteButton.mainTexture);
		NoExceptions();
	}

	[Fact]
	public void AppOfTheDayNullLinkIsNoLink()
	{
		OpenHome();
		// A link of the literal text null gives the button no action: nothing is logged and no URL
		// opens.
		host.Device("Zalrivia_AppOfTheDayReady", "x§" + DartsIcon + "§21§null");
		Run(0.2f);
		host.Click("NGUIButtonAppOfTheDayAndroid");
		Assert.DoesNotContain(Calls(), c => c.Contains("logAppOfDayClick"));
		Assert.Empty(Player.OpenedURLs);
	}

	// ---- zalrivia: promotions and the cache ----

	[Theory]
	[InlineData(0, 0, 0, 0, false, null)]
	[InlineData(1, 0, 0, 0, false, "Try Darts")]
	[InlineData(1, 11, 0, 0, false, "Try Air Hockey")]
	[InlineData(1, 11, 0, 1, false, null)]
	[InlineData(1, 11, 12, 3, false, "Try Mini Golf")]
	[InlineData(1, 0, 0, 0, true, null)]
	public void ZalriviaPromotionByLaunchCountStoredIdsAndCount(int launches, int id1, int id2, int count, bool installed, string title)
	{
		// A launch count of 0 shows no promotion. With id1 11 the offer moves from Darts to Air
		// Hockey, and with id2 12 and count 3 to Mini Golf. Count 1 with id1 shows none. An
		// installed package shows none and stores 11 as id1.
		PlayerPrefs.SetInt("ZALRIVIA_launchCount", launches);
		PlayerPrefs.SetInt("ZALRIVIA_LatestPromoIDPref1", id1);
		PlayerPrefs.SetInt("ZALRIVIA_LatestPromoIDPref2", id2);
		PlayerPrefs.SetInt("ZALRIVIA_promoCount", count);
		Player.JavaAnswers["com/renrivan/mmusiaunity/Plugin.packages"] = installed;
		Home();
		Run(1);
		Assert.Equal(title, Host.Screen().FirstOrDefault(t => t.StartsWith("Try")));
		if (installed) Assert.Equal(11, PlayerPrefs.GetInt("ZALRIVIA_LatestPromoIDPref1"));
		NoExceptions();
		if (title == null) return;
		// Download opens the store page for the title minus Try, so Try Mini Golf gives MiniGolf.
		// It also reports clickpromo and closes the promotion.
		host.Click("ButtonDownload");
		Run(0.2f);
		Assert.Equal("market://details?id=com.renrivan.game." + title.Substring(4).Replace(" ", ""), Player.OpenedURLs.Single());
		Assert.Contains("a=clickpromo", ServerLog());
		Assert.DoesNotContain("Try", string.Join(" ", Host.Screen()));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ZalriviaUsesCacheWhenApiFails(bool cached)
	{
		// The server's own answer seeds the cache. The host server is then disposed while requests
		// still go to its URL, so Air Hockey can only come from the cache.
		if (cached) File.Copy(Host.DataFolder + "/api/zalrivia.ashx", ZalriviaCache);
		host.Server.Dispose();
		WWW.redirect = host.Server.Url;
		Home();
		Run(4);
		zalrivia.Instance.showMoreGames();
		Run(0.2f);
		Assert.Equal(cached, Host.Screen().Contains("Air Hockey"));
		NoExceptions();
	}
}
