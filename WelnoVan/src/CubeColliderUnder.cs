/*
 * Handles objects leaving a trigger under the lane. The ball is stopped and the throw is finished
 * once the pins stop moving, pins are marked as fallen, and any other body is frozen in place.
 */
using UnityEngine;

public class CubeColliderUnder : MonoBehaviour {
		public bool waitForPins;
		
	// Use this for initialization
		void Start ()
		{
				waitForPins = false;
		}
	
	// Update is called once per frame
		void Update ()
		{		if(waitForPins){
				if(!MainCameraGame.instance.currentPins.GetComponent<PinManager>().isMovingPins()){	
					waitForPins = false;	
					MainCameraGame.instance.finishedThrow();
				}
			}
		}
		
		
		void OnTriggerExit (Collider other)
		{
				if (other.name == "bowlingBall") {
						waitForPins = true;
						other.transform.GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 0);
						other.transform.GetComponent<Rigidbody> ().freezeRotation = true;
						
				
				} else if (other.transform.tag == "pinToPlay") {
					other.GetComponent<Pin>().hasFalled = true;
				} else {
						// Anything that is neither the ball nor a pinToPlay-tagged pin becomes
						// kinematic with no gravity, so it stays where it left the trigger.
						other.transform.GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 0);
						other.transform.GetComponent<Rigidbody> ().useGravity = false;
						other.transform.GetComponent<Rigidbody> ().isKinematic = true;
						other.transform.GetComponent<Rigidbody> ().freezeRotation = true;
				}
		
				
		}
}
