/*
 * Turns touch gestures into a bowling throw. Pressing a finger down starts tracking, moving over
 * swipeObject marks it touched, and lifting records the aim point. An upward swipe faster than 200
 * after a touch then pushes the ball with a force built by GetSpeed and GetAngle. A drag that
 * starts on BowlingBall slides it sideways within limits. The throw and drag handlers return early
 * while ballIsRolling is set or the game is over, and this class never clears ballIsRolling. Taps,
 * double taps and long presses only emit particles on their target objects.
 */
using UnityEngine;

public class GestureScript : MonoBehaviour {
	public GameObject longPressObject;
	public GameObject tapObject;
	public GameObject doubleTapObject;
	public GameObject swipeObject;
	public GameObject BowlingBall;
	public bool ballIsRolling;
	/// <summary>
	/// -1 means no finger is tracked; only one finger drives a throw at a time.
	/// </summary>
	int moveFingerIndex = -1;
	Vector3 moveStartPosition;
	Vector3 moveEndPosition;
	Vector3 moveTouchedPosition;
	/// <summary>
	/// Set once the tracked finger passes over swipeObject. A launch requires it, and it is cleared
	/// after a launch or after any swipe that is not upward.
	/// </summary>
	bool touchedObject;
	Vector3 worldAngle;
	
	float ballSpeed;
	
	float flickLength;
	/// <summary>
	/// Starts at 5 and GetSpeed resets it to 5; this class changes it nowhere else.
	/// </summary>
	float flickTime = 5f;
	
	float ballVelocity;
	
	/// <summary>
	/// -1 when no drag on BowlingBall is in progress.
	/// </summary>
	int dragFingerIndex = -1;
	/// <summary>
	/// Subscribes to static gesture events. OnDisable removes each handler, so a disabled object
	/// stops receiving gestures.
	/// </summary>
	void OnEnable ()
	{
		FingerGestures.OnFingerLongPress += FingerGestures_OnFingerLongPress;
		FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
		FingerGestures.OnFingerDoubleTap += FingerGestures_OnFingerDoubleTap;
		FingerGestures.OnFingerSwipe += FingerGestures_OnFingerSwipe;
		FingerGestures.OnFingerDragBegin += FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerDragMove += FingerGestures_OnFingerDragMove;
		FingerGestures.OnFingerDragEnd += FingerGestures_OnFingerDragEnd;
		FingerGestures.OnFingerDown += FingerGestures_OnFingerDown;
		FingerGestures.OnFingerUp += FingerGestures_OnFingerUp;
		FingerGestures.OnFingerMoveBegin += FingerGestures_OnFingerMoveBegin;
		FingerGestures.OnFingerMove += FingerGestures_OnFingerMove;
		FingerGestures.OnFingerMoveEnd += FingerGestures_OnFingerMoveEnd;
	}
	
	void OnDisable ()
	{
		FingerGestures.OnFingerLongPress -= FingerGestures_OnFingerLongPress;
		FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
		FingerGestures.OnFingerDoubleTap -= FingerGestures_OnFingerDoubleTap;
		FingerGestures.OnFingerSwipe -= FingerGestures_OnFingerSwipe;
		FingerGestures.OnFingerDragBegin -= FingerGestures_OnFingerDragBegin;
		FingerGestures.OnFingerDragMove -= FingerGestures_OnFingerDragMove;
		FingerGestures.OnFingerDragEnd -= FingerGestures_OnFingerDragEnd;
		FingerGestures.OnFingerDown -= FingerGestures_OnFingerDown;
		FingerGestures.OnFingerUp -= FingerGestures_OnFingerUp;
		FingerGestures.OnFingerMoveBegin -= FingerGestures_OnFingerMoveBegin;
		FingerGestures.OnFingerMove -= FingerGestures_OnFingerMove;
		FingerGestures.OnFingerMoveEnd -= FingerGestures_OnFingerMoveEnd;
	}
	
