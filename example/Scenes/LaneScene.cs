// The host's part: the lane (Bowling003). The lane's objects are on their own layer, which the pause
// stops; the UI is on NGUI's layer and stays live. The lane runs down +z from the ball to the rack.
using System.Linq;
using System.Reflection;
using UnityEngine;
using WelnoVan;
using WelnoVan.PauseTypes;

namespace Example
{
	/// <summary>
	/// Builds the lane level in a fixed order: the game root, the cameras, the lane with its
	/// colliders, the pin rack, the gestures and the pause controller, and last the UI, wiring each
	/// into MainCameraGame's fields as it goes. Scenes.Obj copies the parent's layer, so every
	/// child of a root made by Root takes that root's layer.
	/// </summary>
	public static class LaneScene
	{
		public const int GameLayer = 8, UILayer = 5;

		/// <summary>GlobalVariables' PlayerNames and PlayerMaterials must be set first, as ball selection does.</summary>
		public static void Build()
		{
			Scenes.Plugin();
			MainCameraGame game = Root("MainCameraGame", GameLayer).AddComponent<MainCameraGame>();
			Root("EZReplayManager", GameLayer).AddComponent<EZReplayManager>();

			// The cameras: index 0 behind the ball looking down the lane, the near ones along it; the
			// trail finds its camera as its root's first child.
			GameObject cameras = Root("Cameras", GameLayer);
			CameraManager cameraManager = cameras.AddComponent<CameraManager>();
			// One camera is made per name of CameraManager.enumCamera, in the enum's order. Index
			// 0 stands at (0, 0.8, -2) with the MainCamera tag; the others alternate sides, odd at
			// x 1.2 and even at x -1.2, 0.6 high and at z 4 + 2i, so i = 1 is at (1.2, 0.6, 6) and
			// i = 2 at (-1.2, 0.6, 8).
			cameraManager.Cameras = System.Enum.GetNames(typeof(CameraManager.enumCamera)).Select((name, i) => Scenes.Camera(name, cameras,
				i == 0 ? new Vector3(0, 0.8f, -2) : new Vector3(i % 2 == 0 ? -1.2f : 1.2f, 0.6f, 4 + 2 * i), i == 0 ? "MainCamera" : "Untagged")).ToArray();
			// Only camera 0 stays active and holds the AudioListener.
			foreach (Camera near in cameraManager.Cameras.Skip(1)) near.gameObject.SetActive(false);
			cameraManager.Cameras[0].gameObject.AddComponent<AudioListener>();
			// Trail is created after the cameras, so camera 0 remains the first child of Cameras.
			GameObject trail = Scenes.Obj("Trail", cameras);
			trail.AddComponent<TrailRenderer>();
			trail.AddComponent<Trail>().touchID = 0;

			GameObject lane = Root("Lane", GameLayer);
			GameObject ball = Scenes.Obj("bowlingBall", lane);
			// The sphere collider's default radius of 0.5, scaled by 0.22, is 0.11, so a centre at
			// y 0.11 rests the ball on y 0.
			ball.transform.position = new Vector3(0, 0.11f, 0);
			ball.transform.localScale = Vector3.one * 0.22f;
			ball.AddComponent<Rigidbody>().mass = 6;
			ball.AddComponent<SphereCollider>();
			ball.AddComponent<AudioSource>();
			Ballscript ballscript = ball.AddComponent<Ballscript>();
			ballscript.pinsBowling = Scenes.Clip("PinsBowling");
			ballscript.ballRolling = Scenes.Clip("BallRolling");
			ballscript.ballBackShock = Scenes.Clip("BallBackShock");
			ball.AddComponent<Renderer>().sharedMaterial = Scenes.Material("BallDefault");
			ball.AddComponent<Object2Record>();
			game.BowlingBall = ball;

			// Box places colliders in world space, and Lane is at the origin. The trigger at z 4
			// crosses the lane near the ball, the trigger under the pins spans z 17 to 21 at y
			// -0.6, and the back wall at z 20 stands behind the rack at z 18.
			Box(lane, "CubeChangementCamera", new Vector3(0, 0.2f, 4), new Vector3(1.8f, 0.4f, 0.2f), true).AddComponent<CubeChangementCamera>();
			Box(lane, "CubeColliderUnder", new Vector3(0, -0.6f, 19), new Vector3(3, 0.2f, 4), true).AddComponent<CubeColliderUnder>();
			Box(lane, "Goutiere", new Vector3(-1, -0.05f, 9), new Vector3(0.2f, 0.1f, 18), false);
			Box(lane, "CubeBackPin", new Vector3(0, 0.5f, 20), new Vector3(2, 1, 0.2f), false);
			Scenes.Obj("Particles", lane).AddComponent<ParticleSystem>();

			game.pinsPrefab = Rack();
			// The prefab from Rack is kept in pinsPrefab, and a copy of it becomes the pins now on
			// the lane.
			game.currentPins = (GameObject)Object.Instantiate(game.pinsPrefab);

			GameObject gestures = Root("Gestures", GameLayer);
			gestures.AddComponent<FingerGestures>();
			game.gestureScript = gestures.AddComponent<GestureScript>();
			game.gestureScript.BowlingBall = ball;
			game.gestureScript.swipeObject = ball;

			// Layer 0 keeps the controller outside selectedLayers, which covers only layer 8 (1 <<
			// 8 = 256).
			GameObject pause = Root("PauseController", 0);
			game.pauseController = pause.AddComponent<PauseController>();
			game.pauseController.activeFilterMask = ActiveFilterMask.LayerFilter;
			game.pauseController.layerPausing = PauseInclusion.Pause;
			game.pauseController.selectedLayers = 1 << GameLayer;
			game.pauseController.dontBlockComponentsMask = DoNotBlockSpecialComponents.RigidBody | DoNotBlockSpecialComponents.ParticleSystems;

			BuildUI(game);
		}

