/*
 * Drives the scenes with typed commands run through Program.Do (click, key, hold, release, axis,
 * move, send, frames) and checks the engine's static state afterwards: drawn GUI elements in
 * Engine.drawn, PlayerPrefs, the loaded level, the time scale and the console text each command
 * returns. Each test calls Program.Start first; Start(false) brings up the menu drawn as buttons,
 * and Start(true) the one driven by MenuNGUI messages. Mission and Select then load a scene and
 * step one frame so its GUI is drawn. Click needs that earlier frame, because it aims at the last
 * rect drawn with the button's text.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job of JOBS.md, each on the example's scenes, driven by its typed commands.</summary>
public class JobTests
{
	/// <summary>
	/// Runs the commands in order and joins their console text, so one search covers the output of
	/// all of them.
	/// </summary>
	internal static string Do(params string[] lines) { return string.Concat(lines.Select(Program.Do)); }
	/// <summary>
	/// Matches the whole drawn text exactly, so leading spaces count, as in " Terrorists 0/3".
	/// </summary>
	internal static bool Shows(string text) { return Engine.drawn.Any(d => d.text == text); }
	/// <summary>
	/// Finds the named object first and then its component of type T, so both must exist in the
	/// loaded scene.
	/// </summary>
	internal static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	internal static GameMaster Master { get { return Get<GameMaster>("GameMaster"); } }
	internal static Animator PlayerAnim { get { return Get<Animator>("Player"); } }

	/// <summary>Clicks the button drawn with this text; the same frame shows the outcome.</summary>
	internal static string Click(string text)
	{
		// Last takes the latest drawing of the button, so the click lands where the button stands
		// now; it throws if the text was never drawn as a Button.
		Rect r = Engine.drawn.Last(d => d.kind == "Button" && d.text == text).rect;
		// Clicks the centre of the rect, e.g. x 10 and width 100 give 60; Invariant keeps the
		// decimal point a period whatever the culture.
		return Do(FormattableString.Invariant($"click {r.x + r.width / 2} {r.y + r.height / 2}"));
	}

	/// <summary>
	/// Scenes 2 to 7 hold the missions, as MissionHud walks them.
	/// </summary>
	internal static void Mission(int scene)
	{
		Program.Start(false);
		Engine.Load(scene);
		Do("frames 1");
	}

	/// <summary>
	/// Scene 1 is the mission select screen, so this is Mission(1).
	/// </summary>
	internal static void Select()
	{
		Program.Start(false);
		Engine.Load(1);
		Do("frames 1");
	}

	[Fact]
	public void MenuPlay()
	{
		Program.Start(false);
		Click("New Game");
		// On this menu New Game loads scene 2 directly, while the NGUI menu's PlayGame loads scene
		// 1.
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void MenuSettings()
	{
		Program.Start(false);
		Assert.Equal("True", PlayerPrefs.GetString("SoundOn"));
		Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
		Click("Sound On");
		Assert.Equal("False", PlayerPrefs.GetString("SoundOn"));
		// Muting music mutes the MainMenu source, and its console line comes from the same frame
		// as the click.
		Assert.Contains("  sound MainMenu muted\n", Click("Music On"));
		Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
		// The labels name the current setting and clicking one toggles it, so "Sound On" becomes
		// "Sound Off".
		Assert.True(Shows("Sound Off"));
		Click("Music Off");
		Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
		Assert.False(Get<AudioSource>("MainMenu").mute);

		// A saved "False" outlives the next start's normalization.
		PlayerPrefs.SetString("MusicOn", "False");
		// Reloading scene 0 runs the menu's start again, and that start must keep the saved value
		// instead of setting it back to "True".
		Engine.Load(0);
		Do("frames 1");
		Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
		Assert.True(Get<AudioSource>("MainMenu").mute);
	}

	[Fact]
	public void MenuHelp()
	{
		Program.Start(false);
		Click("Help");
		Assert.Contains(Engine.drawn, d => d.kind == "Label" && d.text.StartsWith("In the Game"));
		Assert.False(Shows("New Game"));
		Click("Main Menu");
		Assert.True(Shows("New Game"));
	}

	[Fact]
	public void MenuQuit()
	{
		Program.Start(false);
		// Escape plays the menu sound, opens the quit dialog and sets the time scale to 0.
		Assert.Contains("  sound MainMenu\n", Do("key Escape"));
		Assert.True(Shows("Quit..!"));
		Assert.Equal(0, Time.timeScale);
		MainManu before = Get<MainManu>("MainMenu");
		Click("No");
		// "No" reloads the menu, so a new MainManu replaces the old one, and its buttons appear
		// one frame later.
		Assert.NotSame(before, Get<MainManu>("MainMenu"));
		Do("frames 1");
		Assert.True(Shows("New Game"));
		Do("key Escape");
		Click("Yes");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void MenuMore()
	{
		Program.Start(false);
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=syverex\n", Click("More By Developers"));
	}

	[Fact]
	public void NguiPlayMore()
	{
		Program.Start(true);
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=syverex&hl=en", Do("send MenuNGUI MoreGames"));
		// PlayGame loads the select scene, so Start(true) is needed again before the next message.
		Do("send MenuNGUI PlayGame");
		Assert.Equal(1, Application.loadedLevel);
		Program.Start(true);
		Do("send MenuNGUI QuitTheGame");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void NguiSettings()
	{
		Program.Start(true);
		Do("send MenuNGUI MusicOn");
		// Alpha 0 hides a widget and 1 shows it, so this pair tells which of the On and Off
		// sprites is visible.
		Assert.Equal(0, Get<UIWidget>("Music-On").alpha);
		Assert.Equal(1, Get<UIWidget>("Music-Off").alpha);
		Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
		Assert.True(Get<AudioSource>("MenuNGUI").mute);
		Do("send MenuNGUI MusicOff");
		Assert.Equal(1, Get<UIWidget>("Music-On").alpha);
		Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
		Assert.False(Get<AudioSource>("MenuNGUI").mute);
		Do("send MenuNGUI SoundOn");
		Assert.Equal("False", PlayerPrefs.GetString("SoundOn"));
		Assert.Equal(0, Get<UIWidget>("Sound-On").alpha);
		Do("send MenuNGUI SoundOff");
		Assert.Equal("True", PlayerPrefs.GetString("SoundOn"));
		Assert.Equal(1, Get<UIWidget>("Sound-On").alpha);
	}

	[Fact]
	public void NguiPanels()
	{
		Program.Start(true);
		// A panel counts as shown while its x scale is above zero, because this menu hides panels
		// by scaling them to zero.
		Func<string, bool> shown = name => GameObject.Find(name).transform.localScale.x > 0;
		Do("send MenuNGUI HelpGame");
		Assert.True(shown("Panel-Help") && !shown("Main-Menu"));
		Do("send MenuNGUI Back");
		Assert.True(shown("Main-Menu") && !shown("Panel-Help"));
		Do("key Escape");
		Assert.True(shown("Panel-quit") && !shown("Main-Menu"));
		// noQuit plays the menu sound and brings back the main panel.
		Assert.Contains("  sound MenuNGUI\n", Do("send MenuNGUI noQuit"));
		Assert.True(shown("Main-Menu") && !shown("Panel-quit"));
	}

	[Fact]
	public void SelectMission()
	{
		Select();
		// On a fresh start four missions are drawn as locked.
		Assert.Equal(4, Engine.drawn.Count(d => d.text == "Lock"));
		Click("[Next]");
		Assert.True(GameObject.Find("Loading").activeSelf);
		// The interstitial comes between frame 96 and frame 105 of loading while scene 1 stays
		// loaded, and scene 3 follows within 50 more frames.
		Assert.DoesNotContain("AdsManager: interstitial ad", Do("frames 95"));
		Assert.Contains("AdsManager: interstitial ad", Do("frames 10"));
		Assert.Equal(1, Application.loadedLevel);
		Do("frames 50");
		Assert.Equal(3, Application.loadedLevel);

		for (int mission = 1; mission <= 5; mission++)
		{
			Select();
			// Mission 1's button is drawn from the start, but the buttons for missions 2 to 5 only
			// appear once the key "L" plus their number is 1.
			Assert.Equal(mission > 1, Engine.drawn.All(d => d.text != "[Mission" + mission + "]"));
			PlayerPrefs.SetInt("L" + mission, 1);
			Do("frames 1");
			Click("[Mission" + mission + "]");
			Do("frames 160");
			// Mission n loads scene n + 2, e.g. mission 5 loads scene 7.
			Assert.Equal(mission + 2, Application.loadedLevel);
		}
	}

	[Fact]
	public void SelectBack()
	{
		Select();
		Click(" Main Menu");
		Assert.Equal(0, Application.loadedLevel);
		// With L6 set, loading the select screen sends the player straight to scene 0.
		PlayerPrefs.SetInt("L6", 1);
		Engine.Load(1);
		Do("frames 1");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void MissionHud()
	{
		// Both arrays are indexed by scene - 2: scene 2 starts with 100 seconds and 60 rounds,
		// scenes 6 and 7 with 300 seconds and 120 rounds.
		float[] times = { 100, 150, 200, 250, 300, 300 };
		int[] ammo = { 60, 80, 100, 120, 120, 120 };
		for (int scene = 2; scene <= 7; scene++)
		{
			Mission(scene);
			Assert.Equal(times[scene - 2], Master.time, 0.1);
			Assert.True(Shows(" Terrorists 0/3") && Shows("Ammo Left:" + ammo[scene - 2]));
			// Health is kept as the width of this bar, which is 200 at full health.
			Assert.Equal(200, Engine.drawn.Single(d => d.text == "Health").rect.width);
		}
		Assert.NotNull(Get<WeaponChange>("Player").Sniper);
	}

	[Fact]
	public void Shoot()
	{
		Mission(2);
		// Six frames of holding fire spend exactly one round and hit the enemy ahead once.
		Do("hold Fire1", "frames 6");
		Assert.Equal(59, Get<Weapon>("Player").ammo);
		Assert.Equal(1, Get<enemy>("enemy").BulletCount);
		Assert.NotNull(GameObject.Find("BulletHole(Clone)"));
		Assert.NotNull(GameObject.Find("MuzzleFlash(Clone)"));
		Assert.NotNull(GameObject.Find("BloodSplat(Clone)"));
		Vector3 cross = GameObject.Find("Quad").transform.position;
		// The crosshair Quad sits where the aim hits, 23.8 along z, and the line renderer ends at
		// that same point.
		Assert.Equal(23.8f, cross.z, 3);
		Assert.Equal(cross.z, Get<LineRenderer>("Player").GetPosition(1).z);
		Do("frames 44");
		// Seven to ten more rounds go in 44 frames.
		Assert.InRange(Get<Weapon>("Player").ammo, 49, 52);
		Do("release Fire1", "frames 70");
		// 70 frames after release the bullet holes and blood splats are gone.
		Assert.Null(GameObject.Find("BulletHole(Clone)"));
		Assert.Null(GameObject.Find("BloodSplat(Clone)"));
	}

	[Fact]
	public void EnemyAi()
	{
		// Each tuple holds an enemy, where to put the player in front of it, the health one
		// 50-frame volley takes, and the animator bool set while it fires.
		var shooters = new[] { ("enemy", "0 0 17", 6f, "Fire"), ("enemy2", "17 0 0", 4f, "Shoot"), ("enemy3", "-17 0 0", 0.7f, "Fire2") };
		foreach (var (name, at, damage, fire) in shooters)
		{
			Mission(2);
			Do("move Player " + at, "frames 50");
			Assert.Equal(200 - damage, Master.healthR.width, 3);
			Assert.True(Get<Animator>(name).GetBool(fire));
			// enemy3 fires without chasing, while the other two chase as they fire.
			Assert.Equal(name != "enemy3", Get<Animator>(name).GetBool("Chase"));
			Assert.False(Get<Animator>(name).GetBool("Back"));
		}
		// This reuses the last pass's scene: at x -10 enemy3 switches from firing to chasing, and
		// at -20 it turns back.
		Do("move Player -10 0 0", "frames 1");
		Assert.True(Get<Animator>("enemy3").GetBool("Chase2") && !Get<Animator>("enemy3").GetBool("Fire2"));
		Do("move Player -20 0 0", "frames 1");
		Assert.True(Get<Animator>("enemy3").GetBool("Back"));

		// Each tuple holds the hits to kill and the seconds from death to removal; at 0.02 s a
		// frame, 4.3 s is about 215 frames, so the body is checked 5 frames before that and again
		// 3 frames after.
		var deaths = new[] { ("enemy", 2, 4.3f), ("enemy2", 2, 3.03f), ("enemy3", 6, 4.3f) };
		foreach (var (name, hits, after) in deaths)
		{
			Mission(2);
			for (int i = 1; i < hits; i++) Do("send " + name + " GotHit");
			// Each hit before the last leaves the script enabled; the last one disables it and
			// sets Die.
			Assert.True(Get<MonoBehaviour>(name).enabled);
			Do("send " + name + " GotHit");
			Assert.False(Get<MonoBehaviour>(name).enabled);
			Assert.True(Get<Animator>(name).GetBool("Die"));
			Do("frames " + (int)(after / 0.02f - 5));
			Assert.NotNull(GameObject.Find(name));
			Do("frames 8");
			Assert.Null(GameObject.Find(name));
			// Each pass restarts the mission, so each kill shows as the first of three.
			Assert.True(Shows(" Terrorists 1/3"));
		}
	}

	[Fact]
	public void Pickups()
	{
		Mission(2);
		// Health is set below full so the refill to 200 can be seen.
		Master.healthR.width = 150;
		// At (10, 0, -10) the health pickup's button is drawn; clicking it refills health and
		// within 12 frames removes the pickup, its arrow and the button.
		Do("move Player 10 0 -10");
		Click("[PickUpHealth]");
		Assert.Equal(200, Master.healthR.width);
		Do("frames 12");
		Assert.False(Shows("[PickUpHealth]"));
		Assert.Null(GameObject.Find("Pickup_Health"));
		Assert.Null(GameObject.Find("Arrow"));
		Do("move Player -10 0 -10");
		Click("[PickUpAmmo]");
		// The ammo pickup adds 20 to the starting 60.
		Assert.Equal(80, Get<Weapon>("Player").ammo);
		Do("frames 12");
		Assert.Null(GameObject.Find("Ammo_Sniper"));
	}

	/// <summary>Touches the car, then kills every enemy and waits until they are gone.</summary>
	internal static string Complete(int scene)
	{
		Mission(scene);
		// Reaching (0, 0, -20) touches the car, but the mission stays incomplete until the enemies
		// are dead too.
		Do("move Player 0 0 -20");
		Assert.False(Master.isMissionCmplt);
		foreach (string name in new[] { "enemy", "enemy2", "enemy3" })
		{
			// Six hits is the most any enemy needs, per EnemyAi.
			Do(Enumerable.Repeat("send " + name + " GotHit", 6).ToArray());
		}
		// 230 frames cover the longest removal delay of 4.3 s plus the result screen; the returned
		// text lets callers check the ads.
		return Do("frames 230");
	}

	[Fact]
	public void MissionComplete()
	{
		string shown = Complete(3);
		Assert.True(Shows("Level Complete"));
		Assert.Contains("Unity Ads: ad shown", shown);
		Assert.Equal(0, Time.timeScale);
		// Completing scene s sets L(s - 1), here L2.
		Assert.Equal(1, PlayerPrefs.GetInt("L2"));
		Click("Next Mission");
		// Next Mission leads to the select screen.
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void GameOver()
	{
		Mission(2);
		Master.healthR.width = 30;
		string shown = Do("frames 60");
		Assert.True(Shows("Game Over"));
		// The game-over text is drawn after its background rect, so it lies on top.
		Assert.True(Engine.drawn.FindIndex(d => d.text == "Game Over") > Engine.drawn.FindIndex(d => d.rect.Equals(Master.GameoverBGR)));
		// Only one shot is logged even though 60 frames pass, so the enemies stop firing once the
		// game is over.
		Assert.Equal(new[] { "  > one shot on Player" }, shown.Split('\n').Where(l => l.Contains("one shot on Player")));
		Assert.Contains("Heyzap: interstitial ad shown", shown);
		Assert.Equal(0, Time.timeScale);
		Click("Try Again");
		Assert.Equal(2, Application.loadedLevel);
		// Try Again reloads scene 2 with full health.
		Assert.Equal(200, Master.healthR.width);
		Master.healthR.width = 30;
		Do("frames 60");
		Click("Menu");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void Pause()
	{
		Mission(2);
		// Pausing shows an ad, stops time, disables the weapon and touch control, and mutes the
		// aim target; Resume undoes each of these.
		Assert.Contains("Unity Ads: ad shown", Do("key P"));
		Assert.True(Shows("Game Paused"));
		Assert.Equal(0, Time.timeScale);
		Assert.False(Get<Weapon>("Player").enabled);
		Assert.False(Get<TouchController>("CF-FPP").enabled);
		Assert.True(Get<AudioSource>("AimTarget").mute);
		Click("Resume");
		Assert.True(Shows("Ammo Left:60"));
		Assert.True(Get<Weapon>("Player").enabled && Get<TouchController>("CF-FPP").enabled);
		Assert.False(Get<AudioSource>("AimTarget").mute);
		Assert.Equal(1, Time.timeScale);
		GameMaster before = Master;
		Do("key P");
		Click("Restart");
		// Restart reloads the scene, so a new GameMaster replaces the old one.
		Assert.NotSame(before, Master);
		Do("key P");
		Click("Menu");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void MissionQuit()
	{
		Mission(2);
		Do("key Escape");
		Assert.True(Shows("Quit..!"));
		Assert.Equal(0, Time.timeScale);
		Click("No");
		Assert.True(Shows("Ammo Left:60"));
		Assert.Equal(1, Time.timeScale);
		Do("key Escape");
		Click("Yes");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void LowHealthAndFade()
	{
		Mission(2);
		Do("frames 300");
		// After 300 frames the Fade image and the Text have nearly faded out, while Image stays at
		// red 0.
		Assert.InRange(Get<UnityEngine.UI.Image>("Fade").color.a, 0, 0.05f);
		Assert.InRange(Get<UnityEngine.UI.Text>("Text").color.a, 0, 0.05f);
		Assert.Equal(0, Get<UnityEngine.UI.Image>("Image").color.r);
		Master.healthR.width = 19;
		Do("frames 10");
		// At 19 health, Image turns more than half red within 10 frames.
		Assert.InRange(Get<UnityEngine.UI.Image>("Image").color.r, 0.5f, 1);
	}

	[Fact]
	public void MissionMusic()
	{
		Program.Start(false);
		// The pref is set after Start and before the load, so the mission starts with music off.
		PlayerPrefs.SetString("MusicOn", "False");
		Engine.Load(2);
		Do("frames 1");
		Assert.True(Get<AudioSource>("GameMaster").mute);
		// The gun's source is not tied to the music setting: it plays with music off and is muted
		// only while paused or once the game is over.
		AudioSource gun = GameObject.Find("enemy").GetComponentInChildren<bulletSpawn>().audio;
		Assert.False(gun.mute);
		Do("key P");
		Assert.True(gun.mute);
		Click("Resume");
		Assert.False(gun.mute);
		Master.isGameOver = true;
		Do("frames 1");
		Assert.True(gun.mute);
	}

	[Fact]
	public void WalkJump()
	{
		Mission(2);
		// Vertical 1 and Horizontal 0.5 set the Player animator's Speed to 1 and Direction to 0.5
		// together.
		Assert.Contains("  anim Player Direction=0.5 Speed=1\n", Do("axis Vertical 1", "axis Horizontal 0.5"));
		// While walking, the AimTarget sound plays within 120 frames; once Vertical is 0 it no
		// longer does.
		Assert.Contains("  sound AimTarget\n", Do("axis Horizontal 0", "frames 120"));
		Assert.DoesNotContain("sound AimTarget", Do("axis Vertical 0"));
		Do("key J");
		Assert.True(PlayerAnim.GetBool("Jump"));
		Do("frames 30");
		// J sets Jump, and it is cleared again within 30 frames.
		Assert.False(PlayerAnim.GetBool("Jump"));
	}

	[Fact]
	public void LookAim()
	{
		Mission(2);
		// 44 frames of Mouse X at 1 turn the player 90 degrees about y.
		Assert.Contains("  pose Player at (0, 0, 0) turn (0, 90, 0)\n", Do("axis Mouse X 1", "frames 44", "axis Mouse X 0"));
		Transform aim = GameObject.Find("AimTarget").transform, cam = GameObject.Find("Cam").transform, look = GameObject.Find("Look").transform;
		Do("axis Mouse Y 1", "frames 40");
		// 40 frames of Mouse Y raise the aim target to height 5, and 40 frames the other way bring
		// it to -5.
		Assert.Equal(5, aim.position.y, 3);
		Do("axis Mouse Y -1", "frames 40");
		Assert.Equal(-5, aim.position.y, 3);
		Do("axis Mouse Y 0", "frames 150");
		// Once settled, both Cam and Look face the aim target.
		Assert.True(Vector3.Dot(cam.forward, (aim.position - cam.position).normalized) > 0.99f);
		Assert.True(Vector3.Dot(look.forward, (aim.position - look.position).normalized) > 0.99f);
		Transform camera = GameObject.Find("Main Camera").transform;
		// Fire3 toggles aiming: the camera moves to Look, and pressing again brings it back to
		// Cam.
		Do("key Fire3", "frames 50");
		Assert.True(Get<CameraFollow>("Main Camera").aim);
		Assert.True(Vector3.Distance(camera.position, look.position) < 0.01f);
		Do("key Fire3", "frames 50");
		Assert.True(Vector3.Distance(camera.position, cam.position) < 0.01f);
	}

	[Fact]
	public void Grenade()
	{
		Mission(2);
		// G sets GranadeThrow, and it is cleared again within 30 frames.
		Assert.Contains("GranadeThrow=True", Do("key G"));
		Do("frames 30");
		Assert.False(PlayerAnim.GetBool("GranadeThrow"));
	}
}
