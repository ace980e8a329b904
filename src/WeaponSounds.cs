using UnityEngine;

[System.Serializable]
[AddComponentMenu("EasyWeapons/WeaponFX/WeaponSound")]
[RequireComponent (typeof (AudioSource))]
[RequireComponent (typeof (WeaponGeneric))]
public class WeaponSounds : MonoBehaviour {
	#region VARIABLES
	public AudioClip idleSound;		
	public AudioClip fireSound;			
	public AudioClip reloadSound;
	public bool breakFireSound=true;		//if false,  fire sound will be played till the end; otherwise sound can be stopped
	public bool forceIdle;					//force idle sound to stop when shoot (for sniperRifle for example)
	private WeaponGeneric weaponScript;		//link to weaponScript where there are all necessary variables to control this component
	private WeaponStatus weaponStatus;
	#endregion
	public void 	Start () {
		weaponScript=gameObject.GetComponent(typeof(WeaponGeneric)) as WeaponGeneric;		
		audio.playOnAwake=false;			
	}
	#region UPDATE
	/// <summary>
	/// Reads the weapon's status every frame and picks the clip from it, so sounds follow state
	/// changes with no events.
	/// </summary>
	public void Update () {		
		weaponStatus=weaponScript.weaponStatus;			
		if (audio){						
			switch (weaponStatus)
              {
                    case WeaponStatus.idle:				
			    // The idle clip is restarted whenever the source goes quiet, which makes it loop.
			    if (!audio.isPlaying)				
			    {
				    audio.clip=idleSound;
				    audio.Play();
			    }
			    break;
                    case WeaponStatus.fire:
			    if (forceIdle&&audio.clip==idleSound) audio.Stop();
			    // When breakFireSound is set, the fire clip restarts on every frame the status is
			    // fire.
			    if (breakFireSound)
			    {
				    audio.clip=fireSound;
				    audio.Play();			
			    }
			    else 
				    if (!audio.isPlaying)
				    {
					    audio.clip=fireSound;			
					    audio.Play();
				    }				
			    break;		
                    case WeaponStatus.reload:
			    // The reload clip starts once and is not restarted while it is playing; any other
			    // clip is replaced.
			    if ((!audio.isPlaying)||(audio.clip!=reloadSound)) 
			    {
				    audio.clip=reloadSound;
				    audio.Play();			
			    }			
			    break;				
			    
              }
		}
	}
	#endregion
}
