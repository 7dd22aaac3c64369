/*
 * Orbits this camera around target at a fixed distance. Start seeds yaw and pitch from the current
 * Euler angles and adds Drag and EndDrag callbacks, which toggle isDrag, to an EventTrigger found
 * in the scene. Every frame, pitch is clamped, the rotation and the position behind the target are
 * computed, and the transform eases toward both. Only while dragging do the mouse axes change yaw
 * and pitch.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MouseOrbitScript : MonoBehaviour 
{
	public Transform target;
	public float distance = 10.0f;
	public float xSpeed = 250.0f;
	public float ySpeed = 120.0f;
	public float yMinLimit = -20f;
	public float yMaxLimit = 80f;
	public bool isDrag;
	public float lerpSpeed = 15;

	public Quaternion rotation;
	public Vector3 position;

	private float x;
	private float y;

	Camera cam;

	Event mouseEvent;
	// Use this for initialization
	void Start () 
	{
		Vector3 angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;

		HandleDragEvent ();
		cam = GetComponent<Camera> ();

		// Make the rigid body not change rotation
		if (GetComponent<Rigidbody>())
		{
			GetComponent<Rigidbody>().freezeRotation = true;
		}

		// Sets timeScale to 1 so that Time.deltaTime is nonzero and the eased movement in Update
		// actually advances.
		Time.timeScale = 1;
	}

	void Update()
	{
		if (isDrag) {
			// The 0.02 factor scales the axis delta; e.g. an axis value of 1 with xSpeed 250 adds
			// 5 degrees of yaw in that frame.
			x += Input.GetAxis ("Mouse X") * xSpeed * 0.02f;
			y -= Input.GetAxis ("Mouse Y") * ySpeed * 0.02f;

			y = ClampAngle (y, yMinLimit, yMaxLimit);

			rotation =  Quaternion.Euler (y, x, 0);

			// Rotating a point at -distance on the local z axis places the camera behind the
			// target; e.g. identity rotation with distance 10 gives target plus (0, 0, -10).
			position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;

			transform.rotation = Quaternion.Lerp (transform.rotation, rotation, lerpSpeed * Time.deltaTime);
			transform.position = Vector3.Lerp (transform.position, position, lerpSpeed * Time.deltaTime);
		}
		else 
		{
			// Without dragging, the camera still recomputes its pose, so it keeps following a
			// moving target at the last yaw and pitch.
			y = ClampAngle (y, yMinLimit, yMaxLimit);
			rotation =  Quaternion.Euler (y, x, 0);
			position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;

			transform.rotation = Quaternion.Lerp (transform.rotation, rotation, lerpSpeed * Time.deltaTime);
			transform.position = Vector3.Lerp (transform.position, position, lerpSpeed * Time.deltaTime);
		}
	}

	private float ClampAngle(float angle, float min, float max)
	{
		// Unwraps only one turn, then clamps; e.g. 370 becomes 10 and stays 10 within -20 to 80,
		// while 100 clamps to 80.
		if (angle < -360F)
			angle += 360F;
		if (angle > 360F)
			angle -= 360F;
		return Mathf.Clamp (angle, min, max);
	}
	public void HandleDragEvent()
	{
		// An EventTrigger must exist in the scene, and the listeners go on whichever one
		// FindObjectOfType returns.
		EventTrigger m_trigger = FindObjectOfType<EventTrigger> ();
		EventTrigger.Entry dragEntry = new EventTrigger.Entry();
		EventTrigger.Entry endEntry = new EventTrigger.Entry ();
		dragEntry.eventID = EventTriggerType.Drag;
		endEntry.eventID = EventTriggerType.EndDrag;
		dragEntry.callback.AddListener ((data) => { OnPointerDrag ((PointerEventData) data); });
		endEntry.callback.AddListener ((data) => { OnEndDrag ((PointerEventData) data); });
		m_trigger.triggers.Add (dragEntry);
		m_trigger.triggers.Add (endEntry);
	}

	public void OnPointerDrag(PointerEventData eventData)
	{
		Debug.Log ("Drag");
		isDrag = true;
	}
	public void OnEndDrag(PointerEventData eventData)
	{
		isDrag = false;
	}
}
