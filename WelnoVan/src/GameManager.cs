/*
 * Stores the first GameManager to run Start as the static instance. Later ones leave it unchanged,
 * though the public setter can replace it.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
		private static GameManager _instance;

		public static GameManager instance {
				get {
						return _instance;
				}
				set {
						_instance = value;
				}
		}
	
		void Start ()
		{
				if (_instance == null) {

						_instance = this;
				}
		}
	
		void Update ()
		{	
		}
}
