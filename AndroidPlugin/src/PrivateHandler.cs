/*
 * Receives callbacks from the Java side and forwards them to the game. PrivateHandler sits on the
 * AndroidEventHandler object that Core creates. Each of its public methods takes one string, logs
 * it when Core.DEBUG is set, and calls the matching method on the static EventHandler set by
 * Core.Initialize; when none is set, the call is skipped. Simple events pass the string through or
 * drop it. Data-carrying events arrive as Base64 and are decoded by RawStreamReader into
 * little-endian ints, length-prefixed strings and byte arrays read in a fixed order.
 */
using System;
using System.IO;
using System.Collections.Generic;

using UnityEngine;

namespace AndroidPlugin {


	/// <summary>
	/// Every member is abstract, so a subclass must implement all of them, even the events it
	/// ignores.
	/// </summary>
	public abstract class EventHandler {


		public abstract void Zalrivia_onAsk4RateClickYes ();
		public abstract void Zalrivia_onAsk4RateClickNeverAgain ();
		public abstract void Zalrivia_onAsk4RateClickLater ();
		public abstract void Zalrivia_AppOfTheDayReady (String key);



		public abstract void GameServices_onSignInFailed ();
		public abstract void GameServices_onSignInSucceeded ();
		
		public abstract void GameServices_onStateConflict (int stateKey, string resolvedVersion, byte[] localData, byte[] serverData);
		
		public abstract void GameServices_onStateLoaded (int statusCode, int stateKey, byte[] data);
		
		public abstract void GameServices_onAchievementsLoaded (int statusCode, List<GameServices.Achievement> data);




		public abstract void Inapp_onBillingSupported (string yesNo);
		public abstract void Inapp_onEmptyOrder ();
		public abstract void Inapp_onPurchaseOk (string itemId);
		public abstract void Inapp_onPurchaseNOK (string itemId);
		public abstract void Inapp_onPurchaseRefunded (string itemId);
	}




	class PrivateHandler : MonoBehaviour {

		/// <summary>
		/// Static, so it is shared by all instances and can be set before any instance exists;
		/// while it is null, events are logged but dropped.
		/// </summary>
		public static EventHandler handler;		

		
		public	PrivateHandler () {}

	
		static  PrivateHandler () {}



		/// <summary>
		/// The string argument is only logged; the game's handler receives no parameters.
		/// </summary>
		public void Zalrivia_onAsk4RateClickYes (string param) {
			if(Core.DEBUG) Debug.Log(">> Zalrivia_onAsk4RateClickYes : " + param);		
			if(handler != null)	handler.Zalrivia_onAsk4RateClickYes ();
		}

		public void Zalrivia_onAsk4RateClickNeverAgain (string param) {
			if(Core.DEBUG) Debug.Log(">> Zalrivia_onAsk4RateClickNeverAgain : " + param);		
			if(handler != null)	handler.Zalrivia_onAsk4RateClickNeverAgain ();
		}

		public void Zalrivia_onAsk4RateClickLater (string param) {
			if(Core.DEBUG) Debug.Log(">> Zalrivia_onAsk4RateClickLater : " + param);		
			if(handler != null)	handler.Zalrivia_onAsk4RateClickLater ();
		}
				
		public void Zalrivia_AppOfTheDayReady (string param) {
			if(Core.DEBUG) Debug.Log(">> Zalrivia_AppOfTheDayReady : " + param);		
			if(handler != null)	handler.Zalrivia_AppOfTheDayReady (param);
		}



		
		
		
		
		
		public void GameServices_onSignInFailed (string param) {
			if(Core.DEBUG) Debug.Log(">> GameServices_onSignInFailed : " + param);		
			if(handler != null)	handler.GameServices_onSignInFailed ();
		}



		
		
		public void GameServices_onSignInSucceeded (string param) {
			if(Core.DEBUG) Debug.Log(">> GameServices_onSignInSucceeded : " + param);		
			if(handler != null)	handler.GameServices_onSignInSucceeded ();
		}





		
		