		/// <summary>
		/// Every object here hangs under UIRoot and so sits on layer 5. The panels are stored in
		/// MainCameraGame's fields, and each button reaches GameButtons through its type.
		/// </summary>
		static void BuildUI(MainCameraGame game)
		{
			GameObject ui = Root("UIRoot", UILayer);
			Scenes.Camera("CameraScore", ui, Vector3.zero);
			ui.AddComponent<UIpauseScript>();
			game.Barre = Scenes.Obj("Barre", ui);
			game.Barre.AddComponent<UITexture>();

			ScoreManager scores = Scenes.Obj("ScoreManager", ui).AddComponent<ScoreManager>();
			scores.ScoreContainer = Scenes.Obj("ScoreContainer", scores.gameObject);
			// The score card comes from ScoreCard as a separate object, not as a child of the UI
			// root.
			scores.UIScore = ScoreCard();

			Button(ui, GameButtons.enumButtonType.Pause, "Pause");
			// Of the lane buttons, only the skip button is stored.
			game.ButtonSkipReplay = Button(ui, GameButtons.enumButtonType.SkipReplay, "Skip");

			game.PanelPause = Scenes.Obj("PanelPause", ui);
			Scenes.Label(game.PanelPause, "LabelPause", "Pause");
			Button(game.PanelPause, GameButtons.enumButtonType.Resume, "Resume");
			Button(game.PanelPause, GameButtons.enumButtonType.OtherGames, "Other games");

			game.PanelTuto = Scenes.Obj("PanelTuto", ui);
			Scenes.Label(game.PanelTuto, "LabelTuto", "Drag the ball to aim, swipe it up to throw");
			Button(game.PanelTuto, GameButtons.enumButtonType.CloseTuto, "OK");

			game.PanelEndGame = Scenes.Obj("PanelEndGame", ui);
			game.endGameManager = game.PanelEndGame.AddComponent<EndGameManager>();
			UILabel[] ranks = Enumerable.Range(1, 4).Select(i => Scenes.Label(game.PanelEndGame, "LabelPlayer" + i, "")).ToArray();
			// The four rank labels stand 111 apart, at y 222, 111, 0 and -111 for players 1 to 4.
			for (int i = 0; i < 4; i++) ranks[i].transform.localPosition = new Vector3(0, 222 - 111 * i, 0);
			game.endGameManager.LabelPlayer1 = ranks[0];
			game.endGameManager.LabelPlayer2 = ranks[1];
			game.endGameManager.LabelPlayer3 = ranks[2];
			game.endGameManager.LabelPlayer4 = ranks[3];
			// Both panels have these; only one shows at a time.
			foreach (GameObject panel in new[] { game.PanelPause, game.PanelEndGame })
			{
				Button(panel, GameButtons.enumButtonType.Retry, "Retry");
				Button(panel, GameButtons.enumButtonType.MainMenu, "Main menu");
				Button(panel, GameButtons.enumButtonType.RateTheGame, "Rate the game");
			}
		}

