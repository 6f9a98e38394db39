/*
 * Drives one of three service buttons. A click signs in or out, or opens achievements or
 * leaderboards only while signed in, and each action is tracked by name. The check, enable and
 * disable methods set the button's look from the sign-in state: the connexion button swaps its
 * label text, and the other two grey out or restore their background.
 */
using UnityEngine;

public class ServicesButton : MonoBehaviour 
{
	public enum enumButtonType {None, Connexion, Achievements, Leaderboards};

	public enumButtonType type;

	public UISprite background;
	public UILabel label;

	/// <summary>
	/// Grey level used for all three colour channels of a disabled background; 0.5 gives mid grey.
	/// </summary>
	static float const_color = 0.5f; 

	void OnClick()
	{

		switch (type) 
		{
			case (enumButtonType.Connexion):
				if (PluginScript.Instance.isSignedIn())
				{
					PluginScript.Instance.GPGSLogout ();
					disable();
					PluginScript.Instance.track("GPGS/Logout");
				}
				else
				{
					PluginScript.Instance.GPGSLogin ();
					PluginScript.Instance.track("GPGS/Login");
				}

				break;
			
			case (enumButtonType.Achievements):
				if (PluginScript.Instance.isSignedIn())
				{
					PluginScript.Instance.showAchievements();
					PluginScript.Instance.track("GPGS/Achievements");
				}
				
				break;
			
			case (enumButtonType.Leaderboards):
				if (PluginScript.Instance.isSignedIn())
				{
					PluginScript.Instance.showLeaderboards();
					PluginScript.Instance.track("GPGS/Leaderboards");
				}
				
				break;
		}
	}

	public void check()
	{
		if(PluginScript.Instance.isSignedIn())
		{enable ();}
		else
		{disable();}
	}


	public void disable()
	{
		// A None type matches no case, so the button is left unchanged.
		switch (type) 
		{
			case (enumButtonType.Connexion):

				label.text = TextManager.GetText("Connect");
				break;

			case (enumButtonType.Achievements):
				background.color = new Color(const_color,const_color,const_color);
				break;
		
			case (enumButtonType.Leaderboards):
				background.color = new Color(const_color,const_color,const_color);
				break;
		}
	}

	public void enable()
	{
		switch (type) 
		{
			case (enumButtonType.Connexion):
				
				label.text = TextManager.GetText("Disconnect");
				break;
			
			case (enumButtonType.Achievements):
				background.color = new Color(1,1,1);
				break;
			
			case (enumButtonType.Leaderboards):
				background.color = new Color(1,1,1);
				break;
		}
	}
}
