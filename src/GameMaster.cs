/*
 * Runs one mission scene. It counts objects tagged "enemy" against the count taken at start, reads
 * ammo from the Player's Weapon, and treats the width of healthR as the player's health. Update
 * refreshes these values and raises isMissionCmplt once every target is gone and _weapon.CarIsGot
 * is true, storing an unlock flag. OnGUI works in a 1280x800 layout and draws either the HUD or
 * one of the quit, pause, game-over and level-complete overlays. Each overlay sets Time.timeScale
 * to 0, mutes every AudioSource and disables touch input and the weapon, and each of its buttons
 * restores these before acting.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Heyzap;
using UnityStandardAssets.ImageEffects;

public class GameMaster : MonoBehaviour {

	public Weapon _weapon;
	public int TotalEnemy;
	public GameObject enemy;
	public GameObject Images;
	public GameObject bulletSpawn;
	public float timer ;

	public GUIStyle PickUpHealthText;
	public Rect PickUphealthR;
	public GUIStyle PickUpAmmoText;
	public Rect PickUpAmmoR;

	public int ammo;
	public GUIStyle ammoStyle;
	public Rect AmmoR;

	public Texture2D healthBarText;
	public Rect healthBarR;
	public Texture2D healthText;
	public Rect healthR;



	public float PlayerHealth;
	public float PlayerHealthStart;
	public float Addhealth;
	public GameObject[] HealthPick;
	public GameObject[] AmmoPick;

	public float time;

	public GUIStyle TargetsTex;
	public Rect targetsR;
	public GameObject[] Targets;
	public int totalTargets;
	public GameObject[] remainTargets;
	public int totalremainedTargets;
	public int killed;

	public Texture2D BackGroundOfAllText;
	public Rect BackgroundAllR;

	public Texture2D pauseBGText;
	public Rect pauseBGR;

	public GUIStyle pauseLablStyle;
	public Rect PauselabelR;

	public GUIStyle menuStyle;
	public Rect menuR;

	public GUIStyle resumeStyle;
	public Rect resumeR;


	public GUIStyle restartStyle;
	public Rect restartR;

	
	public Texture2D QuitBGText;
	public Rect QuitBGR;
	
	public GUIStyle QuitLablStyle;
	public Rect QuitlabelR;


	public GUIStyle QuitTextStyle;
	public Rect QuitTextR;
	
	public GUIStyle yesStyle;
	public Rect yessR;
	
	public GUIStyle noStyle;
	public Rect noR;

	public Texture2D completBGText;
	public Rect compltetBGR;
	
	public GUIStyle CmpltLablStyle;
	public Rect CmpltlabelR;


	public GUIStyle BackmissionStyle;
	public Rect BackmissionR;

	public GUIStyle nextStyle;
	public Rect nextR;


	public Texture2D GameOverBGText;
	public Rect GameoverBGR;
	
	public GUIStyle OverLablStyle;
	public Rect OverlabelR;
	
	public GUIStyle TryAgainStyle;
	public Rect TryAgainR;

	public GUIStyle BackMenuStyle;
	public Rect BackMenuR;

	public bool isPausedClicked;
	public bool isEscapeClicked;
	public bool isGameOver;
	public bool isMissionCmplt;

	/// <summary>
	/// Cleared as soon as an ad is shown, so OnGUI, which runs once per GUI event and so several
	/// times a frame, does not show another; Start, Resume and No set it back to true.
	/// </summary>
	bool Adtogle;
	public bool mapTogle;
	public KGFMapSystem map;

	/// <summary>
	/// Reference size the GUI rects are laid out in; OnGUI scales by the real screen size divided
	/// by these.
	/// </summary>
	float native_height = 800.0f;
	float native_width = 1280.0f;

	public void Awake()
	{
		// Applies the stored music setting. Any stored value other than "True" or "False" leaves
		// mute as it was.
		if (PlayerPrefs.GetString("MusicOn") == "True") 
		{
			audio.mute = false;
		}
		if (PlayerPrefs.GetString("MusicOn") == "False") 
		{
			audio.mute = true;
		}
	}

	void Start () 
	{
		mapTogle = false;
		// Health is the pixel width of healthR. Its width at start is kept as the full value, so
		// Update can work out how much is missing.
		PlayerHealthStart = healthR.width;
		Images = GameObject.Find("Image");
		// timer serves as the fixed Lerp factor for the low-health red tint.
		timer+=0.091f;

		HealthPick = GameObject.FindGameObjectsWithTag("PickUp");
		AmmoPick = GameObject.FindGameObjectsWithTag("Ammo");
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");
		HeyzapAds.start ("YOUR_HEYZAP_PUBLISHER_ID", 0);
		HZInterstitialAd.fetch ();
		HZIncentivizedAd.fetch ();
		HZVideoAd.fetch ();
		Adtogle = true;

		audio.Play ();
		// Enemy count taken once at start. Each frame, killed is this count minus the enemies
		// still tagged.
		Targets = GameObject.FindGameObjectsWithTag("enemy");
		totalTargets =Targets.Length; 


		isPausedClicked = false;
		isEscapeClicked = false;
		isGameOver = false;
		isMissionCmplt = false;

		// The scene index picks the countdown start: scenes 2 to 6 get 100 to 300 in steps of 50,
		// and other scenes keep the inspector value.
		if (Application.loadedLevel == 2) 
		{

			time = 100;
			killed =0;
			totalTargets =Targets.Length; 
			Debug.Log("level 1");
		}
		else if(Application.loadedLevel ==3) 
		{
			time = 150;
			killed =0;
			totalTargets =Targets.Length; 
			Debug.Log("level 2");
		}
		else if(Application.loadedLevel ==4 )
		{
			time = 200;
			killed =0;
			totalTargets =Targets.Length; 
			Debug.Log("level 3");
		}
		else if(Application.loadedLevel ==5 )
		{
			time = 250;
			killed =0;
			totalTargets =Targets.Length;
			Debug.Log("level 4");
		}
		
		else if(Application.loadedLevel ==6 )
		{
			time = 300;
			killed =0;
			totalTargets =Targets.Length;
			Debug.Log("level 5");
		}
		
	
	
	}
	
	void Update () 
	{
		// Health and missing health are re-read from the bar width every frame. For example, a
		// start width of 200 that has shrunk to 120 gives Addhealth 80, and the health pickup adds
		// that back to reach 200.
		PlayerHealth = healthR.width;
		Addhealth = PlayerHealthStart - PlayerHealth;
		// Looks up the Player by name every frame. ammo here is only a displayed copy; the Weapon
		// holds the count.
		ammo = GameObject.Find("Player").GetComponent<Weapon>().ammo;
		remainTargets = GameObject.FindGameObjectsWithTag("enemy");
		totalremainedTargets = remainTargets.Length;
		killed = totalTargets - totalremainedTargets;
		// Time.deltaTime is zero while timeScale is 0, so this countdown stops while any overlay
		// is up.
		time -= Time.deltaTime; 
		// P and Escape only set flags, and OnGUI draws and clears the overlays. GetKey is true on
		// every frame the key is held, so holding the key sets the flag again after a button
		// clears it.
		if(CFInput.GetKey(KeyCode.P))
		{
			isPausedClicked = true;
		}
		if(Input.GetKey(KeyCode.Escape))
		{
			isEscapeClicked = true;
		}

		// Below a width of 20, the Image tint moves a fixed fraction toward red each frame. With
		// timer at 0.091 it covers about 9% of the remaining gap per frame, and nothing in this
		// class moves it back.
		if(healthR.width <20)
		{
		
			Images.GetComponent<UnityEngine.UI.Image>().color = Color.Lerp(Images.GetComponent<UnityEngine.UI.Image>().color, Color.red, timer);
		}

		// Completion needs every counted enemy gone and the car flag on _weapon. The key written
		// is one below the scene index: finishing scene 3 sets L2, which LevelSelection_D reads to
		// open the button that loads scene 4, and scene 2 writes no key. This runs on every frame
		// while the condition holds.
		if(killed == totalTargets && _weapon.CarIsGot)
		{
			isMissionCmplt = true;
			if(Application.loadedLevel == 3)
			{
				PlayerPrefs.SetInt("L2",1);
				
				
			}
			else if(Application.loadedLevel == 4)
			{
				PlayerPrefs.SetInt("L3",1);
				
				
			}
			else if(Application.loadedLevel == 5)
			{
				PlayerPrefs.SetInt("L4",1);
				Debug.Log("MISSION 4 unlocked");
				
				
			}
			else if(Application.loadedLevel == 6)
			{
				PlayerPrefs.SetInt("L5",1);
				
				
			}
			else if(Application.loadedLevel == 7)
			{
				PlayerPrefs.SetInt("L6",1);
				
				
			}
		}
	}
	void OnGUI()
	{

		
		// Scales all GUI rects from the 1280x800 layout. A 1920x1080 screen gives rx 1.5 and ry
		// 1.35, so the layout stretches when the aspect ratio differs.
		float rx = Screen.width  / native_width;
	float ry = Screen.height  / native_height;
	
	GUI.matrix = Matrix4x4.TRS (new Vector3(0, 0, 0), Quaternion.identity,new Vector3(rx,ry,1)); 
		// Quit overlay. Whatever the two mute branches set, the loop below then mutes every
		// AudioSource it finds.
		if(isEscapeClicked)
		{
			if (PlayerPrefs.GetString("MusicOn") == "True") 
			{
				audio.mute = true;
			}
			if (PlayerPrefs.GetString("MusicOn") == "False") 
			{
				audio.mute = false;
			}
			// The AdsManager start ad is shown at most once per opening; No re-arms it.
			if(Adtogle)
			{
				AdsManager.Instance.ShowStartApp();
				Adtogle = false;
			}
			AudioSource[] allAS = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
			for(int i = 0; i <allAS.Length;i++)
			{
				allAS[i].mute = true;
			}

			// timeScale 0 halts the countdown and all scaled motion. Touch input and the weapon
			// are disabled while the overlay is up.
			Time.timeScale = 0;
			GameObject.Find("CF-FPP").GetComponent<TouchController>().enabled = false;
			GUI.DrawTexture(BackgroundAllR, BackGroundOfAllText);
			GUI.DrawTexture(QuitBGR, QuitBGText);
			GUI.Label(QuitlabelR, "Quit..!",QuitLablStyle);
			GUI.Label(QuitTextR, "Are You Really Sure to quit the Game.?",QuitTextStyle);
			GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Weapon>().enabled = false;

			if(GUI.Button(yessR,"Yes",yesStyle))
			{
				if (PlayerPrefs.GetString("MusicOn") == "True") 
				{
					audio.mute = false;
				}
				if (PlayerPrefs.GetString("MusicOn") == "False") 
				{
					audio.mute = true;
				}
				for(int i = 0; i <allAS.Length;i++)
				{
					allAS[i].mute = false;
				}
				Time.timeScale = 1;
				// Application.Quit does nothing in the Editor, so the restoring lines after it
				// still matter there.
				Application.Quit();
				isEscapeClicked = false;
				GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Weapon>().enabled = true;
				GameObject.Find("CF-FPP").GetComponent<TouchController>().enabled = true;
			}
			// No restores time, sound, input and the weapon, and sets Adtogle so the next Escape
			// can show an ad again.
			if(GUI.Button(noR,"No",noStyle))
			{
				if (PlayerPrefs.GetString("MusicOn") == "True") 
				{
					audio.mute = false;
				}
				if (PlayerPrefs.GetString("MusicOn") == "False") 
				{
					audio.mute = false;
				}
				Time.timeScale = 1;
				
				for(int i = 0; i <allAS.Length;i++)
				{
					allAS[i].mute = false;
				}
				Adtogle = true;
				isEscapeClicked = false;
				GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Weapon>().enabled = true;
				GameObject.Find("CF-FPP").GetComponent<TouchController>().enabled = true;
				
			}
		}
		// Pause overlay. It is checked after the quit overlay, so both are drawn if both flags are
		// set. The HUD below is the else branch of this check only.
		if(isPausedClicked)
		{
			if (PlayerPrefs.GetString("MusicOn") == "True") 
			{
				audio.mute = true;
			}
			if (PlayerPrefs.GetString("MusicOn") == "False") 
			{
				audio.mute = true;
			}
			// Unity Ads plays only if an ad is ready; otherwise no ad is shown for this pause.
			if(Adtogle && Advertisement.IsReady())
			{
				Advertisement.Show();
				Adtogle = false;
			}
			AudioSource[] all = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
			for(int i = 0; i <all.Length;i++)
			{
				all[i].mute = true;
			}
			GameObject.Find("CF-FPP").GetComponent<TouchController>().enabled = false;
			GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Weapon>().enabled = false;
			Time.timeScale = 0;
			GUI.DrawTexture(BackgroundAllR, BackGroundOfAllText);
			GUI.DrawTexture(pauseBGR, pauseBGText);
			GUI.Label(PauselabelR, "Game Paused",pauseLablStyle);
		    
		    // Menu loads scene 0, Resume clears the flag and restarts time, and Restart reloads
		    // the current scene index. Each resets timeScale to 1 first, because timeScale is
		    // global and survives a scene load.
		    if(GUI.Button(menuR,"Menu",menuStyle))
			{
				if (PlayerPrefs.GetString("MusicOn") == "True") 
				{
					audio.mute = false;
				}
				if (PlayerPrefs.GetString("MusicOn") == "False") 
				{
					audio.mute = true;
				}
				GameObject.Find("CF-FPP").GetComponent<TouchController>().enabled = true;
				GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Weapon>().enabled = true;
				for(int i = 0; i <all.Length;i++)
				{
					all[i].mute = false;
				}
				Time.timeScale = 1;
				Application.LoadLevel(0);
				isPausedClicked = false;
				
			}
			if(GUI.Button(resumeR,"Resume",resumeStyle))
			{
				if (PlayerPrefs.GetString("MusicOn") == "True") 
				{
					audio.mute = false;
				}
				if (PlayerPrefs.GetString("MusicOn") == "False") 
				{
					audio.mute = true;
				}
				Adtogle = true;
				GameObject.Find("CF-FPP").GetComponent<TouchController>().enabled = true;
				GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Weapon>().enabled = true;
				for(int i = 0; i <all.Length;i++)
				{
					all[i].mute = false;
				}
				Time.timeScale = 1;
				isPausedClicked = false;
			}
			if(GUI.Button(restartR,"Restart",restartStyle))
			{
				if (PlayerPrefs.GetString("MusicOn") == "True") 
				{
					audio.mute = false;
				}
				if (PlayerPrefs.GetString("MusicOn") == "False") 
				{
					audio.mute = true;
				}
				Time.timeScale = 1;
				Application.LoadLevel(Application.loadedLevel);
				GameObject.Find("CF-FPP").GetComponent<TouchController>().enabled = true;
				for(int i = 0; i <all.Length;i++)
				{
					all[i].mute = false;
				}
				GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Weapon>().enabled = true;
				isPausedClicked = false;
			}
		
		
			
		}
		else if(!isPausedClicked && !isEscapeClicked && !isGameOver && !isMissionCmplt)
		{
			if (PlayerPrefs.GetString("MusicOn") == "True") 
			{
				audio.mute = false;
			}
			if (PlayerPrefs.GetString("MusicOn") == "False") 
			{
				audio.mute = true;
			}
			GUI.DrawTexture(healthBarR, healthBarText);
			// Each pickup button appears only while playerhealth's PickHealth or PickAmmo is set;
			// with && the button is not drawn while the flag is false. A click flags the object
			// named Pickup_Health or Ammo_Sniper through PickUps and clears the flag, which hides
			// the button.
			if(GameObject.Find("Player").GetComponent<playerhealth>().PickHealth && GUI.Button(PickUphealthR,string.Empty,PickUpHealthText))
			{
				healthR.width += Addhealth;
				GameObject.Find("Pickup_Health").GetComponent<PickUps>().isDestroy = true;
				GameObject.Find("Player").GetComponent<playerhealth>().PickHealth = false;
			}
			if(GameObject.Find("Player").GetComponent<playerhealth>().PickAmmo && GUI.Button(PickUpAmmoR,string.Empty,PickUpAmmoText))
			{
				// Ammo is added to the Player's Weapon itself; the local ammo picks up the change
				// on the next Update.
				GameObject.Find("Player").GetComponent<Weapon>().ammo += 20;
				GameObject.Find("Ammo_Sniper").GetComponent<PickUps>().isAmmosDes = true;
				GameObject.Find("Player").GetComponent<playerhealth>().PickAmmo = false;
			}
		    GUI.DrawTexture(healthR, healthText);
			isMissionCmplt = false;
			isGameOver = false;
			Time.timeScale =1;
			// Shows kills as killed/totalTargets, for example 3/8 when eight enemies were counted
			// and five are still tagged.
			GUI.Label(targetsR," Terrorists "+killed+ "/"+totalTargets,TargetsTex);

			GUI.Label (AmmoR, "Ammo Left:" + ammo, ammoStyle);
		}
		// Game over. Ads are tried in a fixed order: Heyzap interstitial, incentivized, video,
		// then Unity Ads, and finally AdsManager's interstitial. Every branch clears Adtogle, so
		// at most one ad plays until Start runs again on a reload.
		if(isGameOver)
		{
			if (PlayerPrefs.GetString("MusicOn") == "True") 
			{
				audio.mute = true;
			}
			if (PlayerPrefs.GetString("MusicOn") == "False") 
			{
				audio.mute = true;
			}
			

			if(Adtogle)
			{
				if(HZInterstitialAd.isAvailable())
				{
					HZInterstitialAd.show ();
					Adtogle = false;
				}
				else if(HZIncentivizedAd.isAvailable())
				{
					HZIncentivizedAd.show ();
					Adtogle = false;
				}
				else if(HZVideoAd.isAvailable())
				{
					HZVideoAd.show ();
					Adtogle = false;
				}
				else if (Advertisement.IsReady()) 
				{
					Advertisement.Show();
					Adtogle = false;
				}
			    else
				{
					AdsManager.Instance.ShowInterstitial();
					Adtogle = false;
				}
			}

			Debug.Log("Game is over");
			Time.timeScale =0;
			
			AudioSource[] allAS = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
			for(int i = 0; i <allAS.Length;i++)
			{
				allAS[i].mute = true;
			}

			GameObject.Find("CF-FPP").GetComponent<TouchController>().enabled = false;
			GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Weapon>().enabled = false;
			GUI.DrawTexture(BackgroundAllR, BackGroundOfAllText);
			GUI.DrawTexture(GameoverBGR, GameOverBGText);
			GUI.Label(OverlabelR, "Game Over", OverLablStyle);
			
			
			// Try Again reloads the current scene index and Menu loads scene 0. Both first restore
			// time, input, the weapon and sound.
			if(GUI.Button(TryAgainR,"Try Again",TryAgainStyle))
			{
				if (PlayerPrefs.GetString("MusicOn") == "True") 
				{
					audio.mute = false;
				}
				if (PlayerPrefs.GetString("MusicOn") == "False") 
				{
					audio.mute = true;
				}
				isGameOver = false;
				GameObject.Find("CF-FPP").GetComponent<TouchController>().enabled = true;
				for(int i = 0; i <allAS.Length;i++)
				{
					allAS[i].mute = false;
				}
				GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Weapon>().enabled = true;
				Time.timeScale =1;
				Application.LoadLevel(Application.loadedLevel);
			}
			if(GUI.Button(BackMenuR,"Menu",BackMenuStyle))
			{
				if (PlayerPrefs.GetString("MusicOn") == "True") 
				{
					audio.mute = false;
				}
				if (PlayerPrefs.GetString("MusicOn") == "False") 
				{
					audio.mute = true;
				}
				isGameOver = false;
				for(int i = 0; i <allAS.Length;i++)
				{
					allAS[i].mute = false;
				}
				GameObject.Find("CF-FPP").GetComponent<TouchController>().enabled = true;
				GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Weapon>().enabled = true;
				
				Time.timeScale =1;
				Application.LoadLevel(0);
			}
		}
		// Level complete: shows Unity Ads if ready, else the AdsManager interstitial, once. Update
		// keeps setting isMissionCmplt while the win condition holds, so this overlay stays until
		// a scene loads.
		if(isMissionCmplt)
		{
			if (PlayerPrefs.GetString("MusicOn") == "True") 
			{
				audio.mute = true;
			}
			if (PlayerPrefs.GetString("MusicOn") == "False") 
			{
				audio.mute = true;
			}
			if(Adtogle)
			{
				if (Advertisement.IsReady()) 
				{
					Advertisement.Show();
					Adtogle = false;
				}
				else
				{
					AdsManager.Instance.ShowInterstitial();
					Adtogle = false;
				}
			}
			Debug.Log("Game is cmplt");
			Time.timeScale =0;
			GameObject.Find("CF-FPP").GetComponent<TouchController>().enabled = false;
			AudioSource[] allAS = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
			for(int i = 0; i <allAS.Length;i++)
			{
				allAS[i].mute = true;
			}
			GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Weapon>().enabled = false;
			GUI.DrawTexture(BackgroundAllR, BackGroundOfAllText);
			GUI.DrawTexture(compltetBGR, completBGText);
			GUI.Label(CmpltlabelR, "Level Complete", CmpltLablStyle);
			
			
			// Select Mission loads scene index 1. Next Mission loads the scene named "LevelS".
			if(GUI.Button(BackmissionR,"Select Mission",BackmissionStyle))
			{
				if (PlayerPrefs.GetString("MusicOn") == "True") 
				{
					audio.mute = false;
				}
				if (PlayerPrefs.GetString("MusicOn") == "False") 
				{
					audio.mute = true;
				}
				GameObject.Find("CF-FPP").GetComponent<TouchController>().enabled = true;
				for(int i = 0; i <allAS.Length;i++)
				{
					allAS[i].mute = false;
				}
				GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Weapon>().enabled = true;
				Time.timeScale =1;
				Application.LoadLevel(1);
			}
			if(GUI.Button(nextR,"Next Mission",nextStyle))
			{
				if (PlayerPrefs.GetString("MusicOn") == "True") 
				{
					audio.mute = false;
				}
				if (PlayerPrefs.GetString("MusicOn") == "False") 
				{
					audio.mute = true;
				}
				GameObject.Find("CF-FPP").GetComponent<TouchController>().enabled = true;
				for(int i = 0; i <allAS.Length;i++)
				{
					allAS[i].mute = false;
				}
				GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Weapon>().enabled = true;
				Time.timeScale =1;
				Application.LoadLevel("LevelS");
			}
		}

	}



}
