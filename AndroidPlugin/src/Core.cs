/*
 * Bridges to a Java core class and installs the receiver for callbacks that come back from Java.
 * Unlike the other wrappers, the class and method lookup happens in Initialize rather than in a
 * static constructor. Initialize must therefore run before any other method here; until then
 * classID and every slot are zero handles. Initialize also stores the caller's EventHandler where
 * PrivateHandler reads it, and makes sure the receiving GameObject exists.
 */
using System;

using UnityEngine;


namespace AndroidPlugin  {
	public static class Core {


		/// <summary>
		/// Starts true and is overwritten by the Java side's debug flag in Initialize;
		/// PrivateHandler checks it before logging each callback.
		/// </summary>
		public static bool DEBUG = true;

		static IntPtr[] methods = new IntPtr[15];

		/// <summary>
		/// A single empty argument array is shared by every call that takes no parameters.
		/// </summary>
		static jvalue[] noArgs = new jvalue[0];

		static IntPtr classID = IntPtr.Zero;


		public static void Initialize (EventHandler handler) {


			classID = AndroidJNI.FindClass ("up/Core");


			// Each wrapper below addresses its slot by number, so moving a lookup to another index
			// means updating the caller that uses it.
			methods [0] = AndroidJNI.GetStaticMethodID (classID, "getPackageName", "()Ljava/lang/String;");

			methods [1] = AndroidJNI.GetStaticMethodID (classID, "getLibVersion", "()Ljava/lang/String;");

			methods [2] = AndroidJNI.GetStaticMethodID (classID, "getScreenDensity", "()F");

			methods [3] = AndroidJNI.GetStaticMethodID (classID, "getDebug", "()Z");
			methods [4] = AndroidJNI.GetStaticMethodID (classID, "getThrowError", "()Z");


			
			methods [5] = AndroidJNI.GetStaticMethodID (classID, "getDPI", "(F)F");
			
			
			methods [6] = AndroidJNI.GetStaticMethodID (classID, "showGooglePlayGamePage", "()V");

			methods [7] = AndroidJNI.GetStaticMethodID (classID, "showBrowser", "(Ljava/lang/String;)V");

			methods [8] = AndroidJNI.GetStaticMethodID (classID, "share", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V");

			methods [9] = AndroidJNI.GetStaticMethodID (classID, "getLibBuildDate", "()I");

			methods [10] = AndroidJNI.GetStaticMethodID (classID, "getVerbose", "()Z");

			methods [11] = AndroidJNI.GetStaticMethodID (classID, "getAndroidSDKVersion", "()I");

			methods [12] = AndroidJNI.GetStaticMethodID (classID, "getUniqueID", "()Ljava/lang/String;");

			
			methods [13] = AndroidJNI.GetStaticMethodID (classID, "kryp", "(Ljava/lang/String;)Ljava/lang/String;");

			methods [14] = AndroidJNI.GetStaticMethodID (classID, "dkryp", "(Ljava/lang/String;)Ljava/lang/String;");


			
			
			// getDebug can run here only because slot 3 has already been filled above.
			DEBUG				= Core.getDebug ();
			PrivateHandler.handler	= handler;
			
			CreateEventHandler ();
		}


		public static GameObject CreateEventHandler () {

			// The lookup by name comes first, so repeated calls return the same object instead of
			// adding another. An object that is found gets no component added here.
			GameObject obj = GameObject.Find ("AndroidEventHandler");
			if(obj == null){
				 
				obj = new GameObject ("AndroidEventHandler");
				obj.AddComponent<PrivateHandler> ();
				// Keeps the object and its PrivateHandler alive across scene loads.
				UnityEngine.Object.DontDestroyOnLoad( obj );
			}


			return obj;
		}





				
		public static string getPackageName () {

			return AndroidJNI.CallStaticStringMethod (classID, methods [0], noArgs);
		}

		public static bool getDebug () {

			return AndroidJNI.CallStaticBooleanMethod (classID, methods [3], noArgs);
		}




		public static void showGooglePlayGamePage () {
			
			AndroidJNI.CallStaticVoidMethod (classID, methods [6], noArgs);			
		}


		public static void showBrowser (string url) {

			jvalue[] args = new jvalue[1];
			args [0].l = AndroidJNI.NewStringUTF (url);
			
			
			AndroidJNI.CallStaticVoidMethod (classID, methods [7], args);			
		}


		public static void share (string msg, string subject, string title) {
						
			jvalue[] args = new jvalue[3];
			args [0].l = AndroidJNI.NewStringUTF (msg);
			args [1].l = AndroidJNI.NewStringUTF (subject);
			args [2].l = AndroidJNI.NewStringUTF (title);

			
			AndroidJNI.CallStaticVoidMethod (classID, methods [8], args);
		}


		public static int getAndroidSDKVersion () {

			return AndroidJNI.CallStaticIntMethod (classID, methods [11], noArgs);
		}


		public static string getUniqueID () {

			return AndroidJNI.CallStaticStringMethod (classID, methods [12], noArgs);
		}


		/// <summary>
		/// Property form of getUniqueID; each read makes a fresh JNI call, and nothing is cached.
		/// </summary>
		public static string deviceUniqueIdentifier {

			get { return getUniqueID (); }
		}


		/// <summary>
		/// The Java side has no method for this: an Amazon device is one whose model name begins
		/// with "Amazon".
		/// </summary>
		public static bool IsAmazon () {

			return SystemInfo.deviceModel.StartsWith ("Amazon");
		}


		/// <summary>
		/// Puts the screen back to full screen, for example after the keyboard closes; the Java side
		/// has no method for it.
		/// </summary>
		public static void SetFullScreenAsync () {

			Screen.fullScreen = true;
		}

	}

}
