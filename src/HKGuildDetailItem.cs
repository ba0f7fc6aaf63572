/*
 * One row of the guild member list. SetData stores the model, fills the head icon, labels and
 * selection state, and works out which action buttons to show. Clicks pass currModel, or only its
 * id for the detail button, to four public delegates that the owner assigns. SetButtonsState asks
 * HKGuildNetData whether this member can be removed or moved to another place, hides add-friend
 * for the hero and for existing friends, and then lays out the visible buttons from right to left.
 */
using UnityEngine;

public class HKGuildDetailItem : MonoBehaviour
{
    public UISprite spriteIcon;
    public UILabel labelName;
    public UILabel labelVIP;
    public UILabel labelGrade;
    public UILabel labelPlace;
    public UILabel labelJuewei;
    public UILabel labelGongxian;
    public UILabel labelFightingNum;
    public UISprite spriteSelect;
    public UIButton btnShowDetail;
    public UIButton btnRemove;
    public UIButton btnChangePlace;
    public UIButton btnAddFriends;
    /// <summary>
    /// The array order sets the layout order, starting from the rightmost position.
    /// </summary>
    public UIButton[] buttonsShowOrder;

    [HideInInspector]
    public GuildManageItemModel currModel;

    public OnRemoveClickDelegate OnRemoveClick;
    public OnShowDetailClickDelegate OnShowDetailClick;
    public OnChangePlaceDelegate OnChangePlaceClick;
    public OnAddFriendDelegate OnAddFriendClick;

    void Start()
    {
        EventDelegate.Add(btnRemove.onClick, OnBtnClick);
        EventDelegate.Add(btnShowDetail.onClick, OnBtnClick);
        EventDelegate.Add(btnChangePlace.onClick, OnBtnClick);
        EventDelegate.Add(btnAddFriends.onClick, OnBtnClick);
    }
    private void OnBtnClick()
    {
        UIButton curBtn = UIButton.current;
        if(curBtn == btnRemove)
        {
            OnRemoveClick(currModel);
        }
        else if(curBtn == btnShowDetail)
        {
            // The detail callback receives only the member id.
            OnShowDetailClick(currModel.id);
        }
        else if(curBtn == btnChangePlace)
        {
            OnChangePlaceClick(currModel);
        }
        else if(curBtn == btnAddFriends)
        {
            OnAddFriendClick(currModel);
        }
    }
    public void SetData(GuildManageItemModel _model)
    {
        currModel = _model;
        SetButtonsState();
        string iconName = HKIconDefine.getHeadIconByOcc(currModel.job);
        HKIconManager.SetImage(spriteIcon, HKAtlasDefine.COMMON_ICON, iconName, false);
        // The head icon is blacked out when the member is offline.
        CommonTools.SetSpriteBlack(spriteIcon, !_model.isOnline);
        labelName.text = currModel.MemberName;
        labelGrade.text = currModel.grade.ToString();
        // The VIP label is hidden when the VIP grade is 0 or below.
        labelVIP.gameObject.SetActive(currModel.vipGrade > 0);
        if(currModel.vipGrade > 0)
        {
            labelVIP.text = currModel.vipGrade.ToString();
        }

        // The place and rank number are turned into display names by the data managers.
        labelPlace.text = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().GetPlaceByType(currModel.place);
        labelJuewei.text = HKSingletonMonoBehaviour<HKPeerageDataManager>.GetInstance().GetPeerageNameByLevel(currModel.jueweiLevel);
        labelGongxian.text = CommonTools.ItemValueFormat(currModel.gongxian);
        labelFightingNum.text = currModel.fightNum.ToString();
        // New data always clears the selection highlight.
        ChangeSelect(false);
    }
    public void SetButtonsState()
    {
        // Whether each button shows depends on the member's id and place.
        btnRemove.gameObject.SetActive(HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().IsGuildRemoveMember(currModel.id, currModel.place, false));
        btnChangePlace.gameObject.SetActive(HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().IsGuildChangePlace(currModel.id, currModel.place,false));
        bool isShowAdd = false;        //判断是否显示好友添加按钮（为自己或已经是自己的好友则不显示）
        if(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.id == currModel.id)
        {
            isShowAdd = false;
        }
        else
        {
            isShowAdd = !HKSingletonMonoBehaviour<HKFriendsListDataManager>.GetInstance().Exist_Friend(currModel.id) ;
        }        
        btnAddFriends.gameObject.SetActive(isShowAdd);
        // Starting at x = -85, each visible button moves the next one left by its BoxCollider2D
        // width plus 20. With widths 100 and 80, the buttons sit at -85, -205 and -305; hidden
        // buttons are skipped and leave no gap.
        float offX = -85;
        for(int i = 0;i < buttonsShowOrder.Length; i++)
        {
            if(buttonsShowOrder[i].gameObject.activeSelf)
            {
                buttonsShowOrder[i].transform.localPosition = new Vector3(offX, buttonsShowOrder[i].transform.localPosition.y, 0);
                offX -= (buttonsShowOrder[i].GetComponent<BoxCollider2D>().size.x + 20);
            }
        }
    }

    public void ChangeSelect(bool isSelect)
    {
        spriteSelect.gameObject.SetActive(isSelect);
    }

    /// <summary>
    /// Callback signatures the owning list uses to receive row actions.
    /// </summary>
    public delegate void OnRemoveClickDelegate(GuildManageItemModel model);

    public delegate void OnShowDetailClickDelegate(int heroId);

    public delegate void OnChangePlaceDelegate(GuildManageItemModel model);

    public delegate void OnAddFriendDelegate(GuildManageItemModel model);
}