		public void GameServices_onStateConflict (string param) {
			// Logs the length rather than the content, because the payload is Base64-encoded
			// binary.
			if(Core.DEBUG) Debug.Log(">> GameServices_onStateConflict : " + param.Length);		
			// Fields are read in this fixed order: int key, string version, then the local and the
			// server byte arrays. A length of zero or below yields null for an array.
			using(RawStreamReader dis = new RawStreamReader(param)) {

				int stateKey = dis.ReadInt32 ();
				string resolvedVersion = dis.ReadString ();
				byte[] localData = dis.ReadByteArray ();
				byte[] serverData = dis.ReadByteArray ();
				
				dis.Close ();

				// The arrays were copied out of the stream into new buffers, so the handler may
				// keep them after the reader is disposed.
				if(handler != null)	handler.GameServices_onStateConflict (stateKey, resolvedVersion, localData, serverData);			
			}		
		}

		
		
		
		public void GameServices_onStateLoaded (string param) {
			if(Core.DEBUG) Debug.Log(">> GameServices_onStateLoaded + " + param.Length);		
			using(RawStreamReader dis = new RawStreamReader (param)) {

				// The layout is status code, then state key, then a length-prefixed byte array.
				int statusCode = dis.ReadInt32 ();
				int stateKey = dis.ReadInt32 ();
				byte[] data = dis.ReadByteArray ();

				dis.Close ();

				if(handler != null)	handler.GameServices_onStateLoaded (statusCode, stateKey, data);
			}
		}

		
		
		
		public void GameServices_onAchievementsLoaded (string param) {
			if(Core.DEBUG) Debug.Log(">> GameServices_onAchievementsLoaded : " + param.Length);

			List<GameServices.Achievement> list = new List<GameServices.Achievement>();
			
			using(RawStreamReader dis = new RawStreamReader (param)) {


				int statusCode = dis.ReadInt32 ();

				// size is the number of records that follow; zero or a negative value leaves the
				// list empty.
				int size = dis.ReadInt32 ();

				for (int i = 0; i < size; i++) {
					GameServices.Achievement achievement = new GameServices.Achievement();
					achievement.id = dis.ReadString ();
					achievement.name = dis.ReadString ();
					achievement.description = dis.ReadString ();
					achievement.type = (GameServices.Achievement.Type)dis.ReadInt32 ();
					achievement.state = (GameServices.Achievement.State)dis.ReadInt32 ();
					// Only incremental records carry the two step ints after state. A standard
					// record is three strings plus 8 bytes, and an incremental one adds 8 more;
					// reading the extra ints for a standard record would shift every later field.
					if(achievement.type == GameServices.Achievement.Type.TYPE_INCREMENTAL) {
						achievement.totalSteps = dis.ReadInt32 ();
						achievement.currentSteps = dis.ReadInt32 ();
					}
					
					list.Add (achievement);
				}

				dis.Close ();
				
				if(handler != null)	handler.GameServices_onAchievementsLoaded (statusCode, list);
			}
		}






		public void Inapp_onBillingSupported (string param) {
			if(Core.DEBUG) Debug.Log(">> Inapp_onBillingSupported : " + param);		
			if(handler != null)	handler.Inapp_onBillingSupported (param);
		}




		public void Inapp_onEmptyOrder (string param) {
			if(Core.DEBUG) Debug.Log(">> Inapp_onEmptyOrder : " + param);		
			if(handler != null)	handler.Inapp_onEmptyOrder ();		
		}




		public void Inapp_onPurchaseOk (string param) {
			if(Core.DEBUG) Debug.Log(">> Inapp_onPurchaseOk : " + param);		
			if(handler != null)	handler.Inapp_onPurchaseOk (param);		
		}
				



		public void Inapp_onPurchaseNOK (string param) {
			if(Core.DEBUG) Debug.Log(">> Inapp_onPurchaseNOK : " + param);		
			if(handler != null)	handler.Inapp_onPurchaseNOK (param);		
		}



	    public void Inapp_onPurchaseRefunded (string param) {
			if(Core.DEBUG) Debug.Log(">> Inapp_onPurchaseRefunded : " + param);		
			if(handler != null)	handler.Inapp_onPurchaseRefunded (param);		
	    }
		
		

	}




	/// <summary>
	/// A binary reader over the Base64-decoded bytes of a callback payload; the constructor throws
	/// FormatException on invalid Base64 input.
	/// </summary>
	class RawStreamReader : MemoryStream {
		
		public  RawStreamReader (string base64) : base(Convert.FromBase64String (base64)) {}
		
		
		public int ReadInt32 () {
			// Reads little-endian. For example, bytes 01 02 00 00 give 1 | 2 << 8 = 513.
			return  ((ReadByte () & 0xFF)) |
				((ReadByte () << 8)) |
				((ReadByte () << 16)) |
				((ReadByte () << 24));
		}
		
		
		/// <summary>
		/// Reads a 4-byte length, then that many UTF-8 bytes. A length of 3 followed by 61 62 63
		/// gives "abc"; a length of zero or below returns string.Empty without reading further.
		/// </summary>
		public string ReadString () {
			
			int strSize = ReadInt32 ();
			
			if(strSize > 0) {
				byte[] rawData = new byte[strSize];
				Read (rawData, 0, strSize);
				return System.Text.Encoding.UTF8.GetString (rawData);
			}
			
			return string.Empty;
		}
		
		
		
		public byte[] ReadByteArray () {
			
			int size = ReadInt32 ();
			return ReadBytes (size);
		}

		
		
		/// <summary>
		/// Returns null rather than an empty array when size is zero or below, so callers receiving
		/// byte data must handle null.
		/// </summary>
		public byte[] ReadBytes (int size) {
			
			if(size > 0) {
				byte[] buffer = new byte[size];
				Read (buffer, 0, size);
				return buffer;
			}
			return null;
		}
	}

}
