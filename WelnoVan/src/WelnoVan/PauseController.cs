using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using WelnoVan.PauseTypes;

namespace WelnoVan
{
	/// <summary>
	/// Each LateUpdate compares activatePause with myPauseState, so setting activatePause from code
	/// or the inspector pauses or resumes at the end of that frame.
	/// </summary>
	public class PauseController : MonoBehaviour {
		public string 				pauseName;
		public bool 				activatePause;
		private bool				myPauseState;

		// Level Specific Data
		public ActiveFilterMask		activeFilterMask;				// The different types of valid combinations in selecting the objects that will be paused

		// Layer paused
		public PauseInclusion		layerPausing;					// Inclusion indicates you want things in this list paused.  Exclude indicates you want things NOT in the list paused
		public LayerMask			selectedLayers;					// List of which layers to use for pausing

		// Behaviour pausing	
		public PauseInclusion		behaviourPausing;				// Inclusion indicates you want things in this list paused.  Exclude indicates you want things NOT in the list paused
		public List<TypeAttributes> selectedTypes;					// List of the Behaviour Types that you want pausing to occur
	
		// Tag Name pausing
		public PauseInclusion		tagPausing;						// Inclusion indicates you want things in this list paused.  Exclude indicates you want things NOT in the list paused
		public List<string>			gameObjectTags;					// List of the GameObjectTag names that you want pausing to occur

		// GameObjects pausing
		public PauseInclusion		gameObjectPausing;				// Inclusion indicates you want things in this list paused.  Exclude indicates you want things NOT in the list paused
		public List<GameObjectAttributes>	gameObjectAttributes;	// List of the GameObjects that you want pausing to occur - Attributes will list extra info

		// CustomFilter pausing
		public PauseInclusion		customFilterPausing;			// Inclusion indicates you want things in this list paused.  Exclude indicates you want things NOT in the list paused
		public List<PauseCustomFilter>	customFilters;				// List of the CustomFilters that you want to add to a custom set of pausing rules.

		public DoNotBlockSpecialComponents dontBlockComponentsMask;			// Flag tagging to prevent blocking pausing affects on special objects

		public LevelDestroySettings	levelDestroySettings;			// Settings that indicate if the object controller should switch scenes if so desired
		
		// Parameter info
		public UnityEngine.Object	generalData;					// Extra information you want to pass to your objects when pausing Default data if you don't want to specify MessageAttribute data
		 
		public List<MessageAttributes>	pauseActivatedWillPauseMessageCalls;		// For any AffectedObjects that abide by Pause protocol, this will be called when a pause event occurs
		public List<MessageAttributes>	pauseActivatedWillNotPauseMessageCalls;		// For any AffectedObjects that abide by Pause protocol, this will be called when a pause event occurs that will not be paused
		public List<MessageAttributes>	pauseDeactivatedMessageCalls;				// For any AffectedObjects that abide by Pause protocol, this will be called when a pause has deactivated ONLY when AdvanceOptions is selected (the time is restored)

		/// <summary>
		/// Not saved by Unity; Awake and ResetMe rebuild it as an empty list.
		/// </summary>
		[NonSerialized]
		public	List<PausingListing>	myCurrentPauseListing;

		// Private stuff
		private Dictionary<Type, InterpreterCreationFunction> myPauseCreation;		// Dictionary to allow users to add attach their own pausing mechanisms into the system
		/// <summary>
		/// Used as a set, with each type stored as its own value; only the key matters.
		/// </summary>
		private Dictionary<Type, Type> myPauseTypeBlocker;							// A list of types that will ALWAYS be blocked from pausing

		/// <summary>
		/// Restores the message lists to empty and the special-component mask to Camera plus Light,
		/// overwriting whatever the inspector held.
		/// </summary>
		void Reset() {
			pauseActivatedWillPauseMessageCalls = new List<MessageAttributes>();
			pauseActivatedWillNotPauseMessageCalls = new List<MessageAttributes>();
			pauseDeactivatedMessageCalls = new List<MessageAttributes>();
			dontBlockComponentsMask = DoNotBlockSpecialComponents.Camera | DoNotBlockSpecialComponents.Light;	// Don't block Camera or Lighting effects by default
		}

