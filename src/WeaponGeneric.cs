using UnityEngine;
using System.Collections;

[System.Serializable]//Показывать в Инспекторе
[AddComponentMenu("EasyWeapons/WeaponGeneric")]
public class WeaponGeneric : MonoBehaviour// само используемое оружие
{
	/// <summary>
	/// typeGun picks the refill rule in Update; type picks missile or raycast firing in Fire.
	/// </summary>
	public Weapon typeGun; 
	public AmmoHolder ammo;
	/// <summary>
	/// ammoVals holds the counts copied into ammo by the OnGUI refill button for bought guns.
	/// </summary>
	public AmmoHolder ammoVals;
	
	public WeaponType type;//можно посылать куда стрелять, а можно выстрелить из точки
	
	public bool isFPS=true;
	
	public float fireRate=0.5f;
	public float ReloadTime=0.0f;
	
	public float spread;//Как разброс дополнительный для стрельбы - 0.0 для снайперских винтовок

	public float damage=1;
	public float distance;

	public Rigidbody missile;//используем импульсы твердых шариков!!
	public float missileSpeed;// скоростью можно менять у объекта рэдбодди, ну и само собой - массу, trail-tail etc....
	public bool createDecals;//ну нужно рисованные следы оставлять на объекте которые исчезнут после отрисовки
	 
	public Transform customEmmiter;

	public WeaponStatus weaponStatus;
	
	public Camera NormalCamera;
	Transform emmitionTransform;// Ссылка на путь эмитирования
	float nextFire;
	
	//Shooting Ray 
	Ray shootingRay;
	
	  //Выбор оружия при покупке
	public int gunID = 0;
	public GUIStyle unlock;
	public int score;
	public bool ifLaser;
	public bool ifFlame;
	public bool doNumberBooleanForLaser;
	public bool doNumberBooleanForFlame;
	/// <summary>
	/// Static, so shared by all weapons; set whenever a refill button is pressed.
	/// </summary>
	public static bool reloadClicked;
	public RaycastHit hitInfo;
	public Texture ammoReloadImg;
	public GUIStyle temp;
	public GUIStyle temp2;
	public string refillString;
	/// <summary>
	/// Static kill count shared by all weapons and used for the unlock thresholds.
	/// </summary>
	public static int totalScore;
	public static int unlockGun = -1;

	public virtual void Start ()
	{
		// Zero or negative distance means unlimited raycast range.
		if(distance<=0)
			distance=Mathf.Infinity;//Если точка куда указывает оружие(началмно обьект) - равен нулю(не указал , просто взял)- стрелять вечно или на вечность!!
		// emmitionTransform sets missile velocity direction and the ray for non-FPS shots.
		if(customEmmiter)
			emmitionTransform=customEmmiter;
		else
			emmitionTransform=transform;//путь эмитирования транспорта - начинается от объекта оружия и информация куда стрелять - там ...
		weaponStatus=WeaponStatus.idle;
	}

	public virtual void OnEnable()
	{
		// Score is read from PlayerPrefs each time the weapon is enabled; SetScore writes and
		// saves it.
		score=PlayerPrefs.GetInt("score", 0);
	}

	public virtual void SetScore(int scr)
	{
		score=scr;
		PlayerPrefs.SetInt("score", score);
		PlayerPrefs.Save();
	}

