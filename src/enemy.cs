/*
 * Drives an enemy by its distance to the object named Player: within 20 units, or after one hit,
 * it turns toward the player and chases; within 10 it fires; within 6 it backs off. While firing,
 * FixedUpdate casts a ray at each FireDelay interval and trims 6 from GameMaster's health bar
 * width on a Player hit. GotHit, sent by the player's weapon, pauses firing through the Hit
 * animation until the HitLift event restores it. The second hit kills the enemy.
 */
using UnityEngine;

public class enemy : MonoBehaviour 
{
	private Animator anim ;
	public bool walk ;
	public bool dead ;
	public GameObject Target1 , Target2,Target3 ;
	public float dist1,dist2 ;
	public int Targ ;
	public GameObject Player;
	private float turnSpeed ;
	public RaycastHit hit ;
	public Transform BulletSpawn ;
	public Transform ESpawn ;
	public float RoundSpeed;
	public bool firing ;
	private float FireCounter ;
	public float FireDelay;
	
	public GameObject Muzzle ;
	public AudioClip dieSounds ;
	public AudioSource audio ;
	public int BulletCount ;
	public int firstBulletshoot ;
	public float PlayerHealth ;
	
	// Use this for initialization
	void Start () 
	{
		RoundSpeed = 3f ;
		anim = GetComponent<Animator>();
		Player =  GameObject.Find("Player");
		FireDelay = 0.8f ;
		BulletCount = 0 ;
		PlayerHealth = GameObject.Find("GameMaster").GetComponent<GameMaster>().healthR.width ;
	}
	
	// Update is called once per frame
	void Update () 
	{
		dist1 = Vector3.Distance(Player.transform.position , transform.position);
		 
		 
		
		// After one hit the chase continues at any range, for example at 25 units.
		if(dist1 < 20f || BulletCount==1)
		{
			LookAtPlayer();
			ChasePlayer();
			
			
		}
		else
		{
			anim.SetBool("Chase" , false);
		}
		if(dist1<10f)
		{
			LookAtPlayer();
			anim.SetBool("Fire" , true);
				// No shots are fired while the Hit animation bool is set.
				firing = !anim.GetBool("Hit");
			
		}
		else
		{
			anim.SetBool("Fire" , false);
			// Leaving firing range also cuts off a shot sound that is still playing.
			if(BulletSpawn.audio.isPlaying)
			{
				BulletSpawn.audio.Stop();
			}
			firing = false ;
		}
		
		if(dist1<6f)
		{
			anim.SetBool("Back",true);
		}
		else
		{
			anim.SetBool("Back" , false);
		}
		
	}
	
	void LookAtPlayer()
	{	
		Quaternion lookOnLook = Quaternion.LookRotation(Player.transform.position - transform.position);
		// At 60 fps this turns about 0.05 of the remaining angle per frame.
		transform.rotation = Quaternion.Slerp(transform.rotation , lookOnLook , Time.deltaTime*RoundSpeed );	
	}
	void ChasePlayer()
	{
		
		anim.SetBool("Chase" , true);
	}
	
	void FixedUpdate()
	{
		FireCounter += Time.deltaTime ;
		Vector3 fwd = BulletSpawn.transform.TransformDirection(Vector3.forward);
		if(firing == true && FireCounter > FireDelay)
		{
		FireCounter = 0 ;
		BulletSpawn.audio.Play ();
		BulletSpawn.audio.mute = false ;
		if(Physics.Raycast(BulletSpawn.position,fwd,out hit , 100))
		{
			
			Debug.DrawLine(BulletSpawn.position,hit.point,Color.red);
			if(hit.collider.gameObject.tag == "Player")
			{
				Debug.Log("Health Decreasing");
				// With a bar starting at 100, the 12th hit leaves 28, under the 30.7 at which the
				// player's weapon starts death.
				GameObject.Find("GameMaster").GetComponent<GameMaster>().healthR.width = GameObject.Find ("GameMaster").GetComponent<GameMaster>().healthR.width-6.0f;
			}
		  Instantiate(Muzzle , BulletSpawn.position , Quaternion.Euler(BulletSpawn.eulerAngles.x,BulletSpawn.eulerAngles.y,BulletSpawn.eulerAngles.z));
		}
		}
	}
	
	void GotHit()
	{
		
		BulletCount ++;
		Debug.Log ("BulletCount");
		firing = false;
		anim.SetBool("Hit" , true);	
		
		if(BulletCount>=2 )
		{
			anim.SetBool("Hit" , false);
	 		firing = false ;
			if(BulletSpawn.audio.isPlaying)
			{
				BulletSpawn.audio.Stop();
			}
			// A 100 s delay stops further shots. Making the body kinematic stops physics from
			// moving it while Die plays during the 4.3 s before destruction.
			FireDelay = 100.0f ;
			
			audio.PlayOneShot(dieSounds);
			anim.SetBool("Die" , true);		
			gameObject.rigidbody.useGravity = false ;
			gameObject.rigidbody.isKinematic = true ;
			
			gameObject.GetComponent<enemy>().enabled = false;
			Destroy(gameObject ,4.3f );
		}
	}
	public void HitLift(float hitR)
	{
		// Animation event: only an argument of 1 clears Hit and resumes firing at the 0.8 s delay.
		if(hitR == 1)
		{
			anim.SetBool("Hit" , false);
	 		firing = true ;
			FireDelay = 0.8f ;
			BulletSpawn.audio.Play();
		}
	}
}
