/*
 * Tags a ball object with its ball-selection type; it has no behaviour.
 */
using UnityEngine;

public class BallSelection : MonoBehaviour 
{
	public Common.enumBallSelectionType ballSelectionType;
	
	void Start () 
	{
	}
	
	void Update () 
	{
	}	
}
