/*
 * Shows one 3D model over a background texture inside a UI window, driven by an
 * HKActivity3DModelVo. SetData sets a half-second safeLock and removes any model already shown.
 * With null data it closes the InnerAdWindow; otherwise it loads the background and hands model
 * setup to a DelayExecute callback. That callback builds the model through getModel, which picks
 * getMercen, getMonster or getPlayer by model_type. It then moves the model onto the HKSpriteLayer
 * layer, parents it under modelRoot, offsets it by a "#"-separated triple and scales it uniformly.
 * OnClose removes the model again.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKActivity3DModelCanvas : MonoBehaviour
{
	/// <summary>
	/// 显示模型的容器
	/// </summary>
	public GameObject modelRoot;
	/// <summary>
	/// 展示的对象(实例化过的)
	/// </summary>
	[HideInInspector]
	public HKSpriteL showObj;
	/// <summary>
	/// 3D UI的背景
	/// </summary>
	public UITexture BackTexture;
	/// <summary>
	/// 数据 
	/// </summary>
	private HKActivity3DModelVo dataVo;
	/// <summary>
	/// 模型展示相机
	/// </summary>
	public Camera modelCamera;

	/// <summary>
	/// 安全锁（模型初始化完成前保护UI部件位置）
	/// </summary>
	public bool safeLock = false;

	/// <summary>
	/// The model camera's size is multiplied by the UI camera's size, since size + size * (ui - 1)
	/// equals size * ui. For example, a UI size of 1.2 and a model size of 5 give RX = 0.2 and a
	/// new size of 6. If there is no UI camera, the size is left as it is.
	/// </summary>
	void Awake()
	{
		var cameraResize = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetCameraByLayer("UI");
		if (cameraResize != null)
		{
			var RX = cameraResize.orthographicSize - 1.0f;
			modelCamera.orthographicSize = modelCamera.orthographicSize + (modelCamera.orthographicSize * RX);
		}
	}


	public void SetData(HKActivity3DModelVo _dataVo)
    {
		// Each call holds safeLock for 0.5 s, and the scheduled callback releases it.
		safeLock = true;
		HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.5f, delegate () {
			safeLock = false;
		});
		this.dataVo = _dataVo;
		// The old model is removed before the null check, so a call with null data also leaves no
		// model on screen.
		if(showObj != null)
		{
			HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().RemoveSpriteL(showObj, true);
		}
		if(dataVo == null)
		{
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.InnerAdWindow, true);
			return;
		}
		// The background is applied at once, while the model itself is only built inside the
		// DelayExecute callback below.
		BackTexture.mainTexture = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetNormalTexture(dataVo.background_img) as Texture;
		HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(.0f, delegate ()
		{
			showObj = getModel();

			if (showObj == null)
			{
				HKDebug.Error("广告页面错误");
				HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.InnerAdWindow, true);
				return;
			}

			// The layer is set on every transform that GetAllChildren returns, not just on the
			// root.
			var transforms = HKFindTools.GetAllChildren(showObj.transform);

			foreach (var _transform in transforms)
			{
				_transform.gameObject.layer = LayerMask.NameToLayer("HKSpriteLayer");
			}

			// A disabled MonoBehaviour gets no Update calls, so the sprite's own per-frame logic
			// stays idle while it is on display.
			showObj.enabled = false;

			float[] offset = new float[3];
			// offset_value is expected as "x#y#z"; for example "0#-1.5#2" gives (0, -1.5, 2). A
			// wrong part count, or any part that fails to parse, resets all three values to zero.
			var offset_value = dataVo.offset_value.Split('#');
			if (offset_value.Length != 3)
			{
				HKDebug.Error("广告页面模型坐标偏移错误：" + dataVo.offset_value);
				offset[0] = 0.0f;
				offset[1] = 0.0f;
				offset[2] = 0.0f;
			}
			else
			{
				for (var i = 0; i < 3; i++)
				{
					if (!float.TryParse(offset_value[i], out offset[i]))
					{
						HKDebug.Error("广告页面模型坐标偏移错误：" + dataVo.offset_value);
						offset[0] = 0.0f;
						offset[1] = 0.0f;
						offset[2] = 0.0f;
						break;
					}
				}
			}

			// Assigning transform.parent keeps the world position, so the local position, rotation
			// and scale are set after parenting.
			showObj.transform.parent = modelRoot.transform;
			showObj.transform.localPosition = new Vector3(offset[0], offset[1], offset[2]);

			//模型原始角度
			showObj.transform.localEulerAngles = Vector3.zero;
			// The same local_scale goes on all three axes.
			showObj.transform.localScale = new Vector3(dataVo.local_scale, dataVo.local_scale, dataVo.local_scale);
			//关闭碰撞体
			showObj.GetComponent<CharacterController>().enabled = false;
		});
    }

	/// <summary>
	/// Removes the displayed model through the sprite manager, the same way SetData discards a
	/// previous one.
	/// </summary>
	public void OnClose()
	{
		if(showObj != null)
		{
			HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().RemoveSpriteL(showObj, true);
		}
	}

	/// <summary>
	/// An unknown model_type returns null, which makes the SetData callback log an error and close
	/// the InnerAdWindow.
	/// </summary>
	private HKSpriteL getModel()
	{
		switch(dataVo.model_type)
		{
			case HKInnerAdDefine.ModelType.Mercen:
				return getMercen();
			case HKInnerAdDefine.ModelType.Monster:
				return getMonster();
			case HKInnerAdDefine.ModelType.Player:
				return getPlayer();
			default:
				return null;
		}
	}

	/// <summary>
	/// model_param must be an integer id. If it does not parse, the method returns null before
	/// asking the sprite manager for anything.
	/// </summary>
	private HKSpriteL getMercen()
	{
		int monsterID = 0;
		bool suc = int.TryParse(dataVo.model_param, out monsterID);
		if (!suc)
		{
			HKDebug.Error("连续登录界面佣兵参数错误："+dataVo.model_param);
			return null;
		}

		HKMercenL ret = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddMercenToUI(monsterID, 1, "UI");
		if(ret == null)
		{
			HKDebug.Error("连续登录界面不存在的佣兵:" + dataVo.model_param);
		}
		return ret;
	}

	/// <summary>
	/// Uses the same integer parsing of model_param as getMercen, but spawns the sprite through
	/// AddMonsterEnterMap at the origin.
	/// </summary>
	private HKSpriteL getMonster()
	{
		int monsterID = 0;
		bool suc = int.TryParse(dataVo.model_param, out monsterID);
		if (!suc)
		{
			HKDebug.Error("连续登录界面怪物参数错误：" + dataVo.model_param);
			return null;
		}

		HKSpriteMonsterL ret = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddMonsterEnterMap(monsterID, Vector3.zero, Vector3.zero, -1, true);
		if (ret == null)
		{
			HKDebug.Error("连续登录界面不存在的怪物：" + dataVo.model_param);
		}
		return ret;
	}

	/// <summary>
	/// Builds a copy of the hero from cloned hero data, with "_UI" appended to the name. It then
	/// dresses the copy with the equipment listed in equipDict for the hero's occupation.
	/// </summary>
	private HKSpriteL getPlayer()
	{
		var player = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
		var pData = player.Data.HKClone();
		if (pData != null)
		{
			pData.m_name_i18n = player.name + "_UI";
			pData.occupation = player.Data.occupation;
			pData.id = Random.Range(-10000, -20000);
		}
		HKPlayerL result = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddPlayerEnterMap(pData, Vector3.zero, false, false);
		//换装
		List<HKItemDataBase> list = new List<HKItemDataBase>();
		// An occupation with no entry in equipDict gets an empty list, so ChangeCloth receives no
		// items.
		List<HKItemDataBase> wingData = dataVo.equipDict.ContainsKey(pData.occupation) ? dataVo.equipDict[pData.occupation] : new List<HKItemDataBase>();
		HKItemDataBase winItem = null;
		// Wing items are kept apart, and if several appear the last one wins. Fashion-coat items
		// are expanded into their item set by getItemsByFashionCoat. All other items go straight
		// into the cloth list.
		for (int i = 0; i < wingData.Count; i++)
		{
			var item = wingData[i];
			if (item.equipment_position == (byte)HKItemDefine.ItemPostion.FASHION_WING)
			{
				winItem = item;
			}
			else if (item.equipment_position == (byte)HKItemDefine.ItemPostion.FASHION_COAT)
			{
				//时装优衣
				list.AddRange(HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().getItemsByFashionCoat(item));
			}
			else
			{
				list.Add(item);
			}
		}

		// The occupation is cast to HKPlayerState to choose the clothing set.
		HKClothManager.ChangeCloth(result.gameObject, list.ToArray(), (HKSpriteDefine.HKPlayerState)result.Data.occupation);
		if (winItem != null)
		{
			// The wing is applied on its own through WingShowOrHide, after ChangeCloth.
			HKPlayerL.WingShowOrHide(result.transform, winItem.id, true, true);
		}
		return result;
	}
}
