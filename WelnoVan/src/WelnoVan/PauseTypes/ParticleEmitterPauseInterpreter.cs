namespace WelnoVan.PauseTypes
{
	using UnityEngine;

	/// <summary>
	/// Pauses an emitter by disabling it and resumes it by enabling it.
	/// </summary>
	public struct ParticleEmitterPauseInterpreter : IPauseProtocolInterpreter
	{
		private ParticleEmitter myParticleSystem;
		private string myName;

		public ParticleEmitterPauseInterpreter(ParticleEmitter component)
		{
			if (component)
			{
				myParticleSystem = component;
				myName = component.name + " " + typeof (ParticleEmitter).ToString ();
			}
			else
			{
				myParticleSystem = null;
				// A missing emitter gives an empty name here, not null.
				myName = string.Empty;
			}
		}

		#region IPauseProtocolInterpreter implementation
		public string GetName ()
		{
			return myName;
		}

		public bool IsValid ()
		{
			if (!myParticleSystem)
			{
				return false;
			}

			return true;
		}

		public bool ShouldPause ()
		{
			// Only an enabled emitter is collected for pausing.
			return myParticleSystem.enabled;
		}

		public void Pause ()
		{
			myParticleSystem.enabled = false;
		}

		public void Unpause ()
		{
			myParticleSystem.enabled = true;
		}

		/// <summary>
		/// Matches by the wrapped emitter, so list removal finds the same one.
		/// </summary>
		public override bool Equals (object compareMe)
		{
			return typeof(ParticleEmitterPauseInterpreter) == compareMe.GetType () && ((ParticleEmitterPauseInterpreter) compareMe).myParticleSystem == myParticleSystem;
		}

		public override int GetHashCode ()
		{
			return myParticleSystem.GetHashCode ();
		}

		/// <summary>
		/// Emitters take no pause messages, so this does nothing.
		/// </summary>
		public void SendMessage (string message, PauseMessageParameter parameter, SendMessageOptions options)
		{
		}
		
		#endregion
	}
}
