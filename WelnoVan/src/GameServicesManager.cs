/*
 * Keeps a single scene-wide instance that passes check, enable and disable on to the connexion,
 * achievements and leaderboard buttons, so their look follows the sign-in state each time it is
 * enabled.
 */
using UnityEngine;

public class GameServicesManager : MonoBehaviour 
{
	private static GameServicesManager instance;

	public static GameServicesManager Instance
	{
		get
		{
			return instance;
		}
	}

	public ServicesButton connexion;
	public ServicesButton achievements;
	public ServicesButton leaderboard;

	
	void Awake()
	{
		// A second copy destroys its component and its whole GameObject, leaving the first
		// instance in place.
		if(instance != null && instance != this)
		{
			Destroy(this);
			Destroy(this.gameObject);
		}
		else
		{
			instance = this;
		}
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	
	void OnEnable()
	{
		check ();
	}

	public void check()
	{
		connexion.check ();
		achievements.check ();
		leaderboard.check ();
	}

	public void enable()
	{
		connexion.enable ();
		achievements.enable ();
		leaderboard.enable ();
	}

	public void disable()
	{
		connexion.disable ();
		achievements.disable ();
		leaderboard.disable ();
	}
}
