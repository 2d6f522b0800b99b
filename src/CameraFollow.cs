/*
 * Moves the camera each LateUpdate toward one of two scene transforms: the object named Look while
 * aim is on, otherwise the one named Cam. Fire3 toggles aim, and if no Look object exists the
 * camera stays on Cam.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {
	
	public bool aim;
	public Transform StandartPos;
	public Transform LookAtPos;
	public Transform Crosshair;
	public Transform muzzle;
	public Vector3 CamposAngles;
	public float Smooth = 10.0f;
	
	
	
	void Start () {
	StandartPos = GameObject.Find("Cam").transform;
	Crosshair = GameObject.Find("Quad").transform;
	if(GameObject.Find("Look"))
	LookAtPos = GameObject.Find("Look").transform;
	}


	void LateUpdate()
	{
	if( CFInput.GetButtonDown("Fire3")){
	aim = !aim;
	}
	
	if(aim && LookAtPos){
	// Lerp eases instead of snapping. At 60 fps with Smooth 10, t is about 0.17, so each frame
	// covers about 17% of the remaining gap, and Vector3.Lerp clamps t at 1 on very slow frames.
	transform.position = Vector3.Lerp(transform.position, LookAtPos.position, Time.deltaTime* Smooth );	
	transform.forward = Vector3.Lerp(transform.forward, LookAtPos.forward, Time.deltaTime* Smooth );
	
	}else {
	
	
	transform.position = Vector3.Lerp(transform.position, StandartPos.position, Time.deltaTime* Smooth );
	transform.forward = Vector3.Lerp(transform.forward, StandartPos.forward, Time.deltaTime* Smooth );	
	
	
	}	}
	
}
