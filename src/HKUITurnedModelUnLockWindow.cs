/*
 * Announces a newly unlocked transformation form. OnOpen closes the transformation window and
 * joystick panel, sets SafeLock and draws from currentData, which must be assigned before the
 * window opens. OnUpdateInfo fills property items only for stats that UpdateInfo accepts, then
 * plays a timed sequence. The title effect plays at 0.2 seconds, items appear from 1.5 seconds and
 * the element effect plays at 2.5 seconds. At 3.5 seconds the element icon appears, SafeLock
 * clears and currentData is dropped. ReturnMenu does nothing until then, while ToTurnedWindow
 * swaps to the transformation window at any time.
 */
using UnityEngine;

public class HKUITurnedModelUnLockWindow : HKUIWindowBase
{
    public UILabel[] TitleUiLabels;
    public UILabel NameUiLabel;

    public HKTurnedPropertyItem[] PropertyItems;

    public UISprite ElementIconUiSprite;

    public ParticleSystem TitleFx;
    public ParticleSystem ElmentFx;

    [HideInInspector]
    public HKTurnedDataBase currentData;

    private bool SafeLock;

    public override void OnOpen()
    {
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.TrunedWindow);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JoyPanel);

        // Set before drawing so that ReturnMenu stays blocked until the 3.5 second callback clears
        // it.
        SafeLock = true;
        OnUpdateInfo();
    }

    public void ReturnMenu()
    {
        if (SafeLock)
        {
            return;
        }
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.TurnedModelOpenWindow);
    }

    public void ToTurnedWindow()
    {
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.TurnedModelOpenWindow);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.TrunedWindow);
    }

    public override void OnUpdateInfo()
    {
        // Because currentData is cleared at the end of the sequence, a later refresh draws nothing
        // until new data is assigned.
        if (currentData == null || IsOpen == false)
        {
            return;
        }

        TitleUiLabels[0].text = "解锁了新的灵魂形态";
        TitleUiLabels[1].text = "永久为主角增加";

        NameUiLabel.text = currentData.name_i18n;
        // i is the next free slot and only advances when UpdateInfo returns true, so if attack is
        // rejected, crit goes into slot 0.
        int i = 0;
        bool addResult = PropertyItems[i].UpdateInfo("攻击力",0, currentData.add_atk,HKIconDefine.Attack_ico);
        if (addResult) { i++; }
        addResult = PropertyItems[i].UpdateInfo("暴击",0, currentData.add_crt,HKIconDefine.Crit_ico);
        if (addResult) { i++; }
        addResult = PropertyItems[i].UpdateInfo("暴伤倍率",0, currentData.add_crt_magnification, HKIconDefine.Crit_magnification_ico);
        if (addResult) { i++; }
        addResult = PropertyItems[i].UpdateInfo("防御力",0, currentData.add_def, HKIconDefine.Defense_ico);
        if (addResult) { i++; }
        addResult = PropertyItems[i].UpdateInfo("生命值",0, currentData.add_hp, HKIconDefine.Hp_ico);
        if (addResult) { i++; }
        addResult = PropertyItems[i].UpdateInfo("暴击抗性",0, currentData.add_crt_resistance, HKIconDefine.Crit_resistance_ico);
        if (addResult) { i++; }
        addResult = PropertyItems[i].UpdateInfo("暴伤抗性",0, currentData.add_crt_magnification_resistance, HKIconDefine.Crit_magnification_reduction_ico);
        if (addResult) { i++; }
        // The element comes from turned_type read as a player state, and it selects the element
        // stat, its name and both icons.
        HKSpriteDefine.HKElementDefine element = HKSpriteDefine.GetElmentByPlayerState((HKSpriteDefine.HKPlayerState)currentData.turned_type);

        addResult = PropertyItems[i].UpdateInfo(HKI18NDefine.ELEMENT_NAMES[element],0, currentData.add_elment_value, HKIconDefine.GetAttributeIconByElement(element));
        if (addResult) { i++; }

        ElementIconUiSprite.spriteName = HKIconDefine.GetIconNameByElement(element);

        // The name stays hidden until the title effect plays.
        NameUiLabel.enabled = false;
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.2f, () =>
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(TitleFx);
            NameUiLabel.enabled = true;
        });

        // Every item is hidden and each filled item is then shown again in turn, 0.2 seconds
        // apart starting at 1.5 seconds; item 3 appears at 2.1 seconds.
        int filledCount = i;
        for(i = 0;i < PropertyItems.Length; i++)
        {
            PropertyItems[i].gameObject.SetActive(false);
            if (i >= filledCount) { continue; }
            // Each iteration takes its own copy, so each delayed callback shows its own item
            // rather than the loop's final index.
            int currentFx = i;
            HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(i*0.2f + 1.5f, () =>
            {
                PropertyItems[currentFx].gameObject.SetActive(true);
                PropertyItems[currentFx].UpgradeFx(0 , true);
            });
        }

        ElementIconUiSprite.enabled = false;
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(2.5f, () =>
        {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(ElmentFx);
        });

        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(3.5f, () =>
        {
            // Unity reports a destroyed component as null, so this covers the case where the
            // sprite is gone before the callback runs.
            if(ElementIconUiSprite != null)
            {
                ElementIconUiSprite.enabled = true;
            }
            SafeLock = false;
            currentData = null;
        });
    }
}
