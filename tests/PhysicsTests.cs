/*
 * Tests how shots affect the scene. Hitscan fire lowers durability, leaves decals, destroys a
 * crate into a wreck and pushes the barrel; rockets and grenades spawn moving missiles that damage
 * what they hit; walking into the pickup refills the rifle's ammo.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PhysicsTests : SceneTest
{
	static MaterialGeneric Material(GameObject target) => (MaterialGeneric)target.GetComponent(typeof(MaterialGeneric));

	[Fact]
	public void AHitscanShotDamagesPushesOrOnlyMarksWhatItHits()
	{
		Play("mouse0");
		Assert.Equal(2, Material(scene.crate).durability);
		var decal = scene.crate.transform.GetChild(0).gameObject;
		Assert.True(decal.activeSelf && decal.name == "Decal(Clone)");
		Play("mouse0", 4);
		// One hit left durability at 2; four more destroy the crate together with its decal child
		// and leave an active wreck.
		Assert.False(scene.crate || decal);
		Assert.True(Find("CrateWreck(Clone)").activeSelf);
		Play("mouse0", 2);
		Assert.True(scene.wall);
		// The wall survives two shots and gains just one child.
		Assert.Equal(1, scene.wall.transform.childCount);
		// After moving 3 along x, two shots push the barrel beyond z 10.
		Play("move 3 0 0");
		Play("mouse0", 2);
		Assert.True(scene.barrel.transform.position.z > 10);
	}

	[Fact]
	public void AMissileShotClonesAMissileMovingAlongTheEmitterWithTheWeaponsDamage()
	{
		Play("alpha2");
		Play("mouse0");
		var rocket = (Missile)Object.FindObjectsOfType(typeof(Missile)).Single();
		Assert.Equal(5, rocket.damage);
		Play("");
		// One frame after firing, the missile is at z 1.5 and x 0.
		Assert.Equal(1.5f, rocket.transform.position.z, 3);
		Assert.Equal(0, rocket.transform.position.x, 3);
		Play("", 5);
		Assert.False(scene.crate);
	}

	[Fact]
	public void AnExplosiveMissileShowsItsEffectAtTheContactDamagesWhatItHitAndGoes()
	{
		Play("mouse1");
		Play("", 6);
		var grenade = Find("Grenade(Clone)");
		// The explosion appears at z 9 and the crate loses one durability point; a frame later the
		// grenade is gone.
		Assert.Equal(9, Find("Explosion(Clone)").transform.position.z, 3);
		Assert.Equal(3, ((SphereCollider)grenade.GetComponent(typeof(SphereCollider))).radius);
		Assert.Equal(1, Material(scene.crate).durability);
		Play("");
		Assert.False(grenade);
		Assert.Equal(9, grenade.transform.position.z, 3);
	}

	[Fact]
	public void WalkingIntoThePickupFillsTheHolderThenAddsWholeHolders()
	{
		Play("mouse0", 5);
		Assert.Equal((2, 3), Ammo(scene.rifle));
		Play("move -3 0 0");
		// The pickup tops the holder up from 2 to 5, raises the holders from 3 to 5, and is then
		// removed.
		Assert.Equal((5, 5), Ammo(scene.rifle));
		Assert.False(scene.pickup);
	}
}
