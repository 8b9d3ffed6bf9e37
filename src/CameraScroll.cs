using UnityEngine;
using UnityEngine.EventSystems;

public class CameraScroll : MonoBehaviour 
{
	private float dragMultiplier;
	private Vector3 hit_position = Vector3.zero;
	private Vector3 current_position = Vector3.zero;
	private Vector3 camera_position = Vector3.zero;
	private float lerpSpeed = 12;
	private float zoomSpeed = 0.75f;
	private Vector3 target_position;
	private Camera camera;
	private float screenWidth;
	public static Vector3 curPos;
	public static Vector3 lastPos;
	public static bool isMoving = false;



	// Use this for initialization
	void Awake ()
	{
		// set drag multiplier so moving the device doesn't depend on the resolution
		screenWidth = Screen.width;
		dragMultiplier = 1.2f * screenWidth / Screen.dpi;
		// set the target to the camera's start position
		target_position = Camera.main.transform.position;
		camera = GetComponent<Camera> ();
	}

	// Update is called once per frame
	void Update () 
	{

		if (!UIActivity.buildingFarm && !UIActivity.focussingFarm && !UIActivity.viewingFarm && !TutorialActivity.shouldTutorial)
		{
			if (Input.touchCount == 1) {
				if (Input.GetTouch (0).phase == TouchPhase.Began) {
					if (!LevelManager.IsPointerOverUIObject ()) {

						// set mouse hit position
						hit_position = Input.mousePosition;

						// save the camera's position
						camera_position = transform.position;
					}
				}
			}

			if (Input.touchCount == 1) {
				if (Input.GetTouch (0).phase == TouchPhase.Moved) {
					if (!LevelManager.IsPointerOverUIObject ()) {
						// save current mouse position
						current_position = Input.mousePosition;

						touchDrag ();
						// Lerp towards target position
						Vector3 curPosition = transform.position;
						curPosition = Vector3.Lerp (transform.position, new Vector3 (target_position.x, curPosition.y, target_position.z), Time.deltaTime * lerpSpeed);						// set limits

						curPosition.x = Mathf.Clamp (curPosition.x, -54f, 28f);
						curPosition.z = Mathf.Clamp (curPosition.z, -54f, 28f);
						transform.position = curPosition;
					}
				}
			}

			// 2 fingers zooming
			if (Input.touchCount == 2) {
				if (!LevelManager.IsPointerOverUIObject ()) {
					// Store both touches.
					Touch touchZero = Input.GetTouch (0);
					Touch touchOne = Input.GetTouch (1);

					// Find the position in the previous frame of each touch.
					Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
					Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

					// Find the magnitude of the vector (the distance) between the touches in each frame.
					float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
					float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

					float deltaMag = prevTouchDeltaMag - touchDeltaMag;
					camera.fieldOfView += deltaMag * zoomSpeed * Time.deltaTime;
					camera.fieldOfView = Mathf.Clamp (GetComponent<Camera> ().fieldOfView, 13f, 27f);
					if (camera.fieldOfView > 19.5f && camera.fieldOfView < 20.5f)
						camera.fieldOfView = 20f;
				}
			}

		}
	}

	void touchDrag ()
	{
		// grid drag on the XZ plane
		current_position.z = hit_position.z = camera_position.y;

		// calculate position in the scene based on the input position
		Vector3 mouse_position_delta = Camera.main.ScreenToWorldPoint (current_position) - Camera.main.ScreenToWorldPoint (hit_position);

		// delta to position
		mouse_position_delta *= -dragMultiplier;

		// offset based on the start drag position
		target_position = camera_position + mouse_position_delta;
	}
}
