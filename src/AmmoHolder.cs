using UnityEngine;

[System.Serializable]//Отображать в инспекторе у юнити
public class AmmoHolder
{// целый класс отдельно для совершения магазинов со своими патронами у так же

	public int maxHolders=0;//ограничения на их колички у
	public int maxInHolder=0;//в обойме/magazine/clip патронов

	public int currentHoldersNum=1;//текущее их количество у
	public int currentAmmoInHolder=10;//в обойме/magazine/clip патронов

	public bool inReload=false;// перезагружается ли оружие в данный момент или нет
	
	/// <summary>
	/// Firing needs at least one holder and at least one round in the current one.
	/// </summary>
	public virtual bool isEnoughAmmo()
	{
		if(currentHoldersNum>0 && currentAmmoInHolder>0)
			return true;
		else
			return false;
	}

	//методы которые добавляют и вычитают из обоймы патроны --- перегрузка методов!
	public virtual void incAmmo()
	{
		// inReload is set only when the holder was empty before the add, so the weapon plays its
		// reload.
		if(currentAmmoInHolder==0)
			inReload=true;
		if(currentAmmoInHolder<maxInHolder)
		  currentAmmoInHolder++;
	}

	public virtual void incAmmo(int amount)
	{
		if(currentAmmoInHolder==0)
			inReload=true;
		// Only the starting count is checked against maxInHolder, so a large amount can pass it: 8
		// of 10 plus 5 gives 13.
		if(currentAmmoInHolder<maxInHolder)
			currentAmmoInHolder+=amount;
	}

	public virtual void decAmmo()
	{
		if(currentAmmoInHolder>0)
			currentAmmoInHolder--;
		// Emptying the holder drops one holder and, if any remain, refills the next to
		// maxInHolder.
		if(currentAmmoInHolder==0)
		{
			delHolder();
			if(currentHoldersNum>0)
				currentAmmoInHolder=maxInHolder;
		}
	}

	/// <summary>
	/// With amount maxInHolder any partly used holder is thrown away.
	/// </summary>
	public virtual void decAmmo(int amount)
	{
		if(currentAmmoInHolder>0)
			currentAmmoInHolder-=amount;
		if(currentAmmoInHolder<=0)
		{
			delHolder();
			if(currentHoldersNum>0)
				currentAmmoInHolder=maxInHolder;
		}
	}

	public virtual void addHolder()
	{
		if(currentHoldersNum==0)
			inReload=true;
		if(currentHoldersNum<maxHolders)
		  currentHoldersNum++;
	}

	public virtual void addHolder(int amount)
	{
		if(currentHoldersNum==0)
			inReload=true;
		if(currentHoldersNum<maxHolders)
			currentHoldersNum=Mathf.Min(currentHoldersNum+amount, maxHolders);
	}

	public virtual void delHolder()
	{
		if(currentHoldersNum>0)
			currentHoldersNum--;
		// Reload is flagged only when a holder remains to load.
		if(currentHoldersNum>0)
			inReload=true;
	}

	public virtual void delHolder(int amount)
	{
		// The count can go below zero: 1 minus 3 gives -2.
		if(currentHoldersNum>0)
			currentHoldersNum-=amount;
		if(currentHoldersNum>0)
			inReload=true;
	}
}
