/*
 * Finds the Java in-app billing class and caches three static method IDs in its static
 * constructor. Purchase and restore requests return nothing, and their outcomes arrive through the
 * Inapp_ callbacks on PrivateHandler.
 */
using System;

using UnityEngine;

namespace AndroidPlugin {
	public class Inapp {

		static IntPtr[] methods;
		
		static jvalue[] noArgs = new jvalue[0];
		
		static IntPtr classID = IntPtr.Zero;



		
		static Inapp () {

			classID = AndroidJNI.FindClass ("up/Inapp");
			
			
			methods = new IntPtr[3];

			methods [0] = AndroidJNI.GetStaticMethodID (classID, "requestBillingSupported", "()V");

			methods [1] = AndroidJNI.GetStaticMethodID (classID, "requestPurchase", "(Ljava/lang/String;)V");
			
			methods [2] = AndroidJNI.GetStaticMethodID (classID, "requestRestoreTransactions", "()V");

	
		}





		/// <summary>
		/// The item id is sent as a Java string. The result is reported through Inapp_onPurchaseOk
		/// or Inapp_onPurchaseNOK, each carrying an item id.
		/// </summary>
		public static void requestPurchase (string itemid) {
			
			jvalue[] args = new jvalue[1];
			args [0].l = AndroidJNI.NewStringUTF (itemid);
			
			
			AndroidJNI.CallStaticVoidMethod (classID, methods [1], args);

		}


		public static void requestRestoreTransactions () {
			
			AndroidJNI.CallStaticVoidMethod (classID, methods [2], noArgs);
			
		}



	}


	
}
