/*
 * Looks up the Java analytics class and two static method IDs once, in the static constructor.
 * trackAndDispatch sends a page name as a Java string to slot 1 and returns the Java boolean
 * unchanged.
 */
using System;

using UnityEngine;

namespace AndroidPlugin {
	public class Analytics {


		static IntPtr[] methods = new IntPtr[2];

		static IntPtr classID = IntPtr.Zero;


		static Analytics () {


			classID = AndroidJNI.FindClass ("up/Analytics");


			methods [0] = AndroidJNI.GetStaticMethodID (classID, "track", "(Ljava/lang/String;)Z");
			methods [1] = AndroidJNI.GetStaticMethodID (classID, "trackAndDispatch", "(Ljava/lang/String;)Z");

}
		
	



		public static bool trackAndDispatch (string page) {
			

			jvalue[] args = new jvalue[1];
			args [0].l = AndroidJNI.NewStringUTF (page);

			return AndroidJNI.CallStaticBooleanMethod (classID, methods [1], args);
		}

		

	}

}
