using UnityEngine;

/// <summary>
/// Spins the preview ball around its vertical axis at a frame-rate independent speed.
/// </summary>
public class SelectedBall : MonoBehaviour 
{
	private Material selectedMaterial;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Negative sign spins clockwise seen from above; 50 degrees per second is one turn in
		// about 7.2 seconds.
		transform.Rotate(Vector3.up * -50.0f * Time.deltaTime);
	}
}
