using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using AndroidPlugin;
using UnityEngine;
using Xunit;

/// <summary>
/// The Android plugin as the game calls it: the JNI calls that reach the device, and the Java side's callbacks through AndroidEventHandler to the game's handler.
/// </summary>
public class PluginTests : GameTest
{
	class Recorder : AndroidPlugin.EventHandler
	{
		public List<string> Log = new List<string>();
		void Add(string args = "", [CallerMemberName] string m = null) { Log.Add(m + "(" + args + ")"); }
		static string D(byte[] b) { return b == null ? "null" : string.Join(".", b); }
		public override void Zalrivia_onAsk4RateClickYes() { Add(); }
		public override void Zalrivia_onAsk4RateClickNeverAgain() { Add(); }
		public override void Zalrivia_onAsk4RateClickLater() { Add(); }
		public override void Zalrivia_AppOfTheDayReady(string key) { Add(key); }
		public override void GameServices_onSignInFailed() { Add(); }
		public override void GameServices_onSignInSucceeded() { Add(); }
		public override void GameServices_onStateConflict(int k, string v, byte[] l, byte[] s) { Add(k + ", " + v + ", " + D(l) + ", " + D(s)); }
		public override void GameServices_onStateLoaded(int c, int k, byte[] d) { Add(c + ", " + k + ", " + D(d)); }
		public override void GameServices_onAchievementsLoaded(int c, List<GameServices.Achievement> a)
		{
			Add(c + ", " + string.Join("; ", a.Select(x => x.id + " " + x.name + " " + x.description + " " + x.type + " " + x.state + " " + x.currentSteps + "/" + x.totalSteps)));
		}
		public override void Inapp_onBillingSupported(string yesNo) { Add(yesNo); }
		public override void Inapp_onEmptyOrder() { Add(); }
		public override void Inapp_onPurchaseOk(string id) { Add(id); }
		public override void Inapp_onPurchaseNOK(string id) { Add(id); }
		public override void Inapp_onPurchaseRefunded(string id) { Add(id); }
	}

	static Recorder Init() { Recorder r = new Recorder(); Core.Initialize(r); Player.JavaCalls.Clear(); return r; }

	static void Send(string method, string arg) { Player.UnitySendMessage("AndroidEventHandler", method, arg); }

	/// <summary>Each JNI call as "class.method(args) signature".</summary>
	static string[] Jni() { return Player.JavaCalls.Select(c => c + " " + c.Signature).ToArray(); }

	/// <summary>Base64 of the Java side's records: ints little-endian; strings (UTF-8) and byte arrays length-prefixed.</summary>
	static string Pay(params object[] parts)
	{
		MemoryStream m = new MemoryStream();
		BinaryWriter w = new BinaryWriter(m);
		foreach (object p in parts)
		{
			byte[] b = p as byte[] ?? (p is string ? Encoding.UTF8.GetBytes((string)p) : null);
			if (b == null) w.Write((int)p); else { w.Write(b.Length); w.Write(b); }
		}
		return System.Convert.ToBase64String(m.ToArray());
	}

	[Fact]
	public void InitializeReadsDebugKeepsTheLastHandlerAndOneLastingObject()
	{
		Recorder first = new Recorder(), second = new Recorder();
		Player.JavaAnswers["up/Core.getDebug"] = true;
		Core.Initialize(first);
		Assert.True(Core.DEBUG);
		Player.JavaAnswers["up/Core.getDebug"] = false;
		Core.Initialize(second);
		Assert.False(Core.DEBUG);
		Assert.Equal(new[] { "up/Core.getDebug() ()Z", "up/Core.getDebug() ()Z" }, Jni());
		Player.RegisterLevel("PluginTestsEmpty", 99, () => { });
		Player.LoadLevel("PluginTestsEmpty");
		Assert.Single((GameObject[])Object.FindObjectsOfType(typeof(GameObject)), g => g.name == "AndroidEventHandler");
		Send("Inapp_onEmptyOrder", "");
		Assert.Empty(first.Log);
		Assert.Equal(new[] { "Inapp_onEmptyOrder()" }, second.Log);
	}

