/*
 * Runs the player's gun on each physics step. While Fire1 is held and the delay has passed, it
 * spends a round and casts a 100-unit ray from the muzzle, placing decals and sending GotHit to
 * enemies it strikes. A second ray on every step places the crosshair and a two-point line along
 * the muzzle's aim. A single reload is allowed, and falling GameMaster health starts the death
 * animation. Animation events later clear the Reload and GranadeThrow bools and flag game over.
 */
using UnityEngine;

public class Weapon : MonoBehaviour 
{
		private Animator anim;
		public int ammo;
		public Transform Gun;
		public Transform Muzzle;
		public GameObject BulletHole,MuzzleFlash,BloodSplat;
		private Ray _Ray ;
		public Camera Cam ;
		private float FireCounter ;
		public float FireDelay ;
		public GameObject texture ;
		public Transform Crosshair ;
		public RaycastHit hit ;
		public Transform TargetTex ;
		public AudioClip RelodSound ;
		private LineRenderer line ;
		public Rigidbody Projectile ;
		public GameObject GrenadeSpawn ;
		public float forces ;
		public GameObject enemy ;
		private bool canReload ;
		public AudioClip deathSounds ;
		public bool CarIsGot ;
		
		void Start () 
		{
			canReload = true ;
			CarIsGot = false ;
		line = GetComponent<LineRenderer> ();
		line.SetVertexCount (2);
		line.SetWidth (0.009f, 0.09f);
		anim = GetComponent<Animator>();
		forces = 10.0f ;
		
		// Starting ammo grows by 20 per scene index, from 40 at index 1 to 120 at index 5. Other
		// indexes keep the inspector value.
		if(Application.loadedLevel == 1)
		{
			ammo = 40 ;
		}
		else if(Application.loadedLevel == 2)
		{
			ammo = 60;
		}
		else if(Application.loadedLevel ==3 )
		{
			ammo = 80 ;
		}
		else if( Application.loadedLevel == 4)
		{
			ammo = 100 ;
		}
		else if(Application.loadedLevel == 5)
		{
			ammo = 120 ;
		}
		}
	
		void FixedUpdate () 
		{
		// With FireDelay 0.05 and a 0.02 s step, the counter reads 0.06 on the third step after a
		// shot, so a round goes out about every 0.06 s.
		FireCounter += Time.deltaTime;		
		Vector3 forward = Muzzle.transform.TransformDirection(Vector3.forward);		
		if(CFInput.GetButton ("Fire1") && FireCounter > FireDelay)
		{
			if(ammo>0)
			{
				ammo-- ;
				FireCounter = 0 ;				
				Muzzle.audio.Play();
				anim.SetBool("Shoot" , true);				
				if(Physics.Raycast(Muzzle.position,forward,out hit,100.0f))
				{				
					Instantiate(BulletHole,hit.point,Quaternion.FromToRotation(Vector3.up,hit.normal));					
					// The muzzle flash is spawned only when the ray strikes something.
					Instantiate(MuzzleFlash,Muzzle.position,Quaternion.Euler(Muzzle.eulerAngles.x,Muzzle.eulerAngles.y,Muzzle.eulerAngles.z));					
					if(hit.collider.gameObject.tag == "enemy")
					{						
						Instantiate(BloodSplat,hit.point,Quaternion.FromToRotation(Vector3.up,hit.normal));						
						// GotHit runs on the struck object or its parents; a missing receiver
						// raises no error.
						hit.collider.gameObject.SendMessageUpwards("GotHit",SendMessageOptions.DontRequireReceiver);	
					}
				}
			}			
		}
		else if(CFInput.GetButtonUp ("Fire1"))
			{
				anim.SetBool("Shoot" , false);
			}
		
		if(Physics.Raycast(Muzzle.position , forward ,out hit, 100))
		{

			Debug.DrawLine(Muzzle.position , hit.point , Color.red);
			
			// The crosshair sits 0.2 toward negative world z from the hit point. When the ray hits
			// nothing, the crosshair and line keep their last positions.
			Crosshair.position = new Vector3(hit.point.x , hit.point.y , hit.point.z - 0.2f);
			Crosshair.rotation =Muzzle.rotation;
			line.enabled = true ;
			line.SetPosition (0 , Muzzle.position);
			line.SetPosition (1 , Crosshair.position);
		}
		
		// Reload only works with empty ammo, and canReload allows it only once per scene, adding
		// 20 rounds.
		if(CFInput.GetKey (KeyCode.R) && ammo<1 && canReload == true)
		{
			anim.SetBool("Reload" , true);
			audio.PlayOneShot (RelodSound);	
			ammo = ammo+ 20 ;
			canReload = false ;
		}
		// The health bar width is used as health; below 30.7 the death animation and sound start
		// once.
		if(GameObject.Find("GameMaster").GetComponent<GameMaster>().healthR.width<30.7f && !anim.GetBool("Death"))
		{
			// Checking Death in the condition keeps the sound from replaying on later steps.
			anim.SetBool("Death" , true);
			audio.PlayOneShot(deathSounds);
		}
	}
	/// <summary>
	/// Animation events; each acts only when passed 1.
	/// </summary>
	public void Playerdeath(float dead)
	{
		if(dead==1)
		{
			GameObject.Find("GameMaster").GetComponent<GameMaster>().isGameOver = true ;
		}
	}
		public void ReloadFalse(float func)
		{
		if(func == 1)
		{
			anim.SetBool("Reload" , false);
		}
	}
	public void ThrowFalse(float fals)
	{
		if(fals == 1)
		{
			anim.SetBool("GranadeThrow" , false);
		}
	}
	public void OnCollisionEnter(Collision coll)
	{
		if(coll.gameObject.tag == "car")
		{
			Debug.Log ("Car is achived");
			// Only Start clears this flag, so it stays true after the first touch.
			CarIsGot = true ;
		}
	}
}
