/*
 * Removes its game object one second after its first Update.
 */
using UnityEngine;

public class Destroy : MonoBehaviour 
{
	void Start () 
	{

	}
	void Update () 
	{
	
		Destroy (gameObject,1);
	}
}
