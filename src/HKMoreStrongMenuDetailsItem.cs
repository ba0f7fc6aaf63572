/*
 * List row for one guide-function detail. OnSetItemData shows either a progress bar with an
 * evaluation text (type 1), rated by GetRateValue, or a row of stars. It then sets the icon and
 * shows either the goto button or a lock text. Goto broadcasts event 1139 with an int array built
 * from the stored detail model. GetRateValue turns one player total, chosen by type, into a
 * percentage of a recommended value for the player's level.
 */
using UnityEngine;
using System.Collections.Generic;
public class HKMoreStrongMenuDetailsItem : BaseListItem
{
    public UILabel m_nameLabel;

    public UIButton m_gotoButton;

    public UISprite m_iconSprite;

    public UILabel m_desLabel;

    public List<UISprite> m_starSpriteList = new List<UISprite>();

    public UILabel m_progressLabel;

    public UILabel m_pingJiaLabel;

    public UILabel m_otherLabel;

    public UISlider m_slider;

    public GameObject m_starObject;

    public GameObject m_progressObject;

    public GuideFunctionDetailsModel m_guideFunctionDetailsModel;

    void Start()
    {
        EventDelegate.Add(m_gotoButton.onClick, Goto);
    }

    void Goto()
    {
        if (null==m_guideFunctionDetailsModel)
        {
            return;
        }
        // Array layout: -1, then layer id, npc id and detail id, in that order.
        int[] _temp = new int[] { -1,m_guideFunctionDetailsModel.layer_id, m_guideFunctionDetailsModel.npc_id, m_guideFunctionDetailsModel.id, };

        HKEventSystem.getInstance().broadcastEvent(1139, _temp);
    }

    public override void OnSetItemData(int index, object obj)
    {
        // The hero level is read once and used for both the rating and the level limit.
        int _roleLevel = (int) HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level;

        GuideFunctionDetailsModel _guideFunctionDetailsModel = obj as GuideFunctionDetailsModel;
        m_guideFunctionDetailsModel = _guideFunctionDetailsModel;
        if (_guideFunctionDetailsModel.type==1)//进度条
        {
            m_starObject.SetActive(false);
            m_progressObject.SetActive(true);
            // The evaluation is looked up with the unclamped rate, for example 150, while the
            // slider and the label show it capped at 100.
            int _ratevalue = GetRateValue(_roleLevel, _guideFunctionDetailsModel.recommend_type);
           
            GuideEvaluateModel _guideEvaluateModel = HKSingletonMonoBehaviour<HKGuideEvaluateDataManager>.GetInstance().GetGuideEvaluateModelByRateValue(_ratevalue, 1);

            _ratevalue = _ratevalue>100 ? 100 : _ratevalue;

            // 进度条
            m_slider.value = (_ratevalue * 1f) / 100;
            //评价
            m_pingJiaLabel.text = _guideEvaluateModel.evaluate_i18n;
            //进度
            m_progressLabel.text = string.Format("[2FDCD6]{0}[-][C7E8EF]%[-]", _ratevalue);
        }else
        {
            //星星
            m_starObject.SetActive(true);
            m_progressObject.SetActive(false);
            m_desLabel.text = _guideFunctionDetailsModel.desc_i18n;
            for (int i = 0; i < m_starSpriteList.Count; i++)
            {
                // Star i is shown when i < recommend_star; for example, 3 with five sprites shows
                // the first three.
                if (i <= _guideFunctionDetailsModel.recommend_star-1)
                {
                    m_starSpriteList[i].gameObject.SetActive(true);
                }else
                {
                    m_starSpriteList[i].gameObject.SetActive(false);
                }
            }
        }
     
        m_nameLabel.text = _guideFunctionDetailsModel.name_i18n;
        HKIconManager.SetImage(m_iconSprite, HKAtlasDefine.CITY_ICON, _guideFunctionDetailsModel.icon);

        // The sprite is first set to its native size, then fixed at width 125 with its height
        // following the aspect ratio.
        m_iconSprite.MakePixelPerfect();
        m_iconSprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
        m_iconSprite.width = 125;

        //时间限制和等级限制
        bool _islevelLimit = _roleLevel >= _guideFunctionDetailsModel.level_limit ? true : false;

        bool _btimeLimit = false;
        // Details 16 and 30 also enable the goto button while their activity flags are true,
        // whatever the level.
        switch (_guideFunctionDetailsModel.id)
        {
            case 16:
                _btimeLimit = HKApplicationEvent.bathHolyLightActivity;
                break;
            case 30:
                _btimeLimit = HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().GuildTeamIsStart;
                break;
            default:
                break;
        }

        // The goto button appears when either the level or the activity flag allows it; otherwise
        // a lock text replaces it.
        if (_islevelLimit||_btimeLimit)
        {
            m_otherLabel.gameObject.SetActive(false);
            m_gotoButton.gameObject.SetActive(true);
        }else
        {
            m_otherLabel.gameObject.SetActive(true);
            if (!_islevelLimit)
            {
                m_otherLabel.text = string.Format("[7eadb8]Lv.[C7E8EF]{0}[-]开启[-]", _guideFunctionDetailsModel.level_limit);
            }else
            {
                m_otherLabel.text = _guideFunctionDetailsModel.time_limit_i18n;
            }
            m_gotoButton.gameObject.SetActive(false);
            
        }
    }

