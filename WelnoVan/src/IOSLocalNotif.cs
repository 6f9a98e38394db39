using UnityEngine;

/// <summary>
/// Single component kept alive across scene loads; notification text is rebuilt on start and each
/// time the app comes back from pause.
/// </summary>
public class IOSLocalNotif : MonoBehaviour
{
	public IOSLocalNotif () {	
	}

	/// <summary>
	/// The singleton instance.
	/// </summary>
	private static IOSLocalNotif instance = null;
	public static IOSLocalNotif Instance {
		get { 
			return instance; 
		}
	}

    /// <summary>
    /// Called when the application pause status is changed.
    /// </summary>
    /// <param name="pauseStatus">If set to <c>true</c>, the application is paused.</param>
	private void OnApplicationPause (bool pauseStatus) {
		// Runs on resume only, not when the app goes to the background.
		if(!pauseStatus) {
			createNotifs();
		}
	}

    /// <summary>
    /// Raises the awake event.
    /// </summary>
	private void Awake () {
		
		// A copy that Awake finds in a newly loaded scene removes itself and its GameObject, so
		// only the first instance is kept.
		if( instance != null && instance != this ) {
			
			//Destroy this instance
			Destroy(this);
			Destroy(this.gameObject);
		}
		else {
			
			instance = this;
			
			//Make sure instance won't get destryed when loading new level
			DontDestroyOnLoad(this);
			
			createNotifs();
		}
	}

    /// <summary>
    /// Creates the notifs.
    /// </summary>
	public void createNotifs() {

        // notification
        string notifTitle = TextManager.GetText("app_name");
        // The English sentence doubles as the translation key.
        string notifBody = TextManager.GetText("Want to make some bowling strikes ?");
	}
}
