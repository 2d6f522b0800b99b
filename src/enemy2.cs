/*
 * Drives an enemy that moves to a spot before shooting. Between 15 and 18 units from the
 * Player-tagged object it runs to Target1 and fires only once it is within 1 unit of that spot.
 * Between 6 and 15 units it chases and fires, under 6 it backs off, and past 18 it stops and goes
 * silent. The distance logic runs in LateUpdate. FixedUpdate turns to the player before each ray
 * shot and takes 4 from GameMaster's health bar width on a hit. Two GotHit calls kill the enemy,
 * and the HitLeft animation event resumes fire after the first.
 */
using UnityEngine;

public class enemy2 : MonoBehaviour 
{
	private Animator anim ;
	public float PlayerDistance ;
	public float Targetdistance ;
	private float FireCounter ;
	public float FireDelay ;
	public GameObject Player ;
	public GameObject Target1 ;
	public float RoundSpeed;
	public Transform BulletSpawn ;
	public RaycastHit hit ;
	public bool firing ;
	public GameObject Muzzle ;
	public AudioClip dieSounds ;
	public AudioSource audio ;
	public int BulletCount ;
	public float PlayerHealth ;
	// Use this for initialization
	void Start () 
	{
		BulletCount = 0 ;
		RoundSpeed = 5;
		anim = GetComponent<Animator>();
		Player = GameObject.FindGameObjectWithTag("Player");
		PlayerHealth = GameObject.Find("GameMaster").GetComponent<GameMaster>().healthR.width ;
	}
	
	// Update is called once per frame
	
	void LateUpdate () 
	{
		PlayerDistance = Vector3.Distance(Player.transform.position , transform.position);
		Targetdistance = Vector3.Distance(Target1.transform.position , transform.position);
		// At exactly 15 or 18 units no range branch matches, so firing and the animator bools keep
		// the previous frame's values.
		if(PlayerDistance < 18.0f && PlayerDistance >15.0f )
		{
			RunToTarget();				
			
			if(Targetdistance<1.0f)
			{
				LookAtPlayer();
				// Firing starts only once the enemy stands within 1 unit of Target1, and not while
				// the Hit bool is set.
				firing = !anim.GetBool("Hit");
			}
			else
			{ 
				firing = false ;
			}
		}
		else if(PlayerDistance<15.0f && PlayerDistance >6.0f)
		{
			
			anim.SetBool("Shoot" , true);
			anim.SetBool("Back" , false);
			anim.SetBool("Chase" , true);
			firing = !anim.GetBool("Hit");
			LookAtPlayer();
		}
		// Under 6 units only Back and Chase change; Shoot and firing keep the values set while the
		// enemy was farther away.
		if(PlayerDistance<6.0f)
		{
			anim.SetBool("Back", true);
			anim.SetBool("Chase" , false);
		}
		
		else if(PlayerDistance > 18.0f)
		{
			anim.SetBool("RunToTarget" , false);
			firing =false ;
			anim.SetBool("Shoot" , false);
			anim.SetBool("Chase" , false);
			anim.SetBool("Back" , false);
			// Past 18 units the shot sound is stopped along with every movement bool.
			BulletSpawn.audio.Stop();
		}
	}
	public void RunToTarget()
	{
		anim.SetBool("RunToTarget" , true);	
		Quaternion lookOnTarget = Quaternion.LookRotation(Target1.transform.position - transform.position);
		// RoundSpeed 5 at 60 fps turns about 0.083 of the remaining angle per frame.
		transform.rotation = Quaternion.Slerp(transform.rotation , lookOnTarget , Time.deltaTime*RoundSpeed );	
	}
	
	public void LookAtPlayer()
	{
		anim.SetBool("RunToTarget" , false);	
		anim.SetBool("Shoot" , true);
		transform.LookAt(Player.transform.position);
		Quaternion lookOnLook = Quaternion.LookRotation(Player.transform.position - transform.position);
		transform.rotation = Quaternion.Slerp(transform.rotation , lookOnLook , Time.deltaTime*RoundSpeed );	
	}
	
	void GotHit()
	{
		BulletCount++;
		Debug.Log ("BulletCount");
		firing = false;
		anim.SetBool("Hit" , true);	
		if(BulletCount>=2 )
		{
			anim.SetBool("Hit" , false);
	 		firing = false ;
			BulletSpawn.audio.Stop();
			FireDelay = 100.0f ;
			
			audio.PlayOneShot(dieSounds);
			anim.SetBool("Die" , true);		
			gameObject.rigidbody.useGravity = false ;
			gameObject.rigidbody.isKinematic = true ;
			
			gameObject.GetComponent<enemy2>().enabled = false;
			// The object is destroyed 3.03 s later, giving the Die animation time to play.
			Destroy(gameObject ,3.03f );
		}
	}
	public void HitLeft(float hitR)
	{
		// Animation event: only an argument of 1 clears Hit and restores the 0.8 s delay.
		if(hitR == 1)
		{
			anim.SetBool("Hit" , false);
	 		firing = true ;
			FireDelay = 0.8f ;
			BulletSpawn.audio.Play();
		}
	}
	
	void FixedUpdate()
	{
		FireCounter += Time.deltaTime ;
		Vector3 fwd = BulletSpawn.transform.TransformDirection(Vector3.forward);
		if(firing == true && FireCounter > FireDelay)
		{
			// Re-aiming right before the ray keeps each shot pointed at the player's current
			// position.
			LookAtPlayer();
			FireCounter = 0 ;
			BulletSpawn.audio.Play ();
			BulletSpawn.audio.mute = false ;
			if(Physics.Raycast(BulletSpawn.position,fwd,out hit , 100))
			{
			
				Debug.DrawLine(BulletSpawn.position,hit.point,Color.red);
				if(hit.collider.gameObject.tag == "Player")
				{
					// A bar starting at 100 drops under 30.7 on the 18th hit, since 100 minus 72
					// is 28.
					GameObject.Find("GameMaster").GetComponent<GameMaster>().healthR.width = GameObject.Find ("GameMaster").GetComponent<GameMaster>().healthR.width-4.0f;
					Debug.Log("Health Decreasing");
				}
				Instantiate(Muzzle , BulletSpawn.position , Quaternion.Euler(BulletSpawn.eulerAngles.x,BulletSpawn.eulerAngles.y,BulletSpawn.eulerAngles.z));
			}
		}
	}
}
