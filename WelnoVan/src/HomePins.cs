using UnityEngine;

public class HomePins : MonoBehaviour {

    /// <summary>
    /// Start this instance.
    /// </summary>
	void Start () {
	
	}
	
    /// <summary>
    /// Update this instance.
    /// </summary>
	void Update () {
        // Spins 10 degrees per second about the vertical axis, independent of frame rate.
        transform.Rotate(Vector3.up * 10f * Time.deltaTime);
	}
}
