/*
 * Shows a list of buffs that each have a gold and a diamond purchase button.
 * HKRiftStrengMagicTips.SetData shows the panel, loads the models from HKRiftNetData into the list
 * content, and then gives every list item its two click handlers. A click on an item calls back
 * with that item's model, and the panel sends RiftBuyBuff with the gold or diamond buff id.
 * Clicking the background hides the panel and reopens the joystick panel.
 */
using UnityEngine;
using System.Collections.Generic;
public class HKRiftStrengMagicItem : BaseListItem
{
    public UISprite spriteIcon;
    public UILabel labelName;
    public UILabel labelDesc;
    public UILabel labelGoldAdd;
    public UILabel labelDiamondAdd;
    public UIButton btnGoldAdd;
    public UIButton btnDiamondAdd;
    public UILabel labelGoldAddNum;
    public UILabel labelDiamondAddNum;

    [HideInInspector]
    public RiftStrengMagicItemModel currModel;

    public OnGoldAddDelegate OnGoldAddClick;
    public delegate void OnGoldAddDelegate(RiftStrengMagicItemModel model);

    public OnDiamondAddClickDelegate OnDiamondAddClick;
    public delegate void OnDiamondAddClickDelegate(RiftStrengMagicItemModel model);

    void Start()
    { 
        EventDelegate.Add(btnGoldAdd.onClick, OnBtnClick);
        EventDelegate.Add(btnDiamondAdd.onClick, OnBtnClick);
    }

    public void OnBtnClick()
    {
        // Both buttons share this handler, so UIButton.current tells which one fired.
        UIButton btn = UIButton.current;
        if (btn == btnGoldAdd)
        {
           // The handler receives the model that InitWityItem stored, so the request uses the buff
           // ids of the row that was clicked.
           OnGoldAddClick(currModel);
        }
        else if (btn == btnDiamondAdd)
        {
            OnDiamondAddClick(currModel);
        }
    }

    public override void OnSetItemData(int index, object obj)
    {
        // A null entry hides the row and clears its model, so an empty slot keeps no stale data.
        this.gameObject.SetActive(obj != null);
        if (obj == null)
        {
            currModel = null;
            return;
        }
        InitWityItem(obj as RiftStrengMagicItemModel);
        base.OnSetItemData(index, obj);
    }

    public void InitWityItem(RiftStrengMagicItemModel _model)
    {
        currModel = _model;
        HKIconManager.SetImage(spriteIcon, HKAtlasDefine.SKILL_ICON, _model.icon,false);
        labelName.text = _model.name;
        labelDesc.text = _model.desc;
        labelGoldAdd.text = _model.descGoldAdd;
        labelDiamondAdd.text = _model.descDiamondAdd;
        labelGoldAddNum.text = _model.goldAddNum.ToString();
        labelDiamondAddNum.text = _model.diamondAddNum.ToString();
        // Each bonus description label is shown only when its text is non-empty. The model
        // defaults both descriptions to string.Empty, so a missing bonus stays hidden instead of
        // failing the Length check.
        labelGoldAdd.gameObject.SetActive(_model.descGoldAdd.Length > 0);
        labelDiamondAdd.gameObject.SetActive(_model.descDiamondAdd.Length > 0);
    }

}
public class HKRiftStrengMagicTips : MonoBehaviour
{
    public AdvenceListContent m_wrap;
    public GameObject closeBGObj;



    void Start()
    {
        UIEventListener.Get(closeBGObj).onClick += OnCloseClick;
    }

    void OnCloseClick(GameObject go)
    {
        gameObject.SetActive(false);
        //打开摇杆
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel, false);
    }
    public void SetData()
    {
        gameObject.SetActive(true);
        List<RiftStrengMagicItemModel> modelList = HKSingletonMonoBehaviour<HKRiftNetData>.GetInstance().GetStrengMagicList();
        // ConvertAll with an identity lambda turns the typed list into the List<object> that
        // setData takes.
        m_wrap.setData(modelList.ConvertAll<object>(l => l));

        // Handlers are set with "=" and not "+=", so calling SetData again replaces them on every
        // item instead of stacking duplicate requests.
        List<BaseListItem> itemList = m_wrap.getItemList();
        for (int i = 0, count = itemList.Count; i < count; i++)
        {
            HKRiftStrengMagicItem item = itemList[i] as HKRiftStrengMagicItem;
            item.OnGoldAddClick = OnGoldAddClick;
            item.OnDiamondAddClick = OnDiamondAddClick;
        }
    }

    //点击金币增益
    private void OnGoldAddClick(RiftStrengMagicItemModel model)
    {
        // Gold and diamond purchases send the same request and differ only in the buff id field
        // they read.
        HKRequestManager.getInstance().RiftBuyBuff(model.goldBuffId);
    }
     //点击钻石增益
    private void OnDiamondAddClick(RiftStrengMagicItemModel model)
    {
        HKRequestManager.getInstance().RiftBuyBuff(model.diamondBuffId);
    }
}
/// <summary>
/// One buff row: a shared icon, name and description, plus separate id, amount and description for
/// the gold option and the diamond option.
/// </summary>
public class RiftStrengMagicItemModel
{
    public int groupId;
    public string icon;
    public string name;
    public string desc;

    public int goldBuffId;
    public int goldAddNum;
    public string descGoldAdd = string.Empty;

    public int diamondBuffId;
    public int diamondAddNum;
    public string descDiamondAdd = string.Empty;
    
}
