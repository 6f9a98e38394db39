using UnityEngine;

/// <summary>
/// Tells the owning panel which name field gained focus, so Submit can move to the next one.
/// </summary>
public class InputPlayer : MonoBehaviour {
	
	public int inputIndex;
	public PanelInputPlayers rootPanel;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnSelect(bool isSelected)
	{
		if (isSelected)
		{
			rootPanel.selectedInput = inputIndex;
		}
	}
}
