/*
 * Tracks player health as the width of GameMaster's healthR. Start stores that width as the
 * starting value. Each Update rereads the width and sets Addhealth to the amount lost. A collision
 * with an object tagged PickUp or Ammo sets one pickup flag and clears the other. OnGUI scales GUI
 * drawing from a 1280x800 layout to the screen.
 */
using UnityEngine;

public class playerhealth : MonoBehaviour {

	public float PlayerHealth;
	
	public GameObject HealthPick;
	
	public GameObject HR;
	
	public float PlayerHealthStart;
	
	
	public float Addhealth;
	
	
	public Texture2D bloodStyle;
	
	public Rect bloodR;
	
	public bool blood;
	
	
	
	public bool PickHealth;
	
	
	public bool PickAmmo;
	
	
	private float native_height =800;
	
	private float native_width =1280;
	
	
	
	
	
	
	// Use this for initialization
	void Start () 
	{
		
		PickHealth=false;
		
		PickAmmo=false;
		
		PlayerHealthStart=GameObject.Find("GameMaster").GetComponent<GameMaster>().healthR.width;
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		PlayerHealth=GameObject.Find("GameMaster").GetComponent<GameMaster>().healthR.width;
		
		// For example, a start of 200 and a current width of 186 give an Addhealth of 14.
		Addhealth=PlayerHealthStart-PlayerHealth;
		
		
		
	
	}
	
	void OnCollisionEnter(Collision colli)
	{
		
		
		if(colli.gameObject.tag =="PickUp")
				{
					PickHealth=true;
					PickAmmo=false;
					Debug.Log("Bullet Hit");
				}
				else if(colli.gameObject.tag=="Ammo")
				{
					
					PickAmmo=true;
					PickHealth=false;
					
					Debug.Log("Ammo");
					
				}
		
		
		
	}
	
	
	
	void OnGUI()
	{
		
		
		
		
		
		// The GUI matrix maps a 1280x800 layout onto the current screen; on 1920x1200 both ratios
		// are 1.5.
		float rx = Screen.width / native_width;

		float ry = Screen.height / native_height;

		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(rx, ry, 1));
		
		
	}
}
