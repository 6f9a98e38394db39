/*
 * Wraps a Unity Behaviour so the pause system can switch it off and back on through
 * IPauseProtocolInterpreter. Pause clears enabled, Unpause sets it, and ShouldPause is true only
 * for a live, enabled behaviour. Equality and hashing go by the wrapped component, so two wrappers
 * of one behaviour compare equal.
 */
namespace WelnoVan.PauseTypes
{
	using UnityEngine;
	internal struct BehaviourPauseInterpreter : IPauseProtocolInterpreter
	{
		private Behaviour myBehaviour;
		private string myName;
		
		public BehaviourPauseInterpreter(Behaviour a_behaviour)
		{
			if (a_behaviour)
			{
				this.myBehaviour = a_behaviour;
				this.myName = myBehaviour.name + " " + a_behaviour.GetType ().ToString();
			}
			else
			{
				this.myBehaviour = null;
				this.myName = null;
			}
		}

		#region IPauseProtocolInterpreter implementation
		public string GetName ()
		{
			return myName;
		}
	
		public bool IsValid ()
		{
			if (!myBehaviour)
			{
				return false;
			}
			
			return true;
		}
	
		public bool ShouldPause ()
		{
			return (myBehaviour) && myBehaviour.enabled;
		}
		
		/// <summary>
		/// Always re-enables, so only interpreters that reported ShouldPause true before pausing
		/// should be unpaused, or a behaviour that was already off gets switched on.
		/// </summary>
		public void Unpause ()
		{
			myBehaviour.enabled = true;
		}

		public void Pause ()
		{
			myBehaviour.enabled = false;
		}

		public override bool Equals (object compareMe)
		{
			return typeof(BehaviourPauseInterpreter) == compareMe.GetType () && ((BehaviourPauseInterpreter) compareMe).myBehaviour == myBehaviour;
		}
		
		public override int GetHashCode ()
		{
			return myBehaviour.GetHashCode ();
		}

		public void SendMessage (string message, PauseMessageParameter parameter, SendMessageOptions options)
		{
			myBehaviour.SendMessage (message, parameter, options);
		}
		#endregion
	}
}
