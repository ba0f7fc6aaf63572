/*
 * Fills one player row of the profit window from a RiftProfitTipsItemModel: head icon by job,
 * name, grade, fighting power and a minutes value for each profit tier taken from profitTime.
 */
using UnityEngine;

public class HKRiftProfitTipsItem : MonoBehaviour {

    public UISprite spriteIcon;
    public UILabel labelName;
    public UILabel labelGrade;
    public UILabel labelFightingNum;
    public UILabel[] labelProfitTimes;

    /// <summary>
    /// 数据赋值
    /// </summary>
    /// <param name="_model"></param>
    public void SetData(RiftProfitTipsItemModel _model) {
        string iconStr = HKIconDefine.getHeadIconByOcc(_model.job);
        HKIconManager.SetImage(spriteIcon, HKAtlasDefine.COMMON_ICON, iconStr, false);
        // name
        labelName.text = _model.MemberName;
        // grade
        labelGrade.text = _model.grade.ToString();
        // fightingNum
        labelFightingNum.text = _model.fightNum.ToString();
        // profitTime
        int areaLen = 0;
        // 5+1-1-i类似于3210，i类似于0123，表示层数
        for (int i = 0; i < labelProfitTimes.Length; i++) {
            // Labels run from the highest key down: with 4 labels, index 0 shows key 4 and index 3
            // shows key 1. A key missing from profitTime shows 0.
            areaLen = labelProfitTimes.Length - i;
            labelProfitTimes[i].text = string.Format("[2fdcd6]{0}[-] [7eadb8]分钟[-]", _model.profitTime.ContainsKey(areaLen)? _model.profitTime[areaLen] : 0);
        }
    }

}
