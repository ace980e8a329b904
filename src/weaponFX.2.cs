using UnityEngine;

[System.Serializable]
public class weaponFX
{//структурированный тип - со случайными добавлениями эффектов

	public string caption;
	public GameObject FXObject;
	public bool randomize=false;
	public bool resetTransform=false;// если обьект меняет координты, то его положение устанавливается в 
												//текущей координате расположения точки эмитирования  + поворот соотвествует направлению движения.
	public float ActivityTime=0.1f;
	float ActivityEndTime;
	
	public virtual void Init()
	{
		
	}
	
	public virtual void Process()
	{
		// Before the first Activate the deadline is 0, so the object is hidden from the first
		// frame.
		if(ActivityEndTime<=Time.time)//таймер
			SetFXActive(false);
	}
	
	//метод для активации эффектов скорострельности
	public virtual void Activate()
	{
		bool active=true;
		// Integer Random.Range(-1, 1) returns -1 or 0, so with randomize on the effect shows about
		// half the time.
		if (randomize && Random.Range(-1, 1) < 0)
			active=false;
		// The deadline is set even when the effect stays hidden.
		ActivityEndTime=Time.time+ActivityTime;//врем реальное и будет отображено после выстрела
		SetFXActive(active);
	}
	
	public virtual void SetFXActive(bool active)
	{
		if(FXObject)
			FXObject.SetActive(active);
	}
}
