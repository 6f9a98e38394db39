/*
 * Pauses a ParticleEmitter by clearing its enabled flag and resumes it by setting the flag again.
 * ShouldPause reports the current flag, so an emitter that is already off is not collected for
 * pausing. It ignores messages, and equality and hashing go by the wrapped emitter.
 */
namespace WelnoVan.PauseTypes
{
	using UnityEngine;

	public struct ParticleEmitterPauseInterpreter : IPauseProtocolInterpreter
	{
		private ParticleEmitter myParticleEmitter;
		private string myName;

		public ParticleEmitterPauseInterpreter(ParticleEmitter component)
		{
			if (component)
			{
				myParticleEmitter = component;
				// For an emitter named Sparks this yields "Sparks UnityEngine.ParticleEmitter"; a
				// missing emitter leaves an empty name, not null.
				myName = component.name + " " + typeof (ParticleEmitter).ToString ();
			}
			else
			{
				myParticleEmitter = null;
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
			if (!myParticleEmitter)
			{
				return false;
			}

			return true;
		}

		public bool ShouldPause ()
		{
			return myParticleEmitter.enabled;
		}

		public void Pause ()
		{
			myParticleEmitter.enabled = false;
		}

		public void Unpause ()
		{
			myParticleEmitter.enabled = true;
		}

		public override bool Equals (object compareMe)
		{
			return typeof(ParticleEmitterPauseInterpreter) == compareMe.GetType () && ((ParticleEmitterPauseInterpreter) compareMe).myParticleEmitter == myParticleEmitter;
		}

		public override int GetHashCode ()
		{
			return myParticleEmitter.GetHashCode ();
		}

		public void SendMessage (string message, PauseMessageParameter parameter, SendMessageOptions options)
		{
		}
		
		#endregion
	}
}
