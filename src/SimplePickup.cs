/*
 * A spinning trigger pickup that passes ammoAmountToAdd to anything tagged playerTag through an
 * AddAmmoToWeapon broadcast, then removes itself.
 */
using UnityEngine;

public class SimplePickup: MonoBehaviour
{
	public int ammoAmountToAdd=1;
	public string playerTag="Player";
	float rotationSpeed=100;

	 public virtual void  Start()
	{
		if(!collider)
			gameObject.AddComponent("BoxCollider");
		collider.isTrigger=true;
	}

	 public  virtual void  Update ()
	{
		transform.Rotate(Vector3.up * Time.deltaTime * rotationSpeed);
	}

	 public  virtual void  OnTriggerEnter ( Collider other  )
	{
		if(other.CompareTag(playerTag))
		{
			// The pickup is destroyed even if no child receives the message.
			other.BroadcastMessage("AddAmmoToWeapon", ammoAmountToAdd, SendMessageOptions.DontRequireReceiver);
			Destroy(gameObject); 
		}
	}
}