		/// <summary>Use this function AFTER having added this pausecontroller through AddComponent() so it can be re-initialized.</summary>
		public void ResetMe() {
			// New dictionaries drop any interpreters or blockers registered earlier, including
			// custom ones.
			myPauseCreation = new Dictionary<Type, InterpreterCreationFunction>();
			myPauseTypeBlocker = new Dictionary<Type, Type>();
			myCurrentPauseListing = new List<PausingListing>();
			
			// Passing true overwrites existing entries, so the standard interpreters are
			// registered even on a dictionary that already holds them.
			InsertPauseInterpreterSuccessful(typeof(Behaviour), CreateStandardBehaviour, true);
			InsertPauseInterpreterSuccessful(typeof(Rigidbody), CreateStandardRigidbody, true);
			InsertPauseInterpreterSuccessful(typeof(TrailRenderer), CreateStandardTrailRenderer, true);
			InsertPauseInterpreterSuccessful(typeof(ParticleSystem), CreateStandardParticleSystem, true);
			InsertPauseInterpreterSuccessful(typeof(ParticleEmitter), CreateStandardParticleEmitter, true);

			if(levelDestroySettings == LevelDestroySettings.DontDestroyOnLoad) {
				DontDestroyOnLoad(gameObject);
			}

			// Runs last, so the message lists and the special-component mask end at their
			// defaults.
			Reset(); // Reset to default values
		}

		protected void Awake()
		{
			myPauseCreation = new Dictionary<Type, InterpreterCreationFunction>();
			myPauseTypeBlocker = new Dictionary<Type, Type>();
			myCurrentPauseListing = new List<PausingListing>();

			// The dictionaries were just created, so these inserts without replacing cannot fail.
			InsertPauseInterpreterSuccessful(typeof(Behaviour), CreateStandardBehaviour);
			InsertPauseInterpreterSuccessful(typeof(Rigidbody), CreateStandardRigidbody);
			InsertPauseInterpreterSuccessful(typeof(TrailRenderer), CreateStandardTrailRenderer);
			InsertPauseInterpreterSuccessful(typeof(ParticleSystem), CreateStandardParticleSystem);
			InsertPauseInterpreterSuccessful(typeof(ParticleEmitter), CreateStandardParticleEmitter);

			if(levelDestroySettings == LevelDestroySettings.DontDestroyOnLoad) {
				DontDestroyOnLoad(gameObject);
			}
		}
		
		/// <summary>Gets the pause protocol based on the Component type given.  Handle and extend this class to define Pause protocol for a type of component.
		/// Returns IPauseProtocolInterpreter an INVALID protocol if there is no type to match the given class.  You can check to ensure the protocol is valid by calling IsValid()
		/// on the instance returned.</summary>
		public IPauseProtocolInterpreter GetPauseIntepretor(Component component)
		{
			if(!component) { 
				return new DummyPauseInterpreter(); 
			}

			// Order: blockers win, then an exact runtime type match, then the Behaviour fallback.
			// Only the Behaviour fallback covers subclasses; a subclass of another registered type
			// gets a dummy.
			IPauseProtocolInterpreter creation = null;
			Type type_to_check = component.GetType();
			if(myPauseTypeBlocker.ContainsKey(type_to_check)) {
				creation = new DummyPauseInterpreter();
			} else if(myPauseCreation.ContainsKey(type_to_check)) {
				creation = myPauseCreation[type_to_check](component);
			} else if(typeof(Behaviour).IsInstanceOfType(component)) {
				// Awake and ResetMe always register Behaviour, so this lookup finds an entry.
				creation = myPauseCreation[typeof(Behaviour)](component);
			} else { 
				creation = new DummyPauseInterpreter();
			}

			return creation;
		}


		public List<IPauseProtocolInterpreter> GetPauseIntepretors(IEnumerable<Component> components) {
			List<IPauseProtocolInterpreter> list = new List<IPauseProtocolInterpreter>();
			foreach(Component component in components) {
				list.Add(GetPauseIntepretor(component));
			}
			return list;
		}