	[Fact]
	public void CallbacksReachTheHandler()
	{
		Recorder r = Init();
		foreach (string m in new[] { "Zalrivia_onAsk4RateClickYes", "Zalrivia_onAsk4RateClickNeverAgain", "Zalrivia_onAsk4RateClickLater", "Zalrivia_AppOfTheDayReady",
			"GameServices_onSignInFailed", "GameServices_onSignInSucceeded", "Inapp_onPurchaseOk", "Inapp_onPurchaseNOK", "Inapp_onPurchaseRefunded", "Inapp_onEmptyOrder", "Inapp_onBillingSupported" })
			Send(m, "p");
		Assert.Equal(new[] { "Zalrivia_onAsk4RateClickYes()", "Zalrivia_onAsk4RateClickNeverAgain()", "Zalrivia_onAsk4RateClickLater()", "Zalrivia_AppOfTheDayReady(p)",
			"GameServices_onSignInFailed()", "GameServices_onSignInSucceeded()", "Inapp_onPurchaseOk(p)", "Inapp_onPurchaseNOK(p)", "Inapp_onPurchaseRefunded(p)", "Inapp_onEmptyOrder()", "Inapp_onBillingSupported(p)" }, r.Log);
		NoExceptions();
	}

	[Fact]
	public void LoadedCloudStateReachesTheHandler()
	{
		Recorder r = Init();
		Send("GameServices_onStateLoaded", Pay(0x01020304, 513, new byte[] { 1, 2, 255 }));
		Assert.Equal(new[] { "GameServices_onStateLoaded(16909060, 513, 1.2.255)" }, r.Log);
	}

	[Fact]
	public void ConflictPayloadReadsKeyStringAndTwoArrays()
	{
		Recorder r = Init();
		Send("GameServices_onStateConflict", Pay(-2, "v2é€", new byte[] { 7, 8 }, new byte[] { 9 }));
		Assert.Equal(new[] { "GameServices_onStateConflict(-2, v2é€, 7.8, 9)" }, r.Log);
	}

	[Fact]
	public void AchievementsIncrementalCarryStepsStandardDoNot()
	{
		Recorder r = Init();
		Send("GameServices_onAchievementsLoaded", Pay(0, 2, "a1", "Strike", "One strike", 0, 2, "a2", "Pro", "", 1, 1, 10, 4));
		Assert.Equal(new[] { "GameServices_onAchievementsLoaded(0, a1 Strike One strike TYPE_STANDARD STATE_HIDDEN 0/0; a2 Pro  TYPE_INCREMENTAL STATE_REVEALED 4/10)" }, r.Log);
	}

	[Fact]
	public void LengthOfZeroOrLessGivesEmptyStringAndNullData()
	{
		Recorder r = Init();
		Send("GameServices_onStateConflict", Pay(1, -1, 0, -5));
		Assert.Equal(new[] { "GameServices_onStateConflict(1, , null, null)" }, r.Log);
	}

	[Fact]
	public void EventBeforeInitializeIsDropped()
	{
		typeof(Core).Assembly.GetType("AndroidPlugin.PrivateHandler").GetField("handler").SetValue(null, null);
		Core.CreateEventHandler();
		Send("Inapp_onPurchaseOk", "6/coins");
		Send("GameServices_onStateLoaded", Pay(0, 0, 0));
		NoExceptions();
		Recorder r = Init();
		Send("Inapp_onPurchaseOk", "6/coins");
		Assert.Equal(new[] { "Inapp_onPurchaseOk(6/coins)" }, r.Log);
	}

	[Fact]
	public void AdsAddShowHide()
	{
		Adskit.addAdView("ad-1", AdProvider.ADMOBMEDIATION, AdType.SMARTBANNER, AdPos.LEFT | AdPos.BOTTOM);
		Adskit.showAds(0);
		Adskit.hideAds(0);
		Assert.Equal(new[] { "up/Adskit.addAdView(ad-1, 2, 5, 9) (Ljava/lang/String;III)V", "up/Adskit.showAds(0) (I)V", "up/Adskit.hideAds(0) (I)V" }, Jni());
	}

