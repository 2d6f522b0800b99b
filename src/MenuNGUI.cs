/*
 * Handles the button callbacks of a tween-driven main menu: sound and music toggles stored in
 * PlayerPrefs as "True" or "False", starting the game, opening a web page, quitting, and switching
 * among the objects named Main-Menu, Panel-Help and Panel-quit. Each panel switch plays one
 * panel's TweenScale forward and the other two in reverse, so one panel grows while the rest
 * shrink. The toggle callbacks hide the pressed widget by alpha, show its counterpart, then flip
 * the stored flag. The music callbacks also call music(), so this object's AudioSource mute
 * follows the flag.
 */
using UnityEngine;

public class MenuNGUI : MonoBehaviour 
{
	public bool isEscapeClicked ;
	bool togAdd;
	bool timeToggle ;
	float timer = 10.0f;
	
	public void Start()
	{
		// Any stored value other than "False" becomes "True", so the callbacks below always find
		// one of the two strings.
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
	
	public void Awake()
	{
	}
	void Update() 
	{
		// Escape opens the quit panel from whichever panel is showing, using the same three tweens
		// as the buttons.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			 togAdd = true ;
			 GameObject.Find("Panel-Help").GetComponent<TweenScale>().PlayReverse();	
			 GameObject.Find("Panel-quit").GetComponent<TweenScale>().PlayForward();
			 GameObject.Find("Main-Menu").GetComponent<TweenScale>().PlayReverse();
	    }
	}
	
	public void music()
	{
		// A value that is neither string leaves mute unchanged.
		if(PlayerPrefs.GetString("MusicOn") == "True")
		{
			GetComponent<AudioSource>().mute = false ;

		}
		if(PlayerPrefs.GetString("MusicOn") == "False")
		{
			GetComponent<AudioSource>().mute = true ;

		}
	}
	
	public void PlayGame()  ///Play Button
	{
		Debug.Log("Aplicsation load nrxt");
		Application.LoadLevel(1);
	}	
	
	public void MusicOn()
	{
		GameObject.Find("Music-On").GetComponent<UIWidget>().alpha = 0f;
		GameObject.Find("Music-Off").GetComponent<UIWidget>().alpha = 1f;
			
		// The guard makes the flip one-way: a repeated call leaves the flag at "False" and does
		// not re-run music().
		if(PlayerPrefs.GetString("MusicOn") == "True")
		{
				Debug.Log("Music is on");
				PlayerPrefs.SetString("MusicOn", "False");
				PlayerPrefs.Save();
				music();
		}
	}
	
	public void MusicOff()
	{
		GameObject.Find("Music-Off").GetComponent<UIWidget>().alpha = 0f;
		GameObject.Find("Music-On").GetComponent<UIWidget>().alpha = 1f;
		
			
		// Same one-way guard as MusicOn, flipping "False" to "True" and then unmuting through
		// music().
		if(PlayerPrefs.GetString("MusicOn") == "False")
		{	
			Debug.Log("Music off he");
			PlayerPrefs.SetString("MusicOn", "True");
			PlayerPrefs.Save();
			music();
		}	
	}
	
	public void SoundOn()
	{
			GameObject.Find("Sound-On").GetComponent<UIWidget>().alpha = 0f;
			GameObject.Find("Sound-Off").GetComponent<UIWidget>().alpha = 1f;
			if(PlayerPrefs.GetString("SoundOn") == "True")
			{

				Debug.Log("SoundOn");
				PlayerPrefs.SetString("SoundOn" , "False");
				PlayerPrefs.Save ();
				
			}
	}
	
	public void SoundOff()
	{
		GameObject.Find("Sound-Off").GetComponent<UIWidget>().alpha = 0f;
		GameObject.Find("Sound-On").GetComponent<UIWidget>().alpha = 1f;	
		
		Debug.Log("SoundOff");
				// Writes "True" whatever the current value is.
				PlayerPrefs.SetString("SoundOn","True");
				PlayerPrefs.Save ();
		
	}
	
	public void MoreGames()  ///More games button action
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=syverex&hl=en");
	}
	
	public void HelpGame()  ///Help button action
	{
		GameObject.Find("Panel-quit").GetComponent<TweenScale>().PlayReverse();
		GameObject.Find("Main-Menu").GetComponent<TweenScale>().PlayReverse();
		GameObject.Find("Panel-Help").GetComponent<TweenScale>().PlayForward();
	}
	
	public void Back()  ///Home button action
	{
		GameObject.Find("Panel-quit").GetComponent<TweenScale>().PlayReverse();
		GameObject.Find("Panel-Help").GetComponent<TweenScale>().PlayReverse();
		GameObject.Find("Main-Menu").GetComponent<TweenScale>().PlayForward();
	}
	
	public void QuitTheGame() ///quit button action
	{
		// Application.Quit has no effect in the editor, so there only the log line shows.
		Application.Quit();
		Debug.Log("Quit");
	}
	
	/// <summary>
	/// Applies the saved music flag as music() does, then returns to the main menu.
	/// </summary>
	public void noQuit()
	{
		if(PlayerPrefs.GetString("MusicOn")=="True")
			{
				GetComponent<AudioSource>().mute = false ;
				
			}
			if(PlayerPrefs.GetString("MusicOn") =="False")
			{
				GetComponent<AudioSource>().mute = true;
			}
		// Same three tweens as Back, bringing the main menu forward.
		GameObject.Find("Panel-quit").GetComponent<TweenScale>().PlayReverse();
		GameObject.Find("Panel-Help").GetComponent<TweenScale>().PlayReverse();
		GameObject.Find("Main-Menu").GetComponent<TweenScale>().PlayForward();
	}
}
