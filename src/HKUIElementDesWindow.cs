/*
 * Popup describing one sprite. SetData fills the title, name, element icon, description and four
 * ability bars from the sprite info table. Play tweens the panel in from a world position, and
 * OnBackClick tweens it back out, runs the caller's finish action and closes the window. The back
 * button is ignored for half a second after each Play.
 */
using System;
using UnityEngine;

public class HKUIElementDesWindow : HKUIWindowBase
{
    public TweenPosition MyTweenPosition;
    public TweenScale MyTweenScale;

    public UILabel WindowTitle;
    public UISprite SpriteElement;
    public UILabel SpriteName;
    public UILabel SpriteDes;

    public HKUIKeyValueUnit[] PowerGroups;

    private SpriteInfoModel data;

    public Action OnFinish;

    private bool CanBack;

    public override void OnOpen()
    {
        MyTweenPosition.gameObject.SetActive(false);
    }

    public void SetData(int _id, string _windowTitle)
    {
        // Loading the same id again is skipped; a missing entry logs an error and leaves the
        // previous contents on screen.
        if (data != null && data.id == _id) return;

        data = HKSingletonMonoBehaviour<HKSpriteInfoDataManger>.GetInstance().GetSpriteInfoModel(_id);

        if (data == null)
        {
            HKDebug.Error("没有找到精灵信息数据: " + _id, "HKDEBUG");
            return;
        }

        WindowTitle.text = _windowTitle;

        SpriteName.text = data.sprite_name_i18n;

        var element = HKSpriteDefine.GetElmentByPlayerState((HKSpriteDefine.HKPlayerState)data.element_id);
        SpriteElement.spriteName = HKIconDefine.GetIconNameByElement(element);

        SpriteDes.text = data.sprite_info_i18n;
        //都是除以10，不用除以100，服务器需求只有一位小数
        PowerGroups[0].SetData(HKIconDefine.PowerIconDict[1].Name, string.Empty,
            HKIconDefine.PowerIconDict[1].Icon);
        // For example, a remote_ability of 75 sets the bar to 7.5.
        PowerGroups[0].SetProc(data.remote_ability / 10.0f);

        PowerGroups[1].SetData(HKIconDefine.PowerIconDict[2].Name, string.Empty,
            HKIconDefine.PowerIconDict[2].Icon);
        PowerGroups[1].SetProc(data.dodged_ability / 10.0f);

        PowerGroups[2].SetData(HKIconDefine.PowerIconDict[3].Name, string.Empty,
            HKIconDefine.PowerIconDict[3].Icon);
        PowerGroups[2].SetProc(data.hurt_ability / 10.0f);

        PowerGroups[3].SetData(HKIconDefine.PowerIconDict[6].Name, string.Empty,
            HKIconDefine.PowerIconDict[6].Icon);
        PowerGroups[3].SetProc(data.restored_ability/ 10.0f);

    }

    public void Play(Vector3 _fromPos, Action _finishAction)
    {
        MyTweenPosition.transform.position = _fromPos;
        // The object is first placed at the world position so that its local position can serve as
        // the tween's start point.
        MyTweenPosition.from = MyTweenPosition.transform.localPosition;

        // Clears finish callbacks added by an earlier OnBackClick before the tween plays forward
        // again.
        MyTweenPosition.onFinished.Clear();

        MyTweenPosition.gameObject.SetActive(true);

        MyTweenPosition.PlayForward();
        MyTweenScale.PlayForward();

        OnFinish = _finishAction;
        CanBack = false;

        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.5f, () =>
      {
          CanBack = true;
      });
    }

    public void OnBackClick()
    {
        if (!CanBack) return;
        // The finish action runs at the end of the reverse tween and is then cleared before the
        // window closes.
        MyTweenPosition.AddOnFinished(() =>
       {
           if (OnFinish != null)
               OnFinish();

           OnFinish = null;
           HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.ElementDesWindow, true);
       });
        MyTweenPosition.PlayReverse();
        MyTweenScale.PlayReverse();
    }
}
