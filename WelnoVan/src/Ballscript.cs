/*
 * Plays ball sound effects. playBallRolling starts the rolling sound and keeps its source, and a
 * qualifying collision stops that sound and plays an impact. resetBall clears the played flag so
 * the next throw can play the pin sound again.
 */
using UnityEngine;

public class Ballscript : MonoBehaviour {
	
	public AudioClip pinsBowling;
	public AudioClip ballRolling;
	public AudioClip ballBackShock;
		
	private bool playedSound = false;
	private  AudioSource ballRollingSource;
		
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void resetBall()
	{
		playedSound = false;
	}
		
	void OnCollisionEnter(Collision collision)
	{
		// Only a pin hit sets the flag, so back-wall and gutter hits leave later collisions free
		// to play sounds.
		if (!playedSound)
		{
			if (collision.transform.tag == "pinToPlay")
			{
				// Only pins numbered below 4 trigger the pin sound.
				if (collision.transform.GetComponent<Pin>().pinNumber < 4)
				{
					playedSound = true;
					ballRollingSource.Stop();
					GetComponent<AudioSource>().PlayOneShot(pinsBowling);
				}
			}
			else if (collision.transform.name == "CubeBackPin")
			{
				ballRollingSource.Stop();
				GetComponent<AudioSource>().PlayOneShot(ballBackShock);
			}
			else if (collision.transform.name == "Goutiere")
			{
				ballRollingSource.Stop();
				GetComponent<AudioSource>().PlayOneShot(ballBackShock);
			}
		}
		
	}
		
	public void playBallRolling()
	{
		ballRollingSource = NGUITools.PlaySound(ballRolling);	
	}		
}
