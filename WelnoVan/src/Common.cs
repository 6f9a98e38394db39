using UnityEngine;
using System;
using System.Collections.Generic;


public class Common
{
	/// <summary>
	/// Maps the ids passed to submitAchievement to the names given to the plugin. Every id used in
	/// this class must appear here.
	/// </summary>
	public static Dictionary<string, string> achievements = new Dictionary<string, string>() {
        { "com.renrivan.game.Bowling3D.Share", "ACHIEVEMENT_ID_SHARE" },
        { "com.renrivan.game.Bowling3D.MoreGames", "ACHIEVEMENT_ID_MOREGAMES" },
        { "com.renrivan.game.Bowling3D.Social", "ACHIEVEMENT_ID_SOCIAL" },
        { "com.renrivan.game.Bowling3D.News", "ACHIEVEMENT_ID_NEWS" },
        { "com.renrivan.game.Bowling3D.Finished1", "ACHIEVEMENT_ID_FINISHED1" },
        { "com.renrivan.game.Bowling3D.Finished10", "ACHIEVEMENT_ID_FINISHED10" },
        { "com.renrivan.game.Bowling3D.Finished20", "ACHIEVEMENT_ID_FINISHED20" },
        { "com.renrivan.game.Bowling3D.Finished50", "ACHIEVEMENT_ID_FINISHED50" },
        { "com.renrivan.game.Bowling3D.Finished100", "ACHIEVEMENT_ID_FINISHED100" },
        { "com.renrivan.game.Bowling3D.Finished200", "ACHIEVEMENT_ID_FINISHED200" },
        { "com.renrivan.game.Bowling3D.Finished500", "ACHIEVEMENT_ID_FINISHED500" },
        { "com.renrivan.game.Bowling3D.Finished1000", "ACHIEVEMENT_ID_FINISHED1000" },
        { "com.renrivan.game.Bowling3D.Finished10000", "ACHIEVEMENT_ID_FINISHED10000" },
        { "com.renrivan.game.Bowling3D.Spare1", "ACHIEVEMENT_ID_SPARE1" },
        { "com.renrivan.game.Bowling3D.Spare10", "ACHIEVEMENT_ID_SPARE10" },
        { "com.renrivan.game.Bowling3D.Spare50", "ACHIEVEMENT_ID_SPARE50" },
        { "com.renrivan.game.Bowling3D.Spare100", "ACHIEVEMENT_ID_SPARE100" },
        { "com.renrivan.game.Bowling3D.Spare200", "ACHIEVEMENT_ID_SPARE200" },
        { "com.renrivan.game.Bowling3D.Spare500", "ACHIEVEMENT_ID_SPARE500" },
        { "com.renrivan.game.Bowling3D.Spare1000", "ACHIEVEMENT_ID_SPARE1000" },
        { "com.renrivan.game.Bowling3D.Spare10000", "ACHIEVEMENT_ID_SPARE10000" },
        { "com.renrivan.game.Bowling3D.Strike1", "ACHIEVEMENT_ID_STRIKE1" },
        { "com.renrivan.game.Bowling3D.Strike10", "ACHIEVEMENT_ID_STRIKE10" },
        { "com.renrivan.game.Bowling3D.Strike50", "ACHIEVEMENT_ID_STRIKE50" },
        { "com.renrivan.game.Bowling3D.Strike100", "ACHIEVEMENT_ID_STRIKE100" },
        { "com.renrivan.game.Bowling3D.Strike200", "ACHIEVEMENT_ID_STRIKE200" },
        { "com.renrivan.game.Bowling3D.Strike500", "ACHIEVEMENT_ID_STRIKE500" },
        { "com.renrivan.game.Bowling3D.Strike1000", "ACHIEVEMENT_ID_STRIKE1000" },
        { "com.renrivan.game.Bowling3D.Strike10000", "ACHIEVEMENT_ID_STRIKE10000" },
        { "com.renrivan.game.Bowling3D.CumulatedScore1000", "ACHIEVEMENT_ID_CUMULATEDSCORE1000" },
        { "com.renrivan.game.Bowling3D.CumulatedScore5000", "ACHIEVEMENT_ID_CUMULATEDSCORE5000" },
        { "com.renrivan.game.Bowling3D.CumulatedScore10000", "ACHIEVEMENT_ID_CUMULATEDSCORE10000" },
        { "com.renrivan.game.Bowling3D.CumulatedScore50000", "ACHIEVEMENT_ID_CUMULATEDSCORE50000" },
        { "com.renrivan.game.Bowling3D.CumulatedScore100000", "ACHIEVEMENT_ID_CUMULATEDSCORE100000" },
        { "com.renrivan.game.Bowling3D.CumulatedScore1000000", "ACHIEVEMENT_ID_CUMULATEDSCORE1000000" },
        { "com.renrivan.game.Bowling3D.PerfectScore", "ACHIEVEMENT_ID_PERFECTSCORE" }
    };



