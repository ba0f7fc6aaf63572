/*
 * Fills one condition row: it hides the finish marker, writes the text with an optional number
 * prefix, adds a colour tag and records the condition's ID.
 */
using UnityEngine;

public class HKUITurnedConditionItem : MonoBehaviour {
    public UILabel IsFinish;
    public UILabel DesUILabel;

    public int ID;

    public void SetData(HKTurnedDefine.HkTurnedOpenCondition _condition,int _index = -1)
    {
        //暂时不需要
        IsFinish.gameObject.SetActive(false);
        // The default of -1 means no number prefix; index 2 puts "2    " before the text.
        if (_index == -1)
        {
            DesUILabel.text =  _condition.Des;    
        }
        else
        {
            DesUILabel.text = _index + "    " + _condition.Des;    
        }
        DesUILabel.text = "[7eadb8]" + DesUILabel.text;
        ID = _condition.ID;
    }
    /// <summary>
    /// Works like the first overload but shows the given part of a '#'-split description instead of
    /// the whole Des.
    /// </summary>
    public void SetData(HKTurnedDefine.HkTurnedOpenCondition _condition, int _index,string _info)
    {
        //暂时不需要
        IsFinish.gameObject.SetActive(false);
        if (_index == -1)
        {
            DesUILabel.text = _info;
        }
        else
        {
            DesUILabel.text = _index + "    " + _info;
        }
        DesUILabel.text = "[7eadb8]" + DesUILabel.text;
        ID = _condition.ID;
    }
}
