/*
 * Keeps one persistent manager for a cross-promotion service. On start it posts device and app
 * details to the API, parses the JSON answer into an ApiBase and caches the raw text on disk for
 * when the network fails. Update picks up each parsed answer through the ready flag and, from the
 * second launch on, may show one of three promotion dialogs, remembering seen promotion ids and a
 * counter in PlayerPrefs. A UIRootZALRIVIABase, created when first needed and kept across scenes,
 * draws the screens; clicks open store links and post a tracking request.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;
using System.IO;
using System.Xml.Serialization;
 
public class zalrivia : MonoBehaviour {

	public UIRootZALRIVIABase uiRootPrefab;
	
	/// <summary>
	/// Set once an answer or the cached one has been parsed. Update clears it as it reads it, so
	/// each parsed answer runs the promotion check exactly once.
	/// </summary>
	private bool ready = false;
	public ApiBase api;
	/// <summary>
	/// Ticking this in the Inspector makes the next Update clear the stored promotion ids, the
	/// promotion count and the launch count.
	/// </summary>
	public bool reset_prefs = false;
	
	/// <summary>
	/// Must be filled in: getAppPackageName throws when it is empty, and most requests send it.
	/// </summary>
	public string PackageName = "";
	
	/// <summary>
	/// Stops showNews from building the list again while it is open; the UI root's close clears it.
	/// </summary>
	[HideInInspector] public bool newsLoaded = false;
	[HideInInspector] public UIRootZALRIVIABase uirootZalrivia;
	
	/// <summary>
	/// The app-of-the-day button whose UITexture receives the icon. AppOfDayIfAvailable looks it up
	/// by type when it is unset.
	/// </summary>
	public ZALRIVIAAppOfDayBase MMUSIAappOfDay;
	
	/// <summary>
	/// Object and method name told through SendMessage when a screen closes.
	/// </summary>
	public GameObject target;
	public string targetCallback;
	
    private static zalrivia instance;
	public static String apiUrl = "https://api.zalrivia-service.example/api/zalrivia.ashx";
	public bool notifAllowed = true;
	public string RefererComplement = string.Empty;
	
	[HideInInspector] public bool moreGamesLoaded = false;
	int trycount = 0; // si echec de recuperation de reseau, nb d'essai avant de lire le cache

	List<Camera> disabledCameras = new List<Camera>();
    
    /// <summary>
    /// Reported as the version code only off Android; on Android getAppVersionCode returns 1
    /// instead.
    /// </summary>
    public int versionCode = 1;


    void Start () {
		StartZALRIVIA();
	}
	
	/// <summary>
	/// Waits five seconds, then starts the same request and launch count as Start.
	/// </summary>
	IEnumerator DelayedZALRIVIAStartForDebug() {
	    yield return new WaitForSeconds(5);
		StartZALRIVIA();
	}
	
	/// <summary>
	/// Depth -1 sends the overlay camera behind the game's cameras. checkUIRoot raises it back to
	/// 100 before any screen is shown.
	/// </summary>
	public void clean( bool forCameraActivation ){
		if (uirootZalrivia != null){
			uirootZalrivia.CameraRoot.GetComponent<Camera>().depth = -1;
			uirootZalrivia.clean();
		}
	}
	
	
	public void closeZALRIVIAItem(){
		if(target != null && !string.IsNullOrEmpty(targetCallback)){
            target.SendMessage(targetCallback, SendMessageOptions.DontRequireReceiver);
        }
	}

    /// <summary>
    /// Sends ZALRIVIAListOpen to every active GameObject in the scene; objects without such a
    /// method are skipped silently.
    /// </summary>
    public void broadcastOpenList(){
    	GameObject[] gameObjects = (GameObject[])FindObjectsOfType(typeof(GameObject));
    	for (int i =  0; i < gameObjects.Length ; ++i ) {
			gameObjects[i].SendMessage("ZALRIVIAListOpen", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public  void broadcastCloseList(){
    	GameObject[] gameObjects = (GameObject[])FindObjectsOfType(typeof(GameObject));
    	for (int i =  0; i < gameObjects.Length ; ++i ) {
			gameObjects[i].SendMessage("ZALRIVIAListClose", SendMessageOptions.DontRequireReceiver);		
		}
	}
	
	/// <summary>
	/// Only starts the request, and raises the launch count at once. When the first answer of the
	/// first launch is handled, the count is therefore already 1, and Update's greater-than-one
	/// test keeps promotions away on that launch.
	/// </summary>
	public void StartZALRIVIA(){
		loadUrlParam(0, false);
		launchCountIncrement();
	}

    public void loadUIRoot(){
		// The copy survives scene loads, and depth 100 draws its camera over the game's.
		uirootZalrivia = Instantiate(uiRootPrefab) as UIRootZALRIVIABase;
		DontDestroyOnLoad(uirootZalrivia);
		uirootZalrivia.name = "UIRootZALRIVIABase";
		uirootZalrivia.CameraRoot.GetComponent<Camera>().depth = 100;
	}

	public void checkUIRoot(){
		if (uirootZalrivia == null){
			loadUIRoot();
		}
		uirootZalrivia.CameraRoot.GetComponent<Camera>().depth = 100;
	}
	
	/// <summary>
	/// Clearing instance lets a later zalrivia register itself in Awake.
	/// </summary>
	public void KillMeImFamous() {               
		//remove myself from Monobehaviour GameObjects                                   
		UnityEngine.Object.Destroy(this);                                                
		UnityEngine.Object.Destroy(this.gameObject);                           
		                    
		instance = null;                                                    
	}                 

    public static zalrivia Instance{
        get {
			return instance;
        }
    }
	
	void Awake(){
		// The first instance wins; any later copy destroys itself and its GameObject. Instance
		// therefore stays the object that made the request and holds api.
		if(instance != null && instance != this) {
            Destroy(this);
            Destroy(this.gameObject);
            return;
        } else {
            instance = this;
            DontDestroyOnLoad(this);
        }
	}

	/// <summary>
	/// On Android, asks a Java helper through the current activity whether the package is
	/// installed. Elsewhere the answer is false, so every promotion counts as not installed.
	/// </summary>
	public static bool isPackageNameInDevice(string pname) {
		if (RuntimePlatform.Android == Application.platform) {
			IntPtr cls_UnityPlayer = AndroidJNI.FindClass("com/unity3d/player/UnityPlayer");
			IntPtr fieldID = AndroidJNI.GetStaticFieldID(cls_UnityPlayer, "currentActivity", "Landroid/app/Activity;");
			IntPtr activity = AndroidJNI.GetStaticObjectField(cls_UnityPlayer, fieldID);
			IntPtr cls_Plugin = AndroidJNI.FindClass("com/renrivan/mmusiaunity/Plugin");
			IntPtr methodID = AndroidJNI.GetStaticMethodID(cls_Plugin, "packages", "(Landroid/content/Context;Ljava/lang/String;)Z");
			jvalue[] args = new jvalue[2];
			args[0].l = activity;
			args[1].l = AndroidJNI.NewStringUTF(pname);
			return AndroidJNI.CallStaticBooleanMethod(cls_Plugin, methodID, args);
		} else {
			return false;
		}
	}
	
	/// <summary>
	/// Sent as sv: 15 on Android, 4 elsewhere.
	/// </summary>
	public static int getSDK() {
		if (RuntimePlatform.Android == Application.platform) {
			return 15;
		}else{
			return 4;
		}
	}
	
	
	/// <summary>
	/// Relies on Instance having run Awake. An empty PackageName throws, which aborts the request
	/// being built.
	/// </summary>
	public static string getAppPackageName() {
		if (string.IsNullOrEmpty(Instance.PackageName)){
			throw new Exception("NO PACKAGENAME SET IN ZALRIVIA UNITY MANAGER !!!");
		}else{
			return Instance.PackageName;
		}
	}
	
	public static string getDeviceID() {
			return AndroidPlugin.Core.deviceUniqueIdentifier;
	}
	
	/// <summary>
	/// fr only for a French system language, en for any other.
	/// </summary>
	public static string getLanguage() {
		return (SystemLanguage.French.Equals(Application.systemLanguage)) ? "fr" : "en";
	}
	
	public int getAppVersionCode() {
		if (RuntimePlatform.Android == Application.platform) {
			return 1;
		}else{
			return versionCode;
		}
	}

	public static string getModelNumber()
	{
		return SystemInfo.deviceModel;
	}
	
	public static string getScreenSize()
	{
		return "" + Screen.width + "x" + Screen.height;
	}
    
    public static string getZALRIVIAVersion()
	{
		return "4";
	}

	/// <summary>
	/// Builds the POST form from the device and app getters. LatestNewsId goes as lid, and
	/// forceUpdate adds gu=1. The gzip header lets the server compress the answer, which
	/// WaitForRequest unpacks.
	/// </summary>
	public void loadUrlParam(int LatestNewsId, bool forceUpdate ){
		int appversionCode = getAppVersionCode();
		WWWForm form = new WWWForm();
		form.AddField("di",getDeviceID());
		form.AddField("lng",getLanguage());
		form.AddField("lid",""+LatestNewsId);  // API: lastNewsID
		form.AddField("ver",""+appversionCode); // API: VersionCode
		form.AddField("pn",getAppPackageName());
		form.AddField("pm",getModelNumber());
		form.AddField("sw",getScreenSize());
		form.AddField("sv",getSDK());
		form.AddField("mmver",getZALRIVIAVersion());
		if (forceUpdate)
			form.AddField("gu","1");
		Dictionary<string, string> headers = new Dictionary<string,string>();
		headers.Add("Accept-Encoding", "gzip");
		WWW www = new WWW(apiUrl, form.data, headers);
		StartCoroutine(WaitForRequest(www));
	}
	
	IEnumerator WaitForRequest(WWW www)
	{
	    yield return www;

	    // check for errors
		if (www.error == null && www.isDone) {
			string str = null;
			// A compressed body is unpacked from the raw bytes. With no Content-Encoding header,
			// or one without gzip, str stays null and the plain text is used.
			if (www.responseHeaders.ContainsKey("CONTENT-ENCODING")) {
				string encoding = www.responseHeaders["CONTENT-ENCODING"];
				if (encoding.Contains("gzip")) {
   					str = Ionic.Zlib.GZipStream.UncompressString(www.bytes);
				}
			}
			if (str == null) {
				str = www.text;
			}
        	JSONObject jso = new JSONObject(str);
			loadResultJSONObject(jso);
			// The icon is loaded here only if the button is already known; AppOfDayIfAvailable
			// covers a button found later.
			if (MMUSIAappOfDay != null){
				loadIcon( api.appodayIconUrl, MMUSIAappOfDay.GetComponent<UITexture>(), true );
			}
			
        	// Raised after parsing so the next Update runs the promotion check. The answer text
        	// then replaces the earlier cache file whole.
        	ready = true;
        	if ( File.Exists(Application.persistentDataPath + "/mmusiajsoncache" ))
            {
				File.Delete(Application.persistentDataPath + "/mmusiajsoncache" );
			}
			WorkAround.IO.File.WriteAllText( Application.persistentDataPath + "/mmusiajsoncache", str );
		} else {
			// echec de connexion financite
			if ( trycount <= 2 ) {
		        trycount++;
				yield return new WaitForSeconds(1);
		        loadUrlParam(0, false);
			} else {
				if ( File.Exists(Application.persistentDataPath + "/mmusiajsoncache" ) ){
					string str = WorkAround.IO.File.ReadAllText( Application.persistentDataPath + "/mmusiajsoncache");
					if (str == null) {
						str = www.text;
					}
        			JSONObject jso = new JSONObject(str);
					loadResultJSONObject(jso);
					if (MMUSIAappOfDay != null){
						loadIcon( api.appodayIconUrl, MMUSIAappOfDay.GetComponent<UITexture>(), true );
					}
					
        			ready = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Returns early when there is no answer yet or the app-of-the-day link is empty.
	/// </summary>
	public void AppOfDayIfAvailable(){
		// retrieve if api is null, or if no "appday" registered in API
		if (api == null) return;
		if (String.IsNullOrEmpty( api.appodayUrl )) return;
		
		// retrieve if AppODayGameObject IS NULL
		if (MMUSIAappOfDay == null){
			var o = FindObjectOfType(typeof(ZALRIVIAAppOfDayBase));
			if (o != null) MMUSIAappOfDay = (ZALRIVIAAppOfDayBase)o;
		}
		
		// if not null AND got the appdayApi Url
		if( MMUSIAappOfDay != null)
		{
			loadIcon( api.appodayIconUrl, MMUSIAappOfDay.GetComponent<UITexture>(), true );
		}
	}
	
	private void loadResultJSONObject(JSONObject js){
		// api is replaced first, so an exception while reading the top-level fields below leaves
		// it partly filled.
		api = new ApiBase();
		
		api.news = new List<ItemNews>();
		api.moregames = new List<ItemMoreGames>();
		api.promo = new List<Promo>();
		for (int i = 0; i < js.GetField("news").list.Count; i++) {
			// Each entry is read in its own try, so a malformed news item is skipped and the
			// others are kept.
			try {
				ItemNews news = new ItemNews();
				news.NewsID = (int)js.GetField("news").list[i].GetField("NewsID").n;
				news.NewsLanguage = js.GetField("news").list[i].GetField("NewsLanguage").str;
				news.NewsTitle = js.GetField("news").list[i].GetField("NewsTitle").str;
				news.NewsDesc = js.GetField("news").list[i].GetField("NewsDesc").str;
				news.NewsDate = DateTime.Parse (js.GetField("news").list[i].GetField("NewsDate").str );
				news.NewsUrlLink = js.GetField("news").list[i].GetField("NewsUrlLink").str;
				news.NewsUrlMarket = js.GetField("news").list[i].GetField("NewsUrlMarket").str;
				// The referrer is appended after a dash. For example, page?a=1 becomes page?a=1&-
				// plus RefererComplement, and page without a query becomes page?- plus it.
				if ( news.NewsUrlMarket.Contains("?"))
					news.NewsUrlMarket = news.NewsUrlMarket + "&-" + RefererComplement;
				else 
					news.NewsUrlMarket = news.NewsUrlMarket + "?-" + RefererComplement;
				news.imgUrl = js.GetField("news").list[i].GetField("NewsImgUrl").str;
				api.news.Add(news);
			} catch (Exception e) {}
		}
		
		for (int i = 0; i < js.GetField("moregames").list.Count; i++) {
			// As with news, a more-games entry that fails to read is dropped alone.
			try {
				ItemMoreGames game = new ItemMoreGames();
				game.title = js.GetField("moregames").list[i].GetField("title").str;
				game.urlImg = js.GetField("moregames").list[i].GetField("urlImg").str;
				game.urlMarket = js.GetField("moregames").list[i].GetField("urlMarket").str;
				game.pname = js.GetField("moregames").list[i].GetField("pname").str;
				game.free = (int)js.GetField("moregames").list[i].GetField("free").n;
				api.moregames.Add(game);
			} catch (Exception e) {}
		}
		
		api.HasNewNews = (int)js.GetField("HasNewNews").n;
		api.HasNewUpdates = (int)js.GetField("HasNewUpdates").n;
		api.HasNewVersionAvailable = (int)js.GetField("newVersionAvailable").n;
		
		// The three promotion slots are added in order, so promo[0] to promo[2] are what Update
		// and notifPromoDialogThread index.
		Promo tempPromo = new Promo();
		tempPromo.promoId = (int)js.GetField("promoId").n;
		tempPromo.promoTitle = js.GetField("promoTitle").str;
		tempPromo.promoDesc = js.GetField("promoDesc").str;
		tempPromo.promoUrl = js.GetField("promoUrl").str;
		tempPromo.promoIconUrl = js.GetField("promoIconUrl").str;
		tempPromo.promoPName = js.GetField("promoPName").str;
		api.promo.Add(tempPromo);
		
		tempPromo = new Promo();
		tempPromo.promoId = (int)js.GetField("promoId2").n;
		tempPromo.promoTitle = js.GetField("promoTitle2").str;
		tempPromo.promoDesc = js.GetField("promoDesc2").str;
		tempPromo.promoUrl = js.GetField("promoUrl2").str;
		tempPromo.promoIconUrl = js.GetField("promoIconUrl2").str;
		tempPromo.promoPName = js.GetField("promoPName2").str;
		api.promo.Add(tempPromo);
		
		tempPromo = new Promo();
		tempPromo.promoId = (int)js.GetField("promoId3").n;
		tempPromo.promoTitle = js.GetField("promoTitle3").str;
		tempPromo.promoDesc = js.GetField("promoDesc3").str;
		tempPromo.promoUrl = js.GetField("promoUrl3").str;
		tempPromo.promoIconUrl = js.GetField("promoIconUrl3").str;
		tempPromo.promoPName = js.GetField("promoPName3").str;
		api.promo.Add(tempPromo);
		
		
		api.appodayId = (int)js.GetField("appodayId").n;
		api.appodayName = js.GetField("appodayName").str;
		api.appodayUrl = js.GetField("appodayUrl").str;
		api.appodayIconUrl = js.GetField("appodayIconUrl").str;
		
		
		// Only an existing UI root hears that the answer loaded, and it passes the message to its
		// children.
		if ( uirootZalrivia != null ){
			uirootZalrivia.BroadcastMsgZALRIVIA("ZALRIVIA_JsonApiLoaded");
		}
	}
	
	private void launchCountIncrement() {
		PlayerPrefs.SetInt("ZALRIVIA_launchCount", getlaunchCount() + 1 );
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Defaults to 0 before the first launch is counted.
	/// </summary>
	private int getlaunchCount() {
		return PlayerPrefs.GetInt("ZALRIVIA_launchCount", 0);
	}
	
	/// <summary>
	/// Stored promotion ids read as 0 when unset, which never equals a positive promoId, so a new
	/// slot id is always treated as unseen.
	/// </summary>
	private int getLatestPromoIDPref1() {
		return PlayerPrefs.GetInt("ZALRIVIA_LatestPromoIDPref1");
	}
	
	private int getLatestPromoIDPref2() {
		return PlayerPrefs.GetInt("ZALRIVIA_LatestPromoIDPref2");
	}
	
	private int getLatestPromoIDPref3() {
		return PlayerPrefs.GetInt("ZALRIVIA_LatestPromoIDPref3");
	}
	
	private void setLatestPromoIDPref1(int id) {
		PlayerPrefs.SetInt("ZALRIVIA_LatestPromoIDPref1", id );
		PlayerPrefs.Save();
	}
	
	private void setLatestPromoIDPref2(int id) {
		PlayerPrefs.SetInt("ZALRIVIA_LatestPromoIDPref2", id );
		PlayerPrefs.Save();
	}
	
	private void setLatestPromoIDPref3(int id) {
		PlayerPrefs.SetInt("ZALRIVIA_LatestPromoIDPref3", id );
		PlayerPrefs.Save();
	}
	
	private void resetPromoCount() {
		PlayerPrefs.SetInt("ZALRIVIA_promoCount", 0);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Counts handled answers since the last promotion reset. Update lets slots 2 and 3 through
	/// only when this count is a multiple of 3.
	/// </summary>
	private void promoCountIncrement() {
		PlayerPrefs.SetInt("ZALRIVIA_promoCount", (getPromoCount() + 1));
		PlayerPrefs.Save();
	}
	
	private int getPromoCount() {
		return PlayerPrefs.GetInt("ZALRIVIA_promoCount");
	}
	
	/// <summary>
	/// Puts every stored promotion value and the launch count back to zero, so promotions start
	/// over as on a fresh install.
	/// </summary>
	public void resetALL() {
		setLatestPromoIDPref1(0);
		setLatestPromoIDPref2(0);
		setLatestPromoIDPref3(0);
		resetPromoCount();
		PlayerPrefs.SetInt("ZALRIVIA_launchCount", 0);
		PlayerPrefs.Save();
	}
	
	public void loadIcon(string url, UITexture s) {
		loadIcon(url, s, false);
	}
	
	public void loadIcon(string url, UITexture s, bool appOfDay) {
		ZALRIVIAImgCacheManager.Instance.getImage(url,s, appOfDay);
	}
	
	/// <summary>
	/// Needs a parsed answer. The flag turns a second call into a no-op until the screen closes.
	/// </summary>
	public void showNews() {
		if (api == null) return;
		if (newsLoaded) return;
		newsLoaded = true;
		checkUIRoot();
		uirootZalrivia.DisplayNews();
	}
	
	public void showMoreGames() {
		if (api == null) return;
		if (moreGamesLoaded) return;
		moreGamesLoaded = true;
		checkUIRoot();
		uirootZalrivia.DisplayMoreGames();
	}
	
	public class PromoInfo {
    	public string title;
		public string description;
		public string iconUrl;
	}
	
	public PromoInfo promoInfo;
	
	/// <summary>
	/// id is 1-based, so notifPromoDialogThread(2) reads promo[1]. The promotion's id, link and
	/// package are kept for DialogDownload, and the dialog opens a tenth of a second later through
	/// showNotifLate.
	/// </summary>
	public void notifPromoDialogThread(int id) {
		id--;
		promoInfo = new PromoInfo();
		promoInfo.title =  api.promo[id].promoTitle;
		promoInfo.description = api.promo[id].promoDesc;
		promoInfo.iconUrl = api.promo[id].promoIconUrl;
		promo_pName = api.promo[id].promoPName;
		promo_id = api.promo[id].promoId;
		promo_url = api.promo[id].promoUrl;
		StartCoroutine(showNotifLate());
	}
	
	private string promo_pName = "";
	private int promo_id = 0;
	private string promo_url = "";
	
	IEnumerator showNotifLate() {
		yield return new WaitForSeconds(0.1f);
        checkUIRoot();
        uirootZalrivia.DisplayPromoDialog();
	}
	
	// appelle a chaque update() pour savoir si ready==true. innutile de le faire avec un thread.
	void Update () {
		if (reset_prefs) {
			reset_prefs = false;
			resetALL();
		}
		if (ready) {
			ready = false;
			// Promotions run only when notifAllowed is set and from the second launch on.
			if (notifAllowed && getlaunchCount() > 1){
				bool PromoAskedOnce = false;
				// Slot 1 prompts for a positive id not seen before whose package is missing; an
				// installed package only records the id. Prompting also clears the stored ids of
				// slots 2 and 3, so those can be offered again.
				if (api.promo[0].promoId > 0 && api.promo[0].promoId != getLatestPromoIDPref1()) {
					if (!isPackageNameInDevice(api.promo[0].promoPName)) {
						resetPromoCount();
						PromoAskedOnce = true;
						notifPromoDialogThread(1);
						setLatestPromoIDPref1(api.promo[0].promoId);
						setLatestPromoIDPref2(0);
						setLatestPromoIDPref3(0);
					} else {
						resetPromoCount();
						setLatestPromoIDPref1(api.promo[0].promoId);
						PromoAskedOnce = false;
					}
				}
				// Slots 2 and 3 also need no prompt earlier in this pass and a count that is a
				// multiple of 3. For example, a prompt resets the count to 0 and the pass ends at
				// 1. The next answers see 1 and 2, and the third one after sees 3 and may prompt.
				// An installed package resets the count to 0, so a later slot can still prompt in
				// the same pass.
				if (api.promo[1].promoId > 0 && ! PromoAskedOnce && getPromoCount() % 3 == 0 && api.promo[1].promoId != getLatestPromoIDPref2()) {
					if (!isPackageNameInDevice(api.promo[1].promoPName)) {
						resetPromoCount();
						PromoAskedOnce = true;
						notifPromoDialogThread(2);
						setLatestPromoIDPref2(api.promo[1].promoId);
					} else {
						resetPromoCount();
						setLatestPromoIDPref2(api.promo[1].promoId);
						PromoAskedOnce = false;
					}
				}
				if (api.promo[2].promoId > 0 && ! PromoAskedOnce && getPromoCount() % 3 == 0 && api.promo[2].promoId != getLatestPromoIDPref3()) {
					if (!isPackageNameInDevice(api.promo[2].promoPName)) {
						resetPromoCount();
						PromoAskedOnce = true;
						notifPromoDialogThread(3);
						setLatestPromoIDPref3(api.promo[2].promoId);
					} else {
						resetPromoCount();
						setLatestPromoIDPref3(api.promo[2].promoId);
						PromoAskedOnce = false;
					}
				}
				// Counted once per handled answer, after all three slots were checked.
				promoCountIncrement();
			}
		}
	}
	
	/// <summary>
	/// Keeps the request running until it completes; the answer is never read.
	/// </summary>
	IEnumerator ignoreResponse(WWW www){
	     yield return www;
	}
     
	/// <summary>
	/// Opens the promotion chosen in notifPromoDialogThread, then reports the click with that
	/// promotion's id.
	/// </summary>
	public void DialogDownload() {
		Application.OpenURL(promo_url);
 
	    WWWForm form = new WWWForm();
		form.AddField("di",getDeviceID());
		form.AddField("prid",promo_id);
		form.AddField("pn",getAppPackageName());
		form.AddField("a","clickpromo");
		form.AddField("dlg","1");
		Dictionary<string, string> headers = new Dictionary<string,string>();
		headers.Add("Accept-Encoding", "gzip, deflate");
		WWW www = new WWW(apiUrl, form.data, headers);
		StartCoroutine(ignoreResponse(www));
    }
	
	/// <summary>
	/// Opens the row's store link, then reports this app's package and the clicked game's package.
	/// </summary>
	public void moreGamesDownload(ZALRIVIAMoreGameItem ns) {
		Application.OpenURL(ns.url);
		
		WWWForm form = new WWWForm();
		form.AddField("di",getDeviceID());
		form.AddField("pn",getAppPackageName());
		form.AddField("pn2",ns.pname);
		form.AddField("a","moregame");
 
		Dictionary<string, string> headers = new Dictionary<string,string>();
		headers.Add("Accept-Encoding", "gzip, deflate");
		WWW www = new WWW(apiUrl, form.data, headers);
	    StartCoroutine(ignoreResponse(www));
	}
	
	/// <summary>
	/// Opens the news link, then reports the click with the news id.
	/// </summary>
	public void newsDownload(ZALRIVIANewsItem ns) {
		int newsId = ns.id;
		
		Application.OpenURL(ns.url);
		
		WWWForm form = new WWWForm();
		form.AddField("di",getDeviceID());
		form.AddField("nid",newsId);
		form.AddField("a","click");
	 
		Dictionary<string, string> headers = new Dictionary<string,string>();
		headers.Add("Accept-Encoding", "gzip, deflate");
		WWW www = new WWW(apiUrl, form.data, headers);
	    StartCoroutine(ignoreResponse(www));
	}
	
	public void onClickAppofDay() {
		string url = api.appodayUrl;
		
		// With an empty link, nothing is reported and nothing is opened.
		if (String.IsNullOrEmpty(url)) return;
		
		WWWForm form = new WWWForm();
		form.AddField("di",getDeviceID());
		form.AddField("aodid",api.appodayId);
		form.AddField("pn",getAppPackageName());
		form.AddField("a","appoday");
	 
		Dictionary<string, string> headers = new Dictionary<string,string>();
		headers.Add("Accept-Encoding", "gzip, deflate");
		WWW www = new WWW(apiUrl, form.data, headers);
	    StartCoroutine(ignoreResponse(www));
		
		Application.OpenURL(url);
	}
}