	// collider get clicked item function
	// return null if no collided object
	//<summary>
	// Get item that has been clicked.
	//</summary>
	//<param name="camera">
	//	Camera that is used for traverse the ray to check whether it hit an object
	//</param>
	//<returns>
	//	GameObject of the item that is collided/hit. If no object is hit, return null.
	//</returns>
	public static GameObject GetClickedItem(Camera camera)
	{
		// Fires only on the frame the button is released.
		if( Input.GetButtonUp("Fire1") )
		{
			if( camera.gameObject.active == false ){
				return null;
			}

			// check whether mouse clicked inside pixel rectangle of the camera to minimize runtime
			Vector3 mousePosition = Input.mousePosition;
			// Rejects points outside this camera's viewport before raycasting. This matters when
			// several cameras split the screen.
			if( camera.pixelRect.Contains(mousePosition)  == false ){
				return null;
			}

			RaycastHit _hit;
			Ray 	   _ray;

			// Get a ray from the mouse to test with all the colliders in the scene
			_ray = camera.ScreenPointToRay(mousePosition);

			// if we did hit something
			if( Physics.Raycast(_ray, out _hit) )
			{
				return _hit.collider.gameObject;
			}
			else{
				return null;
			}
		}
		else{
			return null;
		}
	}

	public static GameObject GetClickedItemDown(Camera camera)
	{
		// Fires only on the frame the button is pressed.
		if( Input.GetButtonDown("Fire1") )
		{
			if( camera.gameObject.active == false ){
				return null;
			}
			
			// check whether mouse clicked inside pixel rectangle of the camera to minimize runtime
			Vector3 mousePosition = Input.mousePosition;
			if( camera.pixelRect.Contains(mousePosition)  == false ){
				return null;
			}
			
			RaycastHit _hit;
			Ray 	   _ray;
			
			// Get a ray from the mouse to test with all the colliders in the scene
			_ray = camera.ScreenPointToRay(mousePosition);
			
			// if we did hit something
			if( Physics.Raycast(_ray, out _hit) )
			{
				return _hit.collider.gameObject;
			}
			else{
				return null;
			}
		}
		else{
			return null;
		}
	}

	public static GameObject GetClickedItemOnMouse(Camera camera)
	{
		// check whether mouse clicked inside pixel rectangle of the camera to minimize runtime
		Vector3 mousePosition = Input.mousePosition;
		// Has no button or active check, so it raycasts on every call while the pointer is inside
		// the camera.
		if (camera.pixelRect.Contains (mousePosition) == false) {
						return null;
				} 
		RaycastHit _hit;
		Ray 	   _ray;
		
		// Get a ray from the mouse to test with all the colliders in the scene
		_ray = camera.ScreenPointToRay(mousePosition);
		
		// if we did hit something
		if( Physics.Raycast(_ray, out _hit) )
		{
			return _hit.collider.gameObject;
		}
		else{
			return null;
		}
	}



