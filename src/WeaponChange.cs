using UnityEngine;

/// <summary>
/// Looks up the three weapons by name; nothing here switches between them.
/// </summary>
public class WeaponChange : MonoBehaviour 
{
	public GameObject MP5;
	public GameObject AK47 ;
	public GameObject Sniper;
	// Use this for initialization
	void Start () 
	{
		MP5 = GameObject.Find ("MP5");
		AK47 = GameObject.Find ("AK47");
		Sniper = GameObject.Find ("Sniper");
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
