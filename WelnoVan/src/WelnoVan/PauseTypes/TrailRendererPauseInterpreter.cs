/*
 * Pauses a TrailRenderer by saving its time and setting it to positive infinity, so existing trail
 * segments stop expiring; Unpause writes the saved time back. ShouldPause is always true, messages
 * are ignored, and equality and hashing go by the wrapped renderer.
 */
using UnityEngine;

namespace WelnoVan.PauseTypes
{

	public struct TrailRendererPauseInterpreter : IPauseProtocolInterpreter
	{
		private TrailRenderer myTrailRenderer;
		private float myOrginalTime;
		private string myName;
	
		public TrailRendererPauseInterpreter(TrailRenderer a_trail_renderer)
		{
			if (a_trail_renderer)
			{
				myTrailRenderer = a_trail_renderer;
				myOrginalTime = 0f;
				myName = a_trail_renderer.name + " " + typeof (TrailRenderer).ToString ();
			}
			else
			{
				myTrailRenderer = null;
				myOrginalTime = 0f;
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
			if (!myTrailRenderer)
			{
				return false;
			}
			
			return true;
		}
		
		public bool ShouldPause ()
		{
			return true;
		}
		
		public void Pause ()
		{
			// With time 2, Pause stores 2 and sets infinity; Unpause sets 2 again. A second Pause
			// before unpausing would store infinity, and Unpause would then keep the trail frozen.
			myOrginalTime = myTrailRenderer.time;
			myTrailRenderer.time = float.PositiveInfinity;
		}
		
		public void Unpause ()
		{
			myTrailRenderer.time = myOrginalTime;
		}

		public override bool Equals (object compareMe)
		{
			return typeof(TrailRendererPauseInterpreter) == compareMe.GetType () && ((TrailRendererPauseInterpreter) compareMe).myTrailRenderer == myTrailRenderer;
		}
		
		public override int GetHashCode ()
		{
			return myTrailRenderer.GetHashCode ();
		}

		public void SendMessage (string message, PauseMessageParameter parameter, SendMessageOptions options)
		{
		}
		#endregion
	}
}
