/*
 * Shows a menu of module entries and marks each one open or locked from module-open data. A click
 * on an open entry is broadcast as event 1133 carrying that entry's module type, and a button
 * switches to the shop, which is set to reopen this window. elementList, elementModuleList and
 * lockLabelList are parallel lists matched by index. The window registers with the guide manager
 * but leaves both guide callbacks empty.
 */
using System.Collections.Generic;

public class HKMiJingTanXianWindow : HKUIWindowBase,HKGuideCommpant
{
    public UIButton back;
    public UIButton btn_Shop;

    /// <summary>
    /// Entries are matched to modules and lock labels by index. RefreshShow walks
    /// elementModuleList, so the other two lists must be at least as long.
    /// </summary>
    public List<UnityEngine.GameObject> elementList;
    public List<HKModuleDefine.moduleType> elementModuleList;
    public List<UILabel> lockLabelList;

    private string currBgm = string.Empty;

	void Start () 
    {
        HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Register(this, gameObject, GetType().FullName);
        EventDelegate.Add(back.onClick, closeWindow);
        for (int i = 0; i < elementList.Count; i++)
        {
            UIEventListener.Get(elementList[i]).onClick = OnElementClick;
        }
        EventDelegate.Add(btn_Shop.onClick, OnBtnClick);
	}

    public override void OnOpen()
    {
        base.OnOpen();
        // If the loading music is playing, it is stopped and the music saved on an earlier open is
        // resumed. Otherwise the current background music is remembered for that case.
        if (HKAudio.IsPlaying("Sound_BGM_Loding_2"))
        {
            HKAudio.Stop("Sound_BGM_Loding_2");
            if (currBgm != null)
                HKAudio.PlayMusic(currBgm);
        }
        else
        {
            currBgm = HKAudio.GetCurrentBGM();
        }
        RefreshShow();
    }
  
    /// <summary>
    /// For each entry, an open module hides its lock label, enables its collider and gets bright
    /// colours. A closed module disables its collider, so clicks never reach OnElementClick, shows
    /// its unlock level and gets dimmed colours.
    /// </summary>
    public void RefreshShow()
    {
        for (int i = 0; i < elementModuleList.Count; i++)
        {
            HKModuleDefine.moduleType var = elementModuleList[i];
            UIWidget[] widgets = elementList[i].GetComponentsInChildren<UIWidget>();
            if (HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(var))
            {
                lockLabelList[i].gameObject.SetActive(false);
                elementList[i].collider2D.enabled = true;
                for (int j = 0; j < widgets.Length; j++)
                {
                    UIWidget temp = widgets[j];
                    if (temp is UILabel)
                        temp.color = new UnityEngine.Color(47f / 255f, 220f / 255f, 214f / 255f);
                    else
                        temp.color = UnityEngine.Color.white;
                }
            }else
            {
                elementList[i].collider2D.enabled = false;
                Table_ModuleOpenModel model = HKSingletonMonoBehaviour<HKModuleOpenManager>.GetInstance().GetModuleOpenDataByModuleId(var);
                // A module with no open data gets unlock level 0 and is shown as "Lv.0".
                int unlockLevel = 0;
                if (model != null)
                {
                    unlockLevel = model.unlock_level;
                }
                // An unlock level of exactly 100 shows a not-open label instead of a level.
                if (unlockLevel != 100)
                {
                    lockLabelList[i].gameObject.SetActive(true);
                    lockLabelList[i].text = string.Format("[7eadb8]Lv.[-][c7e8ef]{0}[-][7eadb8]解锁[-]", unlockLevel);
                }
                else
                {
                    lockLabelList[i].text = "[2fdcd6]未开放[-]";
                }
                for (int j = 0; j < widgets.Length; j++)
                {
                    UIWidget temp = widgets[j];
                    if (temp is UILabel)
                        temp.color = new UnityEngine.Color(94f / 255f, 114f / 255f, 121f / 255f);
                    else
                        temp.color = UnityEngine.Color.black;
                }
            }
        }
    }

    public void closeWindow()
    {
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.TanXianWindow);
    }

    public void OnElementClick(UnityEngine.GameObject gameobj)
    {
        // IndexOf maps the clicked object back to its module type; only objects given this
        // listener in Start call it.
        HKEventSystem.getInstance().broadcastEvent(1133,elementModuleList[elementList.IndexOf(gameobj)]);
    }
    private void OnBtnClick()
    {
        UIButton tempButton = UIButton.current;
        if (tempButton == btn_Shop)
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.TanXianWindow, false);
            // The shop pay type is set before the shop opens, and this adventure window is registered
            // to reopen when the shop closes.
            HKSingletonMonoBehaviour<HKShopManager>.GetInstance().PvpShop_PayType = 3;
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JingJiChangShopWindow, false);
            // The reopen list holds only this window.
            List<HKUIDefine.WindowType> before_openWindowTypes = new List<HKUIDefine.WindowType>();
            before_openWindowTypes.Add(HKUIDefine.WindowType.TanXianWindow);
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddReopenWindow(HKUIDefine.WindowType.JingJiChangShopWindow, before_openWindowTypes, false);
        }
    }

    /// <summary>
    /// Required by HKGuideCommpant; guide steps cause no change in this window.
    /// </summary>
    public void GuideProgress(HKGuideBaseData _baseData)
    {
       
    }

    public void GuideClear()
    {
       
    }
}
