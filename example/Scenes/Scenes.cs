// The host's part: the scenes are engine data, so each level is built here in code, with its
// objects named as the scripts find them and their fields wired as the Unity inspector would.
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
	public static class Scenes
	{
		public const string Intro = "MagmaIntroScreen", Loading = "Loading", Home = "HomeWP8",
			BallSelection = "BallSelection", Lane = "Bowling003", DialogDemo = "DialogBoxDemo";

		/// <summary>The build settings: each level's name, index and builder.</summary>
		public static void RegisterAll()
		{
			Player.RegisterLevel(Intro, 0, IntroScene.Build);
			Player.RegisterLevel(Loading, 1, LoadingScene.Build);
			Player.RegisterLevel(Home, 2, HomeScene.Build);
			Player.RegisterLevel(BallSelection, 3, BallSelectionScene.Build);
			Player.RegisterLevel(Lane, 4, LaneScene.Build);
			Player.RegisterLevel(DialogDemo, 5, DialogDemoScene.Build);
		}

		public static GameObject Obj(string name, GameObject parent = null)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent.transform, false);
			go.layer = parent != null ? parent.layer : 0;
			return go;
		}

		public static UILabel Label(GameObject parent, string name, string text)
		{
			UILabel label = Obj(name, parent).AddComponent<UILabel>();
			label.text = text;
			return label;
		}

		/// <summary>An NGUI button: an object that gets OnClick, with a child label when there is a text.</summary>
		public static GameObject Button(GameObject parent, string name, string text = null)
		{
			GameObject go = Obj(name, parent);
			go.AddComponent<UIButton>();
			if (text != null) Label(go, "Label", text);
			return go;
		}

		public static Camera Camera(string name, GameObject parent, Vector3 position, string tag = "Untagged")
		{
			GameObject go = Obj(name, parent);
			go.transform.position = position;
			go.tag = tag;
			return go.AddComponent<Camera>();
		}

		public static Material Material(string name) { return new Material(Shader.Find("Diffuse")) { name = name }; }
		public static AudioClip Clip(string name) { return new AudioClip { name = name }; }

		/// <summary>Missing art: a blank placeholder picture.</summary>
		public static Texture2D Picture(string name) { return new Texture2D(2, 2) { name = name }; }

		/// <summary>
		/// The PluginScript object that each scene holds; the first one wakes and is kept across
		/// scenes, later copies destroy themselves. Every feature is switched on.
		/// </summary>
		public static PluginScript Plugin()
		{
			PluginScript plugin = Obj("PluginScript").AddComponent<PluginScript>();
			plugin.pub = true;
			plugin.listPubAndroid = new List<PubAndroid> {
				new PubAndroid { device = PubChooser.DeviceType.PHONE, identifier = "ad-phone", provider = AdProvider.ADMOBMEDIATION, type = AdType.BANNER, posX = AdPos.CENTER_HORIZONTAL, posY = AdPos.BOTTOM },
				new PubAndroid { device = PubChooser.DeviceType.TABLET, identifier = "ad-tablet", provider = AdProvider.ADMOBMEDIATION, type = AdType.LEADERBOARD, posX = AdPos.CENTER_HORIZONTAL, posY = AdPos.BOTTOM },
			};
			plugin.tracker = true;
			plugin.idenTrackerAndroid = "UA-TRACKER";
			plugin.gameCenter = true;
			plugin.cloud = true;
			plugin.inApp = true;
			plugin.listInApp = new List<InApp> { new InApp { identifier = "coins" }, new InApp { identifier = "noads" } };
			plugin.listAchievements = new List<Achievement> { new Achievement { idAndroid = "ACHIEVEMENT_ID_FIRST" }, new Achievement { idAndroid = "ACHIEVEMENT_ID_SECOND" } };
			plugin.listLeaderboards = new List<Leaderboard> { new Leaderboard { idAndroid = "LEADERBOARD_ID" } };
			plugin.idApp = "com.renrivan.game.Bowling3D";
			return plugin;
		}
	}
}