	[Fact]
	public void AnalyticsTrackAndDispatch()
	{
		Player.JavaAnswers["up/Analytics.trackAndDispatch"] = true;
		Assert.True(Analytics.trackAndDispatch("Home"));
		Assert.Equal(new[] { "up/Analytics.trackAndDispatch(Home) (Ljava/lang/String;)Z" }, Jni());
	}

	[Fact]
	public void GameServicesCalls()
	{
		Player.JavaAnswers["up/GameServices.isSignedIn"] = true;
		GameServices.signIn();
		GameServices.signOut();
		Assert.True(GameServices.isSignedIn());
		GameServices.unlockAchievement("ach1");
		GameServices.incrementAchievement("ach2", 3);
		GameServices.submitScore("lb1", 300);
		GameServices.loadFromCloud(0);
		GameServices.saveToCloud(0, new byte[] { 4, 5 });
		GameServices.showLeaderboards();
		GameServices.showAchievements();
		Assert.Equal(new[] { "up/GameServices.signIn() ()V", "up/GameServices.signOut() ()V", "up/GameServices.isSignedIn() ()Z",
			"up/GameServices.unlockAchievement(ach1) (Ljava/lang/String;)V", "up/GameServices.incrementAchievement(ach2, 3) (Ljava/lang/String;I)V",
			"up/GameServices.submitScore(lb1, 300) (Ljava/lang/String;J)V", "up/GameServices.loadFromCloud(0) (I)V", "up/GameServices.saveToCloud(0, byte[2]) (I[B)V",
			"up/GameServices.showLeaderboards() ()V", "up/GameServices.showAchievements() ()V" }, Jni());
		Assert.Equal(new byte[] { 4, 5 }, Player.JavaCalls[7].Args[1]);
	}

	[Fact]
	public void InappPurchaseAndRestore()
	{
		Inapp.requestPurchase("coins");
		Inapp.requestRestoreTransactions();
		Assert.Equal(new[] { "up/Inapp.requestPurchase(coins) (Ljava/lang/String;)V", "up/Inapp.requestRestoreTransactions() ()V" }, Jni());
	}

	[Fact]
	public void PublisherCalls()
	{
		Zalrivia.showMoreGames();
		Zalrivia.showOtherGames();
		Zalrivia.showNews();
		Zalrivia.sendAppOfTheDay();
		Zalrivia.logAppOfDayClick("42");
		Zalrivia.startAsk4Rate();
		Zalrivia.showAsk4Rate();
		Assert.Equal(new[] { "up/Zalrivia.showMoreGames() ()V", "up/Zalrivia.showOtherGames() ()V", "up/Zalrivia.showNews() ()V", "up/Zalrivia.sendAppOfTheDay() ()V",
			"up/Zalrivia.logAppOfDayClick(42) (Ljava/lang/String;)V", "up/Zalrivia.startAsk4Rate() ()V", "up/Zalrivia.showAsk4Rate() ()V" }, Jni());
	}

	[Fact]
	public void CoreServices()
	{
		Init();
		Player.JavaAnswers["up/Core.getPackageName"] = "com.bowl";
		Player.JavaAnswers["up/Core.getUniqueID"] = "u1";
		Player.JavaAnswers["up/Core.getAndroidSDKVersion"] = 21;
		Assert.Equal("com.bowl", Core.getPackageName());
		Core.showBrowser("http://m.facebook.com/p");
		Core.share("msg", "subject", "title");
		Core.showGooglePlayGamePage();
		Assert.Equal("u1", Core.deviceUniqueIdentifier);
		Assert.Equal(21, Core.getAndroidSDKVersion());
		Assert.Equal(new[] { "up/Core.getPackageName() ()Ljava/lang/String;", "up/Core.showBrowser(http://m.facebook.com/p) (Ljava/lang/String;)V",
			"up/Core.share(msg, subject, title) (Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "up/Core.showGooglePlayGamePage() ()V",
			"up/Core.getUniqueID() ()Ljava/lang/String;", "up/Core.getAndroidSDKVersion() ()I" }, Jni());
		Assert.False(Core.IsAmazon());
		SystemInfo.deviceModel = "Amazon KFTT";
		Assert.True(Core.IsAmazon());
		Screen.fullScreen = false;
		Core.SetFullScreenAsync();
		Assert.True(Screen.fullScreen);
	}
}
