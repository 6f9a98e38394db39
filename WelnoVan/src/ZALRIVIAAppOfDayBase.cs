using UnityEngine;

/// <summary>
/// The app of the day's button; its UITexture shows the icon, and a click opens the app's link.
/// </summary>
public class ZALRIVIAAppOfDayBase : MonoBehaviour {

	void OnClick() {
		zalrivia.Instance.onClickAppofDay();
	}
}
