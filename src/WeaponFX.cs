using UnityEngine;

[System.Serializable]//отображение внутренних переменных у 

[AddComponentMenu("EasyWeapons/WeaponFX/Weapon FX Manager")]
public class WeaponFX : MonoBehaviour
{
	public weaponFX[] FXs;//Маассив из структур для тру фэйка типов для эфектов при использовании флеймов, лазеров и т.д.
	                          // и отображения в инспекторе.
	
	public virtual void Start()
	{
		// Effects with resetTransform start hidden, moved to and parented under this emitter so
		// they follow it.
		for(int i=0; i<FXs.Length; i++)
		if(FXs[i].FXObject && FXs[i].resetTransform)
		{
			FXs[i].FXObject.SetActive(false);
			FXs[i].FXObject.transform.position=transform.position;
			FXs[i].FXObject.transform.rotation=transform.rotation;
			FXs[i].FXObject.transform.parent=transform;
		}
	}
	
	/// <summary>
	/// Reached by the Activate broadcast sent from WeaponGeneric.Fire.
	/// </summary>
	public virtual void Activate()
	{
		for(int i=0; i<FXs.Length; i++)
			FXs[i].Activate();
	}
	
	public  void Update()
	{
		// Each frame, effects whose activity time has run out get hidden.
		for(int i=0; i<FXs.Length; i++)
			FXs[i].Process();
	}
}
