using UnityEngine;

public class TimedDestruction : MonoBehaviour
{
	public float lifeTime=3;
	public bool onlyIfNotVisible=false;
	bool ReadyToDestroy;
	
//	from the Documentation due to:  http://docs.unity3d.com/Documentation/ScriptReference/Time-time.html
//  Messages are called in this order:-
//		OnLevelLoad (called by the engine, including the first time)
//		FixedUpdate (maybe called multiple times)
//		Update
//		Co-routines
//		Rendering
//    OnGUI (can be called by multiple times per frame)
//    Coroutines are functions that run over a frame or longer
//	
//	So Time.time remains constant through a frame, except if frames are "skipped" manually through LateUpdate or OnGUI.
	
	public virtual void  Start ()
	{
		// lifeTime becomes an absolute deadline: lifeTime 3 set at Time.time 10 gives 13.
		lifeTime=lifeTime+Time.time;
		// Without onlyIfNotVisible the object is ready at once; otherwise it waits until no camera
		// sees it.
		ReadyToDestroy=!onlyIfNotVisible;
	}
	
	public virtual void  OnBecameInvisible ()
	{
		if(onlyIfNotVisible)
			ReadyToDestroy=true;
	}
	
	public virtual void  OnBecameVisible ()
	{
		if(onlyIfNotVisible)
			ReadyToDestroy=false;
	}

	public  void  Update ()
	{
		// Past the deadline, a visible object survives until it becomes invisible.
		if (Time.time>lifeTime && ReadyToDestroy)
		    Destroy(gameObject);
	}
}
