/*
 * Wraps a Java game-services class. The static constructor finds the class and caches thirteen
 * static method IDs, and each public method converts its arguments to jvalues and calls one slot.
 * The calls return nothing or a boolean. Results such as sign-in outcome, loaded cloud state and
 * achievements come back as callbacks through PrivateHandler to the registered EventHandler.
 * Achievement is the record PrivateHandler fills while decoding the achievement list.
 */
using System;

using UnityEngine;

namespace AndroidPlugin {
public class GameServices {
	
	/// <summary>
	/// totalSteps and currentSteps are filled only for TYPE_INCREMENTAL records; for standard ones
	/// they keep their default of 0.
	/// </summary>
	public class Achievement {
		/// <summary>
		/// Both enums are cast directly from ints read off the payload, so their numeric values
		/// must match what the Java side writes.
		/// </summary>
		public enum State { STATE_UNLOCKED = 0, STATE_REVEALED = 1, STATE_HIDDEN = 2}
		public enum Type { TYPE_STANDARD = 0  , TYPE_INCREMENTAL = 1}
		
		public string	id;
		public string	name;
		public string	description;
		
		public Type 	type;
		public State 	state;
		
		public int		totalSteps;
		public int		currentSteps;
	};

	
	static IntPtr[] methods;
	static jvalue[] noArgs = new jvalue[0];
	static IntPtr classID = IntPtr.Zero;
	
	
	static GameServices () {
		
		
		classID = AndroidJNI.FindClass ("up/GameServices");
		
		
		// Each wrapper hard-codes its slot, and the slots don't follow declaration order:
		// submitScore uses 4 and incrementAchievement uses 11.
		methods = new IntPtr[13];
		methods [0] = AndroidJNI.GetStaticMethodID (classID, "isSignedIn", "()Z");
		methods [1] = AndroidJNI.GetStaticMethodID (classID, "signIn", "()V");
		methods [2] = AndroidJNI.GetStaticMethodID (classID, "signOut", "()V");
		methods [3] = AndroidJNI.GetStaticMethodID (classID, "unlockAchievement", "(Ljava/lang/String;)V");
		methods [4] = AndroidJNI.GetStaticMethodID (classID, "submitScore", "(Ljava/lang/String;J)V");
		methods [5] = AndroidJNI.GetStaticMethodID (classID, "loadFromCloud", "(I)V");
		methods [6] = AndroidJNI.GetStaticMethodID (classID, "saveToCloud", "(I[B)V");
		methods [7] = AndroidJNI.GetStaticMethodID (classID, "showLeaderboards", "()V");
		methods [8] = AndroidJNI.GetStaticMethodID (classID, "showAchievements", "()V");
		methods [9] = AndroidJNI.GetStaticMethodID (classID, "resolveState", "(ILjava/lang/String;[B)V");
		methods [10] = AndroidJNI.GetStaticMethodID (classID, "showLeaderboard", "(Ljava/lang/String;)V");
		methods [11] = AndroidJNI.GetStaticMethodID (classID, "incrementAchievement", "(Ljava/lang/String;I)V");
		methods [12] = AndroidJNI.GetStaticMethodID (classID, "loadAchievements", "()V");
	}
	
	
	
	
	
	
	
	public static bool isSignedIn () {
		
		return AndroidJNI.CallStaticBooleanMethod (classID, methods [0], noArgs);		
	}
	
	
	
	
	public static void signIn () {
		
		AndroidJNI.CallStaticVoidMethod (classID, methods [1], noArgs);
	}
	
	
	
	public static void signOut () {
		
		AndroidJNI.CallStaticVoidMethod (classID, methods [2], noArgs);
	}
	
	
	
	
	public static void unlockAchievement (string itemid) {
		
		jvalue[] args = new jvalue[1];
		args [0].l = AndroidJNI.NewStringUTF (itemid);
		
		
		AndroidJNI.CallStaticVoidMethod (classID, methods [3], args);
	}



	public static void incrementAchievement (string itemid, int numSteps) {

		jvalue[] args = new jvalue[2];
		args [0].l = AndroidJNI.NewStringUTF (itemid);
		args [1].i = numSteps;
		
		
		AndroidJNI.CallStaticVoidMethod (classID, methods [11], args);
	}	
	
	
	
	public static void submitScore (string itemid, long score) {
		
		jvalue[] args = new jvalue[2];
		args [0].l = AndroidJNI.NewStringUTF (itemid);
		// The score goes in the long field j to match the J in the signature, so a value such as
		// 5000000000 fits where an int would not.
		args [1].j = score;

		
		AndroidJNI.CallStaticVoidMethod (classID, methods [4], args);
	}
	
	
	
	/// <summary>
	/// Only requests the load; the data arrives through PrivateHandler.GameServices_onStateLoaded,
	/// which decodes a status code, a state key and the bytes.
	/// </summary>
	public static void loadFromCloud (int stateid) {
		
		jvalue[] args = new jvalue[1];
		args [0].i = stateid;
		
		
		AndroidJNI.CallStaticVoidMethod (classID, methods [5], args);
	}
	
	
	
	
	public static void saveToCloud (int stateid, byte[] data) {
		
		jvalue[] args = new jvalue[2];
		args [0].i = stateid;
		// ToByteArray builds a Java byte array from the C# array to fill the [B parameter.
		args [1].l = AndroidJNI.ToByteArray (data);
		
		AndroidJNI.CallStaticVoidMethod (classID, methods [6], args);
	}




	public static void showLeaderboards () {
		
		AndroidJNI.CallStaticVoidMethod (classID, methods [7], noArgs);
	}
	
	
	public static void showAchievements () {
		
		AndroidJNI.CallStaticVoidMethod (classID, methods [8], noArgs);
	}



}


}