	//<summary>
	// Get item that has been clicked.
	//</summary>
	//<param name="camera">
	//	Camera that is used for traverse the ray to check whether it hit an object
	//</param>
	//<returns>
	//	GameObject of the item that is collided/hit. If no object is hit, return null.
	//</returns>
	public static GameObject GetClickedItemRoot(Camera camera)
	{
		if( Input.GetButtonUp("Fire1") )
		{
			if( camera.gameObject.active == false ){
				return null;
			}
			
			// check whether mouse clicked inside pixel rectangle of the camera to minimize runtime
			Vector3 mousePosition = Input.mousePosition;
			if( camera.pixelRect.Contains(mousePosition)  == false ){
				return null;
			}
			
			RaycastHit _hit;
			Ray 	   _ray;
			
			// Get a ray from the mouse to test with all the colliders in the scene
			_ray = camera.ScreenPointToRay(mousePosition);
			
			
			// if we did hit something
			if( Physics.Raycast(_ray, out _hit) )
			{
				// Returns the top of the hit object's hierarchy instead of the collider's own
				// object.
				return _hit.transform.root.gameObject;
			}
			else{
				return null;
			}
		}
		else{
			return null;
		}
	}

	// Returns INT as a 3-digit-format
	public static string int2String000(int num)
	{
		String fullStr = "000";
		String valueStr = "" + num;		
		// Pads to three characters. Example: 7 gives "007" and 42 gives "042". A value with more
		// than three characters, such as 1000 or -100, makes the Substring length negative, and
		// Substring throws.
		return fullStr.Substring(0, fullStr.Length-valueStr.Length) + valueStr;		
	}

	// Returns INT as a 4-digit-format
	public static string int2String0000(int num)
	{
		String fullStr = "0000";
		String valueStr = "" + num;		
		// Same padding to four characters. Example: 42 gives "0042". Five or more characters make
		// Substring throw.
		return fullStr.Substring(0, fullStr.Length-valueStr.Length) + valueStr;		
	}

	// Scale a GUITexture
	public static void scaleGuiTexture(GUITexture guiTexture) {
		// The layout is authored for 320x480. Example: at 640x960 both factors are 2, so a
		// 50-pixel inset becomes 100. Calling this twice scales twice.
		float scaleFactorWidth = Screen.width / 320f;
		float scaleFactorHeight = Screen.height / 480f;
		Rect newRect = guiTexture.pixelInset;
		newRect.width = (int) (newRect.width * scaleFactorWidth);
		newRect.height = (int) (newRect.height * scaleFactorHeight);
		newRect.x = (int) (newRect.x * scaleFactorWidth);
		newRect.y = (int) (newRect.y * scaleFactorHeight);
		guiTexture.pixelInset = newRect;
	}

	public static void scaleGuiText(GUIText guiText, Font smallFont, Font bigFont) {
		float width = Screen.width / 320f;
		float height = Screen.height / 480f;
		float factor = (width + height) / 2f;
		// Scales from the font's own size rather than the current fontSize, so repeated calls
		// don't compound. The result is clamped between smallFont and bigFont. Example: at 640x960
		// the factor is 2, so 20 becomes 40, then it is capped at bigFont's size.
		guiText.fontSize = (int)Math.Max(Math.Min((float)guiText.font.fontSize * factor, bigFont.fontSize), smallFont.fontSize);
	}

	public static void GUIPositionScale(GUITexture guiTexture)
	{
		if(guiTexture.transform.position.y!=1f)
		{
			// This is 320/480. When the screen ratio differs, y is divided by ratio/0.6667.
			// Example: at 720x1280 the factor is 0.84375, so y 0.5 becomes about 0.593. A y of
			// exactly 1 is left in place. Repeated calls compound.
			float scaleRatio=0.666666666666667f; //320*480
			float CurrentRatio= (float)Screen.width/(float)Screen.height;
			float ScaleFactor=CurrentRatio/scaleRatio;
			Vector3 transformPosition=new Vector3(guiTexture.transform.position.x,guiTexture.transform.position.y/ScaleFactor,guiTexture.transform.position.z);
			
			guiTexture.transform.position=transformPosition;
		}
	}

