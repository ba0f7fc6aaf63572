/*
 * Builds one row of the dungeon upgrade list and later refreshes it. InitWithLayer must run first.
 * It reads the table model for its level, clones the template m_label and m_arrowSprite into the
 * current-level and upgrade tables, and stores each set in a dictionary keyed by that level.
 * StudyDesc picks which upgrade-requirement lines to show by comparing the player's dungeon level
 * with this row's level, and GetDescribe colours each current/required pair. UpgradeLayer reads
 * those dictionaries back to rewrite the row after the player's level changes, and it toggles the
 * upgrade button and its tip marker.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class HKDungeonUpgradeItem : MonoBehaviour {

	public UISprite m_arrowSprite;
	public UILabel m_label;
	public GameObject m_upgradeButton;
	public UITable m_currentDesTable;
	public UITable m_upgradeDesTable;
	public GameObject m_currentArrowParent;
	public GameObject m_upgradeArrowParent;
	public UISprite m_iconSprite;
	public UILabel m_nameLabel;
	public UILabel m_costGoldLabel;
	public UISprite m_goldIconSprite;
	/// <summary>
	/// Level of the dungeon this row shows. InitWithLayer sets it, and it is the only key this row
	/// ever adds to the four dictionaries below.
	/// </summary>
	int m_dungeonLevel = 0;


	/// <summary>
	/// Each dictionary gets one Add per InitWithLayer call, so calling it twice on the same row
	/// throws ArgumentException for the duplicate key.
	/// </summary>
	Dictionary<int ,List<UILabel>> m_levelLabelDescDic = new Dictionary<int, List<UILabel>>();//当前等级描述的Label
	Dictionary<int ,List<UILabel>> m_studyLabelDescDic = new Dictionary<int, List<UILabel>>();//升级到下一级需要的条件描述的label
	Dictionary<int ,List<UISprite>> m_levelSpriteDescDic = new Dictionary<int, List<UISprite>>();//当前等级描述的Sprite
	Dictionary<int ,List<UISprite>> m_studySpriteLevelDescDic = new Dictionary<int, List<UISprite>>();//升级到下一级需要的条件描述的sprite

	/// <summary>
	/// Must be called once before UpgradeLayer, and it expects GetDungeOnModelByLevel to return a
	/// model for _dungeonLevel.
	/// </summary>
	public  void InitWithLayer(int _dungeonLevel)
	{
		m_dungeonLevel = _dungeonLevel;
		Table_DungeonModel tmoDungeonModel = HKDungeonModelManager.GetInstance().GetDungeOnModelByLevel(m_dungeonLevel);

		m_iconSprite.spriteName = tmoDungeonModel.icon;
		m_nameLabel.text = tmoDungeonModel.name_i18n + "地牢";

		string currentLecvleDesc= tmoDungeonModel.curr_level_desc_i18n;
		string studyLecvelDesc = tmoDungeonModel.study_desc_i18n;

		// Each '|'-separated segment becomes one label. A string without '|' yields one segment,
		// and an empty string still yields one empty label.
		string[] currentDescList = currentLecvleDesc.Split('|');
		//当前等级的Label
		List<UILabel> currentLevelLabel = new List<UILabel>();
		for (int i = 0; i < currentDescList.Length; i++) 
		{
			// The clone is reparented under the table and its scale reset to one, because
			// assigning transform.parent keeps world scale and would otherwise change it.
			UILabel label = UnityEngine.Object.Instantiate(m_label) as UILabel;
			label.transform.parent = m_currentDesTable.transform;
			label.transform.localScale = Vector3.one;
			// NGUI colour markup: the hex tag starts the colour and [-] restores the previous one.
			label.text = "[7eadb8]" + currentDescList[i]+ "[-]";
			label.gameObject.SetActive(true);
			currentLevelLabel.Add(label);
		}

		m_levelLabelDescDic.Add(m_dungeonLevel,currentLevelLabel);
		// Reposition lays the labels out first, so the arrow loop below copies their final local
		// positions.
		m_currentDesTable.Reposition();
		//当前等级的箭头图片
		List<UISprite> currentLevelArrowSprite = new List<UISprite>();
		for (int i = 0; i < currentLevelLabel.Count; i++) 
		{
			UISprite sprite = UnityEngine.Object.Instantiate(m_arrowSprite) as UISprite;
			sprite.transform.parent = m_currentArrowParent.transform;
			sprite.transform.localScale = Vector3.one;
			// Each arrow takes its label's local position under its own parent, shifted 14 left
			// and 10 down. A label at (0,-40) puts its arrow at (-14,-50).
			sprite.transform.localPosition = currentLevelLabel[i].transform.localPosition;
			sprite.transform.localPosition += new Vector3(-14,-10,0);
			sprite.gameObject.SetActive(true);
			currentLevelArrowSprite.Add(sprite);
		}
		m_levelSpriteDescDic.Add(m_dungeonLevel,currentLevelArrowSprite);

		//升级到下一级的Label
		string[] studyDescList = studyLecvelDesc.Split('|');
		// StudyDesc may return an empty list (for example, an unreached level whose study
		// description is not two segments), leaving no labels and no arrows for this row.
		List<string> labelList = StudyDesc(studyDescList);
		List<UILabel> studyLevelLabel = new List<UILabel>();
		for (int i = 0; i < labelList.Count; i++) 
		{
			UILabel label = UnityEngine.Object.Instantiate(m_label) as UILabel;
			label.transform.parent = m_upgradeDesTable.transform;
			label.transform.localScale = Vector3.one;
			label.text = labelList[i];
			label.gameObject.SetActive(true);
			studyLevelLabel.Add(label);
		}
		m_studyLabelDescDic.Add(m_dungeonLevel,studyLevelLabel);
		m_upgradeDesTable.Reposition();

		//升级到下一级的箭头图片
		List<UISprite> studyLevelArrowSprite = new List<UISprite>();
		for (int i = 0; i < studyLevelLabel.Count; i++) 
		{
			UISprite sprite = UnityEngine.Object.Instantiate(m_arrowSprite) as UISprite;
			sprite.transform.parent = m_upgradeArrowParent.transform;
			sprite.transform.localScale = Vector3.one;
			// Same offset as the current-level arrows, so upgrade arrows sit beside their labels
			// the same way.
			sprite.transform.localPosition = studyLevelLabel[i].transform.localPosition;
			sprite.transform.localPosition += new Vector3(-14,-10,0);
			sprite.gameObject.SetActive(true);
			studyLevelArrowSprite.Add(sprite);
		}
		m_studySpriteLevelDescDic.Add(m_dungeonLevel,studyLevelArrowSprite);

		// The handler is appended, not replaced, so each InitWithLayer call on this row adds one
		// more Upgrade call per click.
		UIEventListener.Get(m_upgradeButton).onClick +=  Upgrade;
	}

	/// <summary>
	/// Returns the formatted requirement lines and, as side effects, shows or hides the gold icon
	/// and sets the gold cost label. Level 1 shows only the first segment, and a level the player
	/// has reached shows one status line. An unreached level with exactly two segments yields two
	/// lines (coins, then hero level), and any other case yields an empty list.
	/// </summary>
	List<string> StudyDesc(string[] _desc)
	{
		// The player's own dungeon level, compared with this row's level to pick the branch.
		int tUserLevel =  HKDungeonNetData.GetInstance().m_dungeonDataMyself.m_HKDungeonBaseData.m_dungeonLevel;

		List<string> labelList = new List<string>();
		//1级地牢特征判断
		if(m_dungeonLevel == 1)
		{
			// Loops once, so only _desc[0] is used. Split always returns at least one element, so
			// index 0 exists.
			for (int i = 0; i < 1; i++) 
			{
				string label = string.Format("[7eadb8]{0}[-]",_desc[i]);
				labelList.Add(label);
				m_goldIconSprite.gameObject.SetActive(false);
			}
		}
		else
		{
			if(tUserLevel >= m_dungeonLevel)
			{
				// Level 2 or any level other than the maximum gets Translate_16. The else-if is
				// reached only by the maximum level when it is not 2, which gets Translate_62.
				if(m_dungeonLevel == 2 || m_dungeonLevel != HKDungeonModelManager.GetInstance().MaxDungeonLevel())
				{
					string label = string.Format("[7eadb8]{0}[-]",HKI18NDefine.Translate_16);
					labelList.Add(label);
					m_goldIconSprite.gameObject.SetActive(false);
				}
				else if(m_dungeonLevel == HKDungeonModelManager.GetInstance().MaxDungeonLevel())
				{
					string label = string.Format("[7eadb8]{0}[-]",HKI18NDefine.Translate_62);
					labelList.Add(label);
					m_goldIconSprite.gameObject.SetActive(false);
				}
			}
			else if(_desc.Length == 2)
			{
				// Reached only for rows above the player's level whose study description has
				// exactly two segments.
				int tGatherData =0;
				int tCoinData =  HKDungeonNetData.GetInstance().m_dungeonDataMyself.m_HKDungeonBaseData.m_coinCount;
				int tGoldData = (int)HKSpriteManager.GetInstance().Hero.Data.gold;
				int tLevelData = 0;
				int costGold = 0;

				Table_DungeonModel tmoDungeonModel = HKDungeonModelManager.GetInstance().GetDungeOnModelByLevel(m_dungeonLevel);
				// With no model the requirements stay zero, so GetDescribe compares each current
				// value against zero.
				if(tmoDungeonModel != null)
				{
					tGatherData = tmoDungeonModel.study_gather_mondy;
					costGold = tmoDungeonModel.study_mondy;
					tLevelData = tmoDungeonModel.study_level;
				}

				for (int i = 0; i < _desc.Length; i++) 
				{
					if(i == 0)
					{
						// First segment followed by the coin check. For example, 500 coins against
						// a requirement of 800 takes GetDescribe's shortfall branch.
						string label = string.Format("[7eadb8]{0}[-]       {1}",_desc[i],GetDescribe(tCoinData,tGatherData));
						labelList.Add(label);
						m_goldIconSprite.gameObject.SetActive(true);
					}
					else
					{
						// The second segment's text is never shown. This iteration only fills the
						// gold cost label from the model's study_mondy.
						m_costGoldLabel.text =  HKNumberUtil.ItemValueFormat(costGold);

					}
				}
				// The hero level against the model's study_level is added after the loop, so this
				// branch returns two lines in total.
				string level = string.Format("[7eadb8]{0}[-]{1}",HKI18NDefine.Translate_17 +"：",GetDescribe((int)HKSpriteManager.GetInstance().Hero.Data.level,tLevelData));
				labelList.Add(level);
			}
		
		}

		return labelList;
	}
	/// <summary>
	/// Gets the describe.
	/// </summary>
	/// <returns>The describe.</returns>
	/// <param name="_currentCount">Current count.</param>
	/// <param name="_requireCount">Require count.</param>
	string GetDescribe(int _currentCount,int _requireCount)
	{
		// When current >= required, the whole current/required pair gets one colour. Otherwise
		// only the current value takes a different colour and "/required" keeps the first. Equal
		// values such as 800/800 count as met.
		string desString = string.Empty;
		if(_currentCount>= _requireCount)
			desString = string.Format("[2FDCD6]{0}/{1}[-]",HKNumberUtil.ItemValueFormat(_currentCount),HKNumberUtil.ItemValueFormat(_requireCount));
		else
		 	desString = string.Format("[AA1236]{0}[-][2FDCD6]/{1}[-]",HKNumberUtil.ItemValueFormat(_currentCount),HKNumberUtil.ItemValueFormat(_requireCount));
		return desString;
	}


	/// <summary>
	/// Refreshes the row against the player's current dungeon level. The lookups below throw
	/// KeyNotFoundException if InitWithLayer never ran for this row.
	/// </summary>
	public void UpgradeLayer()
	{
		int tUserLevel =  HKDungeonNetData.GetInstance().m_dungeonDataMyself.m_HKDungeonBaseData.m_dungeonLevel;
		// The upgrade button shows only on the row exactly one level above the player. For
		// example, player level 3 shows it on row 4 alone.
		bool isShow = this.m_dungeonLevel - tUserLevel == 1;
		m_upgradeButton.SetActive(isShow);

		// Only the row matching the player's level is rewritten. Its first requirement label
		// becomes the max-level or next-level message, and any further labels are blanked.
		if(m_dungeonLevel == tUserLevel)
		{
			//升级到下一级 需求描述
			List<UILabel> _studyLabelList = m_studyLabelDescDic[m_dungeonLevel];
			for (int i = 0; i < _studyLabelList.Count; i++) 
			{
				if(i == 0)
				{
					//最大等级提示
					if(m_dungeonLevel == HKDungeonModelManager.GetInstance().MaxDungeonLevel())
					{
						_studyLabelList[i].text = string.Format("[7eadb8]{0}[-]",HKI18NDefine.Translate_62);
						m_goldIconSprite.gameObject.SetActive(false);
					}
					else
					{
						_studyLabelList[i].text = string.Format("[7eadb8]{0}[-]",HKI18NDefine.Translate_16);
						m_goldIconSprite.gameObject.SetActive(false);
					}
					
				}
				else
				{
					_studyLabelList[i].text = string.Empty;
				}
			}

			//升级到下一等级个箭头Sprite
			List<UISprite> _studySpriteList = m_studySpriteLevelDescDic[m_dungeonLevel];
			// Only the first arrow stays visible, matching the single label left with text.
			for (int i = 0; i < _studySpriteList.Count; i++) 
			{
				if(i == 0)
				{
					_studySpriteList[i].gameObject.SetActive(true);
				}
				else
				{
					_studySpriteList[i].gameObject.SetActive(false);
				}
			}

		}
		#region change window data
		UpdateRedPoint();
		#endregion
	}
	private void UpdateRedPoint()
	{
		// The tip marker comes from CanUpgrade, which takes no argument from this row.
		m_upgradeButton.GetComponent<HKUIButton>().IsShowTips = HKDungeonNetData.GetInstance().CanUpgrade();
	}
	void Upgrade(GameObject _buttonObject)
	{
		// Only sends the request. The row changes only when UpgradeLayer runs again.
		HKRequestManager.getInstance().DungeonUpgrade();
	}
}
