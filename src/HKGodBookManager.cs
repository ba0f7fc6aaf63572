/*
 * Gets the god book window from HKUIManager and asks its HKGodBookWindow component to set up its
 * ShouJi button.
 */
using UnityEngine;

public class HKGodBookManager : HKSingletonMonoBehaviour<HKGodBookManager>
{
    private void SetGodBookShouJiButton() 
    {
        GameObject showHeroGameObj = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.GodBookWindow, false);
        HKGodBookWindow huodeGodBook = showHeroGameObj.GetComponent<HKGodBookWindow>();
        huodeGodBook.SetShouJiButton();
    }
}