		public List<IPauseProtocolInterpreter> GetPauseIntepretors(GameObject game_object) {
			// Returns every component, Transform included; Transform is not a Behaviour and gets a
			// dummy interpreter.
			Component[] components = game_object.GetComponents<Component>();
			return GetPauseIntepretors(components);
		}

		/// <summary>Returns a filtered object pausing system based on the pausing configuration specified.  This will also handled checking the type blocker system add the components that
		/// need to be blocked before proceeding.</summary>
		public PausingListing GetFilteredPauseProtocols(GameObject game_object) {

			// Blockers are only ever added here. Turning a mask bit back on later does not unblock
			// the type until RemoveTypePauseBlockerSuccessful or ResetMe.
			DoNotBlockSpecialComponents mask = dontBlockComponentsMask;
			if((mask & DoNotBlockSpecialComponents.Camera) == 0) {
				InsertTypePauseBlockerSuccessful(typeof(Camera));
			} 

			if((mask & DoNotBlockSpecialComponents.Light) == 0) {
				InsertTypePauseBlockerSuccessful(typeof(Light));
			}

			if((mask & DoNotBlockSpecialComponents.LensFlare) == 0) {
				InsertTypePauseBlockerSuccessful(typeof(LensFlare));
			}

			if((mask & DoNotBlockSpecialComponents.AudioListener) == 0) {
				InsertTypePauseBlockerSuccessful(typeof(AudioListener));
			}

			if((mask & DoNotBlockSpecialComponents.PauseController) == 0) {
				InsertTypePauseBlockerSuccessful(typeof(PauseController));
			}

			if((mask & DoNotBlockSpecialComponents.RigidBody) == 0) {
				// The blocker is checked before the creation table, so a blocked Rigidbody never
				// reaches its registered interpreter.
				InsertTypePauseBlockerSuccessful(typeof(Rigidbody));
            }

			if((mask & DoNotBlockSpecialComponents.ParticleSystems) == 0) {
				InsertTypePauseBlockerSuccessful(typeof(ParticleSystem));
				InsertTypePauseBlockerSuccessful(typeof(ParticleEmitter));
			}

			// Each enabled filter first switches SelectedList by its own PauseInclusion and then
			// adds. This method removes no duplicates, so an object matched by several filters is
			// added once per match.
			PausingListing pausing_listing = new PausingListing(this);
			FlagTest	   flag_test = new FlagTest(activeFilterMask);

			if(flag_test.Has((int)ActiveFilterMask.LayerFilter)) {
				pausing_listing.SetSelectedList(layerPausing);
				// Layers run 0 to 31; an object on layer 8 tests bit 256 of the mask.
				if(HasBitFlags(selectedLayers, 1 << game_object.layer)) {
					pausing_listing.SelectedList.AddRange(GetPauseIntepretors(game_object));
				}
			}

			if(flag_test.Has((int)ActiveFilterMask.TagsFilter)) {
				pausing_listing.SetSelectedList(tagPausing);
				// Exact, case-sensitive match on the tag string.
				if(gameObjectTags.Contains(game_object.tag)) {
					pausing_listing.SelectedList.AddRange(GetPauseIntepretors(game_object));
				}
			}

			if(flag_test.Has((int)ActiveFilterMask.GameObjectsFilter)) {
				pausing_listing.SetSelectedList(gameObjectPausing);
				foreach(GameObjectAttributes attribs in gameObjectAttributes) {
					// Matched by reference; a GameObject listed twice gets added twice.
					if(attribs.gameObject == game_object) {
							if(attribs.affects == GameObjectAttributes.PausingAffects.TheGameObject) {
								pausing_listing.SelectedList.AddRange(GetPauseIntepretors(game_object));
							} else if(attribs.affects == GameObjectAttributes.PausingAffects.GameObjectAndChildren) {
								// The list starts with the object itself, then its descendants
								// depth-first.
								List<GameObject> children = GetAllChildren(game_object);
								foreach(GameObject child in children) {
									pausing_listing.SelectedList.AddRange(GetPauseIntepretors(child));
								}
							} else if(attribs.affects == GameObjectAttributes.PausingAffects.RootAndChildren) {
								// Covers the whole hierarchy under the topmost parent, but only
								// when the listed object itself is processed.
								List<GameObject> children = GetAllChildren(game_object.transform.root.gameObject);
								foreach(GameObject child in children) {
									pausing_listing.SelectedList.AddRange(GetPauseIntepretors(child));
								}
							}
					}
				}
			}

			if(flag_test.Has((int)ActiveFilterMask.BehaviourFilter)) {
				pausing_listing.SetSelectedList(behaviourPausing);
				foreach(TypeAttributes type_attrib in selectedTypes) {
					if(type_attrib.script){
						// Looks up by the name of script, so only the first component with that
						// type name is found.
						Component component = game_object.GetComponent(type_attrib.script.name);
						if(component) {
							if(type_attrib.affects == TypeAttributes.PausingAffects.JustThisBehaviour) {
								pausing_listing.SelectedList.Add(GetPauseIntepretor(component));
							} else if(type_attrib.affects == TypeAttributes.PausingAffects.TheGameObject) {
								pausing_listing.SelectedList.AddRange(GetPauseIntepretors(game_object));
							} else if(type_attrib.affects == TypeAttributes.PausingAffects.GameObjectAndChildren) {
								List<GameObject> children = GetAllChildren(game_object);
								foreach(GameObject child in children) {
									pausing_listing.SelectedList.AddRange(GetPauseIntepretors(child));
								}
							} else if(type_attrib.affects == TypeAttributes.PausingAffects.RootAndChildren) {
								List<GameObject> children = GetAllChildren(game_object.transform.root.gameObject);
								foreach(GameObject child in children) {
									pausing_listing.SelectedList.AddRange(GetPauseIntepretors(child));
								}
							}
						}
					}
				}
			}

			if(flag_test.Has((int)ActiveFilterMask.CustomFilter)) {
				pausing_listing.SetSelectedList(customFilterPausing);
				// Look for all custom FILTERS that are valid first
				foreach(PauseCustomFilter filter in customFilters) {
					// The Unity null check skips unassigned or destroyed filter entries.
					if(filter && filter.ShouldFilterThisObject(game_object, this, generalData)) {
						// There is an object to apply a filter to - let's find what the filter will select
						Component[] components = game_object.GetComponents<Component>();
						foreach(Component component in components) {
							if(filter.FilterBehaviour(component, this, generalData)) {
								pausing_listing.SelectedList.Add(GetPauseIntepretor(component));
							}
						}
					}
				}

			}
			
			return pausing_listing;
		}

