/*
 * Runs a ranking window with one tab object per ranking type. Awake maps each tab to its type and
 * wires tab clicks and row clicks. OnOpen reselects the remembered tab, or the Level tab. A tab
 * click either sends a request for that type, or, when HKRankingDataManager already holds a rank
 * for it, calls SetData. SetData reads the list and the player's own rank from that manager, moves
 * the tab highlight and passes the entries to the scrolling list. Clicking a row on player-based
 * types opens a target menu, and every row click moves the row highlight.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKRankingListWindow : HKUIWindowBase
{

    public AdvenceListContent scrollContent;

    private HKRankingListItem currentItem;

    public UISprite itemSelectSp;

    public UILabel labelTitle;
    public UILabel noDataLabel;
    public UILabel myRankLabel;
    public SpringPosition grid_spring;
    public UISlider slider;
    public GameObject itemPrefab;
    public UISprite tabSelectSp;
    public Transform lockTargetContainer;

    public GameObject shilianObj;
    public GameObject otherObj;

    public GameObject rankLevel;
    public GameObject rankFight;
    public GameObject rankMercen;
    public GameObject rankGroup;
    public GameObject shilianPuTong;
    public GameObject ShiLianJingYing;
    public GameObject ShiLianYingXiong;

    /// <summary>
    /// Maps each tab object to its ranking type. OnRankTypeClick looks up the type by the clicked
    /// object, and SetData scans the map to find the tab for a type.
    /// </summary>
    public Dictionary<GameObject, HKRankingListDefine.Type> rankTypeList;

    /// <summary>
    /// Remembered tab. It survives closing so OnOpen can reopen on it, and CloseWin clears it only
    /// after a shilian type.
    /// </summary>
    public GameObject currTab;
    public HKRankingListDefine.Type currRankType;

    void Awake()
    {
        rankTypeList = new Dictionary<GameObject, HKRankingListDefine.Type>();
        // Dictionary.Add throws on a duplicate or null key, so each of the seven tab fields must
        // be set to a distinct object.
        rankTypeList.Add(rankLevel, HKRankingListDefine.Type.Level);
        rankTypeList.Add(rankFight, HKRankingListDefine.Type.FightValue);
        rankTypeList.Add(rankMercen, HKRankingListDefine.Type.Mercen);
        rankTypeList.Add(rankGroup, HKRankingListDefine.Type.Group);
        rankTypeList.Add(shilianPuTong, HKRankingListDefine.Type.ShiLianPuTong);
        rankTypeList.Add(ShiLianJingYing, HKRankingListDefine.Type.ShiLianJingYing);
        rankTypeList.Add(ShiLianYingXiong, HKRankingListDefine.Type.ShiLianYingXiong);

        // The selection sprite's object is forced active and only the sprite is disabled. Later
        // code can then show or hide it just by toggling enabled.
        if (!itemSelectSp.gameObject.activeInHierarchy)
            itemSelectSp.gameObject.SetActive(true);
        itemSelectSp.enabled = false;
        foreach (GameObject go in rankTypeList.Keys)
        {
            UIEventListener.Get(go).onClick += OnRankTypeClick;
        }
        scrollContent.onItemClick += OnItemClick;
    }

    void Start()
    {

    }

    void Update()
    {

    }

    public override void OnOpen()
    {
        // currTab is null on the first open and after CloseWin leaves a shilian type; in both
        // cases the Level tab is used.
        base.OnOpen();

        if (currTab == null)
            OnRankTypeClick(rankLevel);
        else //记忆操作
            OnRankTypeClick(currTab);
    }

    /// <summary>
    /// Only sets the remembered tab and type; nothing is loaded until OnOpen or a tab click. Any
    /// type not listed, ShiLianPuTong included, maps to the shilianPuTong tab.
    /// </summary>
    public void SetDefaultRankType(HKRankingListDefine.Type rankType)
    {
        switch (rankType)
        {
            case HKRankingListDefine.Type.Level: currTab = rankLevel; break;
            case HKRankingListDefine.Type.FightValue: currTab = rankFight; break;
            case HKRankingListDefine.Type.Mercen: currTab = rankMercen; break;
            case HKRankingListDefine.Type.Group: currTab = rankGroup; break;
            case HKRankingListDefine.Type.ShiLianJingYing: currTab = ShiLianJingYing; break;
            case HKRankingListDefine.Type.ShiLianYingXiong: currTab = ShiLianYingXiong; break;
            default: currTab = shilianPuTong; break;
        }
        currRankType = rankType;
    }

    public void OnRankTypeClick(GameObject go)
    {
        // The indexer throws KeyNotFoundException if go is not a registered tab.
        HKRankingListDefine.Type type = rankTypeList[go];

        bool isShow = isShowShilianType(type);
        // The group that is not in use is moved 2000 units to the left rather than deactivated.
        shilianObj.transform.localPosition = isShow ? Vector3.zero : new Vector3(-2000, 73, 0);
        otherObj.transform.localPosition = isShow ? new Vector3(-2000, 73, 0) : Vector3.zero;
        labelTitle.text = isShow ? "试炼之地排行榜" : "排行榜";

        //如果是试炼之地，需要每次请求，因为没有章节的概念哦！
        if (isShow || !HKSingletonMonoBehaviour<HKRankingDataManager>.GetInstance().myRanking.ContainsKey(type))
        {
            // Non-shilian types are requested only until myRanking holds an entry for them. After
            // that, the stored data is shown without a new request.
            HKRequestManager.getInstance().reqRankingListData((byte)type);
        }
        else
        {
            SetData(rankTypeList[go]);
        }
    }

    bool isShowShilianType(HKRankingListDefine.Type type)
    {
        return type == HKRankingListDefine.Type.ShiLianPuTong || type == HKRankingListDefine.Type.ShiLianJingYing ||
            type == HKRankingListDefine.Type.ShiLianYingXiong;
    }

    public void SetData(HKRankingListDefine.Type _type)
    {
        if (currTab != null)
        {
            // The previous tab's label is reset to the unselected colour before currTab is
            // reassigned below. Only the first UILabel found is recoloured.
            UILabel[] lbs = currTab.GetComponentsInChildren<UILabel>();
            if (lbs.Length > 0)
            {
                lbs[0].color = new Color(199.0f / 255, 232.0f / 255, 239.0f / 255);
            }
        }

        currRankType = _type;

        //首先设置成需要显示的类型
        List<HKRankingListData> rankList = HKSingletonMonoBehaviour<HKRankingDataManager>.GetInstance().rankingListDict[currRankType];

        // This lookup and the list lookup above use dictionary indexers and throw if the manager
        // has no entry for the type. SetData must therefore run only after data for that type is
        // stored.
        int myRank = HKSingletonMonoBehaviour<HKRankingDataManager>.GetInstance().myRanking[currRankType];

        // Picks the last tab mapped to the type; with one tab per type, that is the only match.
        foreach (KeyValuePair<GameObject, HKRankingListDefine.Type> pair in rankTypeList)
        {
            if (pair.Value == currRankType) currTab = pair.Key;
        }
        tabSelectSp.transform.localPosition = currTab.transform.localPosition;
        tabSelectSp.enabled = true;
        UILabel[] lbs2 = currTab.GetComponentsInChildren<UILabel>();
        if (lbs2.Length > 0)
        {
            lbs2[0].color = new Color(47.0f / 255, 220.0f / 255, 214.0f / 255);
        }

        // A rank of 0 means the player is not on the list, and the fallback text is shown instead.
        if (myRank != 0)
        {
            myRankLabel.text = myRank.ToString();
        }
        else
        {
            myRankLabel.text = "暂未上榜";
        }

        noDataLabel.gameObject.SetActive(rankList.Count == 0);

        // Any previous row selection is dropped because the rows are about to be refilled.
        if (currentItem != null)
        {
            itemSelectSp.enabled = false;
        }
        currentItem = null;

        // The scroll list takes plain objects, so the entries are copied into a List<object>. Each
        // entry reaches HKRankingListItem.OnSetItemData.
        List<object> list = new List<object>();
        for (int i = 0; i < rankList.Count; i++)
        {
            list.Add(rankList[i]);
        }
        scrollContent.setData(list);
    }

    void OnItemClick(BaseListItem _item)
    {
        if (_item == null)
            return;

        // The cast assumes every row in the scroll list is an HKRankingListItem.
        HKRankingListItem item = (HKRankingListItem)_item;
        //打开选项菜单
        if (currRankType == HKRankingListDefine.Type.FightValue || currRankType == HKRankingListDefine.Type.Level || currRankType == HKRankingListDefine.Type.HuntKill)
        {
            HKLockTargetMenuWindow window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow<HKLockTargetMenuWindow>(HKUIDefine.WindowType.LockTargetMenuWindow, false);
            if (window != null)
            {
                List<LockTargetMenuAction> actionList = new List<LockTargetMenuAction>();
                actionList.Add(LockTargetMenuAction.LookTarget);
                // Player actions are added only when the row is not the hero. MakingFriend
                // additionally requires that the player is not already a friend.
                if (item.data.Id != HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.id)
                {
                    if (!HKSingletonMonoBehaviour<HKFriendsListDataManager>.GetInstance().Exist_Friend(item.data.Id))
                    {
                        actionList.Add(LockTargetMenuAction.MakingFriend);
                    }
                    actionList.Add(LockTargetMenuAction.SendMsg);
                    actionList.Add(LockTargetMenuAction.Forbidden);
                }

                HKFriendVo playerVo = new HKFriendVo();
                playerVo.player_id = item.data.Id;
                playerVo.player_name = item.data.name;
                playerVo.player_job = (HKSpriteDefine.HKPlayerState)item.data.job;

                // The ranking window type goes into the close list passed to the menu window.
                List<HKUIDefine.WindowType> closeWindow = new List<HKUIDefine.WindowType>();
                closeWindow.Add(HKUIDefine.WindowType.RankingListWindow);
                window.SetData(lockTargetContainer, playerVo, actionList, closeWindow);
            }
        }

        // A second click on the same row still opens the menu above but leaves the highlight
        // alone.
        if (currentItem == item)
        {
            return;
        }

        if (currentItem != null)
        {
            itemSelectSp.enabled = false;
        }

        currentItem = item;
        // The highlight takes the clicked row's local position.
        itemSelectSp.transform.localPosition = _item.transform.localPosition;
        itemSelectSp.enabled = true;
    }

    public void CloseWin()
    {
        // Inside the HKScene_ShiLianZhiDi scene, the window is switched off through
        // HKShiLianManager instead of being closed, and currTab is kept.
        if (HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_ShiLianZhiDi")
        {
            HKSingletonMonoBehaviour<HKShiLianManager>.GetInstance().ChangeWinForRanking(false);
            return;
        }

        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.RankingListWindow);

        // After a shilian type, the remembered tab is cleared and ShiLianZhiDiWindow is opened, so
        // the next OnOpen starts on Level.
        if (isShowShilianType(currRankType))
        {
            currTab = null;
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.ShiLianZhiDiWindow, false);
        }
    }
}
