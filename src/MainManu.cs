/*
 * Draws an immediate-mode main menu whose rectangles are laid out for a 1280 by 800 screen and
 * scaled to the real one. Sound and music settings live in PlayerPrefs as the strings "True" and
 * "False". Awake normalizes both keys, and OnGUI reads them on every call to set the AudioSource
 * mute and to pick which toggle button to draw. Update raises isEscapeClicked on Escape, which
 * brings up a quit-confirmation panel. The Help button raises ishelp for a help panel, and the
 * main buttons are drawn only while neither flag is set.
 */
using UnityEngine;

public class MainManu : MonoBehaviour 
{
	
	public Texture2D BackGroundTex;
	public Rect      BackGroundR;

	public Texture2D titleText;
	public Rect titleR;

	public GUIStyle playStyle;
	public Rect playR;

	public GUIStyle soundOnStyle;
	public Rect soundOnR;

	public GUIStyle soundOffStyle;
	public Rect soundOffR;

	public GUIStyle musicOnStyle;
	public Rect musicOnR;
	
	public GUIStyle musicOffStyle ;
	public Rect musicOffR;

	public GUIStyle moreStyle;
	public Rect moreR;

	public GUIStyle helpStyle;
	public Rect helpR;

	public GUIStyle helppanelText;
	public Rect helppanelR;

	public GUIStyle helpBackStyle;
	public Rect helpBackR;
	bool togAdd;	

	/// <summary>
	/// Design resolution: OnGUI divides the screen size by these values to scale every Rect. On a
	/// 1920 by 1080 screen rx is 1.5 and ry is 1.35, so a Rect at x 100 is drawn at pixel 150.
	/// </summary>
	private float native_height = 800f ;
	private float native_width  = 1280f ;

	public Texture2D EscapeBGText;
	public Rect EscapeR;

	public GUIStyle YesStyel;
	public Rect yesR;

	public GUIStyle noStyle;
	public Rect noR;

	public GUIStyle QuitLablStyle;
	public Rect QuitlabelR;

	public GUIStyle QuitTextStyle;
	public Rect QuitTextR;


	/// <summary>
	/// Only Start clears this flag, so once Escape is pressed the quit panel stays up until No
	/// reloads the scene or Yes quits.
	/// </summary>
	public bool isEscapeClicked;

	public bool ishelp ;

	public void Awake()
	{
		// Any stored value other than "False" is rewritten as "True", so the two-way string checks
		// in OnGUI always match one branch.
		if(PlayerPrefs.GetString("SoundOn")=="False")
		{
			PlayerPrefs.SetString("SoundOn","False");
			PlayerPrefs.Save();		
		}
		else
		{
			PlayerPrefs.SetString("SoundOn","True");
			PlayerPrefs.Save();	
		}
		
		if(PlayerPrefs.GetString("MusicOn")=="False")
		{
			PlayerPrefs.SetString("MusicOn" , "False");
			PlayerPrefs.Save ();	
		}
		else
		{
			PlayerPrefs.SetString("MusicOn","True");		
			PlayerPrefs.Save ();
		}
	}

	void Start () 
	{
		isEscapeClicked = false ;
		ishelp = false ;
		this.audio.Play();	
	}	
	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
		 	isEscapeClicked = true ;
	    }
	}
	void OnGUI() 
	{
		// Mute is reapplied on every OnGUI call, so a music toggle takes effect on the next GUI
		// event without further code.
		if(PlayerPrefs.GetString("MusicOn") == "True")
		{
			GetComponent<AudioSource>().mute = false ;
		}
		if(PlayerPrefs.GetString("MusicOn") == "False")
		{
			GetComponent<AudioSource>().mute = true ;
		}
		
		float rx = Screen.width / native_width ;
		float ry = Screen.height / native_height ;

		// Zero translation and identity rotation leave a pure scale, so every Rect below is given
		// in design units.
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity , new Vector3(rx , ry , 1));

		GUI.DrawTexture(BackGroundR , BackGroundTex);


		// While the quit panel is up, music mute follows the saved flag.
		if(isEscapeClicked)
		{
			if(togAdd)
			{
				togAdd = false ;
			}
			if(PlayerPrefs.GetString("MusicOn")=="True")
			{
				GetComponent<AudioSource>().mute = false ;
				
			}
			if(PlayerPrefs.GetString("MusicOn") =="False")
			{
				GetComponent<AudioSource>().mute = true;
			}
			// A zero time scale halts time-scaled updates while the panel is shown.
			Time.timeScale = 0 ;
			GUI.Label(QuitlabelR , "Quit..!" , QuitLablStyle);
			GUI.Label(QuitTextR , "Are You Really Sure to quit the Game.?" , QuitTextStyle);
			GUI.DrawTexture(EscapeR , EscapeBGText);

			if(GUI.Button(yesR , "Yes" , YesStyel))
			{
				Application.Quit();
			}
			if(GUI.Button(noR , "No" , noStyle))
			{
				if(PlayerPrefs.GetString("MusicOn")=="True")
				{
					GetComponent<AudioSource>().mute = false ;
					
				}
				if(PlayerPrefs.GetString("MusicOn") =="False")
				{
					GetComponent<AudioSource>().mute = true;
				}
				// Reloading the current scene reruns Start, which clears isEscapeClicked and
				// ishelp and closes the panel.
				Application.LoadLevel(Application.loadedLevel);
			}
		}
		
		if(isEscapeClicked == false && ishelp == false)
		{
			GUI.DrawTexture(titleR , titleText);
			if(GUI.Button(playR , "New Game" , playStyle))
			{
				// Loads the scene at build index 2.
				Application.LoadLevel(2);
			}
			// Only one of the two buttons is drawn. Clicking it stores the opposite value, so the
			// other button appears on the next call.
			if(PlayerPrefs.GetString("SoundOn") == "True")
			{
				if(GUI.Button(soundOnR , "Sound On" , soundOnStyle))
				{
					PlayerPrefs.SetString("SoundOn" , "False");
					PlayerPrefs.Save ();
				
				}
			}
			else if(PlayerPrefs.GetString("SoundOn") =="False")
			{
				if(GUI.Button(soundOffR , "Sound Off" , soundOffStyle))
				{
					PlayerPrefs.SetString("SoundOn","True");
					PlayerPrefs.Save ();
				}
			}


			if(PlayerPrefs.GetString("MusicOn") == "True")
			{
				if(GUI.Button(musicOnR , "Music On" , musicOnStyle))
				{
					PlayerPrefs.SetString("MusicOn" , "False");
					PlayerPrefs.Save ();			
				}
			}
			else if(PlayerPrefs.GetString("MusicOn") =="False")
			{

				if(GUI.Button(musicOffR , "Music Off" , musicOffStyle))
				{
					PlayerPrefs.SetString("MusicOn","True");		
					PlayerPrefs.Save ();
				}
			}
	
			if(GUI.Button(moreR , "More By Developers" , moreStyle))
			{
				Application.OpenURL("https://play.google.com/store/apps/developer?id=syverex");
			}
			if(GUI.Button(helpR , "Help" , helpStyle))
			{
				ishelp =true;
			}
		}
		if(ishelp)
		{
			GUI.Label(helppanelR , "In the Game there are four levels having terrorists mentioned.\n You have to complete level with given health & ammo. You can pick \n them also to survive. Kill all terrorists after clearing the area you\n can get the Red Car. For detailed help you can use Map also." , helppanelText);
			if(GUI.Button(helpBackR ,"Main Menu", helpBackStyle))
			{
				// Clearing the flag brings back the main buttons on the next OnGUI call.
				ishelp = false ;
			}
		}
	}
}
