using UnityEngine;

/// <summary>
/// A button of a dialog. A click is handed to the handler only while the button is activated, so
/// the dialog's opening and closing animations ignore clicks.
/// </summary>
public class DialogButton : MonoBehaviour
{
	public enum buttonType
	{
		DIALOGUE_CLOSE,
		DIALOGUE_VALID,
		DIALOGUE_YES,
		DIALOGUE_NO,
		DIALOGUE_ASK,
		DIALOGUE_NEWS
	}

	public interface ButtonEvent
	{
		void OnPress(DialogButton button);
	}

	public buttonType type;
	public GameObject contener;
	public UILabel label;
	public ButtonEvent handler;

	private bool activated;

	/// <summary>
	/// Set on every widget of contener and its children, inactive ones included.
	/// </summary>
	public float alpha {
		set {
			foreach( UIWidget widget in contener.GetComponentsInChildren<UIWidget>(true) ) {
				widget.alpha = value;
			}
		}
	}

	public void setLabel(string text) {
		label.text = text;
	}

	public void setActivated(bool active) {
		activated = active;
	}

	void OnClick() {
		if( activated && handler != null ) {
			handler.OnPress(this);
		}
	}
}
