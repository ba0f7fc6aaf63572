/*
 * Fills one player row's head icon, name, level and fighting number, either from a PlayerItemModel
 * (kept in currModel) or from loose values. The icon is picked by job and drawn from the common
 * icon atlas.
 */
using UnityEngine;

public class HKPlayerItem : MonoBehaviour
{

    public UISprite spriteIcon;
    public UILabel labelName;
    public UILabel labelGrade;
    public UILabel labelFightingNum;

    public PlayerItemModel currModel;

    public void SetData(PlayerItemModel _model)
    {
        currModel = _model;
        string icon = HKIconDefine.getHeadIconByOcc(_model.job);
        HKIconManager.SetImage(spriteIcon, HKAtlasDefine.COMMON_ICON, icon, false);
        labelName.text = _model.MemberName;
        labelGrade.text = _model.grade.ToString();
        labelFightingNum.text = _model.fightNum.ToString();
    }

    /// <summary>
    /// Leaves currModel untouched, so it may still hold an earlier model.
    /// </summary>
    public void SetData(int _job, string _mercenName, int _grade, int _fightingNum)
    {
        string icon = HKIconDefine.getHeadIconByOcc(_job);
        HKIconManager.SetImage(spriteIcon, HKAtlasDefine.COMMON_ICON, icon, false);
        labelName.text = _mercenName;
        labelGrade.text = _grade.ToString();
        labelFightingNum.text = _fightingNum.ToString();
    }
}
