/*
 * Fades the attached UI Image, and the object named "Text", toward clear each frame.
 */
using UnityEngine;

public class screenFade : MonoBehaviour {
	private float fadeStep =0.0f;
	public float PlayerHealth;
	public GameObject TextLoad;
	// Use this for initialization
	void Start () 
	{
		fadeStep=fadeStep+0.011f;
		
		TextLoad=GameObject.Find("Text");
		
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Each frame closes 1.1% of the remaining gap, so the fade slows near transparency and its
		// pace depends on frame rate.
		GetComponent<UnityEngine.UI.Image> (). color=Color.Lerp(GetComponent<UnityEngine.UI.Image> ().color,Color.clear,fadeStep);
		
		TextLoad.GetComponent<UnityEngine.UI.Text>().color=Color.Lerp(TextLoad.GetComponent<UnityEngine.UI.Text>().color,Color.clear,fadeStep);
	}
}
