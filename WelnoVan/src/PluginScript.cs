/*
 * Bridges the game to an Android plugin layer for ads, analytics, game services (achievements,
 * leaderboards, sign-in, cloud saves), in-app purchases, rating and sharing, through one
 * persistent MonoBehaviour reached via Instance. Awake claims the singleton, initializes
 * AndroidPlugin.Core with a MyEventHandler, then runs each enabled group's setup, registering one
 * ad view per matching PubAndroid entry. Many methods return early when their group's public bool
 * flag is off. Methods taking one string, such as transactionOk, retrievePrice and DataCloud,
 * parse that argument and raise C# events for subscribers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AndroidPlugin;
using System;

[System.Serializable]
public class Pub
{
	public string identifier;
	public bool isiPad;
	public AdType type;
	public AdPos posX;
	public AdPos posY;
}
/// <summary>
/// Awake registers an entry only when device equals PubChooser.getDeviceType(), and passes posX and
/// posY ORed into one AdPos, e.g. LEFT (1) | BOTTOM (8) gives 9.
/// </summary>
[System.Serializable]
public class PubAndroid
{
	public PubChooser.DeviceType device;
	public string identifier;
	public AdProvider provider = AdProvider.NONE;
	public AdType type;
	public AdPos posX;
	public AdPos posY;
}
/// <summary>
/// The int overloads of submitAchievement and submitAchievementAndroidIncrement index
/// listAchievements by position and send only idAndroid.
/// </summary>
[System.Serializable]
public class Achievement
{
    public string idIOS;
	public string idAndroid;
}
[System.Serializable]
public class Leaderboard
{
    public string idIOS;
	public string idAndroid;
}
/// <summary>
/// price holds the serialized value until retrievePrice overwrites it for a matching identifier;
/// getPrice reads it back.
/// </summary>
[System.Serializable]
public class InApp
{
	public string identifier;
	public string price;
}

public class PluginScript : MonoBehaviour
{
#region singleton
	/// <summary>
	/// Set by the first Awake to run, so Instance is null before then.
	/// </summary>
	static PluginScript instance = null;
	public static PluginScript Instance {
		get{return instance;}
	}
	
#endregion

#region monetisation
	public bool inApp = false;
	public event PluginInAppDelegate			InAppTransaction = null;
	public event PluginInAppPriceDelegate		InAppPrice = null;
    public List<InApp> listInApp = new List<InApp>();
#endregion


#region tracker
	public bool tracker = false;
#endregion


#region notification
	public bool gameCenter = false;
	public string GoogleApplicationId;
	public bool GooglePlayGamesLogged;
#endregion


#region pub
	public bool pub = false;
    public List<Pub> listPub = new List<Pub>();
    public List<PubAndroid> listPubAndroid = new List<PubAndroid>();
	/// <summary>
	/// Index of the ad view passed to showAds and hideAds; only changeDefaultPub sets it.
	/// </summary>
	private int idLastPub;
	private bool pubIsVisible;
#endregion


#region cloud
	public bool cloud = false;
	public event PluginCloudDelegate		CloudChange		= null;
	public event PluginFinishCloudDelegate	CloudFinish		= null;
	public event PluginDataCloudDelegate	CloudData		= null;
#endregion


#region social
    /// <summary>
    /// Defaults to true and gates the more-games, news, promo and openItunes calls.
    /// </summary>
    public bool _zalrivia = true;
    public string idenTrackerIOS;
	public string idenTrackerAndroid;
    public string idApp;
    public string InMobiAppId;
   

    public List<Achievement> listAchievements = new List<Achievement>();
    public List<Leaderboard> listLeaderboards = new List<Leaderboard>();
#endregion

	void Awake(){
		// A second copy destroys its component and object and returns before any setup, so the
		// handler and ad views are registered once.
		if(instance != null && instance != this)
		{
			Destroy(this);
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(this);
        // Core is initialized before every other plugin call made in Awake.
        AndroidPlugin.Core.Initialize(new MyEventHandler());
        if (_zalrivia)
        {
            initZalriVia();
        }
		if(tracker){
			initTracker(idenTrackerAndroid);
		}
		if(gameCenter){
			initGameCenter();
		}
		if(pub){
            foreach (PubAndroid pa in listPubAndroid)
            {
                // Each entry is passed through initPub, which drops it when pub is off, the device
                // type differs or the platform is not Android.
                initPub(pa.identifier, pa.type, pa.posX | pa.posY, pa.provider, pa.device);
            }
		}
        
        if (string.IsNullOrEmpty(idApp))
        {
            // Only a warning; Awake continues with the remaining setup.
            Debug.LogWarning("idApp vide, le ask4rate ne fonctionnera pas");
        }
		// Returns at once when pub is false, so idLastPub keeps its default of 0 either way.
		changeDefaultPub(0);
    }

#region ZALRIVIA
	public void initZalriVia(){
        if (!_zalrivia)
        {
            return;
        }
    }
    public void showMoreGames()
    {
        if (!_zalrivia)
        {
            return;
        }
        AndroidPlugin.Zalrivia.showMoreGames();
    }
    public void showOtherGames()
    {
        if (!_zalrivia)
        {
            return;
        }
        AndroidPlugin.Zalrivia.showOtherGames();
    }
    public void showNews()
    {
        if (!_zalrivia)
        {
            return;
        }
        AndroidPlugin.Zalrivia.showNews();
    }
    public void showPromo()
    {
        if (!_zalrivia)
        {
            return;
        }
    }

	/// <summary>
	/// Unlike the other Zalrivia calls, these three do not check _zalrivia.
	/// </summary>
	public void startAsk4Rate(){
        AndroidPlugin.Zalrivia.startAsk4Rate();
	}
	public void rate(){
        AndroidPlugin.Core.showGooglePlayGamePage();
	}
    public void showAsk4Rate()
    {
        AndroidPlugin.Zalrivia.showAsk4Rate();
    }
    #endregion

#region publicité
	/// <summary>
	/// In the editor or on any non-Android platform nothing is registered, even when the device
	/// type matches.
	/// </summary>
	public void initPub(string adKey, AdType adType, AdPos adPos, AdProvider provider, PubChooser.DeviceType device){
		if(!pub){
			return;
		}
		PubChooser.DeviceType d = PubChooser.getDeviceType();
		if(d == device){
			if(Application.platform == RuntimePlatform.Android){
                AndroidPlugin.Adskit.addAdView(adKey, provider, adType, adPos);
            }
		}
	}

	public void movePub(AdPos adPos){
		if(!pub){
			return;
		}
	}
	
	
	/// <summary>
	/// Gated by _zalrivia, and opens whatever URL it is given.
	/// </summary>
	public void openItunes(string url){
        if (!_zalrivia)
        {
            return;
        }
		Application.OpenURL(url);
	}


	/// <summary>
	/// Shows the ad view whose index was last chosen by changeDefaultPub.
	/// </summary>
	public void showPub(){

		if(!pub){
			return;
		}
        AndroidPlugin.Adskit.showAds(idLastPub);

	}
	IEnumerator updatePub(){
		yield return new WaitForSeconds(60);
	}
	public void hidePub(){
		if(!pub){
			return;
		}
		pubIsVisible = false;
        AndroidPlugin.Adskit.hideAds(idLastPub);
	}
	
	/// <summary>
	/// The index is stored as given; showPub and hidePub pass it on to Adskit.
	/// </summary>
	public void changeDefaultPub(int idPub){
		if(!pub){
			return;
		}
		idLastPub = idPub;
	}
#endregion
	
#region tracker
	public void initTracker(string idTracker){
		if(!tracker){
			return;
		}
        
    }
    public void track(string track)
    {
        if (!tracker)
        {
            return;
        }
        // Sends the event and asks for an immediate dispatch in one call.
        AndroidPlugin.Analytics.trackAndDispatch(track);
    }
#endregion
	
#region achievements
	public void initGameCenter(){
		if(!gameCenter){
			return;
		}
	}
	
	public void resetAchievement(){
		
		if(!gameCenter){
			return;
		}
	}
    /// <summary>
    /// Unlike the int overload, this does not check gameCenter; it unlocks only when signed in and
    /// percent is at least 100, so a call with 50 does nothing.
    /// </summary>
    public void submitAchievement(string idAchievement, int percent)
    {
        if (GameServices.isSignedIn())
        {
            if (percent >= 100)
            {
                GameServices.unlockAchievement(idAchievement);
            }
        }
    }
    /// <summary>
    /// idAchievement is a list position, so a value outside listAchievements throws
    /// ArgumentOutOfRangeException from the List indexer.
    /// </summary>
    public void submitAchievement(int idAchievement, int percent)
    {
        if (!gameCenter)
        {
            return;
        }
        if (!GameServices.isSignedIn())
        {
            return;
        }
        if (percent >= 100)
        {
            GameServices.unlockAchievement(listAchievements[idAchievement].idAndroid);
        }
    }

    public void submitAchievementAndroidIncrement(int idAchievement, int value)
    {
        if (!gameCenter)
        {
            return;
        }
        if (!GameServices.isSignedIn())
        {
            return;
        }
        // Adds value to the incremental achievement at list position idAchievement, under the same
        // index rule.
        GameServices.incrementAchievement(listAchievements[idAchievement].idAndroid, value);
    }
    public int getAchievementIncrementalActualNumber(int idAchievement)
    {
        if (!gameCenter)
        {
            return -1;
        }
        if (!GameServices.isSignedIn())
        {
            return -1;
        }
        // Every path returns -1.
        return -1;
    }
    /// <summary>
    /// Submits directly, without the gameCenter or sign-in checks.
    /// </summary>
    public void submitScore(string idLeaderboard, int score)
    {
        GameServices.submitScore(idLeaderboard, score);
    }

    /// <summary>
    /// Checks gameCenter but not sign-in, and indexes listLeaderboards by position.
    /// </summary>
    public void submitScore(int idLeaderboard, int score)
    {
        if (!gameCenter)
        {
            return;
        }

        GameServices.submitScore(listLeaderboards[idLeaderboard].idAndroid, score);
    }

    public void showLeaderboardAchievements()
    {
        if (!gameCenter)
        {
            return;
        }
    }
	
	/// <summary>
	/// This and the following show, sign-in and sign-out calls go straight to GameServices without
	/// checking gameCenter.
	/// </summary>
	public void showAchievements(){
			GameServices.showAchievements();
	}
	
	public void showLeaderboards(){
			GameServices.showLeaderboards();
	}
	
    public void GPGSLogin()
    {
        GameServices.signIn();
    }

    public void GPGSLogout()
    {
        GameServices.signOut();
    }

    /// <summary>
    /// Both paths return false.
    /// </summary>
    public bool isGameCenterAvailable()
    {
        if (!gameCenter)
        {
            return false;
        }
        return false;
    }
    public bool isSignedIn()
    {
        return GameServices.isSignedIn();
    }
	
#endregion
	
#region notifications
    public void cancelAllNotifications()
    {
    }

	public void notify(int seconds, string msg){
	}
#endregion
	
#region in app
	public void initInApp()
	{
		if (!inApp) {
			return;
		}
	}
				
	public void addInApp(string inAppIden)
	{
		if (!inApp) {
			return;
		}
	}


	public void startInApp()
	{
		if (!inApp) {
			return;
		}
	}

	public void retrieveInfoInApp()
	{
		if (!inApp) {
			return;
		}
	}
		
    /// <summary>
    /// Only featureID is used, lowercased first, e.g. "Premium_Pack" is requested as
    /// "premium_pack".
    /// </summary>
    public void showBuyFeature(string featureID, string title, string desc)
    {
        if (!inApp)
        {
            return;
        }
        AndroidPlugin.Inapp.requestPurchase(featureID.ToLower());
    }
	
    /// <summary>
    /// All three restore methods send the same requestRestoreTransactions call when inApp is on.
    /// </summary>
    public void restorePurchases()
    {
        if (!inApp)
        {
            return;
        }
        AndroidPlugin.Inapp.requestRestoreTransactions();
    }
    public void restorePurchaseSilent()
    {
        if (!inApp)
        {
            return;
        }
        AndroidPlugin.Inapp.requestRestoreTransactions();
    }

    public void restorePurchaseDialog()
    {
        if (!inApp)
        {
            return;
        }
        AndroidPlugin.Inapp.requestRestoreTransactions();
    }
#endregion

#region social
    public void showFacebook(string idPage)
    {
        AndroidPlugin.Core.showBrowser("http://m.facebook.com/" + idPage);
    }
	/// <summary>
	/// urlFacebook is not passed on; only message, subject and title are shared.
	/// </summary>
	public void share(string msg, string subject, string title, string urlFacebook){
        AndroidPlugin.Core.share(msg, subject, title);
	}
    /// <summary>
    /// Shared between saveImageInAlbum, which only stores them, and OnFinishSaveImageInAlbum, which
    /// uses them.
    /// </summary>
    GameObject targetSIA;
    string callbackSIA;
    string pathSIA;
    public void saveImageInAlbum(string path, GameObject target, string callback)
    {
        targetSIA = target;
        callbackSIA = callback;
        pathSIA = path;
    }

    private void OnFinishSaveImageInAlbum(string n)
    {
        if (targetSIA != null)
        {
            // Sends the stored path to the stored callback name; a missing receiver is ignored.
            targetSIA.SendMessage(callbackSIA, pathSIA, SendMessageOptions.DontRequireReceiver);
        }
        // Cleared so a second completion without a new save sends nothing.
        targetSIA = null;
    }

	public void showWeb(string title, string url)
	{
            AndroidPlugin.Core.showBrowser(url);
    }
#endregion

#region cloud
    public void initCloud()
    {
        if(!cloud)
            return;
        // Loads cloud slot 0 only when already signed in; otherwise no load is requested.
        if (AndroidPlugin.GameServices.isSignedIn())
        {
            AndroidPlugin.GameServices.loadFromCloud(0);
        }
    }

    public void resetCloud()
    {
        if (!cloud)
            return;
    }
    public void saveBoolForCloud(string key, bool val)
    {
        if (!cloud)
            return;
    }

    public void saveIntForCloud(string key, int val)
    {
        if (!cloud)
            return;
    }

    public void saveStringForCloud(string key, string val)
    {
        if (!cloud)
            return;
    }
    public void saveBytesForCloud(string key, byte[] data, int length)
    {
        if (!cloud)
            return;
    }
	public void saveDataForCloud(byte[] data, int length)
	{
		if (!cloud)
			return;
        // Saves the whole array to slot 0; length is not used.
        AndroidPlugin.GameServices.saveToCloud(0, data);
    }

#endregion

#region social
    public string getPName()
    {
        return AndroidPlugin.Core.getPackageName();
    }
#endregion

	public delegate void PluginSignInDelegate();
	public event PluginSignInDelegate SignIn = null;
	public void sign()
	{
		if(SignIn != null)
			SignIn();
	}
	
	/// <summary>
	/// Expects "&lt;number&gt;/&lt;identifier&gt;", e.g. "6/gold_pack" gives InAppBuyed and
	/// "gold_pack". With no '/', parts[1] throws IndexOutOfRangeException; a non-numeric first part
	/// makes int.Parse throw FormatException; text after a second '/' is dropped.
	/// </summary>
	public void getTypeInApp(string str, out InAppType type, out string identifier){
		string[] parts = str.Split('/');
		type = (InAppType)(int.Parse(parts[0]));
		identifier = parts[1];
	}
	

	public delegate void PluginInAppDelegate(bool buy, InAppType type, string idInApp);
	public void transactionOk(string idInApp)
	{
        // Parsing happens only when someone is subscribed, so with no subscriber a malformed
        // string is never parsed and cannot throw.
        if (InAppTransaction != null)
        {
			InAppType type;
			string identifier;
			getTypeInApp(idInApp, out type, out identifier);
			InAppTransaction(true, type, identifier);
		}
	}

	public void transactionNok(string idInApp)
	{
        if (InAppTransaction != null)
        {
			InAppType type;
			string identifier;
			getTypeInApp(idInApp, out type, out identifier);
			InAppTransaction(false, type, identifier);
		}
	}
	/// <summary>
	/// Forwards already-typed values without any parsing.
	/// </summary>
	public void transaction(bool buy, InAppType type, string idInApp){
        if (InAppTransaction != null)
        {
		
			InAppTransaction(buy, type, idInApp);
		}
	}
	public delegate void PluginInAppPriceDelegate(string idInApp, string price);
	/// <summary>
	/// Expects "&lt;identifier&gt;/&lt;price&gt;", e.g. "coins/1.99" sets the price of the entry
	/// "coins" to "1.99" and raises InAppPrice; the first match wins, and an unknown identifier
	/// changes nothing and raises no event.
	/// </summary>
	public void retrievePrice(string idInApp)
	{
		string[] parts = idInApp.Split('/');
		foreach (InApp data in listInApp) {
			if(data.identifier == parts[0]){
				data.price = parts[1];
				if (InAppPrice != null) {
					InAppPrice(parts[0], parts[1]);
				}
				break;
			}
		}
	}

	/// <summary>
	/// Returns the first match's price, or null when the identifier is not listed.
	/// </summary>
	public string getPrice(string idInApp){
		foreach (InApp data in listInApp) {
			if(data.identifier == idInApp){
				return data.price;
			}
		}
		return null;
	}




	public delegate void PluginCloudDelegate(string keyvalue);
	public void changeCloudValue(string keyvalue){
		if(CloudChange!=null){
			CloudChange(keyvalue);
		}
	}
	public delegate void PluginFinishCloudDelegate();
	/// <summary>
	/// keyvalue is ignored; subscribers get no arguments.
	/// </summary>
	public void finishChangeCloud(string keyvalue){
		if(CloudFinish!=null){
			CloudFinish();
		}
	}
	public delegate void PluginDataCloudDelegate(byte[] data);
	public void DataCloud(string data){
		// The string is decoded even with no subscriber, and invalid Base64 throws FormatException
		// before CloudData is raised.
		byte[] val = System.Convert.FromBase64String (data);
		DataCloud(val);
	}
	public void DataCloud(byte[] data){
		if(CloudData!=null){
			CloudData(data);
		}
	}
}
