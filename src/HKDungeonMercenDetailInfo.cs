/*
 * Fills a mercenary detail view with its name, level, stats, stars, halo, element, skills and
 * dungeon coin output. SetData must be called with the mercenary to show. It first clears its
 * unread flag and notifies the server, and it opens the shared 3D model window to play the
 * mercenary's avatar. Skill rows are reused from m_skillList and loaded from a prefab only when a
 * slot is empty or missing. Rows beyond the current skill count are hidden. Closing the view
 * closes that model window again.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class HKDungeonMercenDetailInfo : MonoBehaviour
{
	public Transform leftContainer;

	public UILabel max_hp;
	
	public UILabel attack;
	
	public UILabel defence;
	
	public UILabel crt;
	
	public UILabel crt_resistance;
	
	public UILabel crt_magnification;
	
	public UILabel crt_magnification_reduction;
	
	public UILabel m_powerValue;
	public UILabel m_outputPerLabel;
	public UILabel m_outputCountValue;
	public UISlider m_outputProgress;
	
	public UILabel labelMercenName;

	public List<UISprite> m_starList;
	public UISprite m_SpriteElement;
	public UILabel m_LabelElement;
	public UISprite m_SpriteHalo;
	public UILabel m_LabelHalo;
	public UISprite m_SpriteHaloTips;
	public UILabel m_LabelMercenTips;
	
	public EquipWindow3DModelTextureListener xuanzhuan3D;
	
	public GameObject m_MercenGameObject;
	
	[HideInInspector]
	public GameObject			m_3dModelObject;
	
	public UIGrid				m_skillGameObject;
	
	public List<HKMercenSkillItem>	m_skillList;
	
	
	
	public GameObject leftGameobject;
	public UISprite spriteLine;
	public GameObject   rightGameobject;
	
	public UIButton m_backGroundButton;
	
	[HideInInspector]
	public HKMercenBaseData currData;

	void Start()
	{
		EventDelegate.Add (m_backGroundButton.onClick, CloseLayer);
	}
	//是否能够教育佣兵
	private void VerifyTipsForMercen ()
	{
		
		List<HKMercenBaseData> listm = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance ().GetTunShiMercenList ();
		
	}

	public void SetData (HKMercenBaseData _data)
	{
	
		// currData is stored before the null check, so a null call clears it and then leaves every
		// field unchanged.
		currData = _data;	
		if(currData == null)
		{
			return;
			
		}
		
		// The unread flag is cleared locally first, so the server call and city tip refresh happen
		// only on the first view.
		if (currData.unread) {
			
			currData.unread = false;
			HKRequestManager.getInstance ().MercenChangeUnread (currData.id);
			HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance ().ShowMercenTipsForUnread (currData.id);
		}
		
		VerifyTipsForMercen();
		
		HKMercenModel model = _data.model;
		m_LabelMercenTips.text = string.Format("【{0}】",model.tips);
		StringBuilder name = new StringBuilder();
		// Each character of the name gets a trailing space, so "ABC" becomes "A B C ".
		for (int i = 0, j = model.m_name_i18n.Length; i < j; i++) {
			name.AppendFormat("{0} ",model.m_name_i18n[i]);
		}
		labelMercenName.text = string.Format("[{0}]{1}[-]   [7eabd8]Lv.[c7e8ef]{2}",HKItemDefine.getGradeFontColor_Str((byte)model.grade),
		                                     name.ToString(),currData.level);
		max_hp.text = currData.hp.ToString();
		attack.text = currData.attack.ToString();
		defence.text = currData.defense.ToString();
		crt.text = currData.critical.ToString();
		crt_resistance.text = currData.critical_break.ToString();
		crt_magnification.text = currData.critical_multiple.ToString();
		crt_magnification_reduction.text = currData.critical_break_multiple.ToString();
		m_powerValue.text = currData.PowerValue.ToString();
		
		//新建佣兵模型
		HKRoleModelWindow roleWindowObject = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<HKRoleModelWindow> (HKUIDefine.WindowType.Role3DModelWindow, false);
		roleWindowObject.Play(model.avatarid,HKRoleModelWindow.RoleModelSaveType.DiLaoMercen,8);

		// Stars are shown left to right up to starServer, so 3 shows the first three sprites and
		// hides the rest.
		int starServer = currData != null ? currData.starServer : 0;
		for (int i =0 ; i<m_starList.Count;i++) {
			if (starServer > i) {
				m_starList[i].gameObject.SetActive (true);
			} else {
				m_starList[i].gameObject.SetActive (false);
			}
		}

		// The halo sprite, name and tip are set only when haloId is positive; otherwise the sprite
		// is hidden.
		m_SpriteHalo.gameObject.SetActive (currData.haloId > 0);
		if(currData.haloId > 0)
		{
			HKMercenHalo haloModel = HKSingletonMonoBehaviour<HKMercenHaloManager>.GetInstance ().GetMercenHaloById(currData.haloId,currData.haloLevel);

			m_LabelHalo.text = haloModel.halo_name_i18n;
			m_SpriteHalo.spriteName = haloModel.icon;
			m_SpriteHaloTips.gameObject.SetActive(HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().VerifyMercenHalo(currData,false));
		}

		m_SpriteElement.spriteName = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance ().GetIconNameByElement (model.element);
		m_LabelElement.text = CommonTools.GetMercenElement (_data);

		
		//技能集合
		string[] keys = model.skill.Split('#');	
		
		HKMercenSkillItem mercenSkillItem;
		int itemStar = 0;
		for (int i =0;i<keys.Length;i++) {
			
			// Existing slots are reused; a null slot is refilled with a loaded prefab, and indexes
			// past the list end append a new one.
			if (i < m_skillList.Count ) {
				mercenSkillItem = m_skillList[i];
				
				if(mercenSkillItem == null)
				{
					//预设
					GameObject mercenSkillItemObject = HKResLoad.GetInstance().Load("MercenSkillItem",true,AssetBundleType.Prefab,"HKUI/Prefab/Mercen",false) as GameObject;
					mercenSkillItem = mercenSkillItemObject.GetComponent<HKMercenSkillItem>();
					//入队
					mercenSkillItem.transform.parent = m_skillGameObject.transform;
					mercenSkillItem.transform.localScale = Vector3.one;
					m_skillList[i] = mercenSkillItem;
				}
			} else {
				//预设
				GameObject mercenSkillItemObject = HKResLoad.GetInstance().Load("MercenSkillItem",true,AssetBundleType.Prefab,"HKUI/Prefab/Mercen",false) as GameObject;
				mercenSkillItem = mercenSkillItemObject.GetComponent<HKMercenSkillItem>();
				//入队
				mercenSkillItem.transform.parent = m_skillGameObject.transform;
				mercenSkillItem.transform.localScale = Vector3.one;
				m_skillList.Add(mercenSkillItem);
			}
			mercenSkillItem.gameObject.SetActive(true);
			// An unlearned skill's row is named by its id times ten, for example "1203" becomes
			// "12030"; a learned one is renamed to the id itself below.
			mercenSkillItem.gameObject.name = (int.Parse(keys[i]) * 10).ToString();
			
			itemStar = 0;
			// The star level is taken from the first spellData entry whose key matches this skill
			// id; no match leaves 0, and SetData then gets false for the learned flag.
			for(int s = 0; s < currData.spellCount;s++)
			{
				KeyValuePair<int,int> key = currData.spellData[s];
				if(key.Key.ToString() == keys[i])
				{
					itemStar =  key.Value;
					mercenSkillItem.gameObject.name =  keys[i];
					break;
				}
			}
			mercenSkillItem.SetData(int.Parse(keys[i]),itemStar,itemStar > 0,true);
		}
		
		//隐藏多余技能
		if (keys.Length < m_skillList.Count) {
			for (int i = keys.Length ;i < m_skillList.Count ; i++) {
				m_skillList[i].gameObject.SetActive(false);
			}
		}
		
		// The grid is repositioned after all activations so hidden rows leave no gaps.
		m_skillGameObject.Reposition ();
		//设置产出
	
		Table_DungeonMercenOutput output = HKSingletonMonoBehaviour<HKDungeonMercenOutputModelManager>.GetInstance ().GetOutput (currData.PowerValue);
		// The hourly rate is output1 times four, matching the gain shown by the deploy output
		// layer.
		m_outputPerLabel.text = string.Format ("[7eadb8]{0}[-][C7E8EF]{1}[-][2FDCD6]{2}[-][7eadb8]{3}[-]", HKI18NDefine.Translate_45 +" ", HKNumberUtil.ItemValueFormat (output.output1 * 4), " / ", "小时");
		HKDungeonModelBaseData modelBaseData = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance ().m_dungeonDataMyself.m_HKDungeonModelData.GetModelBaseData (0, currData.id);
		
		m_outputCountValue.text = "[C7E8EF]" +HKNumberUtil.ItemValueFormat (modelBaseData.m_gold) +  "/" + HKNumberUtil.ItemValueFormat (output.output1_max) + "[-]" ;
		// Progress is stored gold over the table maximum, for example 600 of 2400 gives 0.25.
		m_outputProgress.value = ((modelBaseData.m_gold * 1f) / (output.output1_max));
		
	}
	
	//回收佣兵模型
	public void DestroyM_3dModelObject ()
	{
		
		// The model object is returned to the shared pool only if one is set.
		if (m_3dModelObject != null) {
			HKSingletonMonoBehaviour<HKPoolsManager>.GetInstance ().Recover (m_3dModelObject, null);
		}
		
		
	}

	//关闭界面
	void CloseLayer ()
	{
		
		// The 3D model window opened by SetData is closed before the view hides.
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.Role3DModelWindow,true);
		
		gameObject.SetActive (false);
	}
	
	
}
