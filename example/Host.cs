// The host's part: plays the Unity player for the game's scripts. It starts the stand-in for the
// publisher's web hosts, loads the levels, turns each command into what a player's finger or the
// device does, steps the frames and tells what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using ApiServerStub;
using UnityEngine;

namespace Example
{
	public class Host : IDisposable
	{
		public const float Frame = 1f / 30f;
		public ApiServer Server { get; private set; }
		int seenCalls, seenUrls;

		public static string DataFolder { get { return Path.Combine(AppContext.BaseDirectory, "data"); } }

		/// <summary>Registers the levels and starts the web stand-in on a free loopback port; WWW goes there.</summary>
		public Host(TextWriter serverLog)
		{
			Scenes.RegisterAll();
			Server = ApiServer.Start(0, DataFolder, serverLog);
			WWW.redirect = Server.Url;
		}

		public void Dispose() { Server.Dispose(); }

		/// <summary>Loads build index 0, the intro screen.</summary>
		public void Start()
		{
			Player.LoadLevel(Scenes.Intro);
			Player.Run(1f, Frame);
		}

		// ---- what a player or the device does ----

		/// <summary>NGUI sends OnClick to the object under the finger; a 3D object also gets the finger's tap.</summary>
		public bool Click(string name)
		{
			GameObject go = GameObject.Find(name);
			if (go == null) return false;
			if (go.GetComponent<Collider>() != null && Camera.main != null)
			{
				Vector2 at = Camera.main.WorldToScreenPoint(go.transform.position);
				Player.MouseDown(at);
				Player.Step(Frame);
				Player.MouseUp(at);
				Player.Step(Frame);
			}
			go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			return true;
		}

		public void Key(KeyCode key)
		{
			Player.PressKey(key);
			Player.Step(Frame);
		}

		/// <summary>Selects the input field, types the text and submits it; on a popup list, taps that item.</summary>
		public bool Type(string name, string text)
		{
			GameObject go = GameObject.Find(name);
			UIPopupList list = go == null ? null : go.GetComponent<UIPopupList>();
			if (list != null && list.items.Contains(text)) list.selection = text;
			if (list != null) return list.items.Contains(text);
			UIInput input = go == null ? null : go.GetComponent<UIInput>();
			if (input == null) return false;
			UICamera.selectedObject = go;
			input.text = text;
			input.Submit();
			return true;
		}

		/// <summary>
		/// Drags the ball sideways toward screen x, swipes up from it, then plays the physics' part:
		/// the ball passes the lane's triggers, the pins named by number tip over and come to rest.
		/// </summary>
		public bool Throw(float x, IEnumerable<int> pinNumbers)
		{
			GameObject ball = GameObject.Find("bowlingBall");
			if (ball == null || Camera.main == null) return false;
			Vector2 at = Camera.main.WorldToScreenPoint(ball.transform.position);
			if (Math.Abs(x - at.x) >= 1) Drag(at, new[] { new Vector2(x - at.x, 0) });
			at = Camera.main.WorldToScreenPoint(ball.transform.position);
			Drag(at, new[] { 8f, 30f, 90f, 180f, 300f }.Select(dy => new Vector2(0, dy)).ToArray());
			if (!MainCameraGame.instance.launchedBall) return false;

			Collider ballCollider = ball.GetComponent<Collider>();
			GameObject near = GameObject.Find("CubeChangementCamera");
			float aim = ball.transform.position.x;
			ball.transform.position = new Vector3(aim, near.transform.position.y, near.transform.position.z);
			near.SendMessage("OnTriggerExit", ballCollider, SendMessageOptions.DontRequireReceiver);
			Player.Run(0.5f, Frame);

			PinManager rack = MainCameraGame.instance.currentPins.GetComponent<PinManager>();
			List<GameObject> hit = rack.pins.Where(p => p != null && pinNumbers.Contains(p.GetComponent<Pin>().pinNumber))
				.OrderBy(p => p.GetComponent<Pin>().pinNumber).ToList();
			GameObject first = hit.Count > 0 ? hit[0] : GameObject.Find("Goutiere");
			ball.SendMessage("OnCollisionEnter", new Collision(first.GetComponent<Collider>()), SendMessageOptions.DontRequireReceiver);
			foreach (GameObject pin in hit) pin.transform.rotation = Quaternion.Euler(90, 0, 0) * pin.transform.rotation;
			ball.SendMessage("OnCollisionEnter", new Collision(GameObject.Find("CubeBackPin").GetComponent<Collider>()), SendMessageOptions.DontRequireReceiver);
			Player.Run(0.5f, Frame);

			GameObject under = GameObject.Find("CubeColliderUnder");
			ball.transform.position = new Vector3(aim, under.transform.position.y, under.transform.position.z);
			under.SendMessage("OnTriggerExit", ballCollider, SendMessageOptions.DontRequireReceiver);
			foreach (GameObject pin in rack.pins.Where(p => p != null)) pin.GetComponent<Rigidbody>().Sleep();
			return true;
		}

