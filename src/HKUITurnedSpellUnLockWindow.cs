/*
 * Shows a spell-unlock popup. SetData fills the title, name and icon and blocks Return, then a 2
 * second delayed callback allows Return to hide the popup.
 */
using UnityEngine;

public class HKUITurnedSpellUnLockWindow : MonoBehaviour {

    //@ 标题
    public UILabel TitleUiLabel;

    //@ 法术名字
    public UILabel NameUiLabel;

    //@ 图片
    public UISprite IconUiSprite;

    private bool CanReutrn;

    //赋值
    public void SetData(string _title , string _name , string _iconName)
    {
        this.TitleUiLabel.text = _title;
        this.NameUiLabel.text = _name;
        this.IconUiSprite.spriteName = _iconName;
        CanReutrn = false;
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(2f, () =>
        {
            CanReutrn = true;
        });
    }

    //返回
    public void Return()
    {
        if (CanReutrn == true)
        {
            base.gameObject.SetActive(false);
        }
    }
}
