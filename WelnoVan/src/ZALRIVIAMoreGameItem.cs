using UnityEngine;

/// <summary>
/// A row of the more-games list; a click opens the game's store page and reports it.
/// </summary>
public class ZALRIVIAMoreGameItem : MonoBehaviour {
	public string url;
	public string pname;
	public UILabel label;
	public UITexture texture;

	void OnClick() {
		zalrivia.Instance.moreGamesDownload(this);
	}
}