	// Scale a CCText
	public static void scaleCCText(Transform ccTextObj) {
		float width = Screen.width / 320f;
		float height = Screen.height / 480f;
		float factor = (width + height) / 2f;
		// Multiplies the existing localScale, so each call compounds.
		float x = ccTextObj.localScale.x * factor * 1.75f;
		float y = ccTextObj.localScale.y * factor * 1.75f;
		ccTextObj.localScale = new Vector3(x, y, ccTextObj.localScale.z);
	}

	/// <summary>
	/// Formats the elapsed seconds as 00:00.00
	/// </summary>
	/// <returns>The formated seconds.</returns>
	/// <param name="elapsed">Elapsed time in seconds</param>
	/// <param name="withMilisec">whether to include miliseconds in the output</param>
	public static string FormatSeconds(float elapsed, bool withMilisec)
	{
		// Works in whole hundredths and truncates rather than rounds. Example: 75.5 gives 7550,
		// then minutes 1, seconds 15 and hundredths 50, which formats as "01:15.50". More than 99
		// minutes prints more than two digits.
		int iTime = (int)(elapsed * 100);
		int minutes = iTime / (60 * 100);
		int seconds = (iTime % (60 * 100)) / 100;
		int hundredths = (iTime % 100);
		if (withMilisec)
			return String.Format("{0:00}:{1:00}.{2:00}", minutes, seconds, hundredths);
		else
			return String.Format("{0:00}:{1:00}", minutes, seconds);
	}


	// 게임이 처음 실행되였는가를 검사
	public static bool firstLaunch()
	{
		// A missing key reads as 0, so this stays true until setFirstLaunch stores 1.
		return PlayerPrefs.GetInt("firstlaunch", 0) == 0;
	}

	public static void setFirstLaunch()
	{
		PlayerPrefs.SetInt("firstlaunch", 1);
		PlayerPrefs.Save();
	}

	public static int getGameLaunchedCount()
	{
		return PlayerPrefs.GetInt("gamecount", 0);
	}

	static void setGameLaunchedCount(int num)
	{
		PlayerPrefs.SetInt("gamecount", num);
		PlayerPrefs.Save();
	}

	public static void addGameLaunchedCount()
	{
		// Read, add and write happen without a lock, so two concurrent calls can count once.
		setGameLaunchedCount(getGameLaunchedCount() + 1);
	}




	public enum enumBallSelectionType
	{
		None = 0,

		// marble texture
		MarbleBlack = 1,
		MarbleTeal,
		MarbleBlue,
		MarbleGreenLight,
		MarbleRed,
		MarbleGreen,

		// specular texture
		SpecularRed,
		SpecularBlue,
		SpecularGreen,
		SpecularBlack,
		SpecularBlueLight,

		// special balls
		SpecialBasketBall,
		SpecialBeachBall,
		SpecialSoftBall,
		SpecialSoccerBall
	}






	/// <summary>
	/// Shuffles in place and returns the same array. The int overload of Random.Range excludes its
	/// upper bound, so i + 1 lets x be i itself and every order is as likely.
	/// </summary>
	public static int[] RandomizeIntArray( int [] iarray )
	{
		for( int i = iarray.Length-1; i > 0; i-- )
		{
			int x = UnityEngine.Random.Range( 0, i + 1 );
			
			// swap
			int tmp = iarray[i];
			iarray[i] = iarray[x];
			iarray[x] = tmp;	
		}
		return iarray;
	}


	// CHECK HOW MANY TIMES YOU SHOW THE TUTORIAL !!
	public static int getTutoShowCount()
	{	
		return PlayerPrefs.GetInt( "tutoshowcount", 0);
	}


	
	// ADD THE NUMBER YOU SHOW THE TUTORIAL !!
	public static void addTutoShowCount()
	{	
		int num = Common.getTutoShowCount();
		
		num += 1;
		
		PlayerPrefs.SetInt( "tutoshowcount", num );
		PlayerPrefs.Save();
	}

