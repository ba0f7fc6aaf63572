/*
 * Shows an in-game ad window built from the static data field: a title, a background texture and a
 * 3D model placed under one of several roots. OnOpen bans the JoyPanel and fills the view.
 * OnUpdateInfo defers model creation through a zero-delay call, then builds a mercenary, monster
 * or player model from data, moves it onto the sprite layer, and places it using data's offset and
 * scale. Missing data or a failed model closes the window. OnClose removes the model and, after
 * 0.1 s, lifts the JoyPanel ban and reopens the panel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 游戏内广告界面
/// </summary>
public class HKUIInnerAdWndow : HKUIWindowBase {
    /// <summary>
    /// Static, so it must be set before the window opens; it is read on every open and update, and
    /// null makes the window close itself.
    /// </summary>
    public static HKInnerAdDefine.InnerAdData data = null;
    public UILabel TitleUilabel;
    public UITexture BackTexture;
    public GameObject[] ModelRoot;

    [HideInInspector]
    public HKSpriteL showObj = null;
    public Camera modelCamera;

    void Awake() {
        Camera uiCamera = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetCameraByLayer(HKConstDefine.LayerDefine.UI);
        if(uiCamera != null) {
            // Scales the model camera by the UI camera's size, since size*(1+diff) equals
            // size*uiSize; a UI size of 1.2 turns a model size of 2 into 2.4.
            float diff = uiCamera.orthographicSize - 1;
            modelCamera.orthographicSize = modelCamera.orthographicSize + modelCamera.orthographicSize * diff;
        }
    }

    public override void OnOpen() {
        if (data == null) {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.InnerAdWindow);
            return;
        }
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddBanWindow(HKUIDefine.WindowType.JoyPanel);
        OnUpdateInfo();
    }

    public override void OnUpdateInfo() {
        if (data == null) {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.InnerAdWindow);
            return;
        }
        TitleUilabel.text = data.title;

        BackTexture.mainTexture = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetNormalTexture(data.backgroundName);

        // modelPosion is one-based: 1 selects ModelRoot[0].
        GameObject root = ModelRoot[(int)data.modelPosion - 1];
        // Captured so that the deferred callback can test whether this object was destroyed before
        // the callback runs.
        GameObject _gameObject = gameObject;

        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0, delegate() {
            if(_gameObject == null) {
                return;
            }
            showObj = getModel();
            if(showObj == null) {
                HKDebug.Error("广告页面错误", HKDebug.HKDEBUG);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.InnerAdWindow);
                return;
            }
            List<Transform> list = HKFindTools.GetAllChildren(showObj.transform);
            // Every child, not just the root, is moved to the sprite layer so that the whole model
            // draws on that layer.
            foreach(Transform ll in list) {
                ll.gameObject.layer = LayerMask.NameToLayer(HKConstDefine.LayerDefine.HKSpriteLayer);
            }

            showObj.enabled=false;

            float[] off = new float[3];
            // The offset is three '#'-separated floats, so "1#2.5#0" gives (1, 2.5, 0); a wrong
            // count or any unparsable part gives (0, 0, 0).
            string[] vv = data.modelOffset.Split(new char[] { '#' });
            if(vv.Length != 3) {
                HKDebug.Error("广告页面模型坐标偏移错误：" + data.modelOffset, HKDebug.HKDEBUG);
                off[0] = 0;
                off[1] = 0;
                off[2] = 0;
            } else {
                for(int i = 0; i < 3; i++) {
                    if(!float.TryParse(vv[i], out off[i])) {
                        HKDebug.Error("广告页面模型坐标偏移错误：" + data.modelOffset, HKDebug.HKDEBUG);
                        off[0] = 0;
                        off[1] = 0;
                        off[2] = 0;
                        break;
                    }
                }
            }


            showObj.transform.parent = root.transform;
            showObj.transform.localPosition = new Vector3(off[0], off[1], off[2]);
            showObj.transform.localEulerAngles = Vector3.zero;
            // One value scales all three axes.
            showObj.transform.localScale = new Vector3(data.modelScale, data.modelScale, data.modelScale);
            // The GetComponent result is used directly, so the model must carry a
            // CharacterController.
            showObj.GetComponent<CharacterController>().enabled = false;
        });
    }

    public void CloseWindow() {
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.InnerAdWindow);
    }

    static HKToolsUtil.DelayExecuteHandle byt;

    public override void OnClose() {

        HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().ShowRecommendWin(HKUIDefine.WindowType.InnerAdWindow);
        if (showObj != null) {
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().RemoveSpriteL(showObj, true);
        }
        base.OnClose();
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(
            0.1f, delegate() {
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.JoyPanel);
                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.JoyPanel);
            });
    }

    private HKSpriteL getModel() {
        // Any other model type yields null, which OnUpdateInfo treats as an error and answers by
        // closing the window.
        switch (data.modelType) {
            case HKInnerAdDefine.ModelType.Mercen:
                return getMercen();
            case HKInnerAdDefine.ModelType.Monster:
                return getMonster();
            case HKInnerAdDefine.ModelType.Player:
                return getPlayer();
        }
        return null;
    }

    private HKSpriteL getMercen() {
        int mercenId;
        // For mercenaries, modelParams holds the id as a plain integer.
        if (!int.TryParse(data.modelParams, out mercenId)) {
            HKDebug.Error("广告界面佣兵参数错误：" + data.modelParams, HKDebug.HKDEBUG);
            return null;
        }
        HKMercenL mercenl = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddMercenToUI(mercenId, 1, HKConstDefine.LayerDefine.UI);
        if (mercenl == null) {
            HKDebug.Error("广告界面不存在的佣兵:" + data.modelParams, HKDebug.HKDEBUG);
        }
        return mercenl;
    }

    private HKSpriteL getMonster() {
        int monsterId;
        if (!int.TryParse(data.modelParams, out monsterId)) {
            HKDebug.Error("广告界面怪物参数错误：" + data.modelParams, HKDebug.HKDEBUG);
            return null;
        }

        // The monster is spawned at the origin, and OnUpdateInfo then reparents and places it.
        HKSpriteMonsterL monsterL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddMonsterEnterMap(monsterId, Vector3.zero, Vector3.zero, -1, true);
        if (monsterL == null) {
            HKDebug.Error("广告界面不存在的怪物：" + data.modelParams, HKDebug.HKDEBUG);
        }
        return monsterL;
    }

    private HKSpriteL getPlayer() {
        HKHeroL heroL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        // The hero's data is cloned so that the UI copy's name and id can be changed without
        // touching the hero.
        HKSpriteData herData = heroL.Data.HKClone();

        if (herData != null) {
            herData.m_name_i18n = heroL.name + "_UI";
            herData.occupation = heroL.Data.occupation;
            herData.id = UnityEngine.Random.Range(-10000, -20000);
        }

        HKPlayerL playerL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddPlayerEnterMap(herData, Vector3.zero, false, false);

        // modelParams must hold exactly nine ';'-separated entries of the form equipId#occupation,
        // such as "1001#2"; any malformed entry makes this return null.
        string[] vv = data.modelParams.Split(new char[] { ';' });
        if (vv.Length != 9) {
            HKDebug.Error("广告界面装备参数错误：" + data.modelParams, HKDebug.HKDEBUG);
            return null;
        }

        List<HKItemDataBase> list = new List<HKItemDataBase>();
        HKItemDataBase wingsItem = null;
        for (int i = 0; i < vv.Length; i++) {
            string[] vv2 = vv[i].Split(new char[] { '#' });
            if (vv2.Length != 2) {
                HKDebug.Error("广告界面装备参数错误：" + data.modelParams, HKDebug.HKDEBUG);
                return null;
            }

            int cloth;
            if (!int.TryParse(vv2[1], out cloth)) {
                HKDebug.Error("广告界面装备参数错误：" + data.modelParams, HKDebug.HKDEBUG);
                return null;
            }
            int equipId;
            if (!int.TryParse(vv2[0], out equipId)) {
                HKDebug.Error("广告界面装备参数错误：" + data.modelParams, HKDebug.HKDEBUG);
                return null;
            }

            // Only entries for the player's occupation are applied; the other entries are only
            // checked for format.
            if (cloth == playerL.Data.occupation) {
                HKItemDataBase itemData = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(equipId);
                if (itemData == null) {
                    HKDebug.Error("广告界面装备参数错误：" + data.modelParams, HKDebug.HKDEBUG);
                    return null;
                }
                // Wings are kept aside for WingShowOrHide, a coat expands into its set of items,
                // and anything else is worn as it is; if two wing entries match, the later one
                // wins.
                if (itemData.equipment_position == (int)HKItemDefine.ItemPostion.FASHION_WING) {
                    wingsItem = itemData;
                } else if (itemData.equipment_position == (int)HKItemDefine.ItemPostion.FASHION_COAT) {
                    list.AddRange(HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().getItemsByFashionCoat(itemData));
                } else {
                    list.Add(itemData);
                }
            }
        }

        // The occupation is cast to the player state enum that ChangeCloth expects.
        HKClothManager.ChangeCloth(playerL.gameObject, list.ToArray(), (HKSpriteDefine.HKPlayerState)playerL.Data.occupation);
        // Wings are shown only when the params include a wings item for the hero's occupation.
        if (wingsItem != null) {
            HKPlayerL.WingShowOrHide(playerL.transform, wingsItem.id, true, true);
        }
        return playerL;
    }
}
