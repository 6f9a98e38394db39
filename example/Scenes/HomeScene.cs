// The host's part: the home menu (HomeWP8), HomeManager's seven screens with their buttons, the
// name entry with its on-screen keyboard, the high scores, the game-services panel and the extras.
using UnityEngine;
using T = HomeButton.enumButtonType;

namespace Example
{
	/// <summary>
	/// Builds the home level: HomeManager receives one root object per screen, each filled with
	/// labels and buttons through the helpers below, and HomeCamera receives the bottom row of
	/// buttons.
	/// </summary>
	public static class HomeScene
	{
		public static void Build()
		{
			Scenes.Plugin();
			Scenes.Obj("IOSLocalNotif").AddComponent<IOSLocalNotif>();
			HomeManager home = Scenes.Obj("HomeManager").AddComponent<HomeManager>();
			// The main camera carries the listener, HomeCamera and the UICamera; that UICamera is
			// handed to the name panel further down, so it must exist before the panel is built.
			Camera camera = Scenes.Camera("Main Camera", null, new Vector3(0, 1, -10), "MainCamera");
			camera.gameObject.AddComponent<AudioListener>();
			HomeCamera homeCamera = camera.gameObject.AddComponent<HomeCamera>();
			UICamera uiCamera = camera.gameObject.AddComponent<UICamera>();
			Scenes.Obj("HomePins").AddComponent<HomePins>();

			GameObject main = home.UIRootMain = Scenes.Obj("UIRootMain");
			GameObject logo = Scenes.Obj("SpriteLogo", main);
			logo.AddComponent<UISprite>().spriteName = "logo";
			logo.transform.localPosition = new Vector3(0, 250, 0);
			logo.transform.localScale = new Vector3(300, 120, 1);
			logo.AddComponent<SpriteResize>();
			Button(main, "ButtonPlay", T.Play, "Play");
			Button(main, "ButtonHighScores", T.HighScores, "High Scores");
			Button(main, "ButtonMoreGames", T.MoreGames, "More Games");
			Scenes.Label(main, "LabelMoreGamesFrom", "").gameObject.AddComponent<MoreGamesFromLabel>();
			// Buttons made without a key, like this one, get no Label child at all.
			homeCamera.gameCenterButton = Button(main, "ButtonGameCenter", T.GameCenter);
			Button(main, "ButtonBowlingWestern", T.BowlingWestern);
			GameObject promo = Scenes.Button(main, "ButtonOtherBowling");
			PromoOtherBowling other = promo.AddComponent<PromoOtherBowling>();
			other.btnTexture = promo.AddComponent<UITexture>();
			other.texBowlingXmas = Scenes.Picture("BowlingXmas");
			other.texBowlingWestern = Scenes.Picture("BowlingWestern");
			GameObject appOfDay = Scenes.Button(main, "NGUIButtonAppOfTheDayAndroid");
			appOfDay.AddComponent<AppOfTheDay>().spriteButton = appOfDay.AddComponent<UITexture>();

			// The bottom row, which an Amazon device spreads over four places.
			homeCamera.appOfDayZalriviaIcon = WebScenes.AddZalrivia(main);
			homeCamera.shareButton = Button(main, "ButtonShare", T.HomeShare);
			// Both fields get the same object, so ZALRIVIANewsButton and newsButton are one
			// button.
			homeCamera.ZALRIVIANewsButton = homeCamera.newsButton = Button(main, "ButtonNews", T.NewsZALRIVIA);
			homeCamera.facebookButton = Button(main, "ButtonFacebook", T.Facebook);
			GameObject services = homeCamera.gameServicesButton = Button(main, "ButtonGameServices", T.GameServices);
			services.AddComponent<GameServicesHomeButton>().sprite = services.AddComponent<UISprite>();
			// The row holds the zalrivia icon returned by WebScenes.AddZalrivia and four buttons;
			// the loop sets them 90 apart at y -320, from x -180 for the icon to 180 for the
			// services button.
			GameObject[] row = { homeCamera.appOfDayZalriviaIcon, homeCamera.shareButton, homeCamera.newsButton, homeCamera.facebookButton, services };
			for (int i = 0; i < row.Length; i++) row[i].transform.localPosition = new Vector3(-180 + 90 * i, -320, 0);

			GameObject amount = home.UIRootPlayersAmount = Scenes.Obj("UIRootPlayersAmount");
			// The prompt's text is its translation key, and ResizeFontTranslation gets 80 for both
			// French and German.
			ResizeFontTranslation resize = Text(amount, "LabelPlayers", "How many players ?").gameObject.AddComponent<ResizeFontTranslation>();
			resize.FrenchResize = resize.GermanResize = 80;
			// Enum arithmetic picks the type: i = 3 gives T.Player1 + 2, two values after Player1,
			// with the label "3 Players"; only i = 1 takes the singular.
			for (int i = 1; i <= 4; i++) Button(amount, "ButtonPlayer" + i, T.Player1 + i - 1, i == 1 ? "1 Player" : i + " Players");

			GameObject names = home.UIRootSetPlayerNames = Scenes.Obj("UIRootSetPlayerNames");
			Text(names, "LabelNames", "Enter your names");
			PanelInputPlayers panel = home.panelInputPlayers = Scenes.Obj("PanelInputPlayers", names).AddComponent<PanelInputPlayers>();
			// The panel is given the main camera's UICamera created above.
			panel.UICameraPlayers = uiCamera;
			panel.LabelError = Text(panel.gameObject, "LabelError", "Please enter a name for each player");
			Button(names, "ButtonStartGame", T.StartGame, "Start");
			// The keyboard is made before the loop because each field's InputGUI takes it.
			KeyboardGUI keyboard = Keyboard(names);
			panel.inputs = new UIInput[4];
			keyboard.inputTexts = new GameObject[4];
			// Field i is stored at the same index in panel.inputs and keyboard.inputTexts and
			// given i in InputPlayer and InputGUI, so the arrays and indices line up; the four
			// fields stand at y 120, 60, 0 and -60.
			for (int i = 0; i < 4; i++)
			{
				GameObject field = keyboard.inputTexts[i] = Scenes.Obj("InputPlayer" + (i + 1), panel.gameObject);
				field.transform.localPosition = new Vector3(0, 120 - 60 * i, 0);
				UIInput input = panel.inputs[i] = field.AddComponent<UIInput>();
				input.label = Scenes.Label(field, "Label", "");
				// Input events from each field go to the panel's object.
				input.eventReceiver = panel.gameObject;
				Scenes.Obj("Hand", field).AddComponent<UISprite>().spriteName = "hand";
				InputPlayer player = field.AddComponent<InputPlayer>();
				player.inputIndex = i;
				player.rootPanel = panel;
				InputGUI gui = field.AddComponent<InputGUI>();
				gui.InputIndex = i;
				gui.keyboardGUI = keyboard;
			}

			// The quit, back, high-score and game-services roots are top-level objects on layer 0,
			// as Scenes.Obj gives without a parent.
			home.UIQuit = Scenes.Obj("UIQuit");
			Text(home.UIQuit, "LabelQuit", "Do you want to quit ?");
			Button(home.UIQuit, "ButtonQuitYes", T.QuitGameYes, "Yes");
			Button(home.UIQuit, "ButtonQuitNo", T.QuitGameNo, "No");

			home.UIBackButton = Scenes.Obj("UIBackButton");
			Button(home.UIBackButton, "ButtonBack", T.Back, "Back");

			home.UIHighScores = Scenes.Obj("UIHighScores");
			Text(home.UIHighScores, "LabelHighScores", "High Scores");
			HomeHighscoreLoader loader = home.UIHighScores.AddComponent<HomeHighscoreLoader>();
			loader.grid = Scenes.Obj("Grid", home.UIHighScores).AddComponent<UIGrid>();
			loader.grid.arrangement = UIGrid.Arrangement.Vertical;
			loader.grid.cellHeight = 40;
			// The row template is made with new GameObject, outside any screen root, and its three
			// labels are its children; the grid stacks rows vertically 40 apart.
			loader.itemGridPrefab = new GameObject("ItemHighScore");
			ItemHighScore item = loader.itemGridPrefab.AddComponent<ItemHighScore>();
			item.LabelName = Scenes.Label(item.gameObject, "LabelName", "");
			item.LabelScore = Scenes.Label(item.gameObject, "LabelScore", "");
			item.LabelDate = Scenes.Label(item.gameObject, "LabelDate", "");
			Player.Prefab(item.gameObject);

			home.UIGamesServices = Scenes.Obj("UIGamesServices");
			Text(home.UIGamesServices, "LabelGameServices", "Game services");
			GameServicesManager manager = home.UIGamesServices.AddComponent<GameServicesManager>();
			// Only the connect label skips translation; achievements and leaderboards use their
			// text as a key.
			manager.connexion = Service(home.UIGamesServices, "ButtonConnexion", ServicesButton.enumButtonType.Connexion, "Connect", false);
			manager.achievements = Service(home.UIGamesServices, "ButtonAchievements", ServicesButton.enumButtonType.Achievements, "Achievements", true);
			manager.leaderboard = Service(home.UIGamesServices, "ButtonLeaderboards", ServicesButton.enumButtonType.Leaderboards, "Leaderboards", true);
		}

