using UnityEngine;

/// <summary>
/// A row of the news list; a click opens the news and reports it.
/// </summary>
public class ZALRIVIANewsItem : MonoBehaviour {
	public int id;
	public string url;
	public UILabel label;
	public UITexture texture;

	void OnClick() {
		zalrivia.Instance.newsDownload(this);
	}
}