		/// <summary>One finger down at a point, moved by each offset in turn (a frame each), then lifted.</summary>
		static void Drag(Vector2 from, Vector2[] offsets)
		{
			Player.SetTouches(new Touch(0, from, TouchPhase.Began));
			Player.Step(Frame);
			foreach (Vector2 offset in offsets)
			{
				Player.SetTouches(new Touch(0, from + offset, TouchPhase.Moved));
				Player.Step(Frame);
			}
			Player.SetTouches(new Touch(0, from + offsets[offsets.Length - 1], TouchPhase.Ended));
			Player.Step(Frame);
		}

		/// <summary>What the Java side does: a message to AndroidEventHandler.</summary>
		public void Device(string method, string argument)
		{
			Player.UnitySendMessage("AndroidEventHandler", method, argument);
		}

		/// <summary>What the Java side answers from now on: true, false, a number or a text.</summary>
		public void Answer(string classMethod, string value)
		{
			bool b;
			int i;
			Player.JavaAnswers[classMethod] = bool.TryParse(value, out b) ? (object)b : int.TryParse(value, out i) ? (object)i : value;
		}

		// ---- what the player sees ----

		/// <summary>The text of the active labels, without NGUI's colour codes.</summary>
		public static List<string> Screen()
		{
			return UnityEngine.Object.FindObjectsOfType(typeof(UILabel)).Cast<UILabel>()
				.Where(l => l.enabled && l.text.Trim().Length > 0)
				.Select(l => Regex.Replace(l.text, @"\[[0-9A-Fa-f]{6}\]|\[-\]", "").Replace("\r", "").Replace("\n", " / "))
				.ToList();
		}

		/// <summary>One command line, then a second of frames (or the given wait); false once the game quits.</summary>
		public bool Execute(string line, TextWriter output)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return true;
			string rest = line.Trim().Substring(words[0].Length).Trim();
			string third = words.Length > 2 ? words[2] : string.Empty;
			bool ok = true;
			float seconds = 1f;
			try
			{
			switch (words[0])
			{
				case "click": ok = Click(rest); break;
				case "key":
					KeyCode key;
					ok = Enum.TryParse(rest, true, out key);
					if (ok) Key(key);
					break;
				case "type": ok = words.Length > 1 && Type(words[1], third); break;
				case "throw":
					// A replay still playing ends first (within 2 s; a paused one does not); the command returns once
					// this throw's replay plays (Skip replay shows), or after 2 s when none plays or the game is over.
					for (float t = 0; t < 2 && EZReplayManager.singleton != null && EZReplayManager.singleton.isPlaying; t += Frame) Player.Step(Frame);
					Player.Step(Frame);
					float x;
					ok = words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
						&& Throw(x, third.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList());
					for (float t = 0; ok && t < 2 && (ScoreManager.instance.GameIsOver || !EZReplayManager.singleton.isPlaying); t += Frame)
						Player.Step(Frame);
					seconds = 0;
					break;
				case "device": ok = words.Length > 1; if (ok) Device(words[1], third); break;
				case "answer": ok = words.Length > 2; if (ok) Answer(words[1], third); break;
				case "load": Player.LoadLevel(rest); break;
				case "wait": ok = float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds); break;
				case "show": seconds = 0; break;
				case "quit": output.WriteLine("quit"); return false;
				default: ok = false; break;
			}
			}
			catch (Exception e) when (e is UnityException || e is FormatException) { output.WriteLine("! " + e.Message); ok = false; }
			if (!ok) output.WriteLine("? " + line.Trim());
			if (ok) Player.Run(seconds, Frame);
			Report(output);
			return !Player.QuitRequested;
		}

		/// <summary>The Java calls and URLs since the last report, a quit, the exceptions, then the screen.</summary>
		public void Report(TextWriter output)
		{
			foreach (JavaCall call in Player.JavaCalls.Skip(seenCalls)) output.WriteLine("java: " + call);
			foreach (string url in Player.OpenedURLs.Skip(seenUrls)) output.WriteLine("url: " + url);
			seenCalls = Player.JavaCalls.Count;
			seenUrls = Player.OpenedURLs.Count;
			if (Player.QuitRequested) output.WriteLine("quit");
			output.WriteLine("[" + Application.loadedLevelName + "]");
			// Runs of short labels (keys, score cells) share a line.
			string run = null;
			foreach (string text in Screen())
			{
				if (text.Length <= 3) { run = run == null ? text : run + " " + text; continue; }
				if (run != null) output.WriteLine("  " + run);
				run = null;
				output.WriteLine("  " + text);
			}
			if (run != null) output.WriteLine("  " + run);
		}
	}
}
