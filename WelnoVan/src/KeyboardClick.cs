using UnityEngine;

/// <summary>
/// One on-screen key; sends its own label text to the keyboard.
/// </summary>
public class KeyboardClick : MonoBehaviour {
	
	public KeyboardGUI keyboardGUI;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	void OnClick()
	{		
		// Requires a child named LabelLetter with a UILabel, as KeyboardGUI creates for each key.
		string AddedLetter = transform.FindChild("LabelLetter").GetComponent<UILabel>().text;
		Debug.Log("clicked : " + AddedLetter);
		keyboardGUI.addLetter(AddedLetter);
	}
}
