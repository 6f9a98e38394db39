/*
 * Calls static void methods of a Java class through JNI. The class and eight method IDs are looked
 * up once in the static constructor. After that, each wrapper invokes its method by index. The
 * no-argument wrappers pass a shared empty argument array, and the one string wrapper builds a
 * Java string for its call and frees it afterwards.
 */
using System;

using UnityEngine;

namespace AndroidPlugin {
	/// <summary>
	/// Method IDs are resolved once when the type is first used. Rating prompts and app-of-the-day
	/// results are reported back through the Zalrivia_ callbacks.
	/// </summary>
	public class Zalrivia {


		/// <summary>
		/// Method IDs by index. Each wrapper's index must match the name and JNI signature set in
		/// the static constructor; for example, index 5 takes one String and returns void.
		/// </summary>
		static IntPtr[] methods;
		
		/// <summary>
		/// Shared by every no-argument call and never written, so one empty array serves them all.
		/// </summary>
		static jvalue[] noArgs = new jvalue[0];
		
		static IntPtr classID = IntPtr.Zero;


		

		static Zalrivia () {


			classID = AndroidJNI.FindClass ("up/Zalrivia");
			
			
			// Eight slots, filled in the same order the wrappers index them.
			methods = new IntPtr[8];

			methods [0] = AndroidJNI.GetStaticMethodID (classID, "showAbout", "(Ljava/lang/String;Ljava/lang/String;)V");
			methods [1] = AndroidJNI.GetStaticMethodID (classID, "showMoreGames", "()V");

			methods [2] = AndroidJNI.GetStaticMethodID (classID, "showOtherGames", "()V");

			methods [3] = AndroidJNI.GetStaticMethodID (classID, "showNews", "()V");


			methods [4] = AndroidJNI.GetStaticMethodID (classID, "sendAppOfTheDay", "()V");

			methods [5] = AndroidJNI.GetStaticMethodID (classID, "logAppOfDayClick", "(Ljava/lang/String;)V");


			methods [6] = AndroidJNI.GetStaticMethodID (classID, "showAsk4Rate", "()V");

			methods [7] = AndroidJNI.GetStaticMethodID (classID, "startAsk4Rate", "()V");


		}
		



		public static void showMoreGames () {

			AndroidJNI.CallStaticVoidMethod (classID, methods [1], noArgs);			
		}


		
		public static void showOtherGames () {

			AndroidJNI.CallStaticVoidMethod (classID, methods [2], noArgs);			
		}




		public static void showNews () {

			AndroidJNI.CallStaticVoidMethod (classID, methods [3], noArgs);			
		}





		/// <summary>
		/// The result arrives later through Zalrivia_AppOfTheDayReady with a key string.
		/// </summary>
		public static void sendAppOfTheDay () {

			AndroidJNI.CallStaticVoidMethod (classID, methods [4], noArgs);			
		}



		public static void logAppOfDayClick (string idstr) {	
						
			jvalue[] args = new jvalue[1];
			// The Java string is a JNI local reference. It is released right after the call so
			// that repeated clicks do not pile up references.
			args [0].l = AndroidJNI.NewStringUTF (idstr);

			AndroidJNI.CallStaticVoidMethod (classID, methods [5], args);			
			AndroidJNI.DeleteLocalRef (args [0].l);
		}



		public static void showAsk4Rate () {
						
			AndroidJNI.CallStaticVoidMethod (classID, methods [6], noArgs);			
		}
		


		public static void startAsk4Rate () {
						
			AndroidJNI.CallStaticVoidMethod (classID, methods [7], noArgs);			
		}



				

	}

}
