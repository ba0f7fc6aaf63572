/*
 * Popup describing a dungeon trap, chosen by its type. SetTrapInfo looks up the trap table entry
 * for that type. For the coin type it shows the coin box panel with a rate, the stored gold
 * against the cap, and a fill slider, all taken from the dungeon model for the player's own
 * dungeon level. For other types it shows the trap's description text instead, and if the type has
 * no table entry nothing changes.
 */
using UnityEngine;

public class HKDungeonTrapInfo : MonoBehaviour {

	public UIButton m_closeLayerButton;

	public UISlider m_slider;

	public UILabel m_outputPerLabel;

	public UILabel m_outputCountValue;
	public GameObject m_coinBoxInfo;//箱子中包含金币时显示

	public UISprite m_trapIcon;
	public UILabel m_trapDesc;

	public UILabel m_trapName;

	// Use this for initialization
	void Awake () {
		EventDelegate.Add(m_closeLayerButton.onClick, CloseLayer);
	}

	private void CloseLayer(){
		// Closing only hides the popup; the next SetTrapInfo call refills it.
		gameObject.SetActive (false);
	}
	#region
	public void SetTrapInfo(HKDungeonModelBaseData _modelBaseData){
		HKDungeonModelBaseData _tempModelBaseData = _modelBaseData;
		Table_DungeonTrapModel _tempDungeonTrapData = HKDungeonTrapModelManager.GetInstance().GetDungeonTrapData(_tempModelBaseData.m_trapType);
		//设置数据
		if (_tempDungeonTrapData != null) {

			m_trapName.text = _tempDungeonTrapData.name_i18n;

			if(_tempDungeonTrapData.m_trapType == HKDungeonNetData.TrapType.Coin){
				m_coinBoxInfo.SetActive (true);
				m_trapDesc.gameObject.SetActive(false);
				//箱子
				HKIconManager.SetImage(m_trapIcon,HKAtlasDefine.ITEM_ICON,_tempDungeonTrapData.icon);

				// The rates come from the player's own dungeon level, not from the trap's data,
				// and the model is used unchecked, so that level must exist in the table.
				int _dungeonLevel = HKDungeonNetData.GetInstance().m_dungeonDataMyself.m_HKDungeonBaseData.m_dungeonLevel;
				Table_DungeonModel _dungeonModel = HKDungeonModelManager.GetInstance().GetDungeOnModelByLevel(_dungeonLevel);

				// The rate shown is trap1_output times 4, so 50 is shown as 200, followed by " / "
				// and the unit text.
				m_outputPerLabel.text = string.Format("[7eadb8]{0}[-][C7E8EF]{1}[-][2FDCD6]{2}[-][7eadb8]{3}[-]", HKI18NDefine.Translate_45 + " ", HKNumberUtil.ItemValueFormat(_dungeonModel.trap1_output * 4), " / ", "小时");
				m_outputCountValue.text = "[C7E8EF]" + HKNumberUtil.ItemValueFormat(_tempModelBaseData.m_gold)+"/"+HKNumberUtil.ItemValueFormat(_dungeonModel.trap1_output_max) + "[-]";
				// The float multiply keeps the fraction: 300 gold against a cap of 1200 gives a
				// slider value of 0.25.
				m_slider.value = ((_tempModelBaseData.m_gold*1.0f)/_dungeonModel.trap1_output_max);

			}else{
				m_coinBoxInfo.SetActive (false);
				m_trapDesc.gameObject.SetActive(true);
				m_trapDesc.text = _tempDungeonTrapData.trap_desc_i18n;
				// Other trap types take their icon from the dungeon atlas, while coin boxes use
				// the item atlas.
				HKIconManager.SetImage(m_trapIcon,HKAtlasDefine.Dungeon_ICON,_tempDungeonTrapData.icon);
			}
		}

	}
	#endregion
}