		/// <summary>The rack asset: ten pins numbered from the head pin, row by row, each with its light.</summary>
		static GameObject Rack()
		{
			// The rack starts as a parentless object, and its layer is set before any pin is made,
			// so each pin and light copies layer 8 through Scenes.Obj.
			GameObject rack = new GameObject("Pins");
			rack.layer = GameLayer;
			rack.transform.position = new Vector3(0, 0, 18);
			PinManager manager = rack.AddComponent<PinManager>();
			manager.pins = new GameObject[10];
			manager.pinLights = new GameObject[10];
			// Row r holds r + 1 pins, so 1 + 2 + 3 + 4 = 10 and n runs 0 to 9. Row 0 holds pin 1,
			// row 1 pins 2 and 3, row 2 pins 4 to 6, and row 3 pins 7 to 10. Each row is centred
			// on x 0, with pins 0.3 apart and each row 0.26 deeper: row 3, k = 0 lands at x -0.45,
			// z 0.78.
			for (int row = 0, n = 0; row < 4; row++)
				for (int k = 0; k <= row; k++, n++)
				{
					Vector3 spot = new Vector3((k - row / 2f) * 0.3f, 0, row * 0.26f);
					GameObject pin = Scenes.Obj("pinToPlay", rack);
					pin.tag = "pinToPlay";
					// Lifting the pin by 0.19, half its collider's 0.38 height, stands its base on
					// the rack's y 0.
					pin.transform.localPosition = spot + new Vector3(0, 0.19f, 0);
					pin.AddComponent<Pin>().pinNumber = n + 1;
					pin.AddComponent<Rigidbody>().mass = 1.5f;
					pin.AddComponent<BoxCollider>().size = new Vector3(0.12f, 0.38f, 0.12f);
					pin.AddComponent<Object2Record>();
					manager.pins[n] = pin;
					// The light for pin n + 1 shares its index and stands 1 above the pin's spot,
					// as a child of the rack rather than of the pin.
					manager.pinLights[n] = Scenes.Obj("PinLight" + (n + 1), rack);
					manager.pinLights[n].transform.localPosition = spot + new Vector3(0, 1, 0);
					manager.pinLights[n].AddComponent<Light>();
				}
			return Player.Prefab(rack);
		}

		/// <summary>A player's card asset: its panel, background (its height is the card's), name and score labels.</summary>
		static GameObject ScoreCard()
		{
			// Root puts the card on layer 5, and its children copy it.
			GameObject card = Root("UIScore", UILayer);
			card.AddComponent<UIPanel>();
			UIScoreManager manager = card.AddComponent<UIScoreManager>();
			manager.ScoreBackground = Scenes.Obj("ScoreBackground", card).AddComponent<UITexture>();
			manager.ScoreBackground.transform.localScale = new Vector3(400, 60, 1);
			// Reflection fills every public UILabel field of UIScoreManager with a label named
			// after the field and showing "-", so a new label field is filled without changing
			// this code.
			foreach (FieldInfo field in typeof(UIScoreManager).GetFields().Where(f => f.FieldType == typeof(UILabel)))
				field.SetValue(manager, Scenes.Label(card, field.Name, "-"));
			return Player.Prefab(card);
		}

		/// <summary>
		/// The layer is set here, before any child exists, because Scenes.Obj copies it only at
		/// creation.
		/// </summary>
		static GameObject Root(string name, int layer)
		{
			GameObject go = Scenes.Obj(name);
			go.layer = layer;
			return go;
		}

		/// <summary>
		/// The position is set in world space, not relative to the parent.
		/// </summary>
		static GameObject Box(GameObject parent, string name, Vector3 position, Vector3 size, bool trigger)
		{
			GameObject go = Scenes.Obj(name, parent);
			go.transform.position = position;
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.size = size;
			box.isTrigger = trigger;
			return go;
		}

		/// <summary>A lane button, named after its type: ButtonPause, ButtonSkipReplay...</summary>
		static GameObject Button(GameObject parent, GameButtons.enumButtonType type, string text)
		{
			// The name comes from the enum's ToString, so Resume gives ButtonResume. Retry,
			// MainMenu and RateTheGame each appear twice, once in each panel.
			GameObject go = Scenes.Button(parent, "Button" + type, text);
			go.AddComponent<GameButtons>().buttonType = type;
			return go;
		}
	}
}
