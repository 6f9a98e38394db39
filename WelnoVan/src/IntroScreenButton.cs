/*
 * Reacts to clicks on an intro-screen button: PlayNow loads the next scene through the
 * MagmaIntroScreen singleton, while ListItem opens and reports its URL only after
 * setImageAndLabelInList has stored one.
 */
using UnityEngine;

public class IntroScreenButton : MonoBehaviour{
    public enum IntroScreenButtonType { None, PlayNow, ListItem }
	public UILabel label;
	public UITexture texture;
	public string urlClick = string.Empty;
	public MagmaIntroScreen.preHome.preHomeItem itemFromApi;
	public IntroScreenButtonType introScreenButtonType;
	public string pname = string.Empty;

	void OnClick(){
		Debug.Log ("click ! ");
		switch (introScreenButtonType){
			case IntroScreenButtonType.PlayNow:
				MagmaIntroScreen.Instance.loadNextScene();
				break;
			case IntroScreenButtonType.ListItem:
				if(urlClick != string.Empty){
					Application.OpenURL(urlClick);
					MagmaIntroScreen.Instance.preHomeClick(itemFromApi);
				}
				break;
		}
	}
	
	public void cleanImageAndLabelInList(){
		label.text = string.Empty;
		urlClick = string.Empty;
		texture.mainTexture = null;
	}
	
	public void setImageAndLabelInList( byte[] b, string text, string urlMarket )
	{
		label.text = text;
		if (b != null){
			Texture2D r = new Texture2D(75, 75, TextureFormat.RGB24, false);
			// LoadImage replaces the placeholder 75x75 size and format with those of the decoded
			// PNG or JPG data.
			r.LoadImage(b);
			texture.mainTexture = r;
		}
		urlClick = urlMarket;

	}
}
