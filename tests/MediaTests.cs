/*
 * Checks the rifle's visual and audio feedback. It covers the muzzle flash's one-frame activity,
 * which clip plays and when idle returns, the fire animation rewinding on each shot, and timed
 * objects being removed.
 */
using UnityEngine;
using Xunit;

public class MediaTests : SceneTest
{
	/// <summary>
	/// Gives the clip name only while the rifle's audio is playing, otherwise "none".
	/// </summary>
	string Sound() => scene.rifle.audio.isPlaying ? scene.rifle.audio.clip.name : "none";

	[Fact]
	public void AShotShowsTheEffectForItsActivityTime()
	{
		Play("");
		Assert.False(scene.flash.activeSelf);
		Assert.Same(scene.rifle.transform, scene.flash.transform.parent);
		Play("mouse0");
		Assert.True(scene.flash.activeSelf);
		Play("");
		Assert.False(scene.flash.activeSelf);
	}

	[Fact]
	public void TheFireAndReloadSoundsPlayAndIdleLoopsOtherwise()
	{
		Play("");
		Assert.Equal("idle", Sound());
		Play("mouse0");
		Assert.Equal("fire", Sound());
		Play("r");
		Play("");
		Assert.Equal("reload", Sound());
		// Idle is back after four more frames and still plays four frames later.
		Play("", 4);
		Assert.Equal("idle", Sound());
		Play("", 4);
		Assert.Equal("idle", Sound());
		var sounds = (WeaponSounds)scene.rifle.GetComponent(typeof(WeaponSounds));
		// Even with forceIdle set and breakFireSound cleared, idle plays between shots and a shot
		// plays fire.
		sounds.forceIdle = true;
		sounds.breakFireSound = false;
		Play("");
		Assert.Equal("idle", Sound());
		Play("mouse0");
		Assert.Equal("fire", Sound());
	}

	[Fact]
	public void TheFireAnimationIsRewoundOnEachShotAndIdleQueuedAfter()
	{
		var animation = scene.rifle.animation;
		Play("");
		Assert.True(animation.IsPlaying("idle"));
		Play("mouse0");
		Assert.True(animation.IsPlaying("fire"));
		// Fire is still playing two frames after the last of these shots, and idle follows one
		// frame later.
		Play("mouse0", 2);
		Play("", 2);
		Assert.True(animation.IsPlaying("fire"));
		Play("");
		Assert.True(animation.IsPlaying("idle"));
		Play("r");
		Assert.True(animation.IsPlaying("reload"));
	}

	[Fact]
	public void TimedObjectsGoAfterTheirLifeTimeOrOnceNoCameraSeesThem()
	{
		Play("mouse1");
		Play("", 6);
		var effect = Find("Explosion(Clone)");
		Play("", 4);
		Assert.True(effect);
		Play("mouse0");
		Assert.False(effect);
		var wreck = Find("CrateWreck(Clone)");
		Play("", 6);
		Assert.True(wreck);
		// Moving 12 along z makes the wreck go within a frame, though six earlier frames left it
		// in place.
		Play("move 0 0 12");
		Play("");
		Assert.False(wreck);
	}
}