	public static Vector3 GetWorldPos(Vector2 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		// Returns where the ray from Camera.main meets the plane z = 0. A ray parallel to that
		// plane has direction.z 0, so k is not finite.
		float k =  -ray.origin.z / ray.direction.z;
		return ray.GetPoint(k);
	}

	public static string getPlayerName(int num)
	{
		// Each slot uses its own key, such as "playerName2". An unset slot gives an empty string.
		return PlayerPrefs.GetString("playerName" + num, String.Empty);
	}

	public static void setPlayerName(int num, string name)
	{
		PlayerPrefs.SetString("playerName"+num, name);
	}

	public static int getGameFinishedCount()
	{
		return PlayerPrefs.GetInt("gamecountfinished", 0);
	}

	public static void addGameFinishedCount()
	{
		int count = getGameFinishedCount() + 1;
		PlayerPrefs.SetInt("gamecountfinished", count);
		PlayerPrefs.Save();
		// Achievements are matched on exact counts. Only the call that reaches a threshold submits
		// it. The count is saved before submitting, so it is kept even if the submit throws.
		switch (count)
		{
		case 1:
			submitAchievement("com.renrivan.game.Bowling3D.Finished1", 100);		
			break;
		case 10:
			submitAchievement("com.renrivan.game.Bowling3D.Finished10", 100);
			break;
		case 20:
			submitAchievement("com.renrivan.game.Bowling3D.Finished20", 100);
			break;
		case 50:
			submitAchievement("com.renrivan.game.Bowling3D.Finished50", 100);
			break;
		case 100:
			submitAchievement("com.renrivan.game.Bowling3D.Finished100", 100);
			break;
		case 200:
			submitAchievement("com.renrivan.game.Bowling3D.Finished200", 100);
			break;
		case 500:
			submitAchievement("com.renrivan.game.Bowling3D.Finished500", 100);
			break;
		case 1000:
			submitAchievement("com.renrivan.game.Bowling3D.Finished1000", 100);
			break;
		case 10000:
			submitAchievement("com.renrivan.game.Bowling3D.Finished10000", 100);
			break;
		}
	}

	public static int getSpareCount()
	{
		return PlayerPrefs.GetInt("sparecount", 0);
	}

	public static void addSpareCount()
	{
		int count = getSpareCount() + 1;
		PlayerPrefs.SetInt("sparecount", count);
		PlayerPrefs.Save();
		switch (count)
		{
		case 1:
			submitAchievement("com.renrivan.game.Bowling3D.Spare1", 100);		
			break;
		case 10:
			submitAchievement("com.renrivan.game.Bowling3D.Spare10", 100);
			break;
		case 50:
			submitAchievement("com.renrivan.game.Bowling3D.Spare50", 100);
			break;
		case 100:
			submitAchievement("com.renrivan.game.Bowling3D.Spare100", 100);
			break;
		case 200:
			submitAchievement("com.renrivan.game.Bowling3D.Spare200", 100);
			break;
		case 500:
			submitAchievement("com.renrivan.game.Bowling3D.Spare500", 100);
			break;
		case 1000:
			submitAchievement("com.renrivan.game.Bowling3D.Spare1000", 100);
			break;
		case 10000:
			submitAchievement("com.renrivan.game.Bowling3D.Spare10000", 100);
			break;
		}
	}


	public static int getStrikeCount()
	{
		return PlayerPrefs.GetInt("strikecount", 0);
	}
	
