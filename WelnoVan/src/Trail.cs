/*
 * Moves a TrailRenderer object to follow the finger whose fingerId matches touchID. Screen
 * positions are turned into world space through the camera on the root's first child. Each frame,
 * Update stops early while the game is paused or cannot be paused, once a ball is launched, or
 * while DontRecord is set. Otherwise the object snaps to the finger, and the widths shrink toward
 * zero whenever the finger is still or no touch exists.
 */
using UnityEngine;
 
public class Trail : MonoBehaviour 
{
    /// <summary>
    /// A value of -1 means no finger is assigned, and Start then deactivates the object.
    /// </summary>
    public int touchID = -1;

    private Transform trail;
    private Camera cam;

    public bool DontRecord;

    #region Monobehaviour
    private Vector3 lastPos;
   
    void Start()
    {
        if (touchID == -1)
            gameObject.SetActive(false);

        else
        {
            Input.multiTouchEnabled = true;
            trail = transform;

            cam = trail.root.GetChild(0).GetComponent<Camera>();
            // From here on, Update only overwrites x and y, so this local z of 10 stays in place.
            trail.localPosition = new Vector3(0, 0, 10);
        }   
    }
    
    void Update()
    {
        if (MainCameraGame.instance.isPaused || !MainCameraGame.instance.canPauseGame || MainCameraGame.instance.launchedBall)
            return;

        if (DontRecord)
            return;

        // On the press frame, the trail jumps to the finger and both widths reset to 0.1, so a new
        // stroke starts at full width.
        if (Input.GetMouseButtonDown(0))
        {
            foreach (Touch touch in Input.touches)
				if (touch.fingerId == touchID)
				{
					lastPos = cam.ScreenToWorldPoint(touch.position);
					GetComponent<TrailRenderer>().endWidth = GetComponent<TrailRenderer>().startWidth = 0.1f;
					transform.position = new Vector3(lastPos.x, lastPos.y, transform.position.z);
				}
        }

		if (Input.touchCount > 0)
		{
			foreach (Touch touch in Input.touches)
				if (touch.fingerId == touchID)
				{
				    Vector3 touchPos = cam.ScreenToWorldPoint(touch.position);
					transform.position = new Vector3(touchPos.x, touchPos.y, transform.position.z);

                    // A move under 0.01 world units counts as still. At these rates the start
                    // width loses 0.1 per second and the end width 0.2 per second, so from 0.1 the
                    // end width reaches 0 in 0.5 s and the start width in 1 s.
                    if (Vector3.Distance(lastPos, touchPos) < 0.01f)
                    {
                        GetComponent<TrailRenderer>().startWidth = Mathf.MoveTowards(GetComponent<TrailRenderer>().startWidth, 0, Time.deltaTime / 10.0f);
                        GetComponent<TrailRenderer>().endWidth = Mathf.MoveTowards(GetComponent<TrailRenderer>().endWidth, 0, Time.deltaTime / 5.0f);
                    }
                    else
                        GetComponent<TrailRenderer>().startWidth = 0.1f;

					// lastPos is stored each frame, so the stillness test compares consecutive
					// frames.
					lastPos = touchPos;
				}
		}
		else
		{
			// With no touches at all, the trail fades at the same rates as a still finger.
			GetComponent<TrailRenderer>().startWidth = Mathf.MoveTowards(GetComponent<TrailRenderer>().startWidth, 0, Time.deltaTime / 10.0f);
			GetComponent<TrailRenderer>().endWidth = Mathf.MoveTowards(GetComponent<TrailRenderer>().endWidth, 0, Time.deltaTime / 5.0f);
		}
    }

    public void pauseMeNow()
    {
        DontRecord = true;
    }

    public void unPauseMeNow()
    {
        DontRecord = false;
    }
    #endregion
}
