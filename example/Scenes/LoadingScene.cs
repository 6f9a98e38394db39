// The host's part: the loading screen, whose camera opens the requested scene.
using UnityEngine;

namespace Example
{
	public static class LoadingScene
	{
		public static void Build()
		{
			Scenes.Plugin();
			Scenes.Camera("Main Camera", null, Vector3.zero, "MainCamera").gameObject.AddComponent<CameraLoadingScene>();
			HomeScene.Text(Scenes.Obj("UIRoot"), "LabelLoading", "Loading...");
		}
	}
}
