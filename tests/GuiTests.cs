/*
 * Drives the HUD and refill screen with clicks and keys. It checks the ammo labels, the weapon
 * buttons, each weapon's refill rule, and how the kill score and the gun1 preference in
 * PlayerPrefs decide what the refill screen offers.
 */
using UnityEngine;
using Xunit;

public class GuiTests : SceneTest
{
	/// <summary>
	/// Matched whole against GUI.drawn, so its label, position and size must all agree exactly.
	/// </summary>
	const string refillButton = "button \"\" [710,0,90,90]";

	[Fact]
	public void TheHudShowsAmmoAndItsButtonsSwitchAndFire()
	{
		Play("");
		Assert.Equal("5/3", scene.ui.primaryAmmoText.text);
		Assert.Equal("1/3", scene.ui.secondaryAmmoText.text);
		Assert.Contains("button \"2: Rockets\" [120,0,120,30]", GUI.drawn);
		// After a click at x 370 the active weapon is still 0, while x 130 lies inside the rockets
		// button, which spans x 120 to 240.
		Play("click 370 10");
		Play("");
		Assert.Equal(0, scene.manager.activeWeapon);
		Play("click 130 10");
		Assert.Equal(1, scene.manager.activeWeapon);
		Play(fireButton);
		Assert.Equal((1, 1), Ammo(scene.rockets));
		Play("alpha1");
		// Thirty-seven frames of mouse0 leave the rifle with no rounds and no holders.
		Play("mouse0", 37);
		Assert.Equal((0, 0), Ammo(scene.rifle));
		Play("alpha2");
		Play("click 10 10");
		Assert.Equal(0, scene.manager.activeWeapon);
	}

	[Fact]
	public void EachGunKindRefillsByItsOwnRule()
	{
		Play("mouse1", 8);
		Assert.Equal((0, 0), Ammo(scene.grenades));
		Play("r");
		Assert.Equal((10, 25), Ammo(scene.grenades));
		Play("alpha3");
		Play("mouse0");
		Assert.Equal((10, 25), Ammo(scene.freeGun));
		Play("alpha2");
		Play("mouse0", 4);
		Assert.Equal((0, 0), Ammo(scene.rockets));
		// At zero ammo the rockets carry a kill requirement; a score of 100 then refills them to
		// (10, 25).
		Assert.Equal("ROCKET LAUNCHER, 100 KILLS REQUIRED TO UNLOCK", scene.rockets.refillString);
		Play("score 100");
		Assert.Equal((10, 25), Ammo(scene.rockets));
	}

	[Fact]
	public void TheSavedScoreIsReadWhenAWeaponIsEnabledAndOnTheNextRun()
	{
		// The score set through the rifle reaches the rockets once they are enabled, and a new
		// Scene reads it too.
		scene.rifle.SetScore(100);
		Play("alpha2");
		Assert.Equal(100, scene.rockets.score);
		Assert.Equal(100, new Scene().rockets.score);
	}

	[Fact]
	public void TheRefillScreenNeedsAPurchaseOrEnoughKills()
	{
		Play("alpha2");
		Play("mouse0", 4);
		Play("");
		Assert.Contains("label \"You Require 20 kills to unlock this Weapon\" [370,180,60,30]", GUI.drawn);
		Assert.DoesNotContain(refillButton, GUI.drawn);
		// With gun1 at 1, a click refills the rockets only to (1, 2); after it is reset to 0, a
		// score of 20 shows the button, and clicking refills to (10, 25).
		PlayerPrefs.SetInt("gun1", 1);
		Play("click 720 10");
		Assert.Equal((1, 2), Ammo(scene.rockets));
		Play("mouse0", 4);
		PlayerPrefs.SetInt("gun1", 0);
		Play("score 20");
		Assert.Contains(refillButton, GUI.drawn);
		Assert.DoesNotContain("label \"Total Kills : 20\" [370,60,60,30]", GUI.drawn);
		Play("click 720 10");
		Assert.Equal((10, 25), Ammo(scene.rockets));
	}
}
