/*
 * Caches its Animator on start; Update does nothing each frame.
 */
using UnityEngine;

public class PlayerMotor : MonoBehaviour 
{
	private Animator anim;
	
	void Start () 
	{
		anim = GetComponent<Animator>();
	}
	
	void Update () 
	{
	

	}
}
