/*
 * Shows one item with its owned count and level, then fills a grid with one clickable row per
 * place the item can come from. Rows come from two sources: the numeric system ids in the item's
 * fromSystemInfos, each run through a handler looked up in the Functions table, and the instance
 * ids in its come_from_instance string, handled by GuanQia. A row's click usually closes the
 * window the player came from, opens the destination and closes this window; some also register
 * the caller to be reopened later. The click closures read hasFromWindow and fromWindow when
 * clicked, not when built. OnOpen clears the grid and resets hasFromWindow, so the public Init
 * must run after the window has opened.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HKUIItemFromWindow : HKUIWindowBase
{
    /// <summary>
    /// Item icon widget; private Init hands it the freshly built HKItemDataL.
    /// </summary>
    public HKMaterialItem ItemShow;
    public UILabel jobLabel;
    public UILabel lvLabel;
    /// <summary>
    /// Grid that holds the source rows; OnOpen empties it and each AddOneFrom appends one clone of
    /// pre.
    /// </summary>
    public UIGrid ItemRoot;
    /// <summary>
    /// Template row cloned by both AddOneFrom overloads; each clone is activated after setup.
    /// </summary>
    public HKUIItemToUnitPre pre;

    /// <summary>
    /// Moved back to the local origin on every open.
    /// </summary>
    public Transform offset;
    /// <summary>
    /// Only indexes 0 and 1 are used: a caption and the owned count, with an NGUI color tag in
    /// front of each.
    /// </summary>
    public UILabel[] ItemUILabels;

    /// <summary>
    /// Chosen by the caller of Init; Lack adds a shortage suffix after the owned count, Normal
    /// shows the count alone.
    /// </summary>
    public enum FromType
    {
        Normal = 0,
        Lack = 1,
    }

    /// <summary>
    /// Wrapper built by private Init; GuanQia's error logs and ShowNoFrom read its itemModelId, so
    /// they depend on Init having set it first.
    /// </summary>
    private HKItemDataL item;
    private bool hasFromWindow = false;//是否有之前打开的界面
    /// <summary>
    /// Read only when hasFromWindow is true, except by the arena row, which passes it to AddReOpen
    /// regardless. OnOpen does not reset it, so it keeps the value from the last public Init or the
    /// enum default.
    /// </summary>
    private HKUIDefine.WindowType fromWindow;
    //外城功能编号
    private Dictionary<int, Func<int, bool>> Functions = new Dictionary<int, Func<int, bool>>();

    /// <summary>
    /// Static, so it outlives this window; click handlers set it to the same number as the first
    /// element of the event parameters just before broadcasting event 1093, and nothing here clears
    /// it.
    /// </summary>
    public static int m_navToNpcId = 0;

    public override void OnOpen()
    {
        // Filled only while empty because Dictionary.Add throws on a duplicate key, and the same
        // instance can be opened again; the keys are the ids found in fromSystemInfos.
        if (Functions.Count == 0) {
            Functions.Add(1, ShiLian);
            Functions.Add(2, DemonShop);
            Functions.Add(3, GuildShop);
            Functions.Add(4, Dongeon);
            Functions.Add(5, QueRomit);
            Functions.Add(6, CombatTeadiness);
            Functions.Add(7, PvpShop);
            Functions.Add(8, WorldBoss);
            Functions.Add(9, GuildBoss);
            Functions.Add(10, MercenCall);
            Functions.Add(11, AllFuben);
            Functions.Add(12, AllBranch);
        }
        // Moves the window under the front UI root only when it is not there yet; if that root is
        // missing, the parent stays as it was but the layers are still changed.
        if (transform.parent.name != "HKUI Root_Front(2D)")
        {
            GameObject uiFront2D = GameObject.Find("HKUI Root_Front(2D)");
            if (uiFront2D != null)
            {
                transform.parent = uiFront2D.transform; // 显示在新手引导前面
            }

            // Every descendant is switched to the UIFront layer so the whole window renders on
            // that layer, not just the root.
            List<Transform> children = HKFindTools.GetAllChildren(transform);
            foreach(Transform tf in children)
            {
                tf.gameObject.layer = LayerMask.NameToLayer("UIFront");
            }
        }
        // Runs after the reparenting so the base open logic sees the final parent.
        base.OnOpen();
        offset.localPosition = Vector3.zero;
        // Cleared on every open, so a caller window is remembered only when the public Init
        // overload runs after this.
        hasFromWindow = false;
        // Removes the rows left over from the previous item; Unity's Destroy takes effect at the
        // end of the frame, not at once.
        List<Transform> list = ItemRoot.GetChildList();
        foreach (Transform tf in list)
        {
            Destroy(tf.gameObject);
        }
    }
    /// <summary>
    /// 物品是否有产出来源
    /// </summary>
    /// <param name="_itemId"></param>
    /// <returns></returns>
    public static bool HasFromInfo(int _itemId) {
        HKItemDataBase itemModel = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(_itemId);
        if (itemModel == null) {
            return false;
        }
        if (!string.IsNullOrEmpty(itemModel.come_from_instance) && itemModel.come_from_instance!="0")
        {
            return true;
        }
        if (string.IsNullOrEmpty(itemModel.come_from_ids) || itemModel.come_from_ids== "0")
        {
            return false;
        }
        return true;

    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="_item"></param>
    /// <param name="_fromWindow"></param>
    /// <param name="_type"></param>
    public void Init(HKItemDataBase _item, HKUIDefine.WindowType _fromWindow, FromType _type = FromType.Normal)
    {
        hasFromWindow = true;
        fromWindow = _fromWindow;
        Init(_item, _type);
        if (_item != null)
        {
            // Logs the item id and name once the view is built.
            HKDebug.Log("view:" + _item.id + ":" + _item.name_i18n, "g", "HKDEBUG");
        }

    }

    /// <summary>
    /// Builds the header (icon, count, level, job) and then the source rows, system rows first in
    /// list order, then instance rows.
    /// </summary>
    private void Init(HKItemDataBase _item, FromType _type)
    {

        // A new wrapper is made on each call so ItemShow gets fresh data instead of a shared
        // object.
        this.item = new HKItemDataL();
        this.item.itemModel = _item;
        this.item.itemModelId = _item.id;


        int ownedCount = 0;
        // Mercenary items take their count from mercenary data; every other kind comes from the
        // role's item inventory.
        if (_item.kind == HKItemDefine.ItemKind.Mercen)
        {
            ownedCount = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetMercenHunNumForItemId(_item.id);
        }
        else
        {
           ownedCount = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(this.item.itemModel.id);
        }
        
        // The cast wraps values above 32767; for example 40000 becomes -25536. The labels below
        // use the int ownedCount, so they show the full count.
        this.item.num = (short)ownedCount;
        this.ItemShow.SetData(item);
        // Hidden first so that only the equipment branch below makes the job label visible.
        this.jobLabel.gameObject.SetActive(false);

        if (_type == FromType.Normal)
        {
            ItemUILabels[0].text = "[5e7479]当前拥有：";
            ItemUILabels[1].text = "[77e8ef]" + ownedCount.ToString();
        }
        else if (_type == FromType.Lack)
        {
            ItemUILabels[0].text = "[5e7479]当前拥有：";
            ItemUILabels[1].text = "[77e8ef]" + ownedCount.ToString() + "（数量不足）";
        }

        // Stones always show level 1; equipment shows grade_limit plus the occupation name from
        // occupation_limit; anything else shows grade_limit alone.
        if (this.item.itemModel.kind == HKItemDefine.ItemKind.Stone)
        {
            lvLabel.text = "[5e7479]Lv.[-][77e8ef]1[-]";
        }
        else if (this.item.itemModel.IsEquip())
        {
            lvLabel.text = "[5e7479]Lv.[-][77e8ef]" + this.item.itemModel.grade_limit + "[-]";
            this.jobLabel.gameObject.SetActive(true);
            // occupation_limit is cast to the player-state enum to look up the occupation name.
            jobLabel.text = "【" + HKSpriteDefine.GetOccName((HKSpriteDefine.HKPlayerState)item.itemModel.occupation_limit) + "】";

        }
        else
        {
            lvLabel.text = "[5e7479]Lv.[-][77e8ef]" + this.item.itemModel.grade_limit + "[-]";
        }
        List<int> systemInfo = _item.fromSystemInfos;
        // Each known id runs its handler with 1, the only value that makes a handler add a row;
        // unknown ids are only logged, so one bad entry does not stop the rest.
        foreach (int infoid in systemInfo)
        {
            if (Functions.ContainsKey(infoid))
            {
                Functions[infoid](1);
            }
            else {
                HKDebug.Error("没有编号为：" + infoid + "的系统类型，在物品产出系统中。", "HKDEBUG");
            }
        }
        // Its return value is ignored; instance rows simply follow the system rows in the grid.
        GuanQia(_item.come_from_instance);
        // Decided by item data alone, not by how many rows were added.
        if (!HasFromInfo(_item.id))
        {
            ShowNoFrom();
        }

    }


    /// <summary>
    /// 副本
    /// </summary>
    /// <returns></returns>
    private bool AllBranch(int _canGetItem)
    {
        if (_canGetItem == 1)
        {
            string iconName = "UI_Main_Icon_Explore";
            string name = "末日征伐";
            string text = "末日征伐所有副本均可掉落";
            AddOneFrom(iconName, name, text);
            return true;
        }
        return false;
    }
    /// <summary>
    /// 副本
    /// </summary>
    /// <returns></returns>
    private bool AllFuben(int _cangetItem)
    {
        if (_cangetItem == 1)
        {
            string iconName = "UI_Main_Icon_Chamber";
            string name = "主线副本";
            string text = "所有主线副本均可掉落";
            AddOneFrom(iconName, name, text);
            return true;
        }
        return false;
    }
    /// <summary>
    /// 佣兵召唤系统
    /// </summary>
    /// <param name="_cangetItem"></param>
    /// <returns></returns>
    private bool MercenCall(int _cangetItem)
    {
        if (_cangetItem == 1)
        {
            string iconName = "UI_Main_Icon_Altar";
            string name = "佣兵祭坛";
            string text = "佣兵祭坛抽取佣兵时可获得";
            bool isOpen = HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.Mercen);
            if (isOpen)
            {
                AddOneFrom(iconName, name, text, () =>
                {
                    if (hasFromWindow)
                    {
                        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(fromWindow, false);

                    }
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MercenRecruitWindow, false);
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.ItemFromWindow, true);
                });
            }
            else
            {
                AddOneFrom(iconName, name, text, null);
            }
            
            return true;
        }
        return false;
    }
    /// <summary>
    /// 副本
    /// </summary>
    /// <returns></returns>
    private bool GuildBoss(int _canItem)
    {
        if (_canItem == 1)
        {
            string iconName = "UI_Main_Icon_Union";
            string name = "炼狱秘境";
            string text = "参与炼狱秘境可获得";
            bool isOpen = HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.Group);
            if (isOpen)
            {
                AddOneFrom(iconName, name, text, () =>
                {
                    if (HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_MainCity")
                    {
                        if (hasFromWindow)
                        {
                            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(fromWindow, false);

                        }
                        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.ItemFromWindow, true);
                        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenCityMainUI(0.1f);
                        int[] param = new int[] { 16, 3 };
                        // Set before the broadcast so any code that reads it during the event
                        // already sees 16.
                        m_navToNpcId = 16;
                        HKEventSystem.getInstance().broadcastEvent(1093, param);
                    }
                });
            }
            else
            {
                AddOneFrom(iconName, name, text, null);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// With 1 it adds the expedition row, clickable only when the WorldBoss module is open; the
    /// click swaps to the world boss window without registering the caller for reopen.
    /// </summary>
    private bool WorldBoss(int _canGetItem)
    {
        if (_canGetItem == 1)
        {
            string iconName = "UI_Main_Icon_Explore";
            string name = "泰坦远征";
            string text = "参加泰坦远征可掉落";
            bool isOpen = HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.WorldBoss);
            if (isOpen)
            {//泰坦远征
                AddOneFrom(iconName, name, text, () =>
                {
                    if (hasFromWindow)
                    {
                        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(fromWindow, false);
                    }
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.WorldBossWindow, false);
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.ItemFromWindow, true);
                });
            }
            else
            {
                AddOneFrom(iconName, name, text, null);
            }

            return true;
        }
        return false;
    }

    /// <summary>
    /// 梅罗密室
    /// </summary>
    /// <returns></returns>
    public bool QueRomit(int _canGetItem)
    {
        if (_canGetItem == 1)
        {
            string iconName = "UI_Main_Icon_Explore";
            string name = "梅罗密室";
            string text = "通过完成梅罗密室随机事件获得";
            bool isOpen = HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.MiShi);
            if (isOpen)
            {
                AddOneFrom(iconName, name, text, () =>
                {
                    if (hasFromWindow)
                    {
                        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(fromWindow, false);
                    }
                    HKRequestManager.getInstance().reqQueRomitCityInfo();
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.ItemFromWindow, true);
                });
            }
            else
            {
                AddOneFrom(iconName, name, text, null);
            }

            return true;
        }
        return false;
    }
    /// <summary>
    ///暗影地牢
    /// </summary>
    /// <returns></returns>
    public bool Dongeon(int _canGetItem)
    {
        if (_canGetItem == 1)
        {
            string iconName = "UI_Main_Icon_Gold-ore";
            string name = "暗影地牢";
            string text = "暗影地牢中占领敌方据点获得";
            bool isOpen = HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.Dungeon);
            if (isOpen)
            {
                AddOneFrom(iconName, name, text, () =>
                {
                    if (hasFromWindow)
                    {
                        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(fromWindow, false);
                        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddReopenWindow(HKUIDefine.WindowType.DungeonWindow, new List<HKUIDefine.WindowType>() { fromWindow }, false);
                    }
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.DungeonWindow, false);
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.ItemFromWindow, true);
                });
            }
            else
            {
                AddOneFrom(iconName, name, text, null);
            }

            return true;
        }
        return false;
    }

    /// <summary>
    /// 战备物资
    /// </summary>
    /// <returns></returns>
    private bool CombatTeadiness(int _canGetItem)
    {
        if (_canGetItem == 1)
        {
            string iconName = "UI_Main_Icon_Union";
            string name = "战备物资";
            string text = "公会中领取物资奖励获得";
            bool isOpen = HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.Group);
            if (isOpen)
            {
                AddOneFrom(iconName, name, text, () =>
                {
                    if (HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().guildId > 0)
                    {
                        // closeAllWindow also closes this window and any caller, which is why
                        // hasFromWindow is not checked here.
                        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().closeAllWindow();
                        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel, false);
                        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MainHeroInfo, false);
                        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MainCity, false);
                        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.TaskProgressWindow, false);
                        int[] param = new int[] { 4, 3 };
                        m_navToNpcId = 4;
                        HKEventSystem.getInstance().broadcastEvent(1093, param);
                    }
                    else
                    {
                        HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("尚未加入公会", false);
                    }
                });
            }
            else
            {
                AddOneFrom(iconName, name, text, null);
            }

            return true;
        }
        return false;
    }




    /// <summary>
    /// 竞技场
    /// </summary>
    /// <returns></returns>
    private bool PvpShop(int _canGetItem)
    {
        if (_canGetItem == 1)
        {
            string iconName = "UI_Main_Icon_Contest";
            string name = "竞技场";
            string text = "可使用荣誉在竞技场商店中购买";
            bool isOpen = HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.Pvp1V1);
            if (isOpen)
            {
                AddOneFrom(iconName, name, text, () =>
                    {
                        if (hasFromWindow)
                        {
                            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(fromWindow, false);
                            List<HKUIDefine.WindowType> fromWindowsList = new List<HKUIDefine.WindowType>();
                            fromWindowsList.Add(fromWindow);
                            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddReopenWindow(HKUIDefine.WindowType.JingJiChangShopWindow, fromWindowsList, false);
                        }
                        HKSingletonMonoBehaviour<HKShopManager>.GetInstance().PvpShop_PayType = 3;
                        var window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<HKUIWindowBase>(HKUIDefine.WindowType.JingJiChangShopWindow, false);
                        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.ItemFromWindow, true);
                        // Runs even when hasFromWindow is false, in which case fromWindow holds
                        // whatever value it had before.
                        window.AddReOpen(fromWindow);
                    });
            }
            else
            {
                AddOneFrom(iconName, name, text, null);
            }

            return true;
        }
        return false;
    }

    /// <summary>
    /// 公会
    /// </summary>
    /// <returns></returns>
    private bool GuildShop(int _canGetItem)
    {
        if (_canGetItem == 1)
        {
            string name = "公会商店";
            string text = "商城";
            string iconName = "UI_Main_Icon_Union";
            bool isOpen = HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.Group);
            if (isOpen)
            {
                AddOneFrom(iconName, name, text, () =>
                {
                    if (HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().guildId > 0)
                    {
                        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().closeAllWindow();
                        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel, false);
                        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MainHeroInfo, false);
                        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MainCity, false);
                        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.TaskProgressWindow, false);
                        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MenuWindow, false);
                        int[] param = new int[] { 19, 3 };
                        m_navToNpcId = 19;
                        HKEventSystem.getInstance().broadcastEvent(1093, param);
                    }
                    else
                    {
                        HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("尚未加入公会", false);
                    }
                });
            }
            else
            {
                AddOneFrom(iconName, name, text, null);
            }

            return true;
        }
        return false;
    }

    /// <summary>
    /// 商城
    /// </summary>
    /// <returns></returns>
    private bool DemonShop(int _canGetItem)
    {
        if (_canGetItem == 1)
        {
            string name = "商城";
            string text = "通过商城购买获得";
            string iconName = "UI_Main_Icon_Shop";
            bool isOpen = HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.Mall);
            if (isOpen)
            {
                AddOneFrom(iconName, name, text, () =>
                {
                    if (hasFromWindow)
                    {
                        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(fromWindow, false);
                        List<HKUIDefine.WindowType> fromWindowsList = new List<HKUIDefine.WindowType>();
                        fromWindowsList.Add(fromWindow);
                        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddReopenWindow(HKUIDefine.WindowType.ShopWindow, fromWindowsList, false);
                    }
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.ShopWindow, false);
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.ItemFromWindow, true);
                });
            }
            else
            {
                AddOneFrom(iconName, name, text, null);
            }

            return true;
        }
        return false;
    }


    /// <summary>
    /// 试炼之地
    /// </summary>
    /// <param name="_canGetItem"></param>
    /// <returns></returns>
    private bool ShiLian(int _canGetItem)
    {
        if (_canGetItem == 1)
        {
            string iconName = "UI_Main_Icon_Explore";
            string name = "试炼之地";
            string text = "试炼之地怪物随机掉落";
            bool isOpen = HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.ShiLian);
            if (isOpen)
            {
                AddOneFrom(iconName, name, text, () =>
                {
                    if (hasFromWindow)
                    {
                        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(fromWindow, false);
                        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddReopenWindow(HKUIDefine.WindowType.ShiLianZhiDiWindow, new List<HKUIDefine.WindowType>() { fromWindow }, false);
                    }
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.ShiLianZhiDiWindow, false);
                    HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.ItemFromWindow, true);
                });
            }
            else
            {
                AddOneFrom(iconName, name, text, null);
            }

            return true;
        }
        return false;
    }

    /// <summary>
    /// 副本
    /// </summary>
    /// <returns></returns>
    private bool GuanQia(string _guanqiaid)
    {
        if (string.IsNullOrEmpty(_guanqiaid) || _guanqiaid== "0")
        {
            return false;
        }
        List<HKInstanceModel> guanqiaList = new List<HKInstanceModel>();
        // Without a separator the whole string is treated as one id.
        if (!_guanqiaid.Contains("|"))
        {
            int id = -1;
            if (int.TryParse(_guanqiaid, out id))
            {
                HKInstanceModel guanqia = HKSingletonMonoBehaviour<HKInstanceModelManager>.GetInstance().GetInstanceModelById(id);
                if (guanqia == null)
                {
                    HKDebug.Error("物品" + item.itemModelId + "的产出副本找不到:" + id, "HKDEBUG");
                }
                else
                {
                    guanqiaList.Add(guanqia);
                }
            }
            else {
                HKDebug.Error("物品" + item.itemModelId + "的副本产出数据格式错误:" + _guanqiaid, "HKDEBUG");
            }
        }
        else
        {
            string[] guanqiaids = _guanqiaid.Split('|');
            foreach(string gid in guanqiaids)
            {
                int id = -1;
               if( int.TryParse(gid,out id))
                {
                    HKInstanceModel guanqia = HKSingletonMonoBehaviour<HKInstanceModelManager>.GetInstance().GetInstanceModelById(id);
                    if (guanqia == null)
                    {
                        HKDebug.Error("物品" + item.itemModelId + "的产出副本找不到:" + id, "HKDEBUG");
                    }
                    else
                    {
                        guanqiaList.Add(guanqia);
                    }
                }
                else
                {
                    // The error quotes the whole source string, not just the piece that failed to
                    // parse.
                    HKDebug.Error("物品" + item.itemModelId + "的副本产出数据格式错误:" + _guanqiaid, "HKDEBUG");
                }
            }
        }
        if(guanqiaList.Count == 0)
        {
            return false;
        }
        foreach(HKInstanceModel data in guanqiaList)
        {
            // Types 1 and 3 get the same label and icon. Any other type keeps the default label
            // with an empty icon and empty text.
            string fromType = "副本";
            string text = string.Empty;
            string iconName = string.Empty;

            if (data.instance_type == 1)
            {
                fromType = "主线副本";
                iconName = "UI_Area_ST_Shine";
                text = data.instance_name_i18n;
            }
            else if (data.instance_type == 2)
            {
                fromType = "末日征伐";
                iconName = "UI_Main_Icon_Explore";
                text = data.instance_name_i18n;
            }else if (data.instance_type == 3)
            {
                fromType = "主线副本";
                iconName = "UI_Area_ST_Shine";
                text = data.instance_name_i18n;
            }
            int guanqiaID = data.id;
            // The row is clickable only when chapter data exists for this instance id; otherwise
            // it is shown without a click action.
            var fuben = HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance().GetFuBenDatById(guanqiaID);
            if (fuben != null)
            {
                AddOneFrom(iconName, fromType, text, () =>
                {
                    // Type 2 closes the windows and opens the branch instance window on the page
                    // for this id. Any other type registers the caller to reopen with WorldMap,
                    // sets the quick-layer flag, broadcasts event 1102 with the id and then closes
                    // this window.
                    if (data.instance_type != 2)
                    {
                        if (hasFromWindow)
                        {
                            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(fromWindow, false);
                            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddReopenWindow(HKUIDefine.WindowType.WorldMap, new List<HKUIDefine.WindowType>() { fromWindow }, false);
                        }
                        // Set before the broadcast so that handlers of event 1102 see it already
                        // set.
                        HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().m_openLayerOfQuick = true;
                        HKEventSystem.getInstance().broadcastEvent(1102, guanqiaID);

                        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.ItemFromWindow, true);
                    }
                    else
                    {
                        if (hasFromWindow)
                        {
                            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(fromWindow, false);
                        }
                        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.ItemFromWindow, true);
                        var mo = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<HKBranchInstanceWindow>(HKUIDefine.WindowType.BranchInstanceWindow, false);
                        mo.JumpPageByInstanceId(guanqiaID);
                    }
                });
            }
            else
            {
                AddOneFrom(iconName, fromType, text, null);
            }
        }
  
        return true;
    }

    
    /// <summary>
    /// Clones the template under the grid with NGUITools.AddChild, fills it with the icon, name,
    /// text and optional click action, activates it, and marks the grid to be repositioned.
    /// </summary>
    private void AddOneFrom(string _iconName, string _name, string _text,Action _onClick)
    {
        GameObject oneItem = NGUITools.AddChild(ItemRoot.gameObject, pre.gameObject);

        HKUIItemToUnitPre list = oneItem.GetComponent<HKUIItemToUnitPre>();
        list.UpdateInfo(_iconName, _name, _text, _onClick);
        oneItem.SetActive(true);
        // Tells the NGUI grid to lay out its children again on its next update, so each newly
        // added row gets placed.
        ItemRoot.repositionNow = true;
    }
    /// <summary>
    /// Same as the four-argument overload with no click action, but it also hides the row's
    /// CloseTip when the row has one. Only AllBranch and AllFuben use it.
    /// </summary>
    private void AddOneFrom(string _iconName, string _name, string _text)
    {
        GameObject oneItem = NGUITools.AddChild(ItemRoot.gameObject, pre.gameObject);
        HKUIItemToUnitPre list = oneItem.GetComponent<HKUIItemToUnitPre>();
        list.UpdateInfo(_iconName, _name, _text, null);
        if(list.CloseTip != null)
        {
            list.CloseTip.gameObject.SetActive(false);
        }
        
        oneItem.SetActive(true);
        ItemRoot.repositionNow = true;

    }

    /// <summary>
    /// Only writes a log line; nothing is added to the grid.
    /// </summary>
    private void ShowNoFrom()
    {
        HKDebug.Log("物品:" + item.itemModelId + "没有产出来源", "g", "HKDEBUG");

    }
    #region 推送相关

    private static System.Action navigateByNpcIdAction;//主界面按钮通过npcId直接导航
    private static System.Action queryNpcAction;//主界面按钮NPC查询
    #endregion
}
