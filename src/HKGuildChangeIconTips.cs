/*
 * A popup for choosing a guild icon from a row of toggles. Start renames each toggle to its index
 * so GetIconSelect can parse the index back from the name. OpenWin ticks the toggle for the
 * guild's current icon. The change button sends a request only when the chosen icon differs from
 * the current one, then closes the popup.
 */
using UnityEngine;

public class HKGuildChangeIconTips : MonoBehaviour
{
    public GameObject closeObj;
    public GameObject closeBGObj;
    public UIButton btnChange;

    public UIToggle[] toggleIcon;

    // Use this for initialization
    void Start()
    {
        EventDelegate.Add(btnChange.onClick, OnBtnClick);

        UIEventListener.Get(closeObj).onClick += OnCloseClick;
        UIEventListener.Get(closeBGObj).onClick += OnCloseClick;

        for(int i = 0; i < toggleIcon.Length; i++)
        {
            // The toggle name is the only link from toggle to icon index; GetIconSelect reads it
            // back with int.Parse.
            toggleIcon[i].name = i.ToString();
        }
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
            int selectIcon = GetIconSelect();

            // If the selection is unchanged, the popup closes without sending a request.
            if (selectIcon != HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().icon)
            {
                HKRequestManager.getInstance().GuildChangeIcon(selectIcon);
            }
            this.gameObject.SetActive(false);
        }
    }

    void SetData()
    {
        for(int i = 0; i < toggleIcon.Length; i++)
        {
            // Only the matching toggle is set to true; the others are not touched here.
            if(i == HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().icon)
            {
                toggleIcon[i].value = true;
            }
        }
    }

    int GetIconSelect()
    {
        for(int i = 0; i < toggleIcon.Length; i++)
        {
            if (toggleIcon[i].value)
            {
                return int.Parse(toggleIcon[i].name);
            }
        }
        // Returns 0 when no toggle is ticked.
        return 0;
    }
}
