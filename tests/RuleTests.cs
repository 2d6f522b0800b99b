/*
 * Checks, through the JobTests helpers, which L key each completed scene sets and where the select
 * screen then leads, the order in which ad providers are tried on game over, and when a reload
 * adds ammo.
 */
using Heyzap;
using UnityEngine;
using Xunit;
using static JobTests;

/// <summary>The rules and branches the jobs rest on that the job tests do not walk.</summary>
public class RuleTests
{
	[Fact]
	public void UnlockChain()
	{
		// Completing scene 2 sets none of L2 to L6.
		Complete(2);
		Assert.True(Shows("Level Complete"));
		for (int key = 2; key <= 6; key++) Assert.Equal(0, PlayerPrefs.GetInt("L" + key));
		for (int scene = 3; scene <= 7; scene++)
		{
			Complete(scene);
			Assert.Equal(1, PlayerPrefs.GetInt("L" + (scene - 1)));
			Click("Select Mission");
			Do("frames 1");
			// Once L6 is set, the select screen sends the player on to the main menu.
			Assert.Equal(scene == 7 ? 0 : 1, Application.loadedLevel);
		}
	}

	[Fact]
	public void AdFallbackOnGameOver()
	{
		// Showing the first `used` providers beforehand makes the game over fall back to the next
		// one in this order.
		string[] order = { "Heyzap: interstitial ad shown", "Heyzap: incentivized ad shown", "Heyzap: video ad shown", "Unity Ads: ad shown" };
		for (int used = 0; used < order.Length; used++)
		{
			Mission(2);
			if (used > 0) HZInterstitialAd.show();
			if (used > 1) HZIncentivizedAd.show();
			if (used > 2) HZVideoAd.show();
			Engine.console.Clear();
			Master.healthR.width = 30;
			string shown = Do("frames 60");
			// Exactly one of the four ad lines appears, and it is the expected one.
			Assert.Equal(order[used], Assert.Single(order, shown.Contains));
		}
	}

	[Fact]
	public void ReloadOnlyWhenEmptyAndOnce()
	{
		Mission(2);
		Weapon weapon = Get<Weapon>("Player");
		// R does nothing while ammo remains; with none, firing spends nothing, one reload adds 20
		// and sets Reload, and a second empty reload adds nothing.
		Do("key R");
		Assert.Equal(60, weapon.ammo);
		weapon.ammo = 0;
		Do("hold Fire1", "frames 10", "release Fire1");
		Assert.Equal(0, weapon.ammo);
		Do("key R");
		Assert.Equal(20, weapon.ammo);
		Assert.True(PlayerAnim.GetBool("Reload"));
		Do("frames 60");
		Assert.False(PlayerAnim.GetBool("Reload"));
		weapon.ammo = 0;
		Do("key R");
		Assert.Equal(0, weapon.ammo);
	}
}
