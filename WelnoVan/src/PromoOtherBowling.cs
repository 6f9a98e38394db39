/*
 * Picks at random which other bowling game the promo button shows, sets the matching texture at
 * start, and opens that game's store page when the button is clicked.
 */
using UnityEngine;

public class PromoOtherBowling : MonoBehaviour {

	public enum enumBowlingType{
		BowlingXmas,
		BowlingWestern
	}

	public enumBowlingType bowlingType;

	public Texture2D texBowlingXmas;
	public Texture2D texBowlingWestern;

	public UITexture btnTexture;


	// Use this for initialization
	void Start () {
		// Random.Range with int bounds excludes the upper bound, so this yields 0, 1 or 2. Both 0
		// and 2 pick Xmas, so Xmas comes up two times in three and Western one time in three.
		int randomBowling=Random.Range(0, 3);
		switch(randomBowling){
		case 0:
			bowlingType=enumBowlingType.BowlingXmas;
			btnTexture.mainTexture=texBowlingXmas;
			break;
		case 1:
			bowlingType=enumBowlingType.BowlingWestern;
			btnTexture.mainTexture=texBowlingWestern;
			break;
		case 2:
			bowlingType=enumBowlingType.BowlingXmas;
			btnTexture.mainTexture=texBowlingXmas;
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick(){
		switch(bowlingType){
		case enumBowlingType.BowlingXmas:
			Application.OpenURL("market://details?id=com.renrivan.game.Bowling3D.XMas&referrer=utm_source%3DBowling3D%26utm_medium%3DBowling3DHome%26utm_campaign%3DBowling3DHomeButton");
			break;
		case enumBowlingType.BowlingWestern:
			Application.OpenURL("market://details?id=com.renrivan.game.Bowling3D.Western&referrer=utm_source%3DBowling3D%26utm_medium%3DBowling3DHome%26utm_campaign%3DBowling3DHomeButton");
			break;
		}
	}
}
