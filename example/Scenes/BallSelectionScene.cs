// The host's part: the ball selection, where each player in turn clicks a ball in front of the
// camera; the preview ball shows the pick.
using UnityEngine;

namespace Example
{
	public static class BallSelectionScene
	{
		public static void Build()
		{
			Scenes.Plugin();
			Scenes.Camera("Main Camera", null, new Vector3(0, 0, -10), "MainCamera").gameObject.AddComponent<AudioListener>();
			BallSelectionManager manager = Scenes.Obj("GroupBallSelection").AddComponent<BallSelectionManager>();
			manager.BallMaterialsBase = Scenes.Material("BallBase");
			manager.selectSound = Scenes.Clip("select");
			// The two arrays are paired by index, so the colour at i gets the ball type at i; the
			// loop runs over colours.Length, so types needs at least as many entries.
			string[] colours = { "Red", "Blue", "Green", "Black" };
			Common.enumBallSelectionType[] types = { Common.enumBallSelectionType.SpecularRed, Common.enumBallSelectionType.SpecularBlue,
				Common.enumBallSelectionType.SpecularGreen, Common.enumBallSelectionType.SpecularBlack };
			for (int i = 0; i < colours.Length; i++)
			{
				GameObject holder = Scenes.Obj("Ball" + colours[i], manager.gameObject);
				// x = -3 + 2i puts the four balls at -3, -1, 1 and 3, two apart and centred on 0,
				// one unit below the camera's centre line.
				holder.transform.localPosition = new Vector3(-3 + 2 * i, -1, 0);
				// Every ball has the same name, so only its holder's name tells the colours apart.
				GameObject ball = Scenes.Obj("bowlingBallSelect", holder);
				ball.AddComponent<Renderer>().sharedMaterial = Scenes.Material("Ball" + colours[i]);
				// With a collider, Host.Click also taps the ball at its screen point through
				// Camera.main, besides sending OnClick.
				ball.AddComponent<SphereCollider>();
				ball.AddComponent<BallSelection>().ballSelectionType = types[i];
			}
			manager.SelectedBall = Scenes.Obj("SelectedBall");
			// The preview sits at y 2, above the row of balls at y -1.
			manager.SelectedBall.transform.localPosition = new Vector3(0, 2, 0);
			manager.SelectedBall.AddComponent<Renderer>();
			manager.SelectedBall.AddComponent<SelectedBall>();

			GameObject ui = Scenes.Obj("UIRoot");
			HomeScene.Text(ui, "LabelTitle", "Choose your ball");
			manager.LabelPlayerName = Scenes.Label(ui, "LabelPlayerName", "");
			manager.buttonNextPlayer = HomeScene.Button(ui, "ButtonNextPlayer", HomeButton.enumButtonType.SelectBallNextPlayer, "Next player");
			manager.buttonDone = HomeScene.Button(ui, "ButtonDone", HomeButton.enumButtonType.SelectBallDone, "Done");
		}
	}
}
