/*
 * A left-side tab that shows one player state's element icon and has three looks: locked or
 * unlocked-but-empty (a text label and a faint grey icon), normal (the grey icon at full alpha)
 * and selected (the coloured icon). The static current field is shared by every instance and holds
 * the last selected tab, so ToSelected can restore that tab before marking itself. Init has to run
 * first, because it sets both icon sprite names from the element that matches the state.
 */
using UnityEngine;
public class HKUITurnedWindowLeftToggle : MonoBehaviour
{
    [HideInInspector]
    public UIToggle Toggle;
    /// <summary>
    /// MyIndex and Toggle are assigned here but are not read anywhere in this class.
    /// </summary>
    public int MyIndex;
    public UISprite Icon;
    public UISprite LockIcon;
    public UILabel LockLabel;
    public UISprite LockCircle;
    public UISprite RedPoint;
    [HideInInspector]
    public bool isLock;
    [HideInInspector]
    public HKSpriteDefine.HKPlayerState occ = HKSpriteDefine.HKPlayerState.None;
    /// <summary>
    /// Shared by every instance; null until a tab is first selected.
    /// </summary>
    public static HKUITurnedWindowLeftToggle current;
    private void Start()
    {
        Toggle = gameObject.GetComponent<UIToggle>();
    }
    public void Init(HKSpriteDefine.HKPlayerState _state)
    {
        occ = _state;
        HKSpriteDefine.HKElementDefine element = HKSpriteDefine.GetElmentByPlayerState(_state);
        Icon.spriteName =  HKIconDefine.GetIconNameByElement(element);
        LockIcon.spriteName = HKIconDefine.GetGrayIconNameByElment(element);
        // The grey icon starts hidden until ToNormal shows it.
        LockIcon.enabled = false;
    }
    public void ToLock()
    {
        HKDebug.LogMagenta(gameObject.name + "到锁定状态");
        isLock = true;
        Icon.enabled = false;
        LockLabel.text ="未解锁";
        LockLabel.enabled = true;
        LockIcon.enabled = false;
        Color c = LockIcon.color;
        // 51/255 is an alpha of 0.2, which makes the grey icon faint.
        c.a = 51/255f;
        LockIcon.color =  c;
        RedPoint.enabled = false;
    }
    public void ToUnLock()
    {
        HKDebug.LogMagenta(gameObject.name + "到解锁但没元素状态");
        // isLock is also set to true here, so ToSelected treats an unlocked but empty tab the same
        // way as a locked one and only shows its circle.
        isLock = true;
        Icon.enabled = false;
        LockLabel.text = "已解锁";
        LockLabel.enabled = true;
        LockIcon.enabled = false;
        Color c = LockIcon.color;
        c.a = 51 / 255f;
        LockIcon.color = c;
        RedPoint.enabled = false;
    }
    public void ToSelected()
    {
        HKDebug.LogBlue(gameObject.name + "到选择状态");
        if (current != null)
        {
            // The previous tab returns to normal if it is not locked; if it is locked, only its
            // selection circle is turned off, so its label stays visible.
            if (current.isLock == false)
            {
                current.ToNormal();
            }
            else
            {
                current.LockCircle.enabled = false;
            }
        }
        if (isLock == false)
        {
                Icon.enabled = true;
                LockLabel.enabled = false;
                LockIcon.enabled = false;
                LockCircle.enabled = false;
        }
        else
        {
            LockCircle.enabled = true;
        }
     
        // The new tab becomes current even when it is locked.
        current = this;
    }
    public void ToNormal()
    {
        HKDebug.Log(gameObject.name + "到普通状态", "g");
        Icon.enabled = false;
        LockLabel.enabled = false;
        LockIcon.enabled = true;
        // Clearing isLock here lets ToSelected show the coloured icon later.
        isLock = false;
        Color c = LockIcon.color;
        c.a = 1f;
        LockIcon.color = c;
    }
}
