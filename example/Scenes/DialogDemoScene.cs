// The host's part: the dialog box's demo, a rate prompt that the demo script opens and its
// buttons close.
using UnityEngine;
using B = DialogButton.buttonType;

namespace Example
{
	/// <summary>
	/// Builds the dialog demo level in one pass: every part is created under the box's object or
	/// the panel's, its fields are filled as they are made, and the demo script then receives the
	/// same box and the very array the box holds.
	/// </summary>
	public static class DialogDemoScene
	{
		public static void Build()
		{
			Scenes.Plugin();
			Scenes.Camera("Main Camera", null, Vector3.zero, "MainCamera");
			DialogBox box = Scenes.Obj("DialogBox").AddComponent<DialogBox>();
			box.panel = Scenes.Obj("Panel", box.gameObject).AddComponent<UIPanel>();
			// NGUI reads clipRange as a centre and a size, so the panel clips to a 400 by 126 area
			// centred on the box.
			box.panel.clipRange = new Vector4(0, 0, 400, 126);
			box.panelContener = Scenes.Obj("Contener", box.panel.gameObject);
			box.panelContener.AddComponent<BoxCollider>();
			box.title = Scenes.Label(box.panelContener, "Title", "");
			box.separator = Scenes.Obj("Separator", box.panelContener).AddComponent<UISprite>();
			box.label = Scenes.Label(box.panelContener, "Label", "");
			box.sprite = Scenes.Obj("Background", box.gameObject).AddComponent<UISprite>();
			box.stars = Scenes.Obj("Stars", box.gameObject).AddComponent<UISprite>();
			box.stars.transform.localPosition = new Vector3(0, 40, 0);

			// Yes and No sit under this shared object, at x -60 and 60 from its point 40 below the
			// box.
			GameObject prompt = Scenes.Obj("Prompt", box.gameObject);
			prompt.transform.localPosition = new Vector3(0, -40, 0);
			box.closeBtn = Button(box.gameObject, "ButtonClose", B.DIALOGUE_CLOSE, "Close", new Vector3(170, 40, 0));
			box.promptBtn = Button(prompt, "ButtonYes", B.DIALOGUE_YES, "", new Vector3(-60, 0, 0));
			// Button set contener to the button's own object; Yes and No get the shared prompt
			// object instead.
			box.promptBtn.contener = prompt;
			DialogButton no = Button(prompt, "ButtonNo", B.DIALOGUE_NO, "", new Vector3(60, 0, 0));
			no.contener = prompt;
			box.validBtn = Button(box.gameObject, "ButtonValid", B.DIALOGUE_VALID, "OK", new Vector3(0, -40, 0));
			box.askBtn = Button(box.gameObject, "ButtonAsk", B.DIALOGUE_ASK, "", new Vector3(0, -80, 0));
			box.newsBtn = Button(box.gameObject, "ButtonNews", B.DIALOGUE_NEWS, "News", new Vector3(-56, -40, 0));
			// setPromptTexts, validText and noAskText name buttons 1 to 4.
			box.buttons = new[] { box.closeBtn, box.promptBtn, no, box.validBtn, box.askBtn, box.newsBtn };

			// Because the script gets the box's own array, both see the buttons in the order
			// close, yes, no, valid, ask, news, that is indices 0 to 5.
			DialogBoxDemoControlScript demo = Scenes.Obj("DialogBoxDemo").AddComponent<DialogBoxDemoControlScript>();
			demo.dialbox = box;
			demo.buttons = box.buttons;
		}

		/// <summary>
		/// Even an empty text makes Scenes.Button add the child named Label, which the Find call
		/// below needs; the Yes, No and Ask buttons rely on this.
		/// </summary>
		static DialogButton Button(GameObject parent, string name, B type, string text, Vector3 position)
		{
			GameObject go = Scenes.Button(parent, name, text);
			go.transform.localPosition = position;
			go.AddComponent<UISprite>();
			DialogButton button = go.AddComponent<DialogButton>();
			button.type = type;
			button.contener = go;
			button.label = go.transform.Find("Label").GetComponent<UILabel>();
			return button;
		}
	}
}