		/// <summary>A label whose scene text is its translation key.</summary>
		public static UILabel Text(GameObject parent, string name, string key)
		{
			// The key is written as the label's own text, with TranslationCCText added on the same
			// object; LoadingScene reuses this helper for its loading label.
			UILabel label = Scenes.Label(parent, name, key);
			label.gameObject.AddComponent<TranslationCCText>();
			return label;
		}

		/// <summary>A HomeButton of the type, with a translated label when there is a text.</summary>
		public static GameObject Button(GameObject parent, string name, HomeButton.enumButtonType type, string key = null)
		{
			GameObject go = Scenes.Button(parent, name);
			// Scenes.Button got no text, so without a key the button has no Label child at all.
			if (key != null) Text(go, "Label", key);
			go.AddComponent<HomeButton>().buttonType = type;
			return go;
		}

		static ServicesButton Service(GameObject parent, string name, ServicesButton.enumButtonType type, string text, bool translated)
		{
			// Scenes.Button gets no text here, so the only Label child is the one made below,
			// translated or plain.
			GameObject go = Scenes.Button(parent, name);
			ServicesButton button = go.AddComponent<ServicesButton>();
			button.type = type;
			button.background = go.AddComponent<UISprite>();
			button.label = translated ? Text(go, "Label", text) : Scenes.Label(go, "Label", text);
			return button;
		}

		/// <summary>The on-screen keyboard with its key prefab and the popup list of the player count.</summary>
		static KeyboardGUI Keyboard(GameObject parent)
		{
			KeyboardGUI keyboard = Scenes.Obj("KeyboardGUI", parent).AddComponent<KeyboardGUI>();
			keyboard.transform.localPosition = new Vector3(0, -120, 0);
			// The key template is made with new GameObject, not under the keyboard, and its
			// KeyboardClick points back at this keyboard.
			GameObject key = new GameObject("ButtonLetter");
			keyboard.LetterABase = key.AddComponent<UIButton>();
			Scenes.Label(key, "LabelLetter", "A");
			key.AddComponent<KeyboardClick>().keyboardGUI = keyboard;
			Player.Prefab(key);
			// The popup list is a sibling of the keyboard under the parent, holds the counts "1"
			// to "4" and reports to the keyboard's object.
			keyboard.uiPopupList = Scenes.Obj("PopupPlayers", parent).AddComponent<UIPopupList>();
			keyboard.uiPopupList.items.AddRange(new[] { "1", "2", "3", "4" });
			keyboard.uiPopupList.eventReceiver = keyboard.gameObject;
			return keyboard;
		}
	}
}