	public void Update()
	{
		if (Time.time>nextFire)
			weaponStatus=WeaponStatus.idle;//Ставим ожидание после перезарядки(или покоя ожидания)

		// A pending reload pushes nextFire out: nextFire 5 and ReloadTime 2 allow no shot before
		// 7. Whichever of Update or Fire sees the flag first clears it.
		if(ammo.inReload && nextFire<Time.time)
		{
			weaponStatus=WeaponStatus.reload;
			nextFire+=ReloadTime;
			ammo.inReload=false;
		}

		switch(typeGun)
		{
		case Weapon.Free:
			// Free weapons refill to 10 rounds and 25 holders whenever they run out.
			if(ammo.isEnoughAmmo()==false)
			  {
				ammo.currentAmmoInHolder = 10; 
				ammo.currentHoldersNum =25;
			  }
			break;
		case Weapon.RocketLauncher:
			// Rocket launcher refills on its own only at score 100 or more.
			if(score<100)
				refillString="ROCKET LAUNCHER, 100 KILLS REQUIRED TO UNLOCK";
			if(score>=100)
				refillString="Press Refill Button";
			if(ammo.isEnoughAmmo()==false && score>=100)
			{
					ammo.currentAmmoInHolder = 10;
					ammo.currentHoldersNum = 25;
			}
			break;
		case Weapon.Guns:
			refillString="Press Refill Button";
			if(ammo.isEnoughAmmo()==false)
			{
				// Guns refill only while R is held with no ammo left.
				if(Input.GetKey("r"))
				{
					ammo.currentAmmoInHolder = 10;
					ammo.currentHoldersNum = 25;
				}
			}
			break;
		}
	}
	
	/// <summary>
	/// After one end-of-frame wait status becomes none, so fire lasts a single frame for
	/// WeaponAnimation.
	/// </summary>
	public IEnumerator Fire()
	{
		if(ammo.inReload)
		{
			weaponStatus=WeaponStatus.reload;
			nextFire+=ReloadTime;
			ammo.inReload=false;
		}

		//Если есть еще патроны и можно вызвать выстрел - то пуляем и указываем как отстрелились и перезаряжаем
		if(ammo.isEnoughAmmo() && Time.time>nextFire)
		{
			weaponStatus=WeaponStatus.fire;
			switch(type)
			{
			case WeaponType.missile:
				if(missile)//Только является обьектам в игре
				{
					// Screen centre at z 0 places the missile at the camera position; its
					// direction comes from emmitionTransform.
					Vector3 point = NormalCamera.camera.ScreenToWorldPoint(new Vector3(Screen.width/2, Screen.height/2, 0));//необходимо стрелять со всехугла камеры
					Rigidbody missileInstance;
					missileInstance = Instantiate(missile, point, NormalCamera.gameObject.transform.rotation) as Rigidbody;
					missileInstance.gameObject.SetActive(true);
					missileInstance.transform.forward = NormalCamera.transform.forward;
				    // The sum is not normalised, so speed varies: spread 0.1 and missileSpeed 50
				    // give 45 to 55.
				    missileInstance.velocity=(emmitionTransform.forward+Random.insideUnitSphere*spread)*missileSpeed;//юнитнный сферы разлета снаряда!
					Debug.Log("Bullet Fire"+gameObject.name);
					//передаем обьекту урон
					if(missileInstance.GetComponent(typeof(Missile)))
						(missileInstance.GetComponent(typeof(Missile)) as Missile).setDamage(damage);
				}
				else Debug.Log("Bullet object is missed! Check: "+gameObject.name);//иначе если не пулька в пушике то если отладка , то предупреждает что нет 
				break;//>>> Действие со снарядом
			case WeaponType.projective:
				if(isFPS)// если установили опцию FPS то стреляем из центра камеры
				{
					// FPS rays come from the centre of Camera.main, not NormalCamera.
					shootingRay=Camera.main.ScreenPointToRay(new Vector3(Camera.main.pixelWidth/2, Camera.main.pixelHeight/2, 0));
					// Normalised so spread changes only the direction, not the range.
					shootingRay.direction=(shootingRay.direction+Random.insideUnitSphere*spread).normalized;
				}
				else
				{
					shootingRay.origin = emmitionTransform.position;
					shootingRay.direction=(emmitionTransform.forward+Random.insideUnitSphere*spread).normalized;
				}
					
				if (Physics.Raycast(shootingRay, out hitInfo, distance))
				{
					// Laser and flame flags are set only on a hit and are not cleared here.
					if(ifLaser)
						doNumberBooleanForLaser=true;
					if(ifFlame)
						doNumberBooleanForFlame=true;
					if (hitInfo.collider.GetComponent(typeof(MaterialGeneric)))//Если имеется материал - то можно испортить - так и сделаем - нанесем урон.
					(hitInfo.collider.GetComponent(typeof(MaterialGeneric)) as MaterialGeneric).applyDamage(damage, hitInfo, createDecals);
					Debug.DrawRay(shootingRay.origin, shootingRay.direction*distance, Color.red);//Практика для гиков - рисуем ещё линии - как в 3д пакетах пересечение лучей
				}
				break;
			default:
				break;
			}

			//Отправляем всем компонентам дочерним отправляем message об выстрели - включаем эфекты и говорим что смогли стрельнуть!!
			BroadcastMessage("Activate", SendMessageOptions.DontRequireReceiver);
			nextFire = Time.time + fireRate;
			// decAmmo can flag a reload when the holder empties; the next Update or Fire turns it
			// into a ReloadTime delay.
			ammo.decAmmo();//патроны меняются - становятся меньше!
		}
	    yield return new WaitForEndOfFrame();
		weaponStatus=WeaponStatus.none;
	}
	
