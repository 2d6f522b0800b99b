using UnityEngine;

/// <summary>
/// One of the two flags is set from outside; once set, the pickup and its arrow are destroyed after
/// 0.2 seconds.
/// </summary>
public class PickUps : MonoBehaviour 
{
	public bool isDestroy ;
	public bool isAmmosDes ;

	public AudioClip pickSound ;
	public AudioSource audio ; 

	public GameObject arrow ;
	// Use this for initialization
	void Start () 
	{
		isDestroy = false ;
		isAmmosDes = false ;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Each flag is cleared once acted on, so the sound starts once.
		if(isDestroy)
		{
			Destroy(gameObject , 0.2f);
			Destroy(arrow , 0.2f);
			audio.PlayOneShot(pickSound);
			isDestroy = false ;
		}
		if(isAmmosDes)
		{
			Destroy(gameObject , 0.2f);		
			audio.PlayOneShot(pickSound);
			isAmmosDes = false ;
		}
	}
}
