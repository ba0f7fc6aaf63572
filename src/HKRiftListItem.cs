/*
 * One row of the rift list. It shows an icon and difficulty from the space-crack table, the
 * remaining count out of 6, the status and a countdown. SetData starts a once-per-second
 * InvokeRepeating of UpdatePassTime, which decrements a private copy of the remaining seconds.
 * StopTime cancels that invoke and zeroes the copy, and GetCurrModel writes the copy back into the
 * model.
 */
using UnityEngine;

public class HKRiftListItem : MonoBehaviour
{

    /////////////////////////
    //		列表单项
    /////////////////////////
    public UISprite spriteIcon;//图标
    public UILabel labelDifficulty;//等阶
    public UILabel labelNumber;//剩余次数
    public UILabel labelStatus;//状态
    public UILabel labelLastTime;//剩余时间

    [HideInInspector]
    public RiftListItemModel currModel;
    private int lastTime;

    // Use this for initialization
    void Start ()
    {

    }

    public void SetData(RiftListItemModel _model)
    {
        currModel = _model;

        // The model's difficulty value is the key into the space-crack table.
        Table_SpaceCracksModel spaceCracks =
            HKSingletonMonoBehaviour<HKSpaceCracksModelManager>.GetInstance().GetSpaceCracksModelById(_model.difficulty);

        //图标
        HKIconManager.SetImage(this.spriteIcon, HKAtlasDefine.COMMON_ICON, spaceCracks.icon, false);
        //难度
        labelDifficulty.text = string.Format("{0}", spaceCracks.difficulty_name_i18n);
        //次数
        labelNumber.text = string.Format("[c7e8ef]{0} [2fdcd6]/[-] 6", _model.number);
        //状态
        labelStatus.text = string.Format("[{0}]{1}[-]", _model.status == 1 ? "c7e8ef" : "5e7479", _model.status == 1 ? "正常" : "挑战中");
        //最后的时间
        labelLastTime.text = CommonTools.GetMinTypeBySecond(_model.lastTime);
        //时间重置
        StopTime();
        if(_model.lastTime > 0) {
            lastTime = _model.lastTime;
            // A zero first delay draws the starting value at once, then the label updates every
            // second.
            InvokeRepeating("UpdatePassTime", 0, 1);
        }
    }

    //获得当前记录数据
    public RiftListItemModel GetCurrModel() {//time每次请求加2秒,做缓存处理
        if(lastTime > 0) {
            // Adds two seconds to the remaining time each time the model is handed out.
            currModel.lastTime = lastTime + 2;
        }
        return currModel;
    }

    //外界关闭时调用
    public void Close() {
        StopTime();
    }

    //时间显示
    void UpdatePassTime()
    {
        // The label is drawn before the decrement. A start of 3 shows 3, 2, 1, then 0, and the
        // countdown stops on that fourth tick.
        labelLastTime.text = CommonTools.GetMinTypeBySecond(lastTime);
        if (lastTime <= 0)
        {
            // Zeroing the model means a later SetData with this model shows no countdown.
            currModel.lastTime = 0;
            StopTime();
            return;
        }
        lastTime--;
    }

    //现有时间清除
    public void StopTime() {
        lastTime = 0;
        CancelInvoke("UpdatePassTime");
    }
}
