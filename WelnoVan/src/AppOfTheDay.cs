/*
 * Shows a promoted app's icon on a button and opens that app's link when the button is clicked.
 * AppOfTheDayReady takes a parameter string: the value "NOAPPOFDAY" asks Zalrivia again one second
 * later, while a four-part string stores the links and starts the icon download. getIcon is a
 * second path that picks an entry by weight from a cached or bundled list, then refreshes the
 * cache from the web for later calls. Both paths share getTryCount and the static instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AndroidPlugin;
using System.IO;

public class AppOfTheDay : MonoBehaviour {
	
	private static AppOfTheDay instance = null;
	
	/// <summary>
	/// Name of the message sent to target once an icon texture is set; nothing is sent if either
	/// one is unset.
	/// </summary>
	public string callback;
	public GameObject target;
	
	public static AppOfTheDay Instance{
		get{
			return instance;
		}
	}
	
	public List<AppOfTheDayItem> lstIOS;
		
	public UITexture spriteButton;
	
	public bool succesLoad;
	
	/// <summary>
	/// Counter shared by askAppOfDayAgain and getIcon; OnEnable resets it to 0.
	/// </summary>
	private int getTryCount = 0;
	
	private string url = string.Empty;
	
	private string url2click = string.Empty;
	
	private string idAppOfDay = string.Empty;
	
	public AppOfTheDayItem currentAppOfDayIos;
	
	void Start () {
		if(!gameObject)
			return;
		
		Debug.Log("Appofday start... "+ gameObject.name);
		
		AppOfTheDayReady("NOAPPOFDAY");
	}
	
	public void AppOfTheDayReady(string AppOfDayParams){
		
		instance = this;
		
		Debug.Log("params : "+ AppOfDayParams);
		
		if(AppOfDayParams == "NOAPPOFDAY") {
			
			StartCoroutine(askAppOfDayAgain());
			return;
		}
		
		// The fields are separated by '§' and there must be exactly four of them; the first is
		// never read. For example "a§icon§7§link" gives icon URL "icon", id "7" and click URL
		// "link".
		string[] parts = AppOfDayParams.Split("§".ToCharArray());
		
		for(int i=0; i<parts.Length; i++)
			Debug.Log("param "+ i +" = "+ parts[i]);
		
		if(parts.Length == 4){
		
			Debug.Log("Load Icon URL : "+ parts[1]);
			
			url = parts[1];		
			idAppOfDay = parts[2];
			url2click = parts[3];
			
			StartCoroutine(loadAppOfTheDayIcon(url));
			
			gameObject.SetActiveRecursively(true);
		}else{
			Debug.Log("APPOFTHEDAY MISSING PARAMS !!! : "+ parts.Length);
		}
	}
	
	IEnumerator askAppOfDayAgain(){
		yield return new WaitForSeconds(1.0f);
		getTryCount++;
		// Each retry adds one to the counter; on the 21st retry the counter returns to 0 and no
		// request is sent.
		if(getTryCount > 20) {
			getTryCount = 0;
		}
		else
                {

                    Zalrivia.sendAppOfTheDay();
                }
	}
	
	void getIcon(bool forceLocal){
		
		getTryCount++;
		
		// getIcon returns at once from its third call onward, and the retry with forceLocal set to
		// true also counts as a call.
		if(getTryCount > 2){
			return;
		}
		
		if(succesLoad)
			return;
		
		if(instance != null && instance != this){
			
			spriteButton.mainTexture = instance.spriteButton.mainTexture;
			Destroy(this);
			return;
		}
		
		instance = this;
		
		DontDestroyOnLoad(this);
		
		lstIOS = new List<AppOfTheDayItem>();
		
		// forceLocal skips the cached file and reads the bundled resource instead; a cache with
		// fewer than three lines, or with no valid entry, is deleted and the bundled list is used.
		if(File.Exists(Application.persistentDataPath +"/appofdayios") && !forceLocal){
			
			string content = System.IO.File.ReadAllText(Application.persistentDataPath +"/appofdayios");
			
			string[] parts = content.Split("\n".ToCharArray());
			
			if(parts.Length < 3){
				File.Delete(Application.persistentDataPath +"/appofdayios");
				getIcon(true);
				return;
			}
			
			for(int i=0; i<parts.Length; i++){
				if(parts[i]!= string.Empty){
					
					// Fields are package, app name, store ID, icon URL and weight; lines without
					// exactly five fields are skipped, and int.Parse throws on a weight that is
					// not an integer.
					string[] param = parts[i].Split(";".ToCharArray());
					
					if(param.Length == 5){
						
						lstIOS.Add(new AppOfTheDayItem(param[3], param[0], param[1], param[2], int.Parse(param[4])));
					}
				}
			}
			
			if(lstIOS.Count == 0){
				File.Delete(Application.persistentDataPath +"/appofdayios");
				getIcon(true);
				return;
			}
			
		}else{
			
			TextAsset txt = (TextAsset) Resources.Load("appofdayios", typeof(TextAsset));
			
			string[] parts = txt.text.Split("\n".ToCharArray());
			
			for(int i=0; i<parts.Length; i++){
				if(parts[i]!= string.Empty){
					
					string[] param = parts[i].Split(";".ToCharArray());
					
					if(param.Length == 5){
						
						lstIOS.Add(new AppOfTheDayItem(param[3], param[0], param[1], param[2], int.Parse(param[4])));
					}
				}
			}		
			
		}
		
		string currentPackage = PluginScript.Instance.getPName();
		
		// Removes the running app's own package, so that app is never promoted inside itself.
		lstIOS = lstIOS.FindAll(x => x.PackageName != currentPackage);
		
		int totalWeight = 0;
		
		// Each item gets the range WeightStart to WeightEnd in a running sum: weights 3 and 5 give
		// 0 to 3 and 3 to 8, with a total of 8.
		for(int i=0; i<lstIOS.Count; i++){
			lstIOS[i].WeightStart = totalWeight;
			
			totalWeight += lstIOS[i].Weight;
			
			lstIOS[i].WeightEnd = totalWeight;
		}
		
		// The integer form of Random.Range excludes its upper bound, so this draws from 1 to the
		// total. With the ranges above, 1 to 3 pick the first item (the shared bound 3 matches it
		// first) and 4 to 8 pick the second, a 3 to 5 split.
		int randomWeight = Random.Range(0, totalWeight) + 1;
			
		for(int i=0; i<lstIOS.Count; i++){
			if(lstIOS[i].WeightStart <= randomWeight &&
				lstIOS[i].WeightEnd >= randomWeight){
				currentAppOfDayIos = lstIOS[i];
				break;
			}                        
		}
		
		// No range matches when every weight is 0, so a uniform pick is used in that case.
		if(currentAppOfDayIos == null) {
			
			Debug.LogWarning("App Of The Day Empty with Weight Method !");
			
			currentAppOfDayIos = lstIOS[Random.Range(0, lstIOS.Count)];
		}
		
		StartCoroutine(loadAppOfTheDayIcon(currentAppOfDayIos.Icon));
		
		// The downloaded list only overwrites the cache file, so it takes effect on a later
		// getIcon call.
		StartCoroutine(loadAppListFromWeb());		
		
		succesLoad = true;
	}
	
	void OnEnable(){
		
		// Once an item has been chosen, enabling the object again sends no new request.
		if(currentAppOfDayIos != null)
			return;
		
		getTryCount = 0;
		
		AppOfTheDayReady("NOAPPOFDAY");
	}
	
	public void OnClick(){

		// The click URL must be non-empty and must not be the literal text "null"; the id is
		// logged before the link opens.
		if(url2click != string.Empty && url2click != "null"){
            Zalrivia.logAppOfDayClick(idAppOfDay);
			Application.OpenURL(url2click);
		}
	}
	
	IEnumerator loadAppListFromWeb(){
		
		WWW www = new WWW("http://api.renrivan.example/ios/appofdayios.txt");
		
		yield return www;
		
		if(www.error == null){
			
			string txt = www.text;
			
			System.IO.File.WriteAllText(Application.persistentDataPath +"/appofdayios", txt);
			
		}
	}
	
	IEnumerator loadAppOfTheDayIcon(string url){
	
		WWW www = new WWW(url);
		
		yield return www;
		
		if(www.error == null){
			
			spriteButton.mainTexture = www.texture;
			
			if(target != null && !string.IsNullOrEmpty(callback))
				target.SendMessage(callback, SendMessageOptions.DontRequireReceiver);
			
		}else{
			// A failed download hides the whole button.
			gameObject.SetActiveRecursively(false);
		}
	}

    public class AppOfTheDayItem
    {
		public string Icon;
		
		public string PackageName;
		
		public string AppName;
		
		public string AppStoreID;
		
		public int Weight;
		
		/// <summary>
		/// getIcon fills in WeightStart and WeightEnd; the constructor leaves both at 0.
		/// </summary>
		public int WeightStart;
		
		public int WeightEnd;
			
		public AppOfTheDayItem(string icon, string packageName, string appName, string appStoreID, int weigth){
				
			Icon = icon;
			PackageName = packageName;
			AppName = appName;
			AppStoreID = appStoreID;
			Weight = weigth;
		}
    }

}