		/// <summary>Given a pausing listing that already has been generated, this function will call messages if needed, pause any object 
		/// that needs pausing and refresh the list to ensure that all objects are still valid.</summary>
		public void PauseIndividualListing(PausingListing pausing_listing) {
			// Refresh runs before any message is sent, so both passes work on the refreshed lists.
			pausing_listing.RefreshPauseList();	// Ensure the list is still valid

			FlagTest flag_test = new FlagTest(activeFilterMask);
			bool advance_options = flag_test.Has((int)ActiveFilterMask.AdvanceOptions);

			PauseMessageParameter param = new PauseMessageParameter(this, generalData);
			
			// First pass send messages to any object that won't pause, check for any messages they want to bypass default settings
			foreach(IPauseProtocolInterpreter pause_interpreter in pausing_listing.nonPauseInterpreterList) {
				if(advance_options) {
					foreach(MessageAttributes attrib in pauseActivatedWillNotPauseMessageCalls)
					{
						// A per-entry objectData overrides generalData; when unset, generalData is
						// passed.
						UnityEngine.Object data = generalData;
						if(attrib.objectData) {
							data = attrib.objectData;
						}
						PauseMessageParameter message_param = new PauseMessageParameter(this, data);
						pause_interpreter.SendMessage(attrib.messageCall, message_param, SendMessageOptions.DontRequireReceiver);
					}
				}

					// Regardless broadcast news that a pausing event will occur even if the object won't be paused
					pause_interpreter.SendMessage("PauseControllerWillNotPause", param, SendMessageOptions.DontRequireReceiver);
			}

			
			// Second Pass ensure all objects that are still valid with new state get pause messages sent
			foreach(IPauseProtocolInterpreter pause_interpreter in pausing_listing.currentlyPauseList) {

				if(advance_options) {
					foreach(MessageAttributes attrib in pauseActivatedWillPauseMessageCalls)
					{
						UnityEngine.Object data = generalData;
						if(attrib.objectData) {
							data = attrib.objectData;
						}
						PauseMessageParameter message_param = new PauseMessageParameter(this, data);
						pause_interpreter.SendMessage(attrib.messageCall, message_param, SendMessageOptions.DontRequireReceiver);
					}
				}

				// Sent before the ShouldPause and IsValid check, so interpreters that end up not
				// pausing still receive it.
				pause_interpreter.SendMessage("PauseControllerWillPause", param, SendMessageOptions.DontRequireReceiver);
					if(pause_interpreter.IsValid() && pause_interpreter.ShouldPause()) {
						pause_interpreter.Pause();
					}
			}
		}

