using UnityEngine;

/// <summary>
/// Drives the player Animator from CFInput axes, plays footsteps through the AimTarget object's
/// AudioSource and raises the Jump flag.
/// </summary>
public class movement : MonoBehaviour {
	Animator anim;	
	public float Speed;
	public float Turn;
	public AudioClip walkSounds;
	public AudioSource audio;
	public GameObject AimTarget;
	

	float soundCounter;
	float SoundDelay=2.3f;
	public GameObject Sniper;
	public GameObject Player;

	public bool Equip;
	// Use this for initialization
	void Start () 
	{
		Equip=false;
		anim = GetComponent<Animator> ();
		AimTarget=GameObject.Find("AimTarget");
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		soundCounter+=Time.deltaTime;
		
		Speed = CFInput.GetAxis ("Vertical");
		Turn = CFInput.GetAxis ("Horizontal");

		anim.SetFloat ("Direction",Turn);
		anim.SetFloat ("Speed",Speed);

		// Footsteps restart at most once per 2.3 seconds, while either axis is nonzero.
		if((Speed !=0 || Turn !=0) && soundCounter>SoundDelay)
		{
			soundCounter=0.0f;
			
			AimTarget.audio.Play();
		}
		else if(Speed ==0 && Turn==0)
		{

			AimTarget.audio.Stop();
		
		}
		if(CFInput.GetKey(KeyCode.J))
		{
			anim.SetBool("Jump",true);
		}
		if(CFInput.GetKey(KeyCode.U))
		{
		}

	}
	/// <summary>
	/// Animation event; only a value of exactly 1 clears Jump, any other value leaves
	/// it set.
	/// </summary>
	public void JumpFalse(float Jfalse)
	{
		if(Jfalse==1)

		{
			anim.SetBool("Jump",false);
		}
	}
	
}
