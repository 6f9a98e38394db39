/*
 * Immutable value handed to message receivers, carrying the pausing PauseController and a Unity
 * object. Of the interpreters here, only BehaviourPauseInterpreter forwards it to its target.
 */
using UnityEngine;

namespace WelnoVan.PauseTypes
{
	public struct PauseMessageParameter
	{
		private PauseController pause_controller;
		
		private UnityEngine.Object object_data;
	
		public PauseMessageParameter (PauseController pause, Object the_object_data)
		{
			pause_controller = pause;
			object_data = the_object_data;
		}
		
		public PauseController PauseController { get {
				return pause_controller;
			}
		}
		
		public UnityEngine.Object ObjectData { get {
				return object_data;
			}
		}
	}
}