		/// <summary>Given an object listing that has already been previously paused, this will undo any pausing state that had been enacted if the 
		/// object is still valid.</summary>
		public void UnpauseIndividualListing(PausingListing pausing_listing) {

			// Only the paused list is visited; interpreters in the non-pause list receive no
			// resume message.
			foreach(IPauseProtocolInterpreter pause_interpreter in pausing_listing.currentlyPauseList) {
				if(pause_interpreter.IsValid()) {
					pause_interpreter.SendMessage("PauseControllerResuming", new PauseMessageParameter(this, generalData), SendMessageOptions.DontRequireReceiver);
					// Same AdvanceOptions test as FlagTest, written inline.
					if(((activeFilterMask & ActiveFilterMask.AdvanceOptions) != 0)) {
						foreach(MessageAttributes attrib in pauseDeactivatedMessageCalls)
						{
							UnityEngine.Object data = generalData;
							if(attrib.objectData) {
								data = attrib.objectData;
							}
							pause_interpreter.SendMessage(attrib.messageCall, new PauseMessageParameter(this, data), SendMessageOptions.DontRequireReceiver);
						}
					} 
					// Checked again because the message handlers above ran between the first check
					// and Unpause.
					if(pause_interpreter.IsValid()) {
						pause_interpreter.Unpause();
					}
				}
			}

		}

		/// <summary>Tests the mask_value against the target_flags to determine if any of the target flags exist in the mask value.</summary>
		private bool HasBitFlags(int mask_value, int target_flags) {
			// True when any one of the target bits is set, not all of them.
			return ( (mask_value & target_flags) != 0);
		}

		/// <summary>Statically creates the standard Behavior pausing interpreter</summary>
		static IPauseProtocolInterpreter CreateStandardBehaviour(Component component) { return new BehaviourPauseInterpreter(component as Behaviour); }

		/// <summary>Statically creates the standard Rigidbody pausing interpreter</summary>
		static IPauseProtocolInterpreter CreateStandardRigidbody(Component component) { return new RigidBodyPauseInterpreter(component as Rigidbody); }

		/// <summary>Statically creates the standard Trail Renderer pausing interpreter</summary>
		static IPauseProtocolInterpreter CreateStandardTrailRenderer(Component component) { return new TrailRendererPauseInterpreter(component as TrailRenderer); }

		/// <summary>Statically creates the standard ParticleSystem pausing interpreter</summary>
		static IPauseProtocolInterpreter CreateStandardParticleSystem(Component component) { return new ParticleSystemPauseInterpreter(component as ParticleSystem); }

		/// <summary>Statically creates the standard Particle Emitter interpreter</summary>
		static IPauseProtocolInterpreter CreateStandardParticleEmitter(Component component) { return new ParticleEmitterPauseInterpreter(component as ParticleEmitter); }

		/// <summary>
		/// Returns false only when the type is already registered and replacing was not allowed.
		/// </summary>
		public bool InsertPauseInterpreterSuccessful(Type type, InterpreterCreationFunction create_funct, bool allow_replacing) {
			if(allow_replacing) {
				myPauseCreation[type] = create_funct;
			} else {
				if(myPauseCreation.ContainsKey(type)) {
					return false;
				} else {
					myPauseCreation[type] = create_funct;
				}
			}
			return true;
		}