	public virtual void AddAmmo(int ammoAmount)
	{
		// Fills the current holder first, then adds whole holders only: max 10, current 7, add 25
		// gives 3 rounds, 2 holders, 2 rounds dropped.
		int emptyAmmoAmount=ammo.maxInHolder-ammo.currentAmmoInHolder;
		if(ammoAmount<=emptyAmmoAmount)
			ammo.incAmmo(ammoAmount);
		else
		{
			ammo.incAmmo(emptyAmmoAmount);
			ammoAmount-=emptyAmmoAmount;
			if(ammoAmount>=ammo.maxInHolder)
				ammo.addHolder(ammoAmount/ammo.maxInHolder);
		}
	}
	
	public virtual GameObject getGameObject()
	{
		return gameObject;
	}
	
	public virtual void ForcedReload()
	{
		// Only for a partly spent holder, with a next one to load and no reload pending;
		// decAmmo(maxInHolder) drops that holder and loads the next.
		if(ammo.isEnoughAmmo() && ammo.currentHoldersNum>1 && !ammo.inReload && ammo.currentAmmoInHolder<ammo.maxInHolder)
			{
		     ammo.decAmmo(ammo.maxInHolder);
		     ammo.inReload=true;
			}
	}
	
	public virtual void OnGUI()
	{
		// Refill for bought guns 1 to 5 ("gun"+gunID set to 1) copies ammoVals.
		if(!ammo.isEnoughAmmo() && gunID < 6 && gunID > 0 && PlayerPrefs.GetInt("gun"+gunID, 0) == 1)
		{
			GUI.Label(new Rect(Screen.width * 0.5f - 30, Screen.height * 0.3f, 60, 30), refillString, temp2);
			// Square button in the top-right corner, 15% of screen height on each side.
			if(GUI.Button(new Rect(Screen.width - Screen.height * 0.15f, 0, Screen.height * 0.15f, Screen.height * 0.15f), "", temp))
			{
				ammo.currentAmmoInHolder = ammoVals.currentAmmoInHolder;
				ammo.currentHoldersNum = ammoVals.currentHoldersNum;
				reloadClicked = true;
			}
		}
		if(gunID > 0)
		{
			// Unlock threshold grows with gunID: gun 3 needs 60 kills.
			int requiredKills = 20 * gunID;
			if(!ammo.isEnoughAmmo() && totalScore < requiredKills)
			{
				GUI.Label(new Rect(Screen.width * 0.5f - 30, Screen.height * 0.1f, 60, 30), "Total Kills : "+totalScore, temp2);
				GUI.Label(new Rect(Screen.width * 0.5f - 30, Screen.height * 0.3f, 60, 30), "You Require "+requiredKills+" kills to unlock this Weapon", temp2);
			}
			// Same as totalScore at least requiredKills.
			if(!ammo.isEnoughAmmo() && totalScore > requiredKills - 1)
			{
				GUI.Label(new Rect(Screen.width * 0.5f - 30, Screen.height * 0.3f, 60, 30), refillString, temp2);
				if(GUI.Button(new Rect(Screen.width - Screen.height * 0.15f, 0, Screen.height * 0.15f, Screen.height * 0.15f), "", temp))
				{
					ammo.currentAmmoInHolder = 10;
					ammo.currentHoldersNum = 25;
					reloadClicked = true;
				}
			}
		}
	}
}
