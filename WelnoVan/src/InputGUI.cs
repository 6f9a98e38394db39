using UnityEngine;

/// <summary>
/// Tells the letter keyboard which text box should receive typed letters.
/// </summary>
public class InputGUI : MonoBehaviour
{
    public int InputIndex;
    public KeyboardGUI keyboardGUI;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnSubmit()
    {
        Debug.Log("OnSubmit");
    }

    void OnSelect(bool isSelected)
    {
        if (isSelected)
        {
            Debug.Log("OnSelect : " + InputIndex);
            // InputIndex must be a valid index into keyboardGUI.inputTexts.
            keyboardGUI.SelectTextBox(InputIndex);
        }
    }
}