		public bool InsertPauseInterpreterSuccessful(Type type, InterpreterCreationFunction create_funct) { return InsertPauseInterpreterSuccessful(type, create_funct, false); }

		/// <summary>
		/// Returns false when the type is already blocked, leaving the set unchanged.
		/// </summary>
		public bool InsertTypePauseBlockerSuccessful(Type type) {
			if(!myPauseTypeBlocker.ContainsKey(type)) {
				myPauseTypeBlocker[type] = type;
				return true;
			} 
			return false;
		}

		public bool RemoveTypePauseBlockerSuccessful(Type type) {
			if(myPauseTypeBlocker.ContainsKey(type)) {
				myPauseTypeBlocker.Remove(type);
				return true;
			} 
			return false;
		}

		protected void OnLevelWasLoaded() {
			if(levelDestroySettings == LevelDestroySettings.DestroyObjectOnNextScene) {
				// Removes the whole GameObject; the next branch removes only this component.
				DestroyObject(gameObject);
			} else if(levelDestroySettings == LevelDestroySettings.DestroyComponentOnNextScene) {
				DestroyObject(this);
			}
		}

		protected List<GameObject> GetAllChildren(GameObject game_object) {
			List<GameObject> list = new List<GameObject>();
			// A null or destroyed object yields an empty list.
			if(game_object) {
				Traverse(ref list, game_object);
			}
			return list;
		}


		protected void Traverse(ref List<GameObject> list, GameObject game_obj) {
			list.Add(game_obj);
			// Enumerating a Transform includes inactive children; recursion depth equals hierarchy
			// depth.
			foreach(Transform child in game_obj.transform)
				Traverse(ref list, child.gameObject); 
		}

		 // Rendering was completed and now we have to handle the pause controller activity calls
		 	protected void LateUpdate() {
			// Both checks run in order, but after an activation activatePause and myPauseState are
			// both true, so the second cannot also fire.
			if(activatePause == true && myPauseState == false) {
				ActivatePauseProtocol();
			}
			if(myPauseState == true && activatePause == false) {
				DeactivatePauseProtocol();
			}
		}

		/// <summary>Call this function is you want to ensure that after rendering is complete that this GO will pause GameObject
		/// that need pausing as per the PauseController's instructions.  If you do anything after rendering is complete
		/// and it involves objects that need to be paused, they may not be paused.  Use this function if you don't want this state
		/// to lag and happen a frame late.</summary>
		public void ActivatePauseProtocol() {

			// Setting the state first keeps the next LateUpdate from activating again.
			myPauseState = true;

			// Keeps activatePause in step so LateUpdate does not immediately deactivate.
			if(!activatePause) {
				activatePause = true;
			}

			// set up the data here
			myCurrentPauseListing.Clear();

			// Only active objects are returned; inactive ones get no listing and are never paused.
			GameObject[] game_objects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
			if(game_objects != null) {
				foreach(GameObject game_object in game_objects) {
					// Every object gets its own listing, even when no filter selects anything on
					// it.
					PausingListing pausing_listing = GetFilteredPauseProtocols(game_object);
					pausing_listing.Pause();
					myCurrentPauseListing.Add(pausing_listing);
				}
			}
		}

		/// <summary>Call this function is you want to ensure that after rendering is complete that this GO will unpause and GameObject
		/// that need unpausing as per the PauseController's instructions.  If you do anything after rendering is complete
		/// and it involves objects that need to be unpaused, they may not be unpaused.  Use this function if you don't want this state
		/// to lag and happen a frame late.</summary>
		public void DeactivatePauseProtocol() {
			myPauseState = false;
			if(activatePause) {
				activatePause = false;
			}

			// The listings are kept after unpausing; the next activation clears them.
			foreach(var pausing_listing in myCurrentPauseListing) {
				pausing_listing.Unpause();
			}
		}

		struct FlagTest {
			public int mask_value;
			public FlagTest(ActiveFilterMask mask) {
				mask_value = (int)mask;
			}
			public bool Has(int flags) {
				// True when any bit of flags is present in the mask.
				return ((mask_value & flags) > 0);
			}
		}
	}
}
