/*
 * A projectile that reacts to collisions. It spawns an impact effect at the first contact point.
 * It then either damages the struck MaterialGeneric at once, or, when explosible, hides itself,
 * grows its sphere collider to explosionSize, freezes, deals damage and destroys itself across two
 * frame ends.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof(SphereCollider))]
[RequireComponent (typeof(Rigidbody))]
[AddComponentMenu ("EasyWeapons/Misc/Missile ")]
public class Missile : MonoBehaviour
{
	public float damage;
	public bool destroyOnCollision=true;
	public GameObject fxPrefab;
	public bool multiFx=true;
	public bool explosible;
	public float explosionSize;
	
	public virtual IEnumerator OnCollisionEnter(Collision collision)
	{
		if(fxPrefab)
		{
			//Contact point
			ContactPoint contact = collision.contacts[0];
			Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
			Vector3 pos = contact.point;
			
			(Instantiate(fxPrefab, pos, rot) as GameObject).SetActive(true);
			// Clearing the prefab stops later collisions from spawning more effects.
			if(!multiFx)
				fxPrefab=null;
		}
		
		if(explosible)
		{
			// Without a renderer on this object, the first child is hidden instead.
			if(renderer)
				renderer.enabled=false;
			else
				transform.GetChild(0).gameObject.SetActive(false);
			(collider as SphereCollider).radius=explosionSize;
			yield return new WaitForEndOfFrame();
			if(rigidbody)
				rigidbody.constraints=RigidbodyConstraints.FreezeAll;
			if(collision.collider.GetComponent(typeof(MaterialGeneric)))
		      (collision.collider.GetComponent(typeof(MaterialGeneric)) as MaterialGeneric).applyDamage(damage);
			yield return new WaitForEndOfFrame();
			Destroy(gameObject);
		}
		else if(collision.collider.GetComponent(typeof(MaterialGeneric)))
			(collision.collider.GetComponent(typeof(MaterialGeneric)) as MaterialGeneric).applyDamage(damage);
		
		if(destroyOnCollision)
			Destroy(gameObject);
	}
	
	public virtual void setDamage(float damageValue)
	{
		damage=damageValue;
	}
}
