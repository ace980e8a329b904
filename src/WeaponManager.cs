/*
 * Sets up weapon switching and input for a set of weapon records, each pairing a primary
 * WeaponGeneric with an optional secondary WeaponGeneric, an activation key and an enabled flag.
 * Start parents each primary weapon's object under this object, hides them all, then shows the one
 * at activeWeapon. If isFPS is set, Start also locks and hides the cursor. Each frame, Update
 * checks every record's activation key and calls ChangeWeapon. While the fire keys are held it
 * starts Fire coroutines on the active weapon, and the reload key triggers ForcedReload. The
 * activeWeapon index is shared by every method here and must stay a valid index into weapons.
 */
using UnityEngine;
[System.Serializable]
public enum MaterialType{basic,reactive,destructable,reactive_destructable}
[System.Serializable]
public enum Weapon{RocketLauncher, Free, Guns}
[System.Serializable]
public enum WeaponType{projective, missile}
[System.Serializable]
public enum WeaponStatus{none, idle, fire, reload}
[System.Serializable]
public class WeaponClass{
    public string caption;				
    public WeaponGeneric weaponScript;			
    /// <summary>
    /// Optional; code checks it through Unity's object-to-bool conversion before using it.
    /// </summary>
    public WeaponGeneric secondaryWeaponScript;			
    public KeyCode activationKey;				
    public bool enabled=true;
}

[System.Serializable]
[AddComponentMenu("EasyWeapons/WeaponManager ")]
public class WeaponManager:MonoBehaviour {
    public WeaponClass[] weapons;					
    public int activeWeapon=0;						
    public KeyCode fireKey=KeyCode.Mouse0;			
    public KeyCode secondaryFireKey=KeyCode.Mouse1;				
    public KeyCode reloadKey=KeyCode.R;				
    public bool isFPS=true;	
    public void  Start (){
		if (weapons.Length>0){
			for (int i=0;i<weapons.Length;i++){																	
				// Only primary weapon objects are parented and toggled here; secondary scripts are
				// left as they are.
				weapons[i].weaponScript.getGameObject().transform.parent=gameObject.transform;
				weapons[i].weaponScript.getGameObject().SetActive(false);
			}
			// Hiding all weapons first leaves exactly one shown, which ChangeWeapon's activeSelf
			// test relies on.
			weapons[activeWeapon].weaponScript.getGameObject().SetActive(true);
					
		}else Debug.Log("There are no weapons attached to WeaponManager. Please check object: "+gameObject.name);
		if (isFPS)
		{
			Screen.lockCursor=true;
			Screen.showCursor=false;
		}
						
    } 
    public void  Update (){
		if (weapons.Length==0) return;
		for (int i=0;i<weapons.Length;i++)
			if (Input.GetKeyDown(weapons[i].activationKey)&&weapons[i].enabled) ChangeWeapon(i);
		// GetKey stays true on every frame the key is held, so a new Fire coroutine is started on
		// each of those frames.
		if (Input.GetKey(fireKey)) StartCoroutine(weapons[activeWeapon].weaponScript.Fire());
		if (Input.GetKey(secondaryFireKey)&&weapons[activeWeapon].secondaryWeaponScript) StartCoroutine(weapons[activeWeapon].secondaryWeaponScript.Fire());
		if (Input.GetKeyDown(reloadKey)) weapons[activeWeapon].weaponScript.ForcedReload();
    }
    /// <summary>
    /// Switches only when the target is currently inactive and has enough ammo, primary or
    /// secondary; choosing the active weapon does nothing.
    /// </summary>
    public void ChangeWeapon(int weaponIndex){
        // The enabled flag is not checked here; Update and the UI check it before calling.
        if ((!weapons[weaponIndex].weaponScript.getGameObject().activeSelf)&&(weapons[weaponIndex].weaponScript.ammo.isEnoughAmmo()||weapons[weaponIndex].secondaryWeaponScript&&weapons[weaponIndex].secondaryWeaponScript.ammo.isEnoughAmmo())){
            weapons[activeWeapon].weaponScript.getGameObject().SetActive(false);
            activeWeapon=weaponIndex;
            weapons[activeWeapon].weaponScript.getGameObject().SetActive(true);
        }
		
    }
    public void AddAmmoToWeapon (int ammoAmount) {
        // The free room in the active primary weapon's current holder.
        int ammoSpace=(weapons[activeWeapon].weaponScript.ammo.maxInHolder-weapons[activeWeapon].weaponScript.ammo.currentAmmoInHolder);
        if (ammoAmount<=ammoSpace) weapons[activeWeapon].weaponScript.ammo.incAmmo(ammoAmount);
        else {
            weapons[activeWeapon].weaponScript.ammo.incAmmo(ammoSpace);
            ammoAmount-=ammoSpace;
            // Example: maxInHolder 30, currentAmmoInHolder 10, ammoAmount 75. The space is 20, so
            // 20 is added, leaving 55, and integer division 55/30 passes 1 to addHolder.
            if (ammoAmount>=weapons[activeWeapon].weaponScript.ammo.maxInHolder) weapons[activeWeapon].weaponScript.ammo.addHolder(ammoAmount/weapons[activeWeapon].weaponScript.ammo.maxInHolder);		
        }
    }
}