	void FingerGestures_OnFingerDown (int fingerIndex, Vector2 fingerPos)
	{
		if(ballIsRolling || ScoreManager.instance.GameIsOver){
			return;			
		}
		
		if (moveFingerIndex == -1) {
			// we don't want to change the moving finger while moving!
			moveFingerIndex = fingerIndex;
			moveStartPosition = fingerPos;
		}
	}
	
	void FingerGestures_OnFingerUp (int fingerIndex, Vector2 fingerPos, float timeHeldDown)
	{
		if(ballIsRolling || ScoreManager.instance.GameIsOver){
			return;			
		}
		
		// Only the finger that started tracking can end it. Its lift position becomes the aim
		// point used by GetAngle.
		if (moveFingerIndex == fingerIndex) {
			// End of the movement
			moveEndPosition = fingerPos;
			moveFingerIndex = -1;
		}
	}
	
	void FingerGestures_OnFingerMoveBegin (int fingerIndex, Vector2 fingerPos)
	{
	}
	
	void FingerGestures_OnFingerMove (int fingerIndex, Vector2 fingerPos)
	{
		if(ballIsRolling || ScoreManager.instance.GameIsOver){
			return;			
		}
		
		// Raycasts from the finger on each move until it first hits swipeObject; after that the
		// raycast is skipped.
		if (moveFingerIndex == fingerIndex && !touchedObject) {
			GameObject obj = PickObject (fingerPos);
			if (obj == swipeObject) {
				touchedObject = true;
				moveTouchedPosition = fingerPos;
			}
		}
	}
	
	void FingerGestures_OnFingerMoveEnd (int fingerIndex, Vector2 fingerPos)
	{
	}
	
	void FingerGestures_OnFingerLongPress (int fingerIndex, Vector2 fingerPos)
	{
		if (CheckSpawnParticles (fingerPos, longPressObject)) {
		}
	}
	
	void FingerGestures_OnFingerTap (int fingerIndex, Vector2 fingerPos)
	{
		if (CheckSpawnParticles (fingerPos, tapObject)) {
		}
	}
	
	void FingerGestures_OnFingerDoubleTap (int fingerIndex, Vector2 fingerPos)
	{
		if (CheckSpawnParticles (fingerPos, doubleTapObject)) {
		}
	}
	
