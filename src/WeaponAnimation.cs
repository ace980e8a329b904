/*
 * Copies the sibling WeaponGeneric's weaponStatus onto the Animation component each frame: idle
 * queues a crossfade, fire restarts the shot clip, reload plays its clip, and any other status
 * leaves the animation as it is.
 */
using UnityEngine;

[AddComponentMenu("EasyWeapons/WeaponFX/Weapon Animation ")]
[RequireComponent(typeof(WeaponGeneric))]
[RequireComponent(typeof(Animation))]
 public class WeaponAnimation : MonoBehaviour
{// непосредственно анимации для оружия 

	public AnimationClip idleAnimation;//холостой ход - покачивание в руках eg
	public AnimationClip fireAnimation;//анимация для выстрела
	public AnimationClip reloadAnimation;//анимация для перезарядки

	WeaponGeneric weaponScript;// ссылка на скрипт оружия
	WeaponStatus weaponStatus;
	
	public virtual void  Start ()
	{
		weaponScript=(WeaponGeneric) gameObject.GetComponent(typeof(WeaponGeneric));
	}
	
	public  virtual void  Update()
	{
		weaponStatus =weaponScript.weaponStatus;
		if(animation)
		{
			switch (weaponStatus)
			{
			case WeaponStatus.idle:
			  if(idleAnimation)
				animation.CrossFadeQueued(idleAnimation.name,0.3f,QueueMode.CompleteOthers);
				break;
			case WeaponStatus.fire:
				if(fireAnimation)
				{
					// Rewinding lets rapid shots restart the clip instead of continuing it.
					if(animation.IsPlaying(fireAnimation.name))
						animation.Rewind(fireAnimation.name);
					animation.Play(fireAnimation.name);
				}
				break;
			case WeaponStatus.reload:
			  if(reloadAnimation)
				animation.Play(reloadAnimation.name);
				break;
			}
		}
	}
}
