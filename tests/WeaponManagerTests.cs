/*
 * Tests key input for the weapon manager, covering switching, firing, reloading and cursor
 * locking.
 */
using UnityEngine;
using Xunit;

public class WeaponManagerTests : SceneTest
{
	[Fact]
	public void KeysSwitchFireAndReloadTheActiveWeapon()
	{
		// Alpha4 leaves weapon 0 active, and mouse1 spends a grenade.
		Play("alpha4 mouse1");
		Assert.Equal(0, scene.manager.activeWeapon);
		Assert.Equal((1, 2), Ammo(scene.grenades));
		Assert.True(Screen.lockCursor && !Screen.showCursor);
		Assert.Same(scene.player.transform, scene.rockets.transform.parent);
		Play("alpha2");
		Assert.False(scene.rifle.gameObject.activeSelf);
		Assert.True(scene.rockets.gameObject.activeSelf);
		Play("mouse0", 4);
		Assert.Equal((0, 0), Ammo(scene.rockets));
		Assert.Equal((5, 3), Ammo(scene.rifle));
		// With the rockets empty, alpha1 then alpha2 leaves weapon 0 active.
		Play("alpha1");
		Play("alpha2");
		Assert.Equal(0, scene.manager.activeWeapon);
		Play("mouse0");
		Play("r");
		Assert.Equal((5, 2), Ammo(scene.rifle));
	}
}
