using UnityEngine;
using System.Collections;
using System.IO;

/// <summary>
/// Pictures for zalrivia's screens: read from a disk cache under persistentDataPath, else
/// downloaded and cached, then set on the texture.
/// </summary>
public class ZALRIVIAImgCacheManager : MonoBehaviour {

	private static ZALRIVIAImgCacheManager instance;

	public static ZALRIVIAImgCacheManager Instance {
		get {
			if (instance == null) {
				GameObject go = new GameObject("ZALRIVIAImgCacheManager");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<ZALRIVIAImgCacheManager>();
			}
			return instance;
		}
	}

	/// <summary>
	/// appOfDay marks the app of the day's icon, which is cached like the others. An empty url sets
	/// nothing.
	/// </summary>
	public void getImage(string url, UITexture texture, bool appOfDay) {
		if (string.IsNullOrEmpty(url)) return;
		StartCoroutine(getImageCoroutine(url, texture));
	}

	IEnumerator getImageCoroutine(string url, UITexture texture) {
		string folder = Application.persistentDataPath + "/zalriviaimgcache/";
		string path = folder + IntroScreenImageCacheManager.Txt2Alphanumeric(url);
		byte[] b;
		if (File.Exists(path)) {
			using (FileStream fs = File.OpenRead(path)) {
				b = IntroScreenImageCacheManager.ReadFully(fs);
			}
		} else {
			WWW www = new WWW(url);
			yield return www;
			if (!string.IsNullOrEmpty(www.error)) {
				Debug.LogError("ZALRIVIA image not loaded : " + url + " " + www.error);
				yield break;
			}
			b = www.bytes;
			Directory.CreateDirectory(folder);
			IntroScreenImageCacheManager.WriteFully(path, b);
		}
		if (texture != null) {
			Texture2D t = new Texture2D(2, 2);
			t.LoadImage(b);
			texture.mainTexture = t;
		}
	}
}
