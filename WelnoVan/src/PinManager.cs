using UnityEngine;
using System.Collections;

public class PinManager : MonoBehaviour {
	
	// Liste des Pins
	public GameObject[] pins;
	public GameObject[] pinLights;
	
	public int MovingCount;
	public int PinUpCount;
	
	// Liste des quilles debout après le lancer
	public ArrayList pinsUpNumbers;
	
	// Forcer le changement d'état au bout de X second
	bool forceStop;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	// fonction pour savoir si oui ou non il y a des quilles encore en train de bouger
	public bool isMovingPins () {
		
		// A pending forced stop is consumed here: the first call after the freeze coroutine
		// reports "not moving" once, then normal checks resume.
		if (forceStop) {
				forceStop = false;
				return false;
			}
		
		// Reset each call so the count reflects only this frame's sleeping state.
		MovingCount = 0;
		
		// on boucle dans la liste de quilles
		for (int i = 0 ; i < pins.Length ; i++) {
			// si la quille i existe
			if (pins[i] != null && !pins[i].GetComponent<Rigidbody>().IsSleeping() ) {
				// si la quille ne dort pas, elle bouge, donc on incrémente
				MovingCount++;
			}
			
		}
	
		// si il y a au moins 1 quille qui bouge
		if (MovingCount > 0) {
			return true;
		} else {
			return false;
		}
	}
	
	// compte le nombre de pin debouts
	public int countPinUp() {
		PinUpCount = 0;
		// Rebuilt on every call, so it lists only pins standing at the time of this count.
		pinsUpNumbers = new ArrayList();
		
		// on boucle la liste de quilles
		for (int i = 0 ; i < pins.Length ; i++) {
			// si la quille existe
			if (pins[i] != null) {
				// si la quille n'est pas couchée
				if (!pins[i].GetComponent<Pin>().hasFall() ) {
					// on increment le nombre de pin up
					this.pinsUpNumbers.Add(pins[i].GetComponent<Pin>().pinNumber);
					PinUpCount++;
				} else {
					// Fallen pins keep their slot but lose their light; pinLights must be
					// index-aligned with pins.
					pinLights[i].SetActiveRecursively(false);
				}
				
			}
		}
		
		// on retourne le nombre de pin debouts
		return PinUpCount;
	}
	
	// éteint les lumieres des quilles qui n'existent plus
	public void setLights () {
		
		// on boucle la liste de quilles
		for (int i = 0 ; i < pins.Length ; i++) {
			// si la quille n'existe plus
			if (pins[i] == null) {
				// on éteind la lumière associée
				pinLights[i].SetActiveRecursively(false);
			}
		}
	}
	
	public void StopPin() {
		for (int i = 0 ; i < pins.Length ; i++) {
			// Every slot must hold a pin here; a null entry would throw, unlike the other loops.
			pins[i].SendMessage("StopPin");
		}
	}
	
	
	public void autoDestructVelocity() {
		StartCoroutine("autoDestructVelocityThread");
	}
	
	
	/// <summary>
	/// Waits 4 seconds, then freezes all remaining pins so a slowly rolling pin cannot keep the
	/// throw open.
	/// </summary>
	private IEnumerator autoDestructVelocityThread() {
		// on attend 4 secondes
		yield return new WaitForSeconds(4);
		
		// si le jeu est en pause, on recommence plus tard
		if (MainCameraGame.instance.isPaused) {
			// While paused, a fresh 4-second wait is started and this run ends without setting
			// forceStop.
			StartCoroutine(autoDestructVelocityThread());
			yield break;
		} else {
			
			for (int i= 0; i < pins.Length; i++) {
				if (pins[i]!=null) {
					pins[i].GetComponent<Rigidbody>().useGravity=false;
					pins[i].GetComponent<Rigidbody>().Sleep();
					pins[i].GetComponent<Rigidbody>().velocity = Vector3.zero;
				}
				
			}
			
		}
		
		// Reached only after the freeze, so isMovingPins returns false once even if a Rigidbody
		// wakes again.
		forceStop = true;
		
	}
}
