/*
 * Supplies main-city guide steps with the UI they point at. Most methods check a step's id and
 * subseq_index, then return the name of the object to highlight, write an anchor, tip or parent
 * name into the step model, or adjust an open window. Window work runs only when HKUIManager
 * returns the window and, in most branches, the window is active. SendFinishGuide reports selected
 * steps to the server, and GuideOfLieSha reads the guide manager's current position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HKGuideMainCityHelper : HKSingletonMonoBehaviour<HKGuideMainCityHelper>
{
    public HKGuideMainCityHelper()
    {
    }

    public void GuideMainCity(HKGuideBaseData _baseData) {

    }

    /// <summary>
    /// 主城高亮指引
    /// </summary>
    /// <param name="_baseData"></param>
    public string GuideHighlightInMainCity(HKGuideBaseModel _baseData)
    {
            //引导首次装备技能
            if (_baseData.id == 11 && _baseData.subseq_index == 5)
            {
                // Checks spell keys 3 to 5 and returns the texture name for the first key with a
                // spell inlaid, offset by 3: key 4 gives Texture_7. If no key has a spell, the
                // branch falls through to null.
                for (int i = 3; i <= 5; i++)
                {

                    int inlayedSpellid = HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().GetKeyInlaySpellId(i);
                    if (inlayedSpellid != 0)
                    {
                       return "Texture_" + (i + 3);
                    }
                }
            }
            else if (_baseData.id == 12 && _baseData.subseq_index == 3)
            {
                //引导进入试炼前往挑战第一层
                bool _isDited = HKSingletonMonoBehaviour<HKTaskDailyDataManager>.GetInstance().HasFinished(0);
                //奖励
                if (_isDited) 
                {
                    // Both outcomes anchor the tip on the left. Only the button and tip text
                    // depend on whether daily task 0 has finished.
                    _baseData.anchor = "Anchor_Left";
                    _baseData.tip_font_i18n = HKI18NDefine.Translate_18;
                    return "Buttonl-getReward";
                }
                //前往试炼
                else
                {
                    _baseData.anchor = "Anchor_Left";
                    _baseData.tip_font_i18n = HKI18NDefine.Translate_64;
                    return "Button-goto";
                }
            }
            else if ((_baseData.id == 7 && _baseData.subseq_index == 3) || (_baseData.id == 27 && _baseData.subseq_index == 3))
            {
                return FindWeaponEquip_highLight();
            }
            else if (_baseData.id == 44 && _baseData.subseq_index == 3)
            {
                GameObject _guideWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.PeerageWindow);
                if (_guideWindow != null && _guideWindow.activeSelf)
                {
                    HKUIPeerageWindow _worldBossWindow = _guideWindow.GetComponent<HKUIPeerageWindow>();
                    // The target unit is two past the current peerage level, so level 3 asks for
                    // unit 5. The result is null when that unit is missing or the window is not
                    // active.
                    GameObject _gameObj = _worldBossWindow.GetRightUnit(HKPeerageManager.GetInstance().Data.currentLevel  + 2);
                    if (_gameObj != null) return _gameObj.name;
                    return null;
                }
            }
            else if (_baseData.id == 42 && _baseData.subseq_index == 4) {
                GameObject _guideWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.ShopWindow);
                if (_guideWindow != null && _guideWindow.activeSelf)
                {
                    HKShopWindow _shopWindow = _guideWindow.GetComponent<HKShopWindow>();
                    // The index of the first shop entry whose item has equipment_position 11 is
                    // stored as text in highlight_parentName. This branch still returns null, so
                    // callers get the result through the model.
                    for (int i = 0 ; i < _shopWindow.sourceList.Count; i++)
                    {
                        ShopItemModel _shopItemModel = _shopWindow.sourceList[i];
                        HKItemDataBase _hkitemDataBase = HKItemDataManager.GetInstance().GetItemDataById(_shopItemModel.item_id);
                        if (_hkitemDataBase.equipment_position == 11)
                        {
                            _baseData.highlight_parentName = i + "";
                            break;
                        }
                    }
                }
            }
            else if (_baseData.id == 10 && _baseData.subseq_index == 3)
            {
                // Returns the open transform button name if there is one; otherwise the branch
                // falls through to null.
                string _tureName = HKTurnManager.GetInstance().GetOneOpenButton();
                if(!string.IsNullOrEmpty(_tureName)){
                    return _tureName;
                }
            }

        return null;
    }


    /// <summary>
    /// 根据进度值的大小来显示部件
    /// </summary>
    public void ByProgressValueShowUI_gameObject(HKGuideBaseModel _baseData)
    {
        // Step 27/4 sets the tips window progress to 0.53, and the three pairs below set it to 1.
        // Because && binds before ||, each id is matched only with its own sub-step.
        if (_baseData.id == 27 && _baseData.subseq_index == 4)
        {
            GameObject _guideWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.EquIpItemTipsWindow);
            if (_guideWindow != null && _guideWindow.activeSelf)
            {
                HKEquipItemTipsWindow _packWindow = _guideWindow.GetComponent<HKEquipItemTipsWindow>();
                _packWindow.SetProgressValue(0.53f);
            }
        }
        else if (_baseData.id == 45 && _baseData.subseq_index == 4
                            || _baseData.id == 299 && _baseData.subseq_index == 4
                            || _baseData.id == 47 && _baseData.subseq_index == 5)
        {
            GameObject _guideWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.EquIpItemTipsWindow);
            if (_guideWindow != null && _guideWindow.activeSelf)
            {
                HKEquipItemTipsWindow _packWindow = _guideWindow.GetComponent<HKEquipItemTipsWindow>();
                _packWindow.SetProgressValue(1f);
            }
        }

    }

    public void ChooseBagPage(HKGuideBaseModel _baseData) {
        // At step 299/3 the open bag window is switched to tab 2.
        if (_baseData.id == 299 && _baseData.subseq_index == 3)
        {
            GameObject _guideWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.BagWindow);
            if (_guideWindow != null && _guideWindow.activeSelf)
            {
                HKPackWindow _packWindow = _guideWindow.GetComponent<HKPackWindow>();
                _packWindow.ChangeTab(2);
            }
        }
    }

    /// <summary>
    /// 高亮底部菜单按钮时展开菜单
    /// </summary>
    public void OpenButtomMenuList(HKGuideBaseModel _baseDate) {
        string _highlightName = _baseDate.highlight_name;
        List<string> _menuButtons = new List<string>() {"Button - K - WorldBoss","Button-J-MiShi","Button-I-DiLao","Button-H-JingjiChang","Button-G-Tanxian","Button-F-Group","Button-E-ZhaoMu","Button-D-YongBing","Button-B-Skill","Button-C-ShuangSheng","Button-A-Bag"};
        // The bottom menu is expanded only when the highlight target exactly matches one of these
        // button names and the menu window is active.
        if (!string.IsNullOrEmpty(_highlightName) && _menuButtons.Contains(_highlightName))
        {
            GameObject _guideWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MenuWindow);
            if (_guideWindow != null && _guideWindow.activeSelf)
            {
                HKMenuWindow _menuWindow = _guideWindow.GetComponent<HKMenuWindow>();
                _menuWindow.SetMenuToggle(true);
            }
        }
    }

    /// <summary>
    /// 找到一阶武器
    /// </summary>
    /// <returns></returns>
    public string FindWeaponEquip_highLight() {
        HKItemDataL hkItemDataL = null;
        // An item at position 1 selects the fixed body_wuqi target. Otherwise the first worn
        // equipment is used.
        hkItemDataL = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getItemByPostion(1);
        if (hkItemDataL != null)
        {
            return "body_wuqi";
        }
        return FindFirstRoleEquip_hignLightName();
    }

    /// <summary>
    /// 寻找你身上第一套装备，第0阶为前缀
    /// </summary>
    /// <returns></returns>
    public string FindFirstRoleEquip_hignLightName(){
         // Returns the name of the EquipWindow view at the first worn item's postion. The result
         // is "0" when the window is not found or nothing is worn.
         List<HKItemDataL> hkItemDataLs = null;
        hkItemDataLs = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getInBudyEquips();
        GameObject _guideWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.EquipWindow);
        if (_guideWindow != null)
        {
            HKEquipWindow _packWindow = _guideWindow.GetComponent<HKEquipWindow>();
            if (hkItemDataLs != null && hkItemDataLs.Count > 0)
            {
                
                HKItemDataL hKItemDataL = hkItemDataLs[0];
                HKEquipViewL _view = _packWindow.equips[hKItemDataL.postion];
                 return _view.name;
            }
        }
        return "0";
    }

    /// <summary>
    /// 某个名字的窗体是否打开
    /// _commpantName 「组件id」
    /// </summary>
    /// <returns></returns>
    public bool ShowOpenModel(string _commpantName)
    {
        // The result is true only when the name asked about is HKMenuWindow, the menu window
        // exists and is active, and HKMenuWindow.m_openModelNum is above zero.
        bool isOpen = _commpantName == "HKMenuWindow";
        GameObject _guideWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MenuWindow);
        if (_guideWindow != null && _guideWindow.activeSelf && isOpen)
        {
            int openModelNum = HKMenuWindow.m_openModelNum;
            if (openModelNum > 0) 
            {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// 通知服务端1为完成第几新手引导 "页面点击引导"
    /// 这是标记为完成
    /// </summary>
    public void SendFinishGuide(HKGuideBaseModel _baseModel) {
        // Step codes are id and subseq_index joined as decimal text, so id 15 with sub-step 3
        // gives 153. Only listed codes send the mark-finished request, which carries the guide id
        // mapped from the model id.
        List<string> _paraCodes =new List<string>() {"44","82","132","153","157","234","164","122","173","214","283","245","223","264","274","343","334","404","414","254","423","434","475","484","1703","2905","442","2993","453","463","512"};
        int _guide_id = HKTaskNoviceDataManager.GetInstance().GetGuide_idByModelId(_baseModel.id);

        if (!string.IsNullOrEmpty(_baseModel.id.ToString() + _baseModel.subseq_index.ToString()) 
            && _paraCodes.Contains(_baseModel.id.ToString() + _baseModel.subseq_index.ToString()))
        {
            HKRequestManager.getInstance().sendMessageMarkIsFinish(_guide_id);
        }
    }

    /// <summary>
    /// 是否是猎杀引导点击，通过引导类型来判定谈鲜的开启
    /// </summary>
    /// <returns></returns>
    public bool GuideOfLieSha() {
        // True only when the guide is at sequence 48, sub-step 4.
        if (HKGuideManager.GetInstance().m_nextSeq == 48 && HKGuideManager.GetInstance().m_currentSubSeq == 4)
        {
            return true;
        }
        return false;
    }
}