	public static void addStrikeCount()
	{
		int count = getStrikeCount() + 1;
		PlayerPrefs.SetInt("strikecount", count);
		PlayerPrefs.Save();
		switch (count)
		{
		case 1:
			submitAchievement("com.renrivan.game.Bowling3D.Strike1", 100);		
			break;
		case 10:
			submitAchievement("com.renrivan.game.Bowling3D.Strike10", 100);
			break;
		case 50:
			submitAchievement("com.renrivan.game.Bowling3D.Strike50", 100);
			break;
		case 100:
			submitAchievement("com.renrivan.game.Bowling3D.Strike100", 100);
			break;
		case 200:
			submitAchievement("com.renrivan.game.Bowling3D.Strike200", 100);
			break;
		case 500:
			submitAchievement("com.renrivan.game.Bowling3D.Strike500", 100);
			break;
		case 1000:
			submitAchievement("com.renrivan.game.Bowling3D.Strike1000", 100);
			break;
		case 10000:
			submitAchievement("com.renrivan.game.Bowling3D.Strike10000", 100);
			break;
		}
	}

	public static void saveBowling3DTile()
	{
	}

	public static int getCumulatedScore()
	{
		return PlayerPrefs.GetInt("cumulatedscore", 0);
	}

	public static void addCumulatedScore(int score)
	{
		int count = getCumulatedScore() + score;
		PlayerPrefs.SetInt("cumulatedscore", count);
		PlayerPrefs.Save();
		// Only the band the new total falls in is submitted. A jump from 900 to 5100 in one call
		// submits the 5000 achievement and not the 1000 one. Every later call in a band submits
		// that band again.
		if (count >= 1000 && count < 5000)
		{
			submitAchievement("com.renrivan.game.Bowling3D.CumulatedScore1000", 100);
		}
		else if (count >= 5000 && count < 10000)
		{
			submitAchievement("com.renrivan.game.Bowling3D.CumulatedScore5000", 100);
		}
		else if (count >= 10000 && count < 50000)
		{
			submitAchievement("com.renrivan.game.Bowling3D.CumulatedScore10000", 100);
		}
		else if (count >= 50000 && count < 100000)
		{
			submitAchievement("com.renrivan.game.Bowling3D.CumulatedScore50000", 100);
		}
		else if (count >= 100000 && count < 1000000)
		{
			submitAchievement("com.renrivan.game.Bowling3D.CumulatedScore100000", 100);
		}
		else if (count >= 1000000)
		{
			submitAchievement("com.renrivan.game.Bowling3D.CumulatedScore1000000", 100);
		}
		// The leaderboard receives the cumulative total, not this game's score.
		submitScore(count);
		// The perfect-game check uses this game's score, not the total.
		if (score == 300)
		{
			submitAchievement("com.renrivan.game.Bowling3D.PerfectScore", 100);
		}
	}

	public static void submitAchievement(string id, int pourcent)
	{
		// On the store that this check reports, nothing is sent. This return happens before the
		// dictionary lookup.
		if (AndroidPlugin.Core.IsAmazon())
		{
			return;
		}
		// The id must be a key of achievements. An unknown id makes the Dictionary indexer throw
		// KeyNotFoundException.
		PluginScript.Instance.submitAchievement(achievements[id], pourcent);
	}


	public static void submitScore(int score)
	{
		if (AndroidPlugin.Core.IsAmazon())
		{
			return;
		}
		PluginScript.Instance.submitScore("LEADERBOARD_ID", score);
	}


	/// <summary>
	/// Check whether the screen can be considered as a tablet (min 6")
	/// </summary>
	/// <returns><c>true</c>, if tablet was ised, <c>false</c> otherwise.</returns>
	public static bool isTablet()
	{
		try
		{
			// Width and height are in inches. Example: 1080x1920 at 400 dpi gives 2.7 by 4.8, a
			// diagonal of about 5.5, so this is not a tablet.
			float screenWidth = Screen.width / Screen.dpi;
			float screenHeight = Screen.height / Screen.dpi;
			double diag = Mathf.Sqrt((screenWidth*screenWidth) + (screenHeight*screenHeight));
			return diag >= 6d && !double.IsInfinity(diag);
		}
		catch(Exception)
		{
			return false;
		}
	}
}