    /// <summary>
    /// 获取数据 特殊处理一些公式值
    /// </summary>
    int GetRateValue(int _playerLevel,int _type)
    {
        float _rateValue = 0;
        GuideRecommendModel _guidRecommendModel = HKSingletonMonoBehaviour<HKGuideRecommendDataManager>.GetInstance().GetRecommendModelByType(_playerLevel, _type);

        // Fetched once and shared by the three mercenary cases.
        List<HKMercenBaseData> fightList = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetFightMercenList();

        Dictionary<int, HKModuleDefine.moduleType> dic = new Dictionary<int, HKModuleDefine.moduleType>();
        dic.Add(2,HKModuleDefine.moduleType.Growup);
        dic.Add(3, HKModuleDefine.moduleType.Inlay);
        dic.Add(4, HKModuleDefine.moduleType.ZhuDongSkillUpgrade);
        dic.Add(5, HKModuleDefine.moduleType.BianShenStarUpgrade);
        dic.Add(6, HKModuleDefine.moduleType.BianShenSkillUpgrade);
        dic.Add(7, HKModuleDefine.moduleType.MercenTunshi);
        dic.Add(8, HKModuleDefine.moduleType.MercenJinjie);
        dic.Add(9,HKModuleDefine.moduleType.MercenSkillUpgrade);
        //模块是否开放
        if (dic.ContainsKey(_type))
        {
            bool _isOpen = HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(dic[_type]);
            if (!_isOpen)
            {
                return 0;
            }
        }

        var sum = 1;
        // The closed-module check uses the argument type, while this switch uses the type stored
        // on the recommend model.
        switch (_guidRecommendModel.type)
        {
            case 2:
                sum = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().GetBodyAllEquipStrengthenLevel();
                break;
            case 3:
                sum = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().GetTotalEquipGemLevel();
                break;
            case 4:
                sum = HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().GetAllLevelCount();
                break;
            case 5:
                sum = HKSingletonMonoBehaviour<HKSpriteBaseModelManager>.GetInstance().CountAllTurnedLeveks();
                break;
            case 6:
                sum = HKSingletonMonoBehaviour<HKSpellDataManager>.GetInstance().CountAllTurnedSkillLevel();
                break;
            case 7:
                sum = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetFightMercenLevelSum(fightList);
                break;
            case 8:
                sum = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetFightMercenStarSum(fightList);
                break;
            case 9:
                sum = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetFightMercenSkillLevelSum(fightList);
                break;
            default:
                break;
        }
        _rateValue =(sum*100f)/_guidRecommendModel.value;

        if (_rateValue != 0)
        {
            // For example, 0.4 becomes 1, so a small nonzero progress shows 1% instead of 0.
            _rateValue = _rateValue >= 1 ? _rateValue : 1;
        }
        return (int)_rateValue;
    }
}
