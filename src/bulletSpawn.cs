/*
 * Keeps this object's AudioSource muted while GameMaster reports pause or game over, and unmuted
 * otherwise, re-checked every frame.
 */
using UnityEngine;

public class bulletSpawn : MonoBehaviour 
{
	public GameObject Master ;
	public AudioSource audio ;
	// Use this for initialization
	void Start () 
	{
		Master = GameObject.Find("GameMaster") ;
		audio = GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!Master.GetComponent<GameMaster>().isPausedClicked && !Master.GetComponent<GameMaster>().isGameOver)
		{
			audio.mute = false ;
		}
		else if(Master.GetComponent<GameMaster>().isPausedClicked || Master.GetComponent<GameMaster>().isGameOver)
		{
			audio.mute = true;
		}
	}
}
