// Stand-in for the EZReplayManager library: the marked objects' positions and rotations are stored
// each frame while recording and set back frame by frame while playing; the live state comes back
// when playing ends or is stopped.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EZReplayManager : MonoBehaviour
{
	public static EZReplayManager singleton;

	class State { public Vector3 position; public Quaternion rotation; }

	readonly List<GameObject> marked = new List<GameObject>();
	readonly List<Dictionary<GameObject, State>> frames = new List<Dictionary<GameObject, State>>();
	Dictionary<GameObject, State> live;
	int playFrame;

	public bool isRecording { get; private set; }
	public bool isPlaying { get; private set; }

	void Awake() { singleton = this; }

	public static void mark4Recording(GameObject go) { mark4Recording(go, false); }
	public static void mark4Recording(GameObject go, bool save)
	{
		if (!singleton.marked.Contains(go)) singleton.marked.Add(go);
	}

	/// <summary>Starts a new recording; the previous one is dropped.</summary>
	public void record()
	{
		stop();
		frames.Clear();
		isRecording = true;
	}

	/// <summary>Stops recording, or stops playing and puts the live state back.</summary>
	public void stop()
	{
		isRecording = false;
		if (!isPlaying) return;
		isPlaying = false;
		Apply(live);
	}

	public void play()
	{
		if (isPlaying) return;
		isRecording = false;
		live = Snapshot();
		playFrame = 0;
		isPlaying = true;
	}

	void LateUpdate()
	{
		if (isRecording) frames.Add(Snapshot());
		else if (isPlaying)
		{
			if (playFrame < frames.Count) Apply(frames[playFrame++]);
			else stop();
		}
	}

	Dictionary<GameObject, State> Snapshot()
	{
		marked.RemoveAll(g => g == null);
		return marked.ToDictionary(g => g, g => new State { position = g.transform.position, rotation = g.transform.rotation });
	}

	static void Apply(Dictionary<GameObject, State> states)
	{
		foreach (KeyValuePair<GameObject, State> s in states.Where(s => s.Key != null))
		{
			s.Key.transform.position = s.Value.position;
			s.Key.transform.rotation = s.Value.rotation;
		}
	}
}
