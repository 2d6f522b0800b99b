/*
 * Turns the object by horizontal mouse motion and raises or lowers AimTarget by vertical mouse
 * motion on each physics step. Meanwhile CamposAngles and LookPos ease their rotation toward Aim.
 */
using UnityEngine;

public class MouseRotate : MonoBehaviour
{
		private Animator anim;
		public float YRotation ;
		public Transform AimTarget;
		public Transform CamposAngles ;
		public Transform Aim ;
	
		private float mouseSensitivity = 0.3f;
		private float rotationSpeed ;
		public Transform LookPos ;
		public float viewRange = 4f;
		public float viewAnge1 = -4.0f ;
		public Camera Cam;
		public float TranslateY ;
		public float rotateX;
		public float CamposRotate ;
		
		void Start ()
		{
			anim = GetComponent<Animator>();
			// These lookups replace any inspector values, so scene objects named AimTarget and
			// Look must exist.
			AimTarget = GameObject.Find("AimTarget").transform ;
			LookPos = GameObject.Find ("Look").transform ;
			// Used as a Slerp fraction per step: at a 0.02 s fixed step it is 0.05, closing five
			// percent of the remaining angle.
			rotationSpeed  = 2.5f ;
		}
	
		void FixedUpdate ()
		{		
			float move_X = CFInput.GetAxis ("Mouse X")*2f ;
			transform.Rotate (0 , move_X , 0);

			// Both CamPos and Look position looking towards Aim Object
			CamposAngles.rotation = Quaternion.Slerp (CamposAngles.rotation , Quaternion.LookRotation (Aim.position - CamposAngles.position) , rotationSpeed * Time.deltaTime);

			TranslateY = CFInput.GetAxis ("Mouse Y") * mouseSensitivity ;
			AimTarget.Translate (0 , TranslateY , 0);
		
			
			
			LookPos.rotation = Quaternion.Slerp (LookPos.rotation , Quaternion.LookRotation (Aim.position - LookPos.position) , rotationSpeed * Time.deltaTime);

			// AimTarget's world height is held within -5 to 5; from 4.9, a 0.3 move ends at 5.
			AimTarget.transform.position = new Vector3 (AimTarget.transform.position.x , Mathf.Clamp (AimTarget.transform.position.y , -5.0f , 5.0f) , AimTarget.transform.position.z); 

			TranslateY = Mathf.Clamp (TranslateY , -40.0f , 40.0f);
		}
}
