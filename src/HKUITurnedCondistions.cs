/*
 * Lists the unlock conditions for a locked column. SetConditions clears the grid and reads the
 * condition stored under _ColumnIndex + 1. If its Des splits on '#' into exactly two parts, it
 * adds two numbered rows; otherwise it adds one row holding the whole Des. Finally it labels the
 * column as not yet open.
 */
using UnityEngine;

public class HKUITurnedCondistions : MonoBehaviour {

    public TweenPosition MyTween;

    public UIGrid ConditionRoot;

    public HKUITurnedConditionItem ConditionPre;
    public UILabel CenterInfo;

    public void SetConditions(int _ColumnIndex)
    {
        //销毁原有的
        HKFindTools.DestoryAllChildren(ConditionRoot.transform);
        // Numbering starts at 1 because the index is raised before the first row, so "A#B" gives
        // row 1 with A and row 2 with B.
        int CurrentIndex = 0;
        {
            CurrentIndex++;
            //对应的解锁条件;
            HKTurnedDefine.HkTurnedOpenCondition _condition = HKSingletonMonoBehaviour<HKTurnManager>.GetInstance().data.turnedColumnConditions[_ColumnIndex + 1];

            // A Des with three or more parts falls to the single-row branch and is shown whole.
            string[] infos = _condition.Des.Split('#');
            //双条件解锁
            if (infos.Length == 2)
            {
                GameObject conditionObject = NGUITools.AddChild(ConditionRoot.gameObject, ConditionPre.gameObject);
                conditionObject.SetActive(true);
                HKUITurnedConditionItem item = conditionObject.GetComponent<HKUITurnedConditionItem>();
                item.SetData(_condition, CurrentIndex, infos[0]);
                CurrentIndex += 1;

                conditionObject = NGUITools.AddChild(ConditionRoot.gameObject, ConditionPre.gameObject);
                conditionObject.SetActive(true);
                item = conditionObject.GetComponent<HKUITurnedConditionItem>();
                item.SetData(_condition, CurrentIndex, infos[1]);
            }
            //单条件解锁
            else
            {
                GameObject conditionObject = NGUITools.AddChild(ConditionRoot.gameObject, ConditionPre.gameObject);
                conditionObject.SetActive(true);
                HKUITurnedConditionItem item = conditionObject.GetComponent<HKUITurnedConditionItem>();
                item.SetData(_condition, CurrentIndex);
            }
            ConditionRoot.repositionNow = true;
        }
        
        // Column numbers are shown from 1, so _ColumnIndex 0 reads as column 1.
        CenterInfo.text = string.Format("[C7E8EF]第[2FDCD6]{0}[-]栏位未开启",_ColumnIndex + 1);
    }
}
