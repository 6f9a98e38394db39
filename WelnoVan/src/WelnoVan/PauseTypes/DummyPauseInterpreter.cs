/*
 * An interpreter that does nothing: it is always valid, never asks to be paused, ignores Pause,
 * Unpause and messages, and every instance equals every other.
 */
namespace WelnoVan.PauseTypes
{
	using UnityEngine;
	
	internal struct DummyPauseInterpreter : IPauseProtocolInterpreter
	{
		#region IPauseProtocolInterpreter implementation
		public bool IsValid ()
		{
			return true;
		}

		public string GetName ()
		{
			return "Dummy";
		}

		public void Pause ()
		{
		}

		public void Unpause ()
		{
		}

		public bool ShouldPause ()
		{
			return false;
		}

		public void SendMessage (string message, PauseMessageParameter parameter, SendMessageOptions options)
		{
		}

		public override bool Equals (object compareMe)
		{
			// A null argument gives false here before GetType is reached.
			return compareMe != null && typeof(DummyPauseInterpreter) == compareMe.GetType ();
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}
		#endregion
	}
}
