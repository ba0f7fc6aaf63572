/*
 * Displays one guild hall entry: its level, the description lines for the current level and,
 * unless the next level is the maximum, the next level's lines and the required experience. Its
 * upgrade button reports the entry's index, parsed from the GameObject name, together with its
 * model to OnUpGradeClick.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKGuildHallItem : MonoBehaviour
{
    public UIProgressBar properessBar;
    public UILabel labelLevel;
    public UITable currGradeTable;
    public GameObject nextObj;
    public UITable nextGradeTable;
    public UILabel labelNextGtadeTitle;
    public UILabel labelExp;
    public UILabel labelMaxLevel;
    public UIButton btnUpGrade;

    private GuildHallItemModel currModel;

    public float LabelDesHeight
    {
        get
        {
            // Height of one description line plus the table's vertical padding, taken from the
            // first label on first use and cached; zero means not yet computed.
            if (labelDesHeight == 0)
            {
                labelDesHeight = labelList[0].height + currGradeTable.padding.y;
            }
            return labelDesHeight;
        }
    }

    private float labelDesHeight;
    public List<UILabel> labelList = new List<UILabel>();

    public delegate void OnUpGradeClickDelegate(int itemName, GuildHallItemModel _model);
    public OnUpGradeClickDelegate OnUpGradeClick;

    // Use this for initialization
    void Start()
    {
        EventDelegate.Add(btnUpGrade.onClick, OnBtnClick);
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnBtnClick()
    {
        UIButton btn = UIButton.current;
        if (btn == btnUpGrade)
        {
            // gameObject.name must parse as an int; HKGuildHallWindow names each entry by its
            // array index in Start.
            OnUpGradeClick(int.Parse(gameObject.name), currModel);
        }
    }

    public void SetData(GuildHallItemModel model)
    {
        currModel = model;
        labelLevel.text = "[7eadb8]Lv.[c7e8ef]" + model.grade;
        SetLevelDes();
        properessBar.value = 0;
    }

    //设置等级描述
    private void SetLevelDes()
    {
        GameObject onj;
        UILabel label;

        //刷新当前等级描述(可能单个多行)
        int currNum = currModel.currGradeStr.Count;
        // labelList is one label pool shared by both tables: indices below currNum go to the
        // current table, the following nextNum to the next table, and any extra labels are hidden.
        // E.g. 4 current and 2 next lines with 3 pooled labels create 1 here and 2 more below, and
        // labels 4 and 5 are moved to the next table.
        if (currNum > labelList.Count)
        {
            for (int i = 0, ii = currNum - labelList.Count; i < ii; i++)
            {
                onj = Instantiate(labelList[0].gameObject);
                label = onj.GetComponent<UILabel>();
                label.transform.parent = currGradeTable.transform;
                label.transform.localPosition = Vector3.zero;
                label.transform.localScale = Vector3.one;
                labelList.Add(label);
            }
        }

        for (int i = 0, ii = labelList.Count; i < ii; i++)
        {
            if (currNum > i)
            {
                labelList[i].transform.SetParent(currGradeTable.transform, false);
                labelList[i].text = currModel.currGradeStr[i];
            }
            // Every label from currNum on is hidden here, so when the early return below is taken
            // no next-level lines from an earlier call stay visible.
            labelList[i].gameObject.SetActive(currNum > i);
        }
        currGradeTable.Reposition();

        labelNextGtadeTitle.gameObject.SetActive(!currModel.nextGradeIsMaxGrade);
        labelExp.gameObject.SetActive(!currModel.nextGradeIsMaxGrade);
        labelMaxLevel.gameObject.SetActive(currModel.nextGradeIsMaxGrade);

        // The next-level block is pushed below the current lines, e.g. 3 lines of height 30 put it
        // at y = -90.
        float currHeight = currModel.currGradeStr.Count * LabelDesHeight;
        nextObj.transform.localPosition = new Vector3(nextObj.transform.localPosition.x, -currHeight, 0);

        if (currModel.nextGradeIsMaxGrade) return;

        labelExp.text = currModel.upGradeExp;
        int nextNum = currModel.nextGradeStr.Count;
        if (currNum + nextNum > labelList.Count)
        {
            for (int i = 0, ii = currNum + nextNum - labelList.Count; i < ii; i++)
            {
                onj = Instantiate(labelList[0].gameObject);
                label = onj.GetComponent<UILabel>();
                label.transform.parent = nextGradeTable.transform;
                label.transform.localPosition = Vector3.zero;
                label.transform.localScale = Vector3.one;
                labelList.Add(label);
            }
        }
        for (int i = currNum, ii = labelList.Count; i < ii; i++)
        {
            if (nextNum + currNum > i)
            {
                labelList[i].transform.SetParent(nextGradeTable.transform, false);
                labelList[i].text = currModel.nextGradeStr[i - currNum];
            }
            labelList[i].gameObject.SetActive(nextNum + currNum > i);
        }
        nextGradeTable.Reposition();
    }
}
