/*
 * Sets up the home screen at start: it asks PluginScript to show the ad, the promo and the rating
 * prompt, then lays out the social buttons. HomeManager calls setButtons again each time it
 * switches to the main screen, so the layout is reapplied there.
 */
using UnityEngine;
using System.Collections;

public class HomeCamera : MonoBehaviour {

	public GameObject ZALRIVIANewsButton;
	public GameObject gameCenterButton;
	public GameObject gameServicesButton;
	public GameObject facebookButton;
	public GameObject newsButton;
	public GameObject shareButton;
	public GameObject appOfDayZalriviaIcon;


	IEnumerator killMeBetaExpired(){
		yield return new WaitForSeconds(5.0f);
		Application.Quit();
	}

	// Use this for initialization
	void Start () {
		PluginScript.Instance.showPub();
		PluginScript.Instance.showPromo();
		PluginScript.Instance.startAsk4Rate();
		setButtons();
	}

	void OnApplicationPause( bool pauseStatus ) {
	}

	/// <summary>
	/// The news and facebook buttons are always turned on and gameCenterButton always off. When
	/// AndroidPlugin.Core.IsAmazon() is true, the game services button is hidden and four buttons
	/// move to fixed x positions (-136.3222, -44.5, 44.5, 138), keeping their y and z.
	/// </summary>
	public void setButtons(){
		ZALRIVIANewsButton.SetActiveRecursively(true);
		facebookButton.SetActiveRecursively(true);
		gameCenterButton. SetActiveRecursively(false);
		if(AndroidPlugin.Core.IsAmazon()){
			gameServicesButton.SetActive(false);

			appOfDayZalriviaIcon.transform.localPosition=new Vector3(-136.3222f , appOfDayZalriviaIcon.transform.localPosition.y,appOfDayZalriviaIcon.transform.localPosition.z);
			shareButton.transform.localPosition=new Vector3(-44.5f, shareButton.transform.localPosition.y,shareButton.transform.localPosition.z);
			ZALRIVIANewsButton.transform.localPosition=new Vector3(44.5f, ZALRIVIANewsButton.transform.localPosition.y,ZALRIVIANewsButton.transform.localPosition.z);
			facebookButton.transform.localPosition=new Vector3(138.0f, facebookButton.transform.localPosition.y,facebookButton.transform.localPosition.z);

		}else{
			gameServicesButton.SetActive(true);
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
