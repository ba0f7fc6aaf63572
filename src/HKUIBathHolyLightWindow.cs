/*
 * Window that shows a reward count. While open, its MoveAnchor is moved under the hero info
 * window's right offset, and on close it is returned under this window.
 */
using UnityEngine;

public class HKUIBathHolyLightWindow : HKUIWindowBase
{
    public UILabel value;
    public GameObject MoveAnchor;
    public void OnUpdate(int _currentValue, int _maxValue)
    {
        // Below the cap, e.g. 2 of 5, the numbers and the slash get their own colour tags; at or
        // over the cap, the whole line takes one colour tag.
        if (_currentValue < _maxValue)
        {
            value.text = "[7EADB8]"
                + string.Format("累计获得奖励 {0}{1}/{2} 次",
                "[C7E8EF]" + _currentValue + "[-]",
                "[2FDCD6]", "[-]" + "[C7E8EF]" + _maxValue + "[-]");
            return;
        }
        value.text = "[AA1236]"
            + string.Format("累计获得奖励 {0}{1}/{2} 次",
            _currentValue, string.Empty, _maxValue);
    }

    public override void OnClose()
    {
        MoveAnchor.transform.parent = transform;
    }

    public override void OnOpen()
    {
        // If the window should not show, it closes itself and skips the reparenting.
        if (!HKBathHolyLightEnterEvent.ShowBathHolyWindow())
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.BathHolyLightWindow,true);
            return;
        }
        SetWindowParant();
        if (MoveAnchor != null)
        {
            MoveAnchor.SetActive(true);
        }
    }

    void SetWindowParant()
    {
        GameObject info = HKUIManager.GetInstance().GetWindow(HKUIDefine.WindowType.MainHeroInfo, false);
        // Without the hero info window, the anchor stays where it is.
        if (info != null && MoveAnchor != null)
        {
            MoveAnchor.transform.parent = info.GetComponent<HKHeroInfoWindow>().m_rightOffset;
            MoveAnchor.transform.localPosition = new Vector3(-195, -401, 0);
            HKLifeWithTarget life = MoveAnchor.GetComponent<HKLifeWithTarget>();
            if (life == null)
            {
                // The life component is added only once and then reused; it ties the anchor to
                // this window's transform.
                life = MoveAnchor.AddComponent<HKLifeWithTarget>();
            }
            life.SetTarget(this.transform, 0, -1);
            life.SetActiveWithTarget(true);
        }
    }
}
