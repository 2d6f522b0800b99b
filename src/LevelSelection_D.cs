/*
 * Mission-selection screen drawn with immediate-mode GUI in a 1280x800 layout. The first mission
 * is always open. Missions two to five show a button only when PlayerPrefs holds 1 under L2 to L5,
 * and a lock image otherwise. Choosing one hides the screen and starts loadLevel, which shows the
 * Loading object, waits, shows an interstitial ad and then loads the chosen scene.
 */
using UnityEngine;
using System.Collections;

public class LevelSelection_D : MonoBehaviour {

	public GameObject Loading;
	bool loadFlag;

	public GUIStyle menuTex;
	public Rect menuR;
	
	public GUIStyle nextText;
	public Rect nextR;
	
	public Texture2D mainBg1Tex;
	public Rect mainBg1R;
	
	public Texture2D LevelBg1Tex;
	public Rect LevelBg1R;
	
	public GUIStyle GL1Tex;
	public Rect GL1R;
	
	public GUIStyle GL2Tex;	
	public Rect GL2R;
	
	public Texture2D lockTex2;
	public Rect lockR2;
	
	
	
	public GUIStyle GL3Tex;	
	public Rect GL3R;
	
	public Texture2D lockTex3;
	public Rect lockR3;
	
	
	public GUIStyle GL4Tex;
	public Rect GL4R;
	
	public Texture2D lockTex4;
	public Rect lockR4;
	
	
	public GUIStyle GL5Tex;
	public Rect GL5R;
	
	public Texture2D lockTex5;
	public Rect lockR5;
	
	
	public GUIStyle GL6Tex;	

	
	public Rect GL6R;
	
	public Texture2D lockTex6;
	public Rect lockR6;
	public GUIStyle GL7Tex;
	public Rect GL7R;
	
	public Texture2D lockTex7;
	public Rect lockR7;
	
	
	public GUIStyle GL8Tex;
	public Rect GL8R;
	
	public Texture2D lockTex8;
	public Rect lockR8;
	public int ab;
	
	float native_height = 800.0f;
	float native_width = 1280.0f;
	void Start () 
	{
		Loading.SetActive(false);
		loadFlag = true;
		// WaitForSeconds in loadLevel counts scaled time, so it needs timeScale above 0.
		Time.timeScale =1;
		ab = 1;
	}

	void Update()
	{
		// Reapplies the stored music setting every frame; any other stored value leaves mute
		// unchanged.
		if (PlayerPrefs.GetString("MusicOn") == "True") 
		{
			audio.mute = false;
		}
		if (PlayerPrefs.GetString("MusicOn") == "False") 
        {
			audio.mute = true;
		}
	}
		
	void OnGUI()
	{
		
		float rx = Screen.width  / native_width;
		float ry = Screen.height  / native_height;
		
		GUI.matrix = Matrix4x4.TRS (new Vector3(0, 0, 0), Quaternion.identity,new Vector3(rx,ry,1));
		
		if(loadFlag)
		{
			GUI.DrawTexture(mainBg1R, mainBg1Tex);
			GUI.DrawTexture(LevelBg1R, LevelBg1Tex);
			
			if(GUI.Button(menuR," Main Menu", menuTex))
			{
				Application.LoadLevel(0);
			}
			// Next and the first mission button both load scene 3.
			if(GUI.Button(nextR, string.Empty, nextText))
			{
				StartCoroutine(loadLevel(3));
			}
			if(GUI.Button(GL1R, string.Empty, GL1Tex))
			{
				StartCoroutine(loadLevel(3));
			}
			
			// GetInt returns 0 for a missing key, so a mission stays locked until GameMaster
			// stores 1 for it.
			if(PlayerPrefs.GetInt("L2") == 1)
			{
                if(GUI.Button(GL2R, string.Empty, GL2Tex))
				{
					StartCoroutine(loadLevel(4));
				}
			}
			else
			{
				GUI.DrawTexture(lockR2, lockTex2);
			}
			
			if(PlayerPrefs.GetInt("L3") == 1)
			{
                if(GUI.Button(GL3R, string.Empty, GL3Tex))
				{
					StartCoroutine(loadLevel(5));
				}
			}
			else
			{
				GUI.DrawTexture(lockR3, lockTex3);
			}
			
			if(PlayerPrefs.GetInt("L4") == 1)
			{
                if(GUI.Button(GL4R, string.Empty, GL4Tex))
				{
					StartCoroutine(loadLevel(6));
				}
			}
			else
			{
				GUI.DrawTexture(lockR4, lockTex4);
			}

			
			if(PlayerPrefs.GetInt("L5") == 1)
			{
                if(GUI.Button(GL5R, string.Empty, GL5Tex))
				{
					StartCoroutine(loadLevel(7));
				}
			}
			else
			{
				GUI.DrawTexture(lockR5, lockTex5);
			}
			
			// Once L6 is stored, every GUI pass loads scene 0 at once instead of keeping this
			// screen up.
			if(PlayerPrefs.GetInt("L6") == 1)
			{
				Application.LoadLevel(0);
				
			}
			
			
			}
	}
	
	IEnumerator loadLevel(int n)
	{
		// Clearing loadFlag stops OnGUI from drawing the buttons, so no second load can start.
		loadFlag = false;
		Loading.SetActive(true);
		// About three seconds of scaled time pass in total: two before the interstitial and one
		// after it before scene n loads.
		yield return new WaitForSeconds(2.0f);
		AdsManager.Instance.ShowInterstitial ();
		yield return new WaitForSeconds(1.0f);
		Application.LoadLevel(n);
	}
}
