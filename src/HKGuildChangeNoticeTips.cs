/*
 * A popup for editing the guild notice. OpenWin loads the stored notice into the input. The change
 * button trims the text and rejects an empty notice: it restores the stored text and shows a
 * message. It sends a change request only when the text differs, then closes.
 */
using UnityEngine;

public class HKGuildChangeNoticeTips : MonoBehaviour
{
    public GameObject closeObj;
    public GameObject closeBGObj;
    public UIButton btnChange;

    public UIInput inputNOtice;

    // Use this for initialization
    void Start()
    {
        EventDelegate.Add(btnChange.onClick, OnBtnClick);

        UIEventListener.Get(closeObj).onClick += OnCloseClick;
        UIEventListener.Get(closeBGObj).onClick += OnCloseClick;
    }

    public void OpenWin()
    {
        SetData();
    }

    void OnCloseClick(GameObject go)
    {
        this.gameObject.SetActive(false);
    }

    void OnBtnClick()
    {
        UIButton click = UIButton.current;
        if (click == btnChange)
        {
            string notice = inputNOtice.value.Trim();
            // The trimmed text is written back so the input shows exactly what would be sent.
            inputNOtice.value = notice;

            if (notice.Length == 0)
            {
                // Puts the stored notice back so the field is not left empty after the rejection.
                SetData();
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("公会公告不能为空", false);
                return;
            }
            if(notice != HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().guildNotice)
            {
                HKRequestManager.getInstance().GuildChangeNotice(notice);
            }
            this.gameObject.SetActive(false);
        }
    }

    void SetData()
    {
        inputNOtice.value = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().guildNotice;
    }
}
