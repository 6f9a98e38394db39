using UnityEngine;

/// <summary>
/// One pin of the rack, numbered 1 to 10.
/// </summary>
public class Pin : MonoBehaviour {

	/// <summary>
	/// Tipped further than this from upright, in degrees, a pin counts as fallen.
	/// </summary>
	private const float FALL_ANGLE = 45f;

	public int pinNumber;

	// Set by CubeColliderUnder when the pin drops under the lane.
	public bool hasFalled;

	public bool hasFall() {
		return hasFalled || Vector3.Angle(transform.up, Vector3.up) > FALL_ANGLE;
	}

	// Sent by PinManager.StopPin when the rack is readied for the next ball: the pins left
	// standing get back the gravity that PinManager's freeze took.
	void StopPin() {
		Rigidbody body = GetComponent<Rigidbody>();
		body.useGravity = true;
		body.velocity = Vector3.zero;
		body.angularVelocity = Vector3.zero;
		body.Sleep();
	}
}
