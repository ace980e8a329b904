/*
 * Tests the rifle's holder cycle: sustained fire or the reload button drops the current holder,
 * leaving five rounds in two holders, with reload status showing on later frames.
 */
using UnityEngine;
using Xunit;

public class AmmoTests : SceneTest
{
	[Fact]
	public void AnEmptiedHolderIsDroppedAndTheNextShotWaitsForTheReload()
	{
		Play(fireButton, 9);
		Assert.Equal((5, 2), Ammo(scene.rifle));
		Assert.True(scene.rifle.ammo.inReload);
		Play("", 2);
		Assert.Equal(WeaponStatus.reload, scene.rifle.weaponStatus);
		// Three frames of fire during the reload leave the holder at five, so shots wait until it
		// ends.
		Play(fireButton, 3);
		Assert.Equal(5, scene.rifle.ammo.currentAmmoInHolder);
		Play(fireButton);
		Assert.Equal(4, scene.rifle.ammo.currentAmmoInHolder);
	}

	[Fact]
	public void ForcedReloadThrowsAwayAPartlyUsedHolder()
	{
		Play(fireButton);
		Play(reloadButton);
		Assert.Equal((5, 2), Ammo(scene.rifle));
		Play("");
		Assert.Equal(WeaponStatus.reload, scene.rifle.weaponStatus);
	}
}
