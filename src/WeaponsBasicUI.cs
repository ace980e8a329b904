/*
 * Shows an on-screen HUD for the WeaponManager on the same object. Update reads the active weapon
 * record and writes its ammo as "inHolder/holders" into two text fields, clearing the secondary
 * field when there is no secondary script. OnGUI draws a row of numbered weapon buttons that call
 * ChangeWeapon, along with Fire, secondary Fire and reload buttons that work like the keyboard
 * controls.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("EasyWeapons/WeaponManager UI")]
[RequireComponent (typeof (WeaponManager))]
public class WeaponsBasicUI : MonoBehaviour {
	#region VARIABLES
	public GUISkin guiSkin;    
	public GUIText primaryAmmoText;
	public GUIText secondaryAmmoText;

	private WeaponManager weaponManager;
	/// <summary>
	/// Set in Update and read by OnGUI's fire and reload buttons, so those buttons use the weapon
	/// chosen in the latest Update.
	/// </summary>
	private WeaponClass currentWeapon;
	#endregion
	public void Start() {
		weaponManager=(WeaponManager)GetComponent(typeof(WeaponManager));		
	}
	
	public void Update() {
		if (weaponManager.weapons.Length==0) return;
		currentWeapon=weaponManager.weapons[weaponManager.activeWeapon];
		// For example, 12 rounds in the holder with 3 holders shows "12/3".
		primaryAmmoText.text=currentWeapon.weaponScript.ammo.currentAmmoInHolder.ToString()+"/"+currentWeapon.weaponScript.ammo.currentHoldersNum.ToString();  
		if (currentWeapon.secondaryWeaponScript)  secondaryAmmoText.text=currentWeapon.secondaryWeaponScript.ammo.currentAmmoInHolder.ToString()+"/"+currentWeapon.secondaryWeaponScript.ammo.currentHoldersNum.ToString(); else  secondaryAmmoText.text=string.Empty;
	}
	public void OnGUI(){		
		GUI.skin=guiSkin;
		// A weapon whose ammo checks fail gets no button, but the other buttons keep their 120*i
		// positions, which leaves a gap in the row.
		for (int i=0;i<weaponManager.weapons.Length;i++) if (weaponManager.weapons[i].weaponScript.ammo.isEnoughAmmo()||(weaponManager.weapons[i].secondaryWeaponScript)&&(weaponManager.weapons[i].secondaryWeaponScript.ammo.isEnoughAmmo()))
        if (i!=weaponManager.activeWeapon){
			// Clicks on a disabled weapon are ignored, and ChangeWeapon applies its own ammo and
			// activity guards.
			if (GUI.Button(new Rect((120*i),0,120,30),(i+1).ToString()+": "+weaponManager.weapons[i].caption)&&weaponManager.weapons[i].enabled) {            	
				weaponManager.ChangeWeapon(i);
			}
		}else {			
				// The active weapon's button is taller (50 instead of 30), and its click result is
				// ignored.
				GUI.Button(new Rect((120*i),0,120,50),(i+1).ToString()+": "+weaponManager.weapons[i].caption);
		}
		if (weaponManager.weapons.Length>0){
			// RepeatButton keeps returning true while it is held, so a Fire coroutine is started
			// on each such call.
			if (GUI.RepeatButton(new Rect(Screen.width-150,Screen.height-150,100,50),"Fire")){				
				StartCoroutine(currentWeapon.weaponScript.Fire());						
			}
			if ((weaponManager.weapons[weaponManager.activeWeapon].secondaryWeaponScript)&&GUI.RepeatButton(new Rect(Screen.width-100,Screen.height-100,100,50),"2 Fire")){				
				StartCoroutine(currentWeapon.secondaryWeaponScript.Fire());						
			}
			if (GUI.RepeatButton(new Rect(Screen.width-55,Screen.height-105,55,50),"reload")){				
				currentWeapon.weaponScript.ForcedReload();						
			}			
		}else Debug.Log("There are no weapons attached to WeaponManager. Please check object: "+gameObject.name);
	}
}
