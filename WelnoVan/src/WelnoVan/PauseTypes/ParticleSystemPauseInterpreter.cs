/*
 * Pauses a ParticleSystem with Pause and resumes it with Play. ShouldPause reports isPlaying, so a
 * stopped or already paused system is not collected and is not started by a later unpause. It
 * ignores messages, and equality and hashing go by the wrapped system.
 */
namespace WelnoVan.PauseTypes
{
	using UnityEngine;

	public struct ParticleSystemPauseInterpreter : IPauseProtocolInterpreter
	{
		private ParticleSystem myParticleSystem;
		private string myName;

		public ParticleSystemPauseInterpreter(ParticleSystem component)
		{
			if (component)
			{
				myParticleSystem = component;
				// Uses the runtime type of the field assigned just above, so the name reads like
				// "Smoke UnityEngine.ParticleSystem".
				myName = component.name + " " + this.myParticleSystem.GetType ().ToString ();
			}
			else
			{
				myParticleSystem = null;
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
			return myParticleSystem.isPlaying;
		}

		public void Pause ()
		{
			myParticleSystem.Pause ();
		}

		public void Unpause ()
		{
			myParticleSystem.Play ();
		}

		public override bool Equals (object compareMe)
		{
			// Only another wrapper of this type can match, and then only when both hold the same
			// ParticleSystem reference.
			if (typeof(ParticleSystemPauseInterpreter) == compareMe.GetType ())
			{
				ParticleSystemPauseInterpreter psObject = (ParticleSystemPauseInterpreter) compareMe;
				return myParticleSystem == psObject.myParticleSystem;
			}
			
			return false;
		}

		public override int GetHashCode ()
		{
			return myParticleSystem.GetHashCode ();
		}

		public void SendMessage (string message, PauseMessageParameter parameter, SendMessageOptions options)
		{
		}
		
		#endregion
	}
}
