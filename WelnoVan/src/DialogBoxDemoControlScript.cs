/*
 * Demo driver that makes itself the press handler of each listed button. At start it sets the
 * dialog up as a rate request with yes/no texts, a don't-remind button, a title and long content,
 * and opens it; most button presses then close it.
 */
using UnityEngine;

public class DialogBoxDemoControlScript : MonoBehaviour, DialogButton.ButtonEvent
{
	public DialogBox dialbox;
	public DialogButton[] buttons;
	
	void Start() {
		foreach( DialogButton button in buttons )
		{
			if( button == null ) { continue; }
			button.handler = this;
		}

		// The title is set before the content so that contentText sees the title offset.
		dialbox.type = DialogBox.DialogType.TYPE_ASK4RATE;
		dialbox.isFirstAskForRate = true;
		dialbox.setPromptTexts("Yes","No");
		dialbox.noAskText = "Don't remind me !";
		dialbox.titleText = "Titre de la Box";
		dialbox.contentText = "Ceci est le texte contenu dans la dialbox. Il peut etre plus long et à ce moment, il y aura un scroll fait automatiquement. Ceci est le texte contenu dans la dialbox. Il peut etre plus long et à ce moment, il y aura un scroll fait automatiquement. Ceci est le texte contenu dans la dialbox. Il peut etre plus long et à ce moment, il y aura un scroll fait automatiquement. Ceci est le texte contenu dans la dialbox. Il peut etre plus long et à ce moment, il y aura un scroll fait automatiquement.";
		dialbox.open();
	}
	void DialogButton.ButtonEvent.OnPress(DialogButton button)
	{
		switch( button.type )
		{
		case DialogButton.buttonType.DIALOGUE_CLOSE: dialbox.close(); break;
		// The valid button closes only a TYPE_VALID dialog; in other types, and for news, a press
		// does nothing here.
		case DialogButton.buttonType.DIALOGUE_VALID: if( dialbox.type == DialogBox.DialogType.TYPE_VALID ) { dialbox.close(); } break;
		case DialogButton.buttonType.DIALOGUE_YES: dialbox.close(); break;
		case DialogButton.buttonType.DIALOGUE_NO: dialbox.close(); break;
		case DialogButton.buttonType.DIALOGUE_ASK: dialbox.close(); break;
		case DialogButton.buttonType.DIALOGUE_NEWS: break;
		default: break;
		}
	}
	
	void Update() {
	
	}


}
