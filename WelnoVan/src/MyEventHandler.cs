/*
 * Takes callbacks from the plugin's EventHandler and passes the ones it acts on to game
 * singletons. A sign-in result enables or disables the game-services UI. Loaded cloud state goes
 * to PluginScript.DataCloud, and each purchase outcome becomes a PluginScript.transaction call.
 * The rating-prompt, state-conflict, achievement, billing-support and empty-order callbacks have
 * empty bodies.
 */
using UnityEngine;
using AndroidPlugin;
using Ionic.Zlib;

public class MyEventHandler : EventHandler
{

	public override void Zalrivia_onAsk4RateClickYes()
	{
		
	}
	
	public override void Zalrivia_onAsk4RateClickNeverAgain()
	{
		
	}
	
	public override void Zalrivia_onAsk4RateClickLater()
	{
	
	}

	public override void Zalrivia_AppOfTheDayReady(string key)
	{
		// The button is looked up by its scene name on each callback, and the key is handed to its
		// AppOfTheDay component.
		GameObject appOfTheDayButton = GameObject.Find("NGUIButtonAppOfTheDayAndroid");
		appOfTheDayButton.GetComponent<AppOfTheDay>().AppOfTheDayReady(key);
	}
	
	public override void GameServices_onSignInFailed()
	{
		// Either UI singleton may be missing from the scene, so each one is null-checked before it
		// is disabled.
		if (GameServicesManager.Instance != null)
			GameServicesManager.Instance.disable();

        if (GameServicesHomeButton.Instance != null)
            GameServicesHomeButton.Instance.disable();
	}
	
	public override void GameServices_onSignInSucceeded()
	{
        // On success, cloud setup and sign run first, and then the two UI singletons re-check
        // their state.
        PluginScript.Instance.initCloud();
        PluginScript.Instance.sign();

		if (GameServicesManager.Instance != null)
			GameServicesManager.Instance.check();

        if (GameServicesHomeButton.Instance != null)
            GameServicesHomeButton.Instance.check();
    }

	public override void GameServices_onStateConflict(int stateKey, string resolvedVersion, byte[] localData, byte[] serverData)
	{
		
	}
	
	public override void GameServices_onAchievementsLoaded(int statusCode, System.Collections.Generic.List<GameServices.Achievement> data)
	{
		
	}
	
	public override void GameServices_onStateLoaded(int statusCode, int stateKey, byte[] data)
	{
        PluginScript.Instance.DataCloud(data);
	}

    public override void Inapp_onBillingSupported(string yesNo)
    {

    }


    public override void Inapp_onEmptyOrder()
    {

    }

    public override void Inapp_onPurchaseOk(string itemId)
    {
        // A purchase reports success with InAppBuyed and the item id.
        PluginScript.Instance.transaction(true, InAppType.InAppBuyed, itemId);
    }

    public override void Inapp_onPurchaseNOK(string itemId)
    {
        PluginScript.Instance.transaction(false, InAppType.InAppFailed, itemId);
    }

    public override void Inapp_onPurchaseRefunded(string itemId)
    {
        // A refund passes the same true flag as a purchase but is typed InAppRestored.
        PluginScript.Instance.transaction(true, InAppType.InAppRestored, itemId);
    }
}
