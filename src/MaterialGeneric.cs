/*
 * Handles hits on a surface. The raycast overload may place a decal at the hit point and then acts
 * by material type: it lowers durability, pushes the rigidbody, or both. The plain overload, which
 * missiles call, only lowers durability. When durability runs out, decDurability spawns the wreck
 * and destroys the object.
 */
using UnityEngine;

[AddComponentMenu("EasyWeapons/Material Generic ")]
public class MaterialGeneric : MonoBehaviour
{
	public MaterialType type;//Тип поведения материала
	public float durability=0;//Количество очков жизни(здоровья) материала
	public float physicReactivity=10;//Коэффициент на увеличение отлетаемости объекта
	public GameObject wreck;
	public GameObject decal;
	public virtual void applyDamage(float amount, RaycastHit hitInfo, bool createDecals)
    {	
		if(decal)
		{
			if(createDecals)
			{
				GameObject decalIns=Instantiate(decal, hitInfo.point, decal.transform.rotation) as GameObject;
				decalIns.SetActive(true);
				// This turns the decal's forward along the surface normal, and Translate then
				// moves it 0.01 along that local forward, just off the surface.
				decalIns.transform.rotation=Quaternion.FromToRotation(Vector3.forward,hitInfo.normal);
				decalIns.transform.Translate(new Vector3(0f,0f,0.01f));
				decalIns.transform.parent=gameObject.transform;
			}
		}
		else
				Debug.Log("Decal object is missed! Check: "+gameObject.name);
		switch (type)
		{
		case MaterialType.basic:
			break;
		case MaterialType.destructable: 
			decDurability(amount);
			break;
		case MaterialType.reactive: 
			// Reflecting a normal on itself gives its negative, so the push goes into the surface:
			// normal (0,1,0), amount 2 and physicReactivity 10 give force (0,-20,0).
			if(rigidbody)
			  rigidbody.AddForceAtPosition(Vector3.Reflect(hitInfo.normal,hitInfo.normal)*amount*physicReactivity,hitInfo.point);
			break;
		case MaterialType.reactive_destructable:
			decDurability(amount);
			if(rigidbody)
			  rigidbody.AddForceAtPosition(Vector3.Reflect(hitInfo.normal,hitInfo.normal)*amount*physicReactivity,hitInfo.point);
			break;
														}
	}

	public virtual void applyDamage (float amount)
	{
		switch (type)
		{
		case MaterialType.basic:
			break;
		case MaterialType.destructable:
		case MaterialType.reactive_destructable:
			decDurability(amount);
			break;
		}
	}

	public virtual void  decDurability(float amount)
	{
		// A hit equal to or above the remaining durability destroys the object, so with the
		// default durability of 0, any hit of zero or more does.
		if(durability <= amount)
		{
			if(wreck)
			{
				GameObject wreckIns=Instantiate(wreck, this.transform.position, this.transform.rotation) as GameObject;
				wreckIns.SetActive(true);
			}
			Destroy(gameObject);
		}
		else
			durability-=amount;
	}
	
	public virtual void incDurability(float amount)
	{
		durability+=amount;
	}
}
