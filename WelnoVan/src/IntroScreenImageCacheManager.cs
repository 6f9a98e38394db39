/*
 * Keeps a disk cache of remote images under persistentDataPath/imgcache, named by a filename built
 * from the URL. getImageCache starts a coroutine that reads the cached file, or downloads the
 * image, saves it as PNG and caches it. The coroutine then notifies a target and fills an
 * IntroScreenButton.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;


public class IntroScreenImageCacheManager : MonoBehaviour {
	
	public IntroScreenImageCacheManager(){
		
	}
	
	// singleton
	private static IntroScreenImageCacheManager instance = null;
	
	public static IntroScreenImageCacheManager Instance {
        get {
			return instance;
        }
    }
	
	/// <summary>
	/// A second instance destroys itself and its GameObject, so Instance points to the first one
	/// awakened and stays null until then.
	/// </summary>
	void Awake(){
		if(instance != null && instance != this) {
			Destroy(this);
			Destroy(this.gameObject);
			Debug.Log("Destroy ImageCacheManager instance !");
			return;
		} else {
			instance = this;
		}
	}
	
	public string getFilename(string url){
		return Txt2Alphanumeric(url);
	}
	
	public bool isUrlInCache(string url){
		string filename = getFilename(url);
		if (filename == string.Empty) return false;
		return System.IO.File.Exists( Application.persistentDataPath + "/imgcache/" + filename);
	}
	
	public void saveImageCache(string url, byte[] b){
		// Empty data is logged and not written, so no zero-length cache file is created.
		if (b.Length == 0){
			Debug.LogError("Photo vide");
			return;
		}
		if (! System.IO.Directory.Exists(Application.persistentDataPath + "/imgcache/")) {
			System.IO.Directory.CreateDirectory(Application.persistentDataPath + "/imgcache/");
		}
		// DIRECTORIES AND STUFF OK
		WriteFully ( Application.persistentDataPath + "/imgcache/" + getFilename(url), b );
	}
	
	public void getImageCache(IntroScreenButton obj, string url, GameObject targetNotify, string callbackFunction, string appName, string urlMarket){
		//do it via coroutine another than a thread, because resourcepath MUST BE loaded from the main Thread !
		StartCoroutine(getImageCacheCoroutine(obj, url, targetNotify, callbackFunction, appName, urlMarket));
	}

	
	private IEnumerator getImageCacheCoroutine(IntroScreenButton obj, string url, GameObject targetNotify, string callbackFunction, string appName, string urlMarket) {
        byte[] b = null;
		
		if ( string.IsNullOrEmpty(url)){
            b = new byte[0];
		}
		else if (isUrlInCache(url)){
			string fname = getFilename(url);
            if (fname == string.Empty) b = new byte[0];
			using (System.IO.FileStream fs = System.IO.File.OpenRead ( Application.persistentDataPath + "/imgcache/" + fname )) {
				b = ReadFully(fs);
			}
		}else{
			WWW www = new WWW(url);
			yield return www;
			
			if (string.IsNullOrEmpty(www.error)) {
				// The downloaded texture is re-encoded as PNG, so the cache holds PNG bytes
				// whatever the source format.
				b = www.texture.EncodeToPNG();
				saveImageCache(url, b);
			}else{
				Debug.LogError("Erreur réseau, pas d'image !");
                b = new byte[0];
			}
		}
		// The target is notified before the button is filled, and a target with no receiver is
		// ignored.
		if ( targetNotify != null )
            targetNotify.SendMessage(callbackFunction, SendMessageOptions.DontRequireReceiver);
		// Arrays of ten bytes or fewer count as no image: the label and URL are still set, but the
		// texture is left unchanged.
		if (b.Length > 10) obj.setImageAndLabelInList( b, appName, urlMarket );
        else obj.setImageAndLabelInList( null , appName, urlMarket);
    }
	
	public static byte[] ReadFully(System.IO.Stream input) {
        // Copies the stream in 16 KB chunks until Read returns 0, so files of any length are read
        // whole.
        byte[] buffer = new byte[16 * 1024];
        using (System.IO.MemoryStream ms = new System.IO.MemoryStream()) {
            int read;
            while ((read = input.Read(buffer, 0, buffer.Length)) > 0) {
                ms.Write(buffer, 0, read);
            }
            return ms.ToArray();
        }
    }
	
	public static void WriteFully(string path, byte[] bytes){
		// FileMode.Create overwrites any earlier file for the same URL.
		using( System.IO.FileStream fs = new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read) ){
			fs.Write(bytes, 0, bytes.Length);
		}
	}

    /// <summary>
    /// Trims and lowercases the text and keeps only a-z and 0-9. Every other character becomes '_'
    /// plus two hex digits below 256, or '-' plus four otherwise; for example "A/b.png" gives
    /// "a_2fb_2epng". Null gives an empty string.
    /// </summary>
    public static string Txt2Alphanumeric(string Text)
    {
        if (Text == null)
            return string.Empty;
        else
        {
            StringBuilder sAlphaNum = new StringBuilder();
            string s = Text.Trim().ToLower();
            //Parcours chaque caractère de la chaine de caractère

            foreach (char c in s)
            {
                if ("abcdefghijklmnopqrstuvwxyz1234567890".Contains(c.ToString()))
                    sAlphaNum.Append(c);
                else
                    sAlphaNum.Append(c < 256 ? "_" + ((int)c).ToString("x2") : "-" + ((int)c).ToString("x4"));
            }
            return sAlphaNum.ToString();
        }
    }
}
