/*
 * Drives an enemy that turns toward the object named "Player" and sets animator flags by distance:
 * it chases between 10 and 20 units, fires under 10, and sets Back under 8. Update decides whether
 * firing is on. FixedUpdate, on a timer, casts a 100-unit ray from BulletSpawn and shrinks the
 * width of GameMaster's healthR when the ray hits something tagged Player. GotHit counts hits and,
 * past five, stops firing, plays the death sound and destroys the object after 4.3 seconds.
 * HitRight turns firing back on after a hit.
 */
using UnityEngine;

public class enemy3 : MonoBehaviour {

	Animator anim;	
	public bool walk;
	public float dist1;
	public float dist2;
	public GameObject Player;
	
	float turnSpeed ;
	public RaycastHit hit;
	public Transform BulletSpawn;
	
	public float RoundSpeed;
	public bool firing;
	float FireCounter ;
	public float FireDelay;
	public GameObject Muzzle;
	public AudioClip dieSounds;
	
	public AudioSource audio;
	
	
	public int BulletCount;
	
	
	
	
	public int firstBulletshoot;
	
	public float PlayerHealth;
	
	
	
	// Use this for initialization
	void Start () 
	{
	
		RoundSpeed=3.0f;
		
		anim = GetComponent<Animator> ();
		
		
		Player=GameObject.Find("Player");
		
		FireDelay=0.8f;
		
		BulletCount=0;
		
		PlayerHealth=GameObject.Find("GameMaster").GetComponent<GameMaster>().healthR.width;
		
		
		
		
		
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		
		
		
		
		dist1=Vector3.Distance(Player.transform.position,this.transform.position);
		
		// At exactly 10 or 20 units neither band applies, so Chase2 is cleared.
		if(dist1<20 && dist1>10)
		
		{
			LookAtPlayer();
			
			ChasePlayer();
			
		}
		
		else
		{
			
			anim.SetBool("Chase2",false);
			
		}
		if(dist1<10)
		{
		
		LookAtPlayer();
		
		anim.SetBool("Fire2",true);
			
			// Firing stays off while Hit is set, so a hit pauses shooting until HitRight clears
			// the flag.
			firing=!anim.GetBool("Hit");
		}
		
		else
		
		{
		anim.SetBool("Fire2",false);
			BulletSpawn.audio.Stop();
			
			firing=false;
			
		}
		if(dist1<8)
		
		{
			
			anim.SetBool("Back",true);
			
			
			
		}
		
		else
		{
			
			
			anim.SetBool("Back",false);
			
			
			
		}
		
		
		
		
		
		
		
		
	}
	
	void LookAtPlayer()
	{
		
		Quaternion lookRotation = Quaternion.LookRotation (Player.transform.position - transform.position); 
		transform.rotation =Quaternion.Slerp(transform.rotation, lookRotation,Time.deltaTime*RoundSpeed);
		
		
	}
	
	void ChasePlayer()
	{
		
		anim.SetBool("Chase2",true);
		
		
	}
	
	
	void FixedUpdate()
	
	{
		FireCounter+=Time.deltaTime;
		Vector3 fwd = BulletSpawn.transform.TransformDirection (Vector3.forward);
		
		// FireCounter grows every physics step, so with FireDelay 0.8 a shot goes out about every
		// 0.8 seconds; GotHit's value of 100 stalls shots.
		if(firing && FireCounter>FireDelay)
		
		{
			
			
			FireCounter=0;
			
			
			
			
			BulletSpawn.audio.Play();
			
			
			if (Physics.Raycast (BulletSpawn.position,fwd, out hit, 100))
			{
				Debug.DrawLine(BulletSpawn.position,hit.point, Color.red);
				
				if(hit.collider.gameObject.tag =="Player")
				{
					
					
					// healthR.width serves as the player's health, and each hit removes 0.7 from
					// it.
					GameObject.Find("GameMaster").GetComponent<GameMaster>().healthR.width-=0.7f;
					
					Debug.Log("Health Decreasing");
					
					
					
				}
				
				Instantiate(Muzzle,BulletSpawn.position,Quaternion.Euler(BulletSpawn.eulerAngles.x,BulletSpawn.eulerAngles.y,BulletSpawn.eulerAngles.z));
				
				
			}
			
			
		}
	}
	
	
	void GotHit()
	
	{
		BulletCount++;
		
		Debug.Log("BulletCount");
		
		firing =false;
		
		
		 anim.SetBool("Hit",true);
		
		// The sixth call is the first where the count exceeds 5.
		if(BulletCount>5)
		{
			
			anim.SetBool("Hit",false);
			firing=false;
			
			
			BulletSpawn.audio.Stop();
			
			
			FireDelay=100.0f;
			audio.PlayOneShot(dieSounds);
			anim.SetBool("Die",true);
			gameObject.rigidbody.useGravity=false;
			gameObject.rigidbody.isKinematic=true;
			
			gameObject.GetComponent<enemy3>().enabled=false;
			Destroy(gameObject,4.3f);
		}
		
		
			
	}
	
	public void HitRight(float hitR)
	
	{
		
		
		// Only an argument of exactly 1 clears Hit and resumes firing.
		if(hitR==1)
		{
			
			anim.SetBool("Hit",false);
			firing=true;
			FireDelay=0.8f;
			BulletSpawn.audio.Play();
		}
	}
	
}