	void FingerGestures_OnFingerSwipe (int fingerIndex, Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
	{
		if(ballIsRolling || ScoreManager.instance.GameIsOver){
			return;			
		}
		
		// A launch needs an upward direction, a velocity over 200 and a prior touch. The force is
		// the aim point times ballSpeed times 7, and since ballSpeed is negative, it points
		// opposite to the aim vector.
		if (direction == FingerGestures.SwipeDirection.Up && velocity > 200f && touchedObject) {
			MainCameraGame.instance.launchedBall = true;
			swipeObject.GetComponent<Rigidbody>().freezeRotation = false;
			GetSpeed();
			GetAngle();
			swipeObject.GetComponent<Rigidbody>().AddForce(new Vector3(worldAngle.x * ballSpeed, worldAngle.y * ballSpeed, worldAngle.z * ballSpeed)*7);
			swipeObject.GetComponent<Ballscript>().playBallRolling();
			ballIsRolling = true;
			touchedObject = false;
		}
		// A sideways or downward swipe cancels the touch, so the finger must pass over the ball
		// again before it can launch.
		if(direction != FingerGestures.SwipeDirection.Up){
			touchedObject = false;
		}
	}
	
	private void GetSpeed ()
	{
		// Worked through: 90 / (90 - 5) ≈ 1.0588, times 30 ≈ 31.76, then minus 1.65 times itself
		// gives ≈ -20.65. With these fixed inputs the result is always about -20.65.
		flickLength = 90f;
		if (flickTime > 0) {
			ballVelocity = flickLength / (flickLength - flickTime);
		}
	
	
		ballSpeed = ballVelocity * 30f;

		ballSpeed = ballSpeed - ( ballSpeed  * 1.65f );

		// Caps the speed at 33 in the negative direction; with the inputs above this is not
		// reached.
		if( ballSpeed <= -33){
			ballSpeed = -33;
		}
		
		flickTime = 5f;
	
	}
	
	private void GetAngle ()
	{
		// Unprojects the finger-up point through CameraManager's main camera at depth
		// (nearClipPlane - 100) × 1.8. For example, a near plane of 0.3 gives a depth of -179.46.
		worldAngle = CameraManager.getCamera(CameraManager.enumCamera.MainCamera).ScreenToWorldPoint (new Vector3 (moveEndPosition.x, moveEndPosition.y, ((CameraManager.getCamera(CameraManager.enumCamera.MainCamera).nearClipPlane - 100f) * 1.8f)));
	}
	
	void FingerGestures_OnFingerDragBegin (int fingerIndex, Vector2 fingerPos, Vector2 startPos)
	{
		if(ballIsRolling || ScoreManager.instance.GameIsOver){
			return;			
		}
		
		// A drag counts only if it starts on the ball itself.
		GameObject obj = PickObject (startPos);
		if (obj == BowlingBall) {
			dragFingerIndex = fingerIndex;
		}
	}
	
	void FingerGestures_OnFingerDragMove (int fingerIndex, Vector2 fingerPos, Vector2 delta)
	{
		if (ballIsRolling || ScoreManager.instance.GameIsOver) {
			return;			
		}
		
		if (fingerIndex == dragFingerIndex) {
			// The screen delta is divided by 100 to get world units. The move is applied only if
			// the new x stays strictly between -0.85 and 0.9, and a step that would pass a limit
			// is dropped rather than clamped. For example, x 0.85 with delta 10 gives 0.95, so the
			// ball stays put.
			if((BowlingBall.transform.position.x + delta.x/100) > -0.85f){
				if((BowlingBall.transform.position.x + delta.x/100) < 0.9f){
					BowlingBall.transform.position = new Vector3(BowlingBall.transform.position.x + delta.x/100, BowlingBall.transform.position.y, BowlingBall.transform.position.z);
				}
			}
		}
	}
	
	void FingerGestures_OnFingerDragEnd (int fingerIndex, Vector2 fingerPos)
	{
		if(ballIsRolling || ScoreManager.instance.GameIsOver){
			return;			
		}
		
		if (fingerIndex == dragFingerIndex) {
			dragFingerIndex = -1;
		}
	}
	
	/// <summary>
	/// Emits particles and returns true only when the raycast hits requiredObject. A null
	/// requiredObject never matches because of the null check.
	/// </summary>
	bool CheckSpawnParticles (Vector2 fingerPos, GameObject requiredObject)
	{
		GameObject obj = PickObject (fingerPos);
		if (obj != null && obj == requiredObject) {
			SpawnParticles (obj);
			return true;
		}
		return false;
	}
	
	void SpawnParticles (GameObject obj)
	{
		// spawn some particles
		ParticleEmitter emitter = obj.GetComponentInChildren<ParticleEmitter>();
		if (emitter) {
			emitter.Emit();
		}
	}
	
	/// <summary>
	/// Intersects the screen ray with the z = 0 plane, where dist is how far along the ray z
	/// reaches zero. A ray parallel to that plane divides by zero and gives an infinite or NaN
	/// point.
	/// </summary>
	public static Vector3 GetWorldPos (Vector2 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay (screenPos);
		float dist = -ray.origin.z / ray.direction.z;
		return ray.GetPoint (dist);
	}
	
	/// <summary>
	/// Returns the object of the first collider hit by a ray from Camera.main, or null when nothing
	/// is hit. This uses Camera.main, not CameraManager's MainCamera.
	/// </summary>
	public static GameObject PickObject (Vector2 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay (screenPos);
		RaycastHit hit;
		if (Physics.Raycast (ray, out hit)) {
			return hit.collider.gameObject;
		}
		
		return null;
	}
}
