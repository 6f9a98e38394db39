/*
 * Switches which of seven scene cameras is shown, through static methods that act on the single
 * instance stored in Start. setCamera sets every camera to depth -10 and deactivates it, then
 * raises the chosen one to depth 1 and reactivates it, so only that camera stays live. getCamera
 * maps the same enum to the matching array slot without changing anything. Both methods need Start
 * to have run first and the Cameras array to hold seven entries in enum order.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour {
		/// <summary>
		/// Each value's position equals its index in Cameras: MainCamera is 0 and CameraNear006 is
		/// 6.
		/// </summary>
		public enum enumCamera
		{
				MainCamera,
				CameraNear001,
				CameraNear002,
				CameraNear003,
				CameraNear004,
				CameraNear005,
				CameraNear006
		}
	
		/// <summary>
		/// Filled in the inspector. Indexes 0 to 6 are read directly, so an array with fewer than
		/// seven entries throws IndexOutOfRangeException.
		/// </summary>
		public Camera[] Cameras;
	
		/// <summary>
		/// Null until Start runs, so static calls made before then throw. If several managers
		/// start, the last one assigned wins.
		/// </summary>
		private static CameraManager instance;

		void Start ()
		{
				instance = this;
		}
	
		void Update ()
		{
		}

		static public void setCamera (enumCamera cam)
		{
				// All seven cameras are reset first, so the camera shown before is hidden
				// whichever one it was.
				instance.Cameras [0].depth = -10;
				instance.Cameras [1].depth = -10;
				instance.Cameras [2].depth = -10;
				instance.Cameras [3].depth = -10;
				instance.Cameras [4].depth = -10;
				instance.Cameras [5].depth = -10;
				instance.Cameras [6].depth = -10;
				instance.Cameras [0].gameObject.SetActiveRecursively (false);
				instance.Cameras [1].gameObject.SetActiveRecursively (false);
				instance.Cameras [2].gameObject.SetActiveRecursively (false);
				instance.Cameras [3].gameObject.SetActiveRecursively (false);
				instance.Cameras [4].gameObject.SetActiveRecursively (false);
				instance.Cameras [5].gameObject.SetActiveRecursively (false);
				instance.Cameras [6].gameObject.SetActiveRecursively (false);
				switch (cam) {
				
						case enumCamera.MainCamera:
								instance.Cameras [0].depth = 1;
								instance.Cameras [0].gameObject.SetActiveRecursively (true);
								break;
						case enumCamera.CameraNear001:
								instance.Cameras [1].depth = 1;
								instance.Cameras [1].gameObject.SetActiveRecursively (true);
								break;
						case enumCamera.CameraNear002:
								instance.Cameras [2].depth = 1;
								instance.Cameras [2].gameObject.SetActiveRecursively (true);
								break;
						case enumCamera.CameraNear003:
								instance.Cameras [3].depth = 1;
								instance.Cameras [3].gameObject.SetActiveRecursively (true);
								break;
						case enumCamera.CameraNear004:
								instance.Cameras [4].depth = 1;
								instance.Cameras [4].gameObject.SetActiveRecursively (true);
								break;
						case enumCamera.CameraNear005:
								instance.Cameras [5].depth = 1;
								instance.Cameras [5].gameObject.SetActiveRecursively (true);
								break;
						case enumCamera.CameraNear006:
								instance.Cameras [6].depth = 1;
								instance.Cameras [6].gameObject.SetActiveRecursively (true);
								break;

				}
		}

		static public Camera getCamera (enumCamera cam)
		{
				switch (cam) {
				
						case enumCamera.MainCamera:
								return instance.Cameras [0];
						case enumCamera.CameraNear001:
								return instance.Cameras [1];
						case enumCamera.CameraNear002:
								return instance.Cameras [2];
						case enumCamera.CameraNear003:
								return instance.Cameras [3];
						case enumCamera.CameraNear004:
								return instance.Cameras [4];
						case enumCamera.CameraNear005:
								return instance.Cameras [5];
						case enumCamera.CameraNear006:
								return instance.Cameras [6];
						// Reached only for an integer cast to enumCamera outside the seven named
						// values.
						default:
								return null;
						
				}
		}
}
