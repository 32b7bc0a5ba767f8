/*
 * Eases the local rotation each frame toward the current rotation with one component set by
 * GameConstants.rotationSide: 0 sets x, 1 sets z and 2 sets negative z. That tilt is 0.1 while H1
 * or V1 input is nonzero, else 0.35.
 */
using UnityEngine;
using UnityStandardAssets;
using UnityStandardAssets.CrossPlatformInput;


public class RotatePlaneRandomly : MonoBehaviour {

	public GameObject[] fire;
	private Quaternion rotTarget;
	private float x;
	private float y;
	private float z;
	private float w;
	private float lerpCounter = 0.35f;
	private float lerpCounter1 = 0.1f;

	void SetAngle(float LerpCounter){
		rotTarget = new Quaternion (0f, 0f, 0f, 0f);
		x = transform.localRotation.x;
		y = transform.localRotation.y;
		z = transform.localRotation.z;
		w = transform.localRotation.w;
		if (GameConstants.rotationSide == 0) {
			x = LerpCounter; 
		} else if (GameConstants.rotationSide == 1) {
			z = LerpCounter;
		}else if (GameConstants.rotationSide == 2) {
			z = -LerpCounter;
		}
		// Also switches on the fire object for rotationSide, so that value must index the array.
		fire [GameConstants.rotationSide].SetActive (true);
	}
	void Start () {
		SetAngle (lerpCounter);
	}
	
	// Update is called once per frame
	void Update () {
		Rotate ();
	}

	void Rotate(){
		if (CrossPlatformInputManager.GetAxis ("H1") != 0 || CrossPlatformInputManager.GetAxis ("V1") != 0) {
			SetAngle (lerpCounter1);
			rotTarget = new Quaternion (x, y, z, w);
			// Both branches ease at rate 0.35, so with deltaTime 0.02 each frame moves 0.007 of
			// the way.
			transform.localRotation = Quaternion.Lerp (transform.localRotation, rotTarget, lerpCounter * Time.deltaTime);
		} else {
			SetAngle (lerpCounter);
			rotTarget = new Quaternion (x, y, z, w);
			transform.localRotation = Quaternion.Lerp (transform.localRotation, rotTarget, lerpCounter * Time.deltaTime);
		}
	}
}
