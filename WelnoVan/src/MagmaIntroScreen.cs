/*
 * Runs an intro screen: Start posts a request for a list of promoted apps, starts loading the next
 * scene in the background with activation held back, and records a tracking event. WaitForRequest
 * answers from a disk cache under 15 minutes old; otherwise it waits for the response, unzips it
 * if needed, parses it and rewrites the cache. After repeated failures it falls back to any cached
 * copy. jsonReady turns each parsed item into a list button whose icon loads through the image
 * cache manager. Update then scrolls the list, lets Escape continue, and refits the list whenever
 * the screen size changes.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System;
using System.IO;
using System.Collections.Generic;
using Nix.Text.Json;
using Ionic.Zlib;

/// <summary>
/// Splash screen singleton. It loads build scene 2 in the background, fetches the promoted game
/// list (cached on disk for LORDANOR_INTROSCREEN_APIREQUESTTIME_MIN minutes), scrolls the icons and
/// reports clicks.
/// </summary>
public class MagmaIntroScreen : MonoBehaviour {

	
	/// <summary>
	/// Set by the first Awake; later copies destroy themselves, so Instance refers to one object.
	/// </summary>
	private static MagmaIntroScreen instance = null;    
    public static MagmaIntroScreen Instance {
        get { return instance; }
    }

	/// <summary>
	/// Filled by loadJsonInApiObj, which only appends, so each parsed response adds to the items
	/// already here.
	/// </summary>
	[SerializeField]
	public preHome apiPreHome = new preHome();
	[Serializable]
	public class preHome{
		
		public List<preHomeItem> items = new List<preHomeItem>();
		
		[Serializable]
		public class preHomeItem{
			public string appid = "0";
			public string name = string.Empty;
			public string pname = string.Empty;
			public string url = string.Empty;
			public string iconurl = string.Empty;
		}
	}
	/// <summary>
	/// PackageName is sent as the pn field; Start logs an error for 0, NOTSET or empty, and
	/// getAppPackageName throws only when it is null or empty.
	/// </summary>
	[Header("Settings")]
	public string PackageName;
	
	[Header("Touch and i break your legs")]
	public GameObject prefabButtonForList;
	public GameObject wrapContent;
	public GameObject uiScrollView;
    public UISlider uiSlider;
    public UILabel labelProgress;
	private bool clickedGameItem = false;
	
	#region unpublished vars
	public static string apiUrl;
	/// <summary>
	/// Counts retries for the whole component and is never reset.
	/// </summary>
	private int trycount = 0;
    private float deltaScroll = 0f;

	/// <summary>
	/// Set by jsonReady; Update scrolls the list only once it is true.
	/// </summary>
	private bool jsonIsLoaded = false;
	/// <summary>
	/// Assigned in the first step of loadCoroutine, which runs during Start, so loadNextScene can
	/// use it afterwards.
	/// </summary>
	private AsyncOperation async;
	
	private bool AsyncSceneReady  = false;
	#endregion

	private void Awake()
		{
			if ((instance != null) && (instance != this))
			{
				Destroy(this);
				Destroy(gameObject);                  
				Debug.Log("Destroy MainManager instance !");
				return;
			}
			
			instance = this;
		}	
	
	void Start() {
		
		apiUrl = "https://api.games-publisher.example/api/mmusiaph.ashx";
		
		if (PackageName == "0" || PackageName == "NOTSET" || PackageName == string.Empty) {
			Debug.LogError("PACKAGENAME NOT SET IN INTROSCREEN !!!");
		}
			
			StartZALRIVIA();
			
			StartCoroutine(loadCoroutine());
			
			PluginScript.Instance.track("IntroScreen/");
	}
	
    public void loadNextScene() {
		// Allowing activation lets the held load of scene 2 finish; the tracked event records
		// whether a list item was clicked first.
		async.allowSceneActivation = true;
		if (clickedGameItem) {
			PluginScript.Instance.track("IntroScreen/PlayButton/ClickedItem");
		} else {
			PluginScript.Instance.track("IntroScreen/PlayButton/NOTClickedItem");
		}
	}
	
	public void StartZALRIVIA (){
		loadUrlParam();
	}
	
	public void loadUrlParam() {
		WWWForm form = new WWWForm();
		form.AddField( "di", AndroidPlugin.Core.getUniqueID() );
		// Any system language other than French is reported as en.
		form.AddField( "lng", Application.systemLanguage.Equals(SystemLanguage.French) ? "fr" : "en");
        form.AddField( "pn", getAppPackageName ());
		form.AddField( "os", getPlatformString() );
		
		Dictionary<string,string> headers = new Dictionary<string,string>();
		// gzip is requested, and WaitForRequest unpacks the body only when the response says it is
		// gzip.
		headers.Add("Accept-Encoding", "gzip" );
		
		Debug.Log ("loading url : " + apiUrl );
		WWW www = new WWW (apiUrl, form.data, headers);
		StartCoroutine(WaitForRequest (www));
	}
	
	IEnumerator WaitForRequest(WWW www) {
		
		// The cache is reused while its write time plus 15 minutes is after now: a file written 10
		// minutes ago is used and the response is not read, while one written 20 minutes ago is
		// not used.
		if (File.Exists(Application.persistentDataPath + "/mmusiaprehomejsoncache" ) ) {
				if (File.GetLastWriteTime(Application.persistentDataPath + "/mmusiaprehomejsoncache" ).AddMinutes(LORDANOR_INTROSCREEN_APIREQUESTTIME_MIN) > DateTime.Now ) {
				Debug.Log ("Recup du json dans le cache !");
					Debug.Log (File.GetLastWriteTime(Application.persistentDataPath + "/mmusiaprehomejsoncache" ));
					Debug.Log (File.GetLastWriteTime(Application.persistentDataPath + "/mmusiaprehomejsoncache" ).AddMinutes(LORDANOR_INTROSCREEN_APIREQUESTTIME_MIN));
					Debug.Log (DateTime.Now);
					loadJsonInApiObj(WorkAround.IO.File.ReadAllText(Application.persistentDataPath + "/mmusiaprehomejsoncache"));
					jsonReady ();
					yield break;
				}
		}
		
		
		yield return www;
		
		// check for errors
		if (string.IsNullOrEmpty(www.error) && www.isDone) {
			string tmp  = null;
			if (www.responseHeaders.ContainsKey("CONTENT-ENCODING")){
				var encoding = www.responseHeaders["CONTENT-ENCODING"];
				if (encoding.Contains("gzip")){
					// tmp stays null when the body is not gzip, and the plain text is used
					// instead.
					tmp = GZipStream.UncompressString(www.bytes);
				}
			}
			if (tmp == null) {
				tmp = www.text;
			}
			Debug.Log (tmp);
			loadJsonInApiObj(tmp);
			
			if( File.Exists(Application.persistentDataPath + "/mmusiaprehomejsoncache" ) ) {
				File.Delete(Application.persistentDataPath + "/mmusiaprehomejsoncache" );
			}

			WorkAround.IO.File.WriteAllText(Application.persistentDataPath + "/mmusiaprehomejsoncache", tmp);
			
			jsonReady ();

        }
		else {
			Debug.LogError(www.error);
				// A retry is made while trycount is 0, 1 or 2, so there are up to three retries
				// after the first failure, each 0.5 s apart and each a new request.
				if (trycount <= 2) {
					trycount = trycount + 1;
					yield return new WaitForSeconds(0.5f);
					loadUrlParam();
				} else {
					// After the retries, a cache file of any age is used; with no file the list
					// stays empty, jsonReady never runs and the list does not scroll.
					if(File.Exists(Application.persistentDataPath + "/mmusiaprehomejsoncache" ) ) {
						string tmp = WorkAround.IO.File.ReadAllText(Application.persistentDataPath + "/mmusiaprehomejsoncache");
						if (tmp == null) {
							tmp = www.text;
						}

						loadJsonInApiObj(tmp);
						jsonReady();
					}
				}
		}
		
    }
	

	public void loadJsonInApiObj(string str) {
		// Only a top-level object whose OK value prints as 1 and which has an items list is used;
		// items missing any of the five keys are skipped, and other input adds nothing.
		object deserialized = Nix.Text.Json.MagmaJson.Deserialize(str);
		Dictionary<string, object> dict = deserialized as Dictionary<string, object>;
		if (dict != null && dict.ContainsKey("OK") && dict.ContainsKey("items") && dict["OK"].ToString() == "1" ) {
			Debug.Log ("OK");
			Debug.Log (((List<object>)dict["items"]).Count);
			
			List<object> items = (List<object>)dict["items"];
			foreach (Dictionary<string, object> item in items) {
				if (item.ContainsKey("appid") && item.ContainsKey("name") && item.ContainsKey("pname") && item.ContainsKey("url") && item.ContainsKey("iconurl")) {
					preHome.preHomeItem ritem = new preHome.preHomeItem();
					ritem.appid = item["appid"].ToString();
					ritem.name = item["name"].ToString();
					ritem.pname = item["pname"].ToString();
					ritem.url = item["url"].ToString();
					ritem.iconurl = item["iconurl"].ToString();
					apiPreHome.items.Add(ritem);
				}
			}
			
		}
	}
	
	public string getPlatformString() {
			// Reports android whatever the build platform is.
			return "android";
	}
	
	
	public string getAppPackageName() {
        // An empty name throws; Start reaches this through loadUrlParam before it starts
        // loadCoroutine, so the throw also skips the scene load and the tracking call.
        if (!string.IsNullOrEmpty(MagmaIntroScreen.Instance.PackageName)) {
            return MagmaIntroScreen.Instance.PackageName;
        } else {
            throw new UnityException("NO PACKAGENAME SET IN ZALRIVIA PREHOME UNITY MANAGER !!!");
        }
	}

    void Update()
    {
        if (jsonIsLoaded)
        {
            // Once loaded, the list drifts left at 10 units per second.
            uiScrollView.GetComponent<UIDraggablePanel>().MoveRelative(new Vector3(-10f * Time.deltaTime, 0, 0));
        }
		
		// Escape continues at any time; before loading reaches 0.9, the scene then activates as
		// soon as loading completes.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			loadNextScene();
		}
		
		// check all elements pos / size
		checkScreenRotation();

    }
	
	private string tmpScreenFingerPrint = string.Empty;
	private const int LORDANOR_INTROSCREEN_APIREQUESTTIME_MIN = 15;
	public void checkScreenRotation() {
		// The fingerprint is width/height, such as 1280/720; it starts empty, so the first frame
		// always runs the layout.
		if ( tmpScreenFingerPrint  != Screen.width.ToString() +"/"+ Screen.height.ToString()) {
			uiScrollView.GetComponent<UIDraggablePanel>().ResetPosition();
			float scl = this.GetComponent<UIRoot>().pixelSizeAdjustment;
			tmpScreenFingerPrint = Screen.width.ToString() +"/"+ Screen.height.ToString();
			uiScrollView.transform.localPosition = new Vector3(0f,220f,0f);
			if (Screen.width > Screen.height)
			{
				// pixelSizeAdjustment converts screen pixels to UI units: 1280 pixels at 1.0 give
				// a clip 1152 wide and 150 high.
				uiScrollView.GetComponent<UIPanel>().clipRange = new Vector4(0, 0, (Screen.width * scl) * 0.9f, 150);
			} else {
				uiScrollView.GetComponent<UIPanel>().clipRange = new Vector4(0, 0, (Screen.width * scl) * 0.9f, 150);
			}
			
			// The grid is laid out again and the scroll view reset so the items fit the new clip.
			wrapContent.GetComponent<UIGrid>().repositionNow = true;
			wrapContent.GetComponent<UIGrid>().Reposition();
			uiScrollView.GetComponent<UIDraggablePanel>().ResetPosition();
			
		}
	}
	
	public void preHomeClick (preHome.preHomeItem ns ) {
		// Marks the click for loadNextScene's tracking, then reports the clicked item's pname to
		// the same endpoint with an extra a field.
		this.clickedGameItem = true;
		WWWForm form = new WWWForm();
		form.AddField( "di", AndroidPlugin.Core.getUniqueID() );
		form.AddField( "a", "cph" );
		form.AddField( "lng", Application.systemLanguage.Equals(SystemLanguage.French) ? "fr" : "en");
		form.AddField( "pn", getAppPackageName () );
		form.AddField( "pn2", ns.pname );
		form.AddField( "os", getPlatformString() );
		
		Dictionary<string,string> headers = new Dictionary<string,string>();
		headers.Add("Accept-Encoding", "gzip, deflate" );
		
		WWW www = new WWW (apiUrl, form.data, headers);
		StartCoroutine(ignoreResponse (www));
		PluginScript.Instance.track("IntroScreen/Click/" + ns.pname);
	}
	
	/// <summary>
	/// The response is only logged and nothing depends on it.
	/// </summary>
	IEnumerator ignoreResponse(WWW www) {
		yield return www;
		yield return www;
		// check for errors
		if (string.IsNullOrEmpty(www.error) && www.isDone ) {
			Debug.Log ("Click PreHome OK !");
		}
		else {
			Debug.LogError("Click PreHome ERROR !!! : " + www.error);
		}
	}
	
	
	private void jsonReady () {
		Debug.Log ("Received !");
		// Each item gets a button child at z -100, named from its zero-based index followed by
		// button and holding its item data.
		for (int i = 0; i < apiPreHome.items.Count; i++) {
			GameObject go = NGUITools.AddChild (wrapContent.gameObject, prefabButtonForList);
			go.transform.localPosition = new Vector3(go.transform.localPosition.x,go.transform.localPosition.y,-100);
			go.GetComponent<IntroScreenButton> ().cleanImageAndLabelInList ();
			go.GetComponent<IntroScreenButton> ().pname = apiPreHome.items[i].name;
			go.GetComponent<IntroScreenButton> ().itemFromApi = apiPreHome.items[i];
			go.name = Common.int2String0000(i) + "button";
			// Each icon request waits 0.01 s in its own coroutine before asking the image cache
			// manager.
			StartCoroutine (getAppIcon (0.01f, go, apiPreHome.items[i].iconurl, apiPreHome.items[i].name, apiPreHome.items[i].url));
		}
		// The grid is laid out once, after every button has been added.
		wrapContent.GetComponent<UIGrid>().repositionNow = true;
		wrapContent.GetComponent<UIGrid>().Reposition();
		uiScrollView.GetComponent<UIDraggablePanel>().ResetPosition();
		jsonIsLoaded = true;

	}

	
	IEnumerator getAppIcon (float waitTime, GameObject go, string url, string appName, string urlMarket) {
		yield return new WaitForSeconds (waitTime);
		IntroScreenImageCacheManager.Instance.getImageCache (go.GetComponent<IntroScreenButton> (), url, null, string.Empty,  appName, urlMarket);
	}
	
	
	IEnumerator loadCoroutine ()
	{
		Debug.Log ("Loading starts");
		// Loads build index 2 at low priority with activation held, so progress stops at 0.9 until
		// loadNextScene allows it.
		async = Application.LoadLevelAsync (2);
		async.priority = 0;
		async.allowSceneActivation = false;
		
		while (!async.isDone) {
			Debug.Log("Loading Progress : "+ async.progress);
			// At 0.9 the loop waits 3 seconds and then shows 100%; below that the bar and label
			// follow progress, so 0.45 moves the slider to 0.45.
			if (async.progress == 0.9f) {
				Debug.Log ("Loading done - ACTIVATE SCENE");
				AsyncSceneReady = true;

				yield return new WaitForSeconds(3f);
                uiSlider.sliderValue = 1f;
                labelProgress.text = "100%";
			} else {
                uiSlider.sliderValue = async.progress;
                labelProgress.text = string.Format("{0:0}", Nix.Maths.Utils.getPercent(1f, async.progress, 0f)) + "%";
			}
			// Yields one frame between checks.
			yield return 0;
		}
	}
}
