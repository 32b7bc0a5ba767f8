/*
 * Makes this object a joystick knob that follows a touch or mouse drag, stays within `radius` of
 * where it started, and snaps back on release. Update handles input. On Android, iPhone and WP8
 * players, a touch that begins by raycasting onto this collider claims the knob by finger id, and
 * only that finger's moves and release are handled. Elsewhere, mouse button 0 does the same as
 * finger 0. The press sets up a camera-facing plane and a grab offset, which each drag then
 * reuses. GetPosition reports the displacement, scaled to the radius.
 */
using UnityEngine;

public class JoyStick : MonoBehaviour {
    /// <summary>
    /// Rest position, captured in Start; it is the center of the clamp and where the knob returns
    /// on release or disable.
    /// </summary>
    Vector3 oldPosition;
    public float radius = 3;
    public GameObject cameraObject;

	/// <summary>
	/// -1 means no finger holds the knob.
	/// </summary>
	float fingerId = -1;

	Camera _camera;

	float dist;

	Vector3 v3Offset;

	[HideInInspector]
	public bool joystickEnabled = true;

	Plane plane;
	float distanceOffset;

	Ray ray;
	RaycastHit hit;

	void Start() 
	{
		oldPosition = transform.position;
		_camera = cameraObject.GetComponent<Camera>();
	}

    void Update()
    {
		if(joystickEnabled)
		{
			if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WP8Player)
			{
				for (int i = 0; i < Input.touchCount; i++) 
				{
					ray = _camera.ScreenPointToRay(Input.GetTouch (i).position);
					if(Input.GetTouch(i).phase == TouchPhase.Began)
					{
						if(Physics.Raycast(ray, out hit) && hit.collider != null && hit.collider.transform == transform)
						{
							fingerId = Input.GetTouch(i).fingerId;

							OnMouseDownEvent(Input.GetTouch(i).position);
						}
					}
					if(Input.GetTouch(i).phase == TouchPhase.Moved)
					{
						if(Input.GetTouch(i).fingerId == fingerId)
						{
							OnMouseDragEvent(Input.GetTouch(i).position);
						}
					}
					if(Input.GetTouch(i).phase == TouchPhase.Ended || Input.GetTouch(i).phase == TouchPhase.Canceled)
					{
						if(Input.GetTouch(i).fingerId == fingerId)
						{
							OnMouseUpEvent(Input.GetTouch(i).position);
							fingerId = -1;
						}
					}
				}
			}
			else 
			{
				ray = _camera.ScreenPointToRay(Input.mousePosition);
				if (Input.GetMouseButtonDown(0)) 
				{
					// As with a touch, only a press on this collider takes the knob, as finger 0.
					fingerId = Physics.Raycast(ray, out hit) && hit.collider.transform == transform ? 0 : -1;
					OnMouseDownEvent(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
				}
				
				if (Input.GetMouseButton(0) && fingerId == 0) 
				{
					OnMouseDragEvent(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
				}
				if (Input.GetMouseButtonUp(0)) 
				{
					OnMouseUpEvent(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
					fingerId = -1;
				}
			}
		}
    }

    public Vector3 GetPosition()
    {
		// Example: with radius 3 and the knob 1.5 units right of rest, the result is (0.5, 0, 0);
		// drags clamp the displacement to radius, so its length stays at most 1.
		return (transform.position - oldPosition) / radius;
    }

    void OnMouseDownEvent(Vector2 touch) {
		// The plane stays fixed for the whole drag, so drag points are measured on the same
		// surface.
		plane.SetNormalAndPosition(_camera.transform.forward, transform.position);
	 	Ray ray = _camera.ScreenPointToRay(touch);
	 	float dist;
		plane.Raycast(ray, out dist);
		// Keeping the offset between the knob center and the grab point stops the knob from
		// jumping its center under the finger.
		v3Offset = transform.position - ray.GetPoint(dist);
    }

    void OnMouseDragEvent(Vector2 touch) {
		Ray ray = _camera.ScreenPointToRay(touch);
	 	float dist;
		plane.Raycast(ray, out dist);
		Vector3 v3Pos = ray.GetPoint(dist);
		Vector3 v3NewPos = v3Pos + v3Offset;
		Vector3 offsetFromRest = v3NewPos - oldPosition;
		// Example: with radius 3, an offset of (4, 0, 0) from rest is clamped to (3, 0, 0).
		transform.position = oldPosition + Vector3.ClampMagnitude(offsetFromRest, radius);
    }

    void OnMouseUpEvent(Vector2 touch) {
        transform.position = oldPosition;
    }

    void OnDisable()
    {
        transform.position = oldPosition;
    }
}
