/*
 * Tracks which sprites are inside a halo trigger volume, keyed by LocalId, and calls the callbacks
 * given to SetHaloRange when a sprite enters or leaves. An enter is recorded and reported once per
 * id. An exit is reported only for ids already recorded, so repeated trigger calls raise no extra
 * events. Sprites with a null or empty LocalId are ignored.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKHaloEnter : MonoBehaviour
{
	#region HKMonoBase

	void Start()
	{
		enterSprites.Clear();
	}

	void Update()
	{
	}

	#endregion HKMonoBase

	#region trigger

	//进入
	public void OnTriggerEnter(Collider other)
	{
		HKSpriteL spritel = other.gameObject.GetComponent<HKSpriteL>();
		if (null != spritel)
		{
			if (string.IsNullOrEmpty(spritel.LocalId))
			{
				return;
			}

			// A repeat enter for an id already stored adds nothing and fires no event.
			if (enterSprites.ContainsKey(spritel.LocalId) == false)
			{
				enterSprites.Add(spritel.LocalId, spritel);
				HKDebug.Log("加入了精灵 = " + spritel.HKTransform.gameObject.name,"g","HKDEBUG");
				if (null != enterEvent)
				{
					enterEvent(spritel);
				}
			}
		}
	}

	//离开
	public void OnTriggerExit(Collider other)
	{

		HKSpriteL spritel = other.gameObject.GetComponent<HKSpriteL>();
		if (null != spritel)
		{
			if (string.IsNullOrEmpty(spritel.LocalId))
			{
				return;
			}

			if (enterSprites.ContainsKey(spritel.LocalId))
			{
				enterSprites.Remove(spritel.LocalId);
				HKDebug.Log("离开了精灵 = " + spritel.HKTransform.gameObject.name, "g", "HKDEBUG");
				if (null != exitEvent)
				{
					exitEvent(spritel);
				}
			}
		}
	}

	public void OnTriggerStay(Collider other)
	{
	}

	//获得进入的精灵
	public Dictionary<string, HKSpriteL> GetEnterSprites()
	{
		// Returns the live dictionary, not a copy, so the caller sees later enters and exits.
		return enterSprites;
	}

	#endregion trigger

	#region method

	//设置光环的半径
	public void SetHaloRange(float _radiusX, float _raduiusZ, System.Action<HKSpriteL> _enterEvent, System.Action<HKSpriteL> _exitEvent)
	{
		// X and Z scale set the halo's radii while Y is kept. The callbacks replace any set before
		// rather than being added to them.
		gameObject.transform.localScale = new Vector3(_radiusX, gameObject.transform.localScale.y, _raduiusZ);
		enterEvent = _enterEvent;
		exitEvent = _exitEvent;
	}

	#endregion method

	
	#region private

	//进入的精灵
	private readonly Dictionary<string, HKSpriteL> enterSprites = new Dictionary<string, HKSpriteL>();
	
	//精灵进入事件
	private System.Action<HKSpriteL> enterEvent;

	//精灵离开事件
	private System.Action<HKSpriteL> exitEvent;

	#endregion private
}
