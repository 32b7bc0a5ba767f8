/*
 * A drag sets the AutoMoveAndRotate z spin to 200 degrees per second, and Update eases it down
 * until it is 51 or below.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityStandardAssets.Utility;

public class Rotate : MonoBehaviour, IDragHandler{

	public Rotate(){

	}

	public void OnDrag(PointerEventData data){
		GetComponent<AutoMoveAndRotate> ().rotateDegreesPerSecond.value.z = 200f;
	}

	// Update is called once per frame
	void Update () {
		if (GetComponent<AutoMoveAndRotate> ().rotateDegreesPerSecond.value.z > 51f) {
			// At 60 fps each frame keeps 59/60 of the speed, so 200 becomes about 196.7.
			GetComponent<AutoMoveAndRotate> ().rotateDegreesPerSecond.value.z = Mathf.Lerp (GetComponent<AutoMoveAndRotate> ().rotateDegreesPerSecond.value.z, 0f, Time.deltaTime);
		}

	}
	public void OnBeginDrag(PointerEventData data){
	}
}
