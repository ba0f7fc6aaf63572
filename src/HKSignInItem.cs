/*
 * Renders one day's cell in the sign-in calendar from an HKSignInData and lets the player pay
 * diamonds to sign in for a missed day. SetData must run before the add button is used, because
 * OnAddBtnClick reads the stored data. SetData dims signed-in days, marks today, shows a
 * VIP-double tag and picks one reward to display. The add button first checks HKSignInDataManager
 * for earlier missed days, then asks for confirmation and sends the sign request with the sign-in
 * model id.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class HKSignInItem : MonoBehaviour {


    public UILabel indexLabel;
    public UISprite bgSp;
    public UISprite isSigninSp;
    public UILabel isSigninLabel;
    public UISprite icoSp;
    public UILabel numLabel;
    public UISprite qualitySp1;
    public UIButton addBtn;
    public UILabel vipLabel;
    public UISprite vipMark;

    /// <summary>
    /// Optional listener for clicks on the whole cell; OnClick skips the call when it is null.
    /// </summary>
    public OnItemClickDelegate OnItemClick;

    public delegate void OnItemClickDelegate(HKSignInItem _item);
    public HKSignInData data;
    
    void Start()
    {
        EventDelegate.Add(addBtn.onClick,new EventDelegate.Callback(OnAddBtnClick));
    }

    // Update is called once per frame
    void Update () {
	
	}


    void OnAddBtnClick()
    {

        var list = HKSingletonMonoBehaviour<HKSignInDataManager>.GetInstance().SignInDayDict.Values.ToList();
        var curDay = HKSingletonMonoBehaviour<HKSignInDataManager>.GetInstance().day;

        for (var i = 0; i < list.Count; i++)
        {
            // Blocks the make-up sign-in while any other day except today is still in state 1 with
            // a smaller day number than this cell. For example, with today 5 and days 2 and 3 in
            // state 1, clicking day 3 finds day 2 and shows the reminder instead.
            if (list[i].state == 1)
            {
                if (list[i].day != curDay)
                {
                    if (list[i].day < data.day)
                    {
                        HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openoOneButtonDialogWindow(null, "请先补签以前的遗漏日期", null);
                        return;
                    }
                }
            }
        }

        // The sign-in model id is boxed as a short and handed back to DoSigninConfirm as its
        // object argument.
        HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow(DoSigninConfirm, string.Format("确认消耗[77e8ef]{0}[-]钻石签到?", data.signinModel.resign_diamond), (short)data.signinModel.id, "取   消", "确   认", NGUIText.Alignment.Center);
        
    }

    /// <summary>
    /// 是否进行补签
    /// </summary>
    /// <param name="result"></param>
    void DoSigninConfirm(bool result, object _obj)
    {
        if (result)
        {
            // Unboxing with (short) needs the boxed value to be exactly a short, which is why the
            // caller casts before passing it.
            HKRequestManager.getInstance().reqDoSign((short)_obj);
        }

    }


    public void SetData(HKSignInData _data)
    {
        data = _data;
        

        // The sprite stays hidden in every state; only the label marks a signed-in day (state 2).
        isSigninSp.gameObject.SetActive(false);
        isSigninLabel.gameObject.SetActive(data.state == 2);
        
        //已签到
        if (data.state == 2)
        {
            icoSp.color = Color.black;
            qualitySp1.color = Color.black;
            numLabel.color = new Color(177/255f,177/255f,177/255f);
            // The VIP check further down runs after this and sets vipLabel's final visibility.
            vipLabel.gameObject.SetActive(false);
            vipMark.color = new Color(68/255f,68/255f,68/255f);

        }
        else
        {
            icoSp.color = Color.white;
            qualitySp1.color = Color.white;
            numLabel.color = new Color(199/255f, 232/255f, 239/255f);
            vipMark.color = new Color(242/255f,104/255f,14/255f);
        }

        //可补签且不是今天时显示补签按钮
        addBtn.gameObject.SetActive(data.state == 1 && data.day!=HKSingletonMonoBehaviour<HKSignInDataManager>.GetInstance().day);

        //显示为今天
        if (HKSingletonMonoBehaviour<HKSignInDataManager>.GetInstance().day == data.day)
        {
            // Today's cell shows this label instead of its day number.
            indexLabel.text = "[c7e8ef]今天[-]";
        }
        else
        {
            indexLabel.text = string.Format("第{0}天", data.day);
        }

        //显示vip 翻倍
        if (data.signinModel.vip_level > 0)
        {
            vipLabel.gameObject.SetActive(true);
            vipLabel.text = string.Format("V{0}双倍", data.signinModel.vip_level);
        }
        else
        {
            vipLabel.gameObject.SetActive(false);
        }

        //人物道具签到
        icoSp.gameObject.SetActive(true);
        qualitySp1.gameObject.SetActive(true);
        numLabel.gameObject.SetActive(true);
        
        // Only one reward is shown per cell, chosen in the order gold, diamonds, experience, then
        // the first parsed item. A later nonzero field is ignored when an earlier one is set.
        if (data.signinModel.reward_gold != 0)
        {
            // Gold and diamonds both use the grade-5 quality frame.
            string grade = HKItemDefine.getGradeImg(5);
            HKIconManager.SetImage(icoSp, HKAtlasDefine.ITEM_ICON, "Icon_Rewards_GoldM", false);
            numLabel.text = SetNum(data.signinModel.reward_gold);//数值 的.
            if (qualitySp1 != null)
            {
                HKIconManager.SetImage(qualitySp1, HKAtlasDefine.COMMON_ICON, grade, false);
            }
        }
        else if (data.signinModel.reward_diamod != 0)
        {
            string grade = HKItemDefine.getGradeImg(5);
            HKIconManager.SetImage(icoSp, HKAtlasDefine.COMMON_ICON, "Diamond_icon", false);
            numLabel.text = SetNum(data.signinModel.reward_diamod);//数值 的.
            if (qualitySp1 != null)
            {   
                HKIconManager.SetImage(qualitySp1, HKAtlasDefine.COMMON_ICON, grade, false);
            }
            

        }
        else if (data.signinModel.reward_exp != 0)
        {
            HKIconManager.SetImage(icoSp, HKAtlasDefine.COMMON_ICON, "Exp_icon", false);
            string grade = HKItemDefine.getGradeImg(1);
            numLabel.text = SetNum(data.signinModel.reward_exp);//数值 的.
            // Experience hides the quality frame rather than drawing one.
            qualitySp1.gameObject.SetActive(false);
        }
        else
        {
            var dictTemp = PraseGoodItem();
            HKItemDataBase model=null;
            int itemNum=0;
            // Uses only the first entry the dictionary enumeration yields; other items in the
            // reward string are not shown.
            foreach (var item in dictTemp)
            {
                model = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(item.Key);
                itemNum = item.Value;
                break;
            }
           
            // A null model, which includes an empty reward_item with nothing parsed, hides icon,
            // frame and number.
            if (model != null)
            {
                
                numLabel.text = SetNum(itemNum);//数值 的.
                HKIconManager.SetImage(icoSp, HKAtlasDefine.ITEM_ICON, model.icon, false);
                string grade = HKItemDefine.getGradeImg((byte)model.grade);
                if (qualitySp1 != null)
                {
                    HKIconManager.SetImage(qualitySp1, HKAtlasDefine.COMMON_ICON, grade, false);    
                }
            }
            else
            {
                //无奖励
                numLabel.text = string.Empty;
                numLabel.gameObject.SetActive(false);
                icoSp.gameObject.SetActive(false);
                qualitySp1.gameObject.SetActive(false);
            }
        }
        
        
    }

    /// <summary>
    /// Values of 10000 and up are shown in units of ten thousand using integer division, so the
    /// remainder is dropped: 25000 becomes 2 plus the unit sign, while 9999 stays 9999.
    /// </summary>
    string SetNum(int itemNun)
    {

        var text = itemNun.ToString();
        if (itemNun >= 10000)
        {
            text = itemNun/10000 + "万";
        }
        return text;
    }


    /// <summary>
    /// Parses reward_item as id|count pairs joined by '#', so 1001|5#1002|3 gives {1001:5, 1002:3}.
    /// Null or empty gives an empty dictionary. A repeated id makes Add throw. An entry without '|'
    /// or with non-numeric parts throws in indexing or int.Parse.
    /// </summary>
    Dictionary<int, int> PraseGoodItem()
    {
        Dictionary<int, int> item_reward_dic = new Dictionary<int, int>();

        string item_reward = data.signinModel.reward_item;
        if (string.IsNullOrEmpty(item_reward))
        {
            return item_reward_dic;
        }
        string[] itemtemp = item_reward.Split('#');
        for (int j = 0; j < itemtemp.Length; j++)
        {
            string[] itemList = itemtemp[j].Split('|');
            item_reward_dic.Add(int.Parse(itemList[0]), int.Parse(itemList[1]));
        }
        return item_reward_dic;
    }

    /// <summary>
    /// Forwards a click on this cell to OnItemClick, passing the cell itself.
    /// </summary>
    void OnClick()
    {
        if (OnItemClick != null)
        {
            OnItemClick(this);
        }
    }
}
