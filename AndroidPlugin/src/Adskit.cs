/*
 * Wraps static methods of a Java ad class behind C# calls made through JNI. The static constructor
 * looks up the class and caches its method IDs in a fixed array once, before any member is first
 * used. Each public method then packs its arguments into a jvalue array and invokes one cached ID
 * by slot index, so the slot order must match the signatures looked up here.
 */
using System;

using UnityEngine;

namespace AndroidPlugin {
	public class Adskit {

		public enum AdType {
			BANNER = 1,
			SQUARE = 2,
			LEADERBOARD = 3,
			LARGEBANNER = 4
		}


		/// <summary>
		/// Each value is a single bit, so positions combine with bitwise OR: TOP |
		/// CENTER_HORIZONTAL is 2 | 32 = 34, sent to Java as one int.
		/// </summary>
		public enum AdPos {
			LEFT = 1 << 0,
			TOP = 1 << 1,
			RIGHT = 1 << 2,
			BOTTOM = 1 << 3,
			CENTER_VERTICAL = 1 << 4,
			CENTER_HORIZONTAL = 1 << 5,
			CENTER = 1 << 6
		}



		/// <summary>
		/// Slots are fixed by index: 0 and 1 are the two addAdView overloads, 2 is show, 3 is hide
		/// and 4 is move.
		/// </summary>
		static IntPtr[] methods = new IntPtr[5];

		static IntPtr classID = IntPtr.Zero;


		static Adskit () {


			classID = AndroidJNI.FindClass ("up/Adskit");

			
			// The two addAdView lookups differ only in their JNI signature, with three arguments
			// here and four in slot 1.
			methods [0] = AndroidJNI.GetStaticMethodID (classID, "addAdView", "(Ljava/lang/String;II)V");
			methods [1] = AndroidJNI.GetStaticMethodID (classID, "addAdView", "(Ljava/lang/String;III)V");
			methods [2] = AndroidJNI.GetStaticMethodID (classID, "showAds", "(I)V");
			methods [3] = AndroidJNI.GetStaticMethodID (classID, "hideAds", "(I)V");

			methods [4] = AndroidJNI.GetStaticMethodID (classID, "moveAds", "(II)V");
}




		/// <summary>
		/// The id becomes a new Java string and each enum becomes its underlying int, so SQUARE is
		/// sent as 2.
		/// </summary>
		public static void addAdView (string id, AdType type, AdPos align) {
						

			jvalue[] args = new jvalue[3];
			args [0].l = AndroidJNI.NewStringUTF (id);
			args [1].i = (int)type;
			args [2].i = (int)align;

			AndroidJNI.CallStaticVoidMethod (classID, methods [0], args);

			

		}


		/// <summary>
		/// Uses slot 1, whose signature takes a string and three ints: id, provider, type and
		/// position, with the game's enums.
		/// </summary>
		public static void addAdView (string id, global::AdProvider provider, global::AdType type, global::AdPos position) {

			jvalue[] args = new jvalue[4];
			args [0].l = AndroidJNI.NewStringUTF (id);
			args [1].i = (int)provider;
			args [2].i = (int)type;
			args [3].i = (int)position;

			AndroidJNI.CallStaticVoidMethod (classID, methods [1], args);
		}


			

		public static void showAds (int index) {
			

			jvalue[] args = new jvalue[1];
			args [0].i = index;

			AndroidJNI.CallStaticVoidMethod (classID, methods [2], args);
		}
		

		public static void hideAds (int index) {

			jvalue[] args = new jvalue[1];
			args [0].i = index;	

			AndroidJNI.CallStaticVoidMethod (classID, methods [3], args);
		}

		
	}

}
