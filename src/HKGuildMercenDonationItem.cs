/*
 * One row in a list of guild mercenary-soul donation requests. OnSetItemData hides the row for
 * null data. Otherwise InitWityItem fills in the requester, the requested soul with its donated
 * and needed counts, and the player's own holding, then ChangeBtnState picks which controls show.
 * Both callbacks are invoked without a null check, so OnDonationClick and OnReceivClick must be
 * assigned before the buttons can be clicked.
 */
using UnityEngine;

public class HKGuildMercenDonationItem : BaseListItem {
    public UISprite spriteIcon;
    public UILabel labelName;
    public UILabel labelGrade;
    public UILabel labelPlace;
    public UISprite spriteMercenIcon;
    public UISprite spriteMercenGradeBG;
    public UILabel labelMercenName;
    public UILabel labelMercenNum;
    public UISprite spriteMercenGrade;
    public UILabel labelLastTime;
    public UILabel labelDonationName;
    public UILabel labelHaveNum;
    public UIButton btnDonation;
    public UIButton btnReceive;

    public GuildMercenDonationItemModel currData;


    public delegate void OnDonationDelegate(GuildMercenDonationItemModel model);
    public OnDonationDelegate OnDonationClick;

    public delegate void OnReceiveDelegate(GuildMercenDonationItemModel model);
    public OnReceiveDelegate OnReceivClick;

    void Start()
    {
        EventDelegate.Add(btnDonation.onClick, OnBtnClick);
        EventDelegate.Add(btnReceive.onClick, OnBtnClick);
    }



    private void OnBtnClick()
    {
        UIButton currBut = UIButton.current;
        if (currBut == btnDonation)
        {
            // Donation is refused for the player's own request, once the needed count is reached,
            // or when the player holds none of this soul. Each refusal shows a message and returns
            // before OnDonationClick.
            if (currData.roleId == HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.id)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("不能对自己的佣兵捐赠请求进行捐赠", false);
                return;
            }
            if (currData.donationNum >= currData.needNum)
            {
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("捐赠数量已满", false);
                return;
            }
            if (HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_mercenHunNetData.ContainsKey(currData.mercenHunId) == false)
            {
                //处理没有佣兵魂的问题
                HKItemDataBase tmpMercenHunData = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(currData.mercenHunId);
                // The message names the soul in its grade colour when item data is found, and
                // falls back to generic text otherwise.
                if (tmpMercenHunData != null)
                {
                    string itemName = string.Format("[{0}]{1}[-]", HKItemDefine.getGradeFontColor_Str((byte)tmpMercenHunData.grade), tmpMercenHunData.name_i18n);
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("您没有{0}，无法捐赠", itemName), false);
                }
                else
                {
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("您没有此佣兵魂，无法捐赠", false);
                }
                return;
            }
            OnDonationClick(currData);
        }
        else if (currBut == btnReceive)
        {
            OnReceivClick(currData);
        }
    }

    public override void OnSetItemData(int index, object obj)
    {
        // A null model hides the row and clears currData, so empty list slots stay invisible.
        this.gameObject.SetActive(obj != null);
        if (obj == null)
        {
            currData = null;
            return;
        }
        InitWityItem(obj as GuildMercenDonationItemModel);
        base.OnSetItemData(index, obj);
    }

    public void InitWityItem(GuildMercenDonationItemModel _baseData)
    {
        currData = _baseData;
        string spriteName_0 = HKIconDefine.getHeadIconByOcc(currData.job);
        HKIconManager.SetImage(spriteIcon, HKAtlasDefine.COMMON_ICON, spriteName_0);

        string nameFontColor = "[7eadb8]";
        // The player's own request shows its name with a different colour tag.
        if (_baseData.roleId == HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.id)
        {
            nameFontColor = "[c7e8ef]";
        }
        labelName.text = nameFontColor + currData.MemberName;
        labelGrade.text = currData.grade.ToString();
        labelPlace.text = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().GetPlaceByType(currData.guildPlace);

        HKItemDataBase mercenData = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(currData.mercenHunId);
        // Without item data for the soul, the soul fields and button states are left as they were,
        // because ChangeBtnState is not reached.
        if (mercenData == null)
        {
            return;
        }
        labelMercenName.text = string.Format("[{0}]{1}[-]",HKItemDefine.getGradeFontColor_Str((byte)mercenData.grade),mercenData.name_i18n);

        // The third argument picks the colour tag. With donationNum 5 and needNum 5 the first
        // colour is used and the text reads 5/5; with 3 of 5 the second colour is used.
        labelMercenNum.text = string.Format("[{2}]{0}/{1}", currData.donationNum, currData.needNum,(currData.donationNum >= currData.needNum)?"2fdcd6":"c7c8ef"); 
        
        if(mercenData.kind == 23)//佣兵魂
        {
            HKIconManager.SetImage(spriteMercenIcon, HKAtlasDefine.MERCEN_ICON, mercenData.icon);
        }
        string bgName = HKItemDefine.getGradeImg((byte)mercenData.grade);
        HKIconManager.SetImage(spriteMercenGradeBG, HKAtlasDefine.COMMON_ICON, bgName);

        // The grade icon comes from the mercenary model for the key of the first merge entry,
        // called with 0. That entry's value is the count shown after the player's holding in
        // labelHaveNum, so itemMergeList must be non-empty.
        HKMercenModel tmpMercenDeatil = HKSingletonMonoBehaviour<HKMercenModelManager>.GetInstance().GetMercenSpellModel(mercenData.itemMergeList[0].Key, 0);
        spriteMercenGrade.spriteName=HKItemDefine.GetMercenGradeIcon((byte)tmpMercenDeatil.grade);

        labelDonationName.text = string.Format("[7eadb8]捐赠者：[c7c8ef]{0}", currData.donationName);
        // The remaining time is shown in whole hours, rounded up by CommonTools.GetHourRoundUp.
        labelLastTime.text = string.Format("[7eadb8]剩余时间：[c7c8ef]{0}[-]小时以内", CommonTools.GetHourRoundUp(currData.lastTime));
        labelHaveNum.text = string.Format("[7eadb8]我拥有：[c7c8ef]{0}/{1}", HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetMercenHunNumForItemId(currData.mercenHunId), mercenData.itemMergeList[0].Value);

        ChangeBtnState();
    }
    
    /// <summary>
    /// 切换按钮状态
    /// </summary>
    public void ChangeBtnState()
    {
        // Other members' rows show only the donate button and the remaining time. On the player's
        // own row the donate button hides. Once donationNum reaches needNum, the receive button
        // (with its tip) and the donor name replace the remaining time.
        bool isSelf = (currData.roleId == HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.id);

        btnDonation.gameObject.SetActive(!isSelf);
        if (isSelf)
        {
            bool isReceive = currData.donationNum >= currData.needNum;
            labelLastTime.gameObject.SetActive(!isReceive);
            labelDonationName.gameObject.SetActive(isReceive);
            btnReceive.gameObject.SetActive(isReceive);
            if (isReceive)
            {
                btnReceive.gameObject.GetComponent<HKUIButton>().IsShowTips = isReceive;
            }
               
        }
        else
        {
            btnReceive.gameObject.SetActive(false);
            labelLastTime.gameObject.SetActive(true);
            labelDonationName.gameObject.SetActive(false);
        }
    }
}
