/*
 * Ties this object's lifetime, and optionally its active state, to a target transform. Update
 * polls the target once SetTarget has been called. The object is destroyed immediately or returned
 * to the UI pool in two cases: when the target has been gone for longer than maxTime, or when
 * lifeTime has elapsed while the target still exists. When active-following is on, the object
 * hides with its target and attaches an ActiveRelay to the target. The relay re-enables the
 * object, because Update stops running while the object is inactive.
 */
using UnityEngine;

public class HKLifeWithTarget : MonoBehaviour {
	Transform target;
	bool isSet;
	float initTime;
	float maxTime;
	/// <summary>
	/// -1 means no lifetime limit. SetTarget defaults this to 5, so the limit is off only when -1
	/// is passed explicitly.
	/// </summary>
	float lifeTime = -1;
	bool isSafeDestory;
	bool ActiveWithTarget;
	public void SetTarget(Transform _target , float _maxTime=1 ,float _lifeTime = 5 ,bool _isSafeDestory = false){
		isSet = true;
		target = _target;
		maxTime = _maxTime;
		initTime = Time.time;
		lifeTime = _lifeTime;
		isSafeDestory = _isSafeDestory;
	}
	

	public void SetActiveWithTarget(bool _work){
		ActiveWithTarget = _work;
	}
	void Update () {
		if(isSet){
			// Unity's null check also matches a destroyed target. With maxTime 1, cleanup happens
			// on the first frame after 1 s has passed since SetTarget.
			if(target == null && Time.time - initTime > maxTime){	//自己销毁
				if(!isSafeDestory)
					DestroyImmediate(this.gameObject);
				else
					SafeDestory();
			}else if(
				lifeTime!=-1f
				&& target!=null && Time.time - initTime > lifeTime){ 
				if(!isSafeDestory)
					DestroyImmediate(this.gameObject);
				else
					SafeDestory();
			}
			else if(target != null &&  ActiveWithTarget && this.gameObject.activeSelf != target.gameObject.activeSelf	){	//绑定active
				this.gameObject.SetActive(target.gameObject.activeSelf);
				// Once hidden, this object's Update no longer runs, so the relay on the target is
				// what brings it back.
				if(!target.gameObject.activeSelf)
					target.gameObject.AddComponent<ActiveRelay>().owner = this;
			}
		}
	}

	private class ActiveRelay : MonoBehaviour {
		public HKLifeWithTarget owner;
		void OnEnable(){
			// The owner is re-shown only if it is still bound to this exact target. The relay then
			// removes itself, so each relay is used once.
			if(owner != null && owner.isSet && owner.ActiveWithTarget && owner.target == transform)
				owner.gameObject.SetActive(true);
			Destroy(this);
		}
	}

	void SafeDestory(){
		// Clearing isSet stops the pooled object from acting until SetTarget is called again.
		isSet=false;
		HKPoolsManager.GetInstance ().Recover (this.gameObject, HKUIManager.UIPool);
	}
}
