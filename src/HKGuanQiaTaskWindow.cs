/*
 * Task panel for a stage, with a title, a text line and an optional mm:ss timer. On open it clears
 * the panel and moves MoveAnchor under the hero info window's right offset. That only happens if
 * the hero info window exists. HKLifeWithTarget links the moved anchor to this window's transform,
 * and OnClose puts MoveAnchor back under this window.
 */
using UnityEngine;
using System;

public class HKGuanQiaTaskWindow : HKUIWindowBase
{
    public UISprite BackgroundUISprite;
    public UILabel TitleUILabel;
    public UILabel[] InfoUILabels;
    public GameObject MoveAnchor;

    public void SetInfo(string _title,string _info)
    {
        BackgroundUISprite.gameObject.SetActive(true);
        TitleUILabel.text = _title;
        TitleUILabel.gameObject.SetActive(true);
        InfoUILabels[0].text = _info;
        InfoUILabels[0].gameObject.SetActive(true);
        // This overload has no timer, so the second label is hidden.
        InfoUILabels[1].gameObject.SetActive(false);
    }

    public void SetInfo(string _title, string _info, int _time)
    {
        BackgroundUISprite.gameObject.SetActive(true);
        TitleUILabel.text = _title;
        TitleUILabel.gameObject.SetActive(true);
        InfoUILabels[0].text = _info;
        InfoUILabels[0].gameObject.SetActive(true);

        // The seconds are split into minute and second parts, e.g. 125 gives "02:05". Whole hours
        // are not part of the text.
        TimeSpan ts = new TimeSpan(0, 0, _time);
        string time = ts.Minutes.ToString("D2") + ":" + ts.Seconds.ToString("D2");
        InfoUILabels[1].text = time;
        InfoUILabels[1].gameObject.SetActive(true);
    }

    public void ClearInfo()
    {
        BackgroundUISprite.gameObject.SetActive(false);
        InfoUILabels[0].gameObject.SetActive(false);
        InfoUILabels[1].gameObject.SetActive(false);
    }

    public override void OnOpen()
    {
        ClearInfo();
        base.OnOpen();

        SetWindowParant();
    }

    public override void OnClose()
    {
        MoveAnchor.transform.parent = transform;
    }

    void SetWindowParant()
    {
        GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.MainHeroInfo, false);
        if (window != null && MoveAnchor != null)
        {
            // The anchor is placed under the hero info window at a fixed local offset with unit
            // scale so it lines up there.
            MoveAnchor.transform.parent = window.GetComponent<HKHeroInfoWindow>().m_rightOffset;
            MoveAnchor.transform.localScale = Vector3.one;
            MoveAnchor.transform.localPosition = new Vector3(18, 15, 0);
            HKLifeWithTarget target = MoveAnchor.GetComponent<HKLifeWithTarget>();
            if (target == null)
            {
                target = MoveAnchor.AddComponent<HKLifeWithTarget>();
            }
            target.SetTarget(transform, 0, -1,false);
            target.SetActiveWithTarget(true);
        }
    }
}
