/*
 * Holds the interpreters a pause should cover and those it must leave alone, and works out which
 * ones a pause acts on. SetSelectedList picks the list that callers fill, RefreshPauseList
 * rebuilds currentlyPauseList, and Pause and Unpause hand this listing to its PauseController.
 */
using System.Collections.Generic;

namespace WelnoVan.PauseTypes
{
	public struct PausingListing
	{
		public List<IPauseProtocolInterpreter> pauseInterpreterList;
		public List<IPauseProtocolInterpreter> nonPauseInterpreterList;
		public List<IPauseProtocolInterpreter> currentlyPauseList;
		public List<IPauseProtocolInterpreter> currentInterpreterList;
		
		private PauseController myPauseController;
		
		/// <summary>
		/// Needed because a default struct would leave every list null.
		/// </summary>
		public PausingListing(PauseController pause_controller)
		{
			pauseInterpreterList = new List<IPauseProtocolInterpreter>();
			nonPauseInterpreterList = new List<IPauseProtocolInterpreter>();
			currentlyPauseList = new List<IPauseProtocolInterpreter>();
			currentInterpreterList = null;
			myPauseController = pause_controller;
		}
		public List<IPauseProtocolInterpreter> SelectedList { get {
				return currentInterpreterList;
			}
		}
		
		public bool IsValid ()
		{
			foreach (IPauseProtocolInterpreter interpreter in pauseInterpreterList)
			{
				if (!interpreter.IsValid ())
				{
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Any inclusion other than Pause or DontPause leaves the selection null.
		/// </summary>
		public List<IPauseProtocolInterpreter> SetSelectedList (PauseInclusion inclusion)
		{
			currentInterpreterList = null;
			
			if (inclusion == PauseInclusion.Pause)
			{
				currentInterpreterList = pauseInterpreterList;
			}
			else if (inclusion == PauseInclusion.DontPause)
			{
				currentInterpreterList = nonPauseInterpreterList;
			}
			
			return currentInterpreterList;
		}
		
		/// <summary>
		/// Example: pause list A, B, C with A and C reporting ShouldPause true, and non-pause list
		/// C, gives A and C, then just A. Remove matches through Equals and drops only one
		/// occurrence per excluded entry.
		/// </summary>
		public void RefreshPauseList ()
		{
			currentlyPauseList.Clear ();
			
			foreach (IPauseProtocolInterpreter interpreter in pauseInterpreterList)
			{
				if (interpreter.IsValid () && interpreter.ShouldPause ())
				{
					currentlyPauseList.Add (interpreter);
				}
			}
			
			foreach (IPauseProtocolInterpreter interpreter in nonPauseInterpreterList)
			{
				currentlyPauseList.Remove (interpreter);
			}
		}
		
		
		/// <summary>
		/// Passes a copy of this struct; the lists are shared, but changes the controller makes to
		/// currentInterpreterList stay in its copy.
		/// </summary>
		public void Pause ()
		{
			myPauseController.PauseIndividualListing (this);
		}
		
		public void Unpause ()
		{
			myPauseController.UnpauseIndividualListing (this);
		}
	}
}
