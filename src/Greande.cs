/*
 * Pressing G sets the animator's GranadeThrow bool to true; this class never sets it back.
 */
using UnityEngine;

public class Greande : MonoBehaviour 
{
	Animator anim;
	public Rigidbody Projectile;
	public GameObject GrenadeSpawn;
	public float forces;
	public GameObject enemy;
	void Start ()
	{
		anim = GetComponent<Animator>();
		forces =10;
	}
	
	void Update () 
	{
		if(CFInput.GetKey(KeyCode.G))
		{
			anim.SetBool("GranadeThrow",true);
		}

	}
}
