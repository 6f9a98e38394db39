/*
 * Freezes a Rigidbody by saving its velocity, angular velocity, constraints and kinematic flag,
 * then making it kinematic with all constraints set. Unpause puts the flag and constraints back,
 * reapplies the saved velocities to a non-kinematic body and wakes it. The saved state lives in
 * this struct, so Pause and Unpause must run on the same stored value; held as the interface, that
 * value is the boxed copy in the list.
 */
namespace WelnoVan.PauseTypes {
	using UnityEngine;
	internal struct RigidBodyPauseInterpreter : IPauseProtocolInterpreter
	{
		private Rigidbody myRigidbody;
		private Vector3 myVelocity;
		private Vector3 myAngleVelocity;
		private string myName;
		private bool originalKinematic;
		private RigidbodyConstraints orginalConstraints;
		
		public RigidBodyPauseInterpreter(Rigidbody a_rigidbody)
		{
			if (a_rigidbody)
			{
				myRigidbody = a_rigidbody;
				myVelocity = Vector3.zero;
				myAngleVelocity = Vector3.zero;
				myName = a_rigidbody.name + " " + typeof (Rigidbody).ToString ();
				orginalConstraints = new RigidbodyConstraints();
				originalKinematic = false;
			}
			else
			{
				myRigidbody = null;
				myVelocity = Vector3.zero;
				myAngleVelocity = Vector3.zero;
				myName = string.Empty;
				orginalConstraints = new RigidbodyConstraints();
				originalKinematic = false;
			}
		}
		
		#region IPauseProtocolInterpreter implementation

		public string GetName ()
		{
			return myName;
		}

		public bool IsValid ()
		{
			if (!myRigidbody)
			{
				return false;
			}
			
			return true;
		}
		
		
		/// <summary>
		/// Always true, so every valid rigidbody in the pause list is collected.
		/// </summary>
		public bool ShouldPause ()
		{
		return true;
		}

		public void Pause ()
		{
			// Velocities are read before the body turns kinematic, so the saved motion is what it
			// had while simulated.
			myVelocity = myRigidbody.velocity;
			myAngleVelocity = myRigidbody.angularVelocity;
			// Pausing twice without an unpause saves FreezeAll and kinematic true over the real
			// values, and Unpause then leaves the body frozen.
			orginalConstraints = myRigidbody.constraints;
			myRigidbody.constraints = RigidbodyConstraints.FreezeAll;
			originalKinematic = myRigidbody.isKinematic;
			myRigidbody.isKinematic = true;
		}

		public void Unpause ()
		{		
			myRigidbody.isKinematic = originalKinematic;
			myRigidbody.constraints = orginalConstraints;
			
			// Kinematic bodies get no velocities back, so a body that was kinematic before pausing
			// stays still.
			if (!myRigidbody.isKinematic)
			{
				myRigidbody.velocity = myVelocity;
				myRigidbody.angularVelocity = myAngleVelocity;
			}
			
			myRigidbody.WakeUp ();
		}

		public override bool Equals (object compareMe)
		{
			return typeof(RigidBodyPauseInterpreter) == compareMe.GetType () && ((RigidBodyPauseInterpreter) compareMe).myRigidbody == myRigidbody;
		}
		
		public override int GetHashCode ()
		{
			return myRigidbody.GetHashCode ();
		}

		public void SendMessage (string message, PauseMessageParameter parameter, SendMessageOptions options)
		{
		}
		
		#endregion
	}
}
