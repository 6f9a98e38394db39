/*
 * Loads localized strings for the device language and looks them up by key. The first access
 * through Instance creates a GameObject holding a TextManager. Its constructor picks a language
 * code and sets _filename to "string-" plus that code, and Instance then loads Languages/ plus
 * that name from Resources into a shared static table. GetText reads that table and falls back to
 * returning the key itself.
 */
using System.Collections.Generic;
using System.IO;
using System.Resources;
using UnityEngine;

public class TextManager : MonoBehaviour {

	private static TextManager instance;
	private static Dictionary<string, string> textTable;
	//LANGUAGE DEFAULT SET TO EN (EN, ENGLISH)
	public string lang = "en";  

	/// <summary>
	/// Unlisted languages fall back to "en". When getAndroidSDKVersion() returns 20 or more, ja,
	/// zhcn, ko, ru and sr are also forced to "en"; for example, a Korean device reporting 21 loads
	/// "string-en".
	/// </summary>
	private TextManager(){
		switch(Application.systemLanguage)
		{
			case SystemLanguage.English:
				lang = "en";
				break;
			case SystemLanguage.French:
				lang = "fr";
				break;
			case SystemLanguage.Spanish:
	     		lang = "es";
				break;
			case SystemLanguage.Japanese:
	     		lang = "ja";
				break;
			case SystemLanguage.ChineseSimplified:
				lang = "zhcn";
				break;
			case SystemLanguage.Korean:
				lang = "ko";
				break;
		    case SystemLanguage.Portuguese:
				lang = "ptbr";
		        break;
		    case SystemLanguage.Lithuanian:
				lang = "lt";
		        break;
		    case SystemLanguage.Italian:
				lang = "it";
		        break;
		    case SystemLanguage.Czech:
				lang = "cs";
		        break;
		    case SystemLanguage.German:
				lang = "de";
		        break;
		    case SystemLanguage.Polish:
				lang = "pl";
		        break;
		    case SystemLanguage.Norwegian:
				lang = "no";
		        break;
		    case SystemLanguage.Russian:
				lang = "ru";
		        break;
		    case SystemLanguage.Serbian:
				lang = "sr";
		        break;
			default:
				lang = "en";
				break;
		}
		Debug.LogWarning("HACK LOLLIPOP");
		if(AndroidPlugin.Core.getAndroidSDKVersion() >= 20) //Check si lollipop
		{
			if(Application.systemLanguage == SystemLanguage.Japanese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.Korean || Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Serbian)
			{
				lang = "en";
			}
		}
		_filename = "string-"+lang;
	}
	
	private static string _filename = string.Empty;
	public static string GetLang(){
		return Instance.lang;
	}	
	
	/// <summary>
	/// Creates the single instance on first use. LoadLanguage calls GetInstance again, but instance
	/// is already assigned by then, so no second object is made.
	/// </summary>
	private static TextManager Instance {
		get {
			if (instance == null) {
				GameObject Controller =  new GameObject ("Default TextManager");
				instance = (TextManager)Controller.AddComponent(typeof(TextManager));
				if (_filename != string.Empty) {
					LoadLanguage (_filename);
				}
			} 
			return instance;
		}
	}
	public static TextManager GetInstance(){
		return Instance;
	}
	
	

	/// <summary>
	/// A null name clears the table and returns false. A missing asset returns false and leaves the
	/// table as it was. On success, the old entries are cleared before the file is parsed.
	/// </summary>
	public static bool LoadLanguage(string filename) {
		_filename = filename;

		GetInstance();

		if (filename == null) {
			textTable = null;
			return false;
		}
		
		string dataLanguage = "Languages/" + filename;
		
		TextAsset textAsset = Resources.Load(dataLanguage, typeof (TextAsset)) as TextAsset;

		if (textAsset == null) {
			return false;
		}
		if (textTable == null) {
			textTable = new Dictionary<string, string>();
		}
		textTable.Clear();
		
		StringReader stringReader = new StringReader(textAsset.text);
		
		
		string key = null;
		string value = null;

		string data;
		// Reads msgid/msgstr pairs. For example, msgid "Share" (13 chars) gives Substring(7, 5) =
		// "Share". A pair is stored on a following line that starts with neither, or at the end of
		// the file. A duplicate key makes Add throw.
		while ((data = stringReader.ReadLine ()) != null) {
			System.Diagnostics.Debugger.Log(0, string.Empty, data);

			if (data.StartsWith("msgid \"")) {
				key = data.Substring(7, data.Length - 8);
			}
			else if (data.StartsWith("msgstr \"")) {
				value = data.Substring(8, data.Length - 9);
			}else if(key != null && value != null){
				textTable.Add(key, value);
				value = null;
				key = null;
			}
			
		}
		if (key != null && value != null) {
			textTable.Add(key, value);
		}
		stringReader.Close ();
		return true;
	}

	//return value of key
	public static string GetText(string key0){
		// Newlines in the key are turned into the two characters \ and n to match how keys are
		// stored in the file; the found text gets the reverse change, so a stored "a\nb" comes
		// back with a real line break. A missing key or an empty stored text returns key0
		// unchanged.
		string key=key0.Replace("\n", "\\n");
		GetInstance();

		if ( key != null && textTable != null ){
			if (textTable.ContainsKey(key)){
				string text = textTable[key];
				if (text.Length > 0) {
					return text.Replace("\\n", "\n");
				}
			}else{
				return key0;
			}
		}		
		return key0; //return Key if could not find any Text for this Key
	}
}
