/*
 * Shows whether the platform plugin is signed in, by switching a sprite between "gpgs_on" and
 * "gpgs_off" each time the object is enabled or check is called.
 */
using UnityEngine;

public class GameServicesHomeButton : MonoBehaviour
{
	#region singleton

	private static GameServicesHomeButton instance;

	public UISprite sprite;

	public static GameServicesHomeButton Instance
	{
		get
		{	
			return instance;
		}
	}
	
	void Awake ()
	{
		if (instance != null && instance != this) {
			// Only the duplicate component is removed; its GameObject stays.
			Destroy (this);
			return;
		}
		
		instance = this;
	}
	#endregion

	void OnEnable(){

		check ();
	}

	public void check ()
	{
		if (PluginScript.Instance.isSignedIn()) {
			enable ();
		} else {
			disable ();
		}
	}

	public void enable ()
	{
		sprite.spriteName = "gpgs_on";
	}

	public void disable ()
	{
		sprite.spriteName = "gpgs_off";
	}
}
