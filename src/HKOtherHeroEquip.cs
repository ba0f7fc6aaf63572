/*
 * Shows another player's equipment panel: eight slot views, a 3D hero model dressed in that
 * player's gear and, when requested, guild details. Awake maps each slot object to an item
 * position, wires its click to clickEquip and scales HeroCamera from the UI camera's zoom. SetData
 * must be called with the player data before slots or the model are used; it picks and dresses the
 * model, fills each slot, then starts DelayUpdateCloth to redo the dressing and add effects and
 * wings. clickEquip moves the selection marker and forwards the slot's item to OnEquipItemClick;
 * HideSelectSp clears that selection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class HKOtherHeroEquip : MonoBehaviour
{
    public GameObject guileGameObject;

    public UILabel label_OnLineTime;
    public UILabel label_GuildMoney;

    /// <summary>
    /// Maps item position to slot object; Awake fills it and SetData walks it to fill each slot
    /// view.
    /// </summary>
    public Dictionary<short, GameObject> equips = new Dictionary<short, GameObject>();

    public GameObject selectGo;

    public GameObject maozi;
    public GameObject xiongjia;
    public GameObject hushou;

    public GameObject hutui;

    /// <summary>
    /// Raised by clickEquip only for slots that hold an item.
    /// </summary>
    public delegate void OnEquipItemClickDelegate(HKItemDataL _itemData);
    public OnEquipItemClickDelegate OnEquipItemClick;
    public GameObject wuqi;
    public GameObject yaodai;
    public GameObject xianglian;
    public GameObject jiezhi;
    GameObject model_3d;
    HKOtherHeroInfoData data;
    public Camera HeroCamera;
    public GameObject hero_model_1;
    public GameObject hero_model_2;
    public GameObject hero_model_3;
    public EquipWindow3DModelTextureListener modelMoveListener;

    public GameObject equipPanel;

    void Awake()
    {
        equips.Add((short)HKItemDefine.ItemPostion.WEAPON, wuqi);
        equips.Add((short)HKItemDefine.ItemPostion.CHEST_ARMOR, xiongjia);
        equips.Add((short)HKItemDefine.ItemPostion.LEGS_ARMOR, hutui);
        equips.Add((short)HKItemDefine.ItemPostion.WAIST, yaodai);
        equips.Add((short)HKItemDefine.ItemPostion.BRACER, hushou);
        equips.Add((short)HKItemDefine.ItemPostion.HEAD, maozi);
        equips.Add((short)HKItemDefine.ItemPostion.AMULET, xianglian);
        equips.Add((short)HKItemDefine.ItemPostion.FINGER, jiezhi);

        UIEventListener.Get(wuqi).onClick = clickEquip;
        UIEventListener.Get(xiongjia).onClick = clickEquip;
        UIEventListener.Get(hutui).onClick = clickEquip;
        UIEventListener.Get(yaodai).onClick = clickEquip;
        UIEventListener.Get(hushou).onClick = clickEquip;
        UIEventListener.Get(maozi).onClick = clickEquip;
        UIEventListener.Get(xianglian).onClick = clickEquip;
        UIEventListener.Get(jiezhi).onClick = clickEquip;

        selectGo.SetActive(false);

        var cm = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetCameraByLayer("UI");
        if (cm != null)
        {
            // Scales the hero camera by the UI camera's size relative to 1, e.g. a UI size of 1.2
            // gives a delta of 0.2, so a hero size of 5 becomes 5 + 5 * 0.2 = 6.
            float zoomDelta = cm.orthographicSize - 1f;
            HeroCamera.orthographicSize = HeroCamera.orthographicSize + HeroCamera.orthographicSize * zoomDelta;
        }
        HKDebug.Log("初始化装备界面!!!!!", "g", "HKDEBUG");
    }

    void OnEnable()
    {
    }

    public HKEquipViewL currequipView;
    public void clickEquip(GameObject obj)
    {
        HKAudio.Play("Sound_UI_Item_Selected", 1f);
        HKEquipViewL _tempView = obj.GetComponent<HKEquipViewL>();
        // Clicking the already selected slot skips moving the marker but still fires the callback
        // below.
        if (currequipView != _tempView)
        {
            currequipView = _tempView;
            selectGo.SetActive(true);
            selectGo.transform.localPosition = currequipView.transform.localPosition;
        }
        HKItemDataL itemdata = currequipView.data;
        // An empty slot still shows the selection marker, but no callback is raised.
        if (itemdata == null)
        {
            return;
        }

        if (OnEquipItemClick != null)
        {
            OnEquipItemClick(itemdata);
        }
    }

    /// <summary>
    /// 隐藏选中状态
    /// </summary>
    public void HideSelectSp()
    {
        // Clearing currequipView makes the next click on any slot, even the same one, move and
        // show the marker again.
        currequipView = null;
        selectGo.SetActive(false);
    }

    public void SetData(HKOtherHeroInfoData _data)
    {
        gameObject.SetActive(true);
        // All three models are hidden first so that only the one chosen below stays visible.
        hero_model_1.gameObject.SetActive(false);
        hero_model_2.gameObject.SetActive(false);
        hero_model_3.gameObject.SetActive(false);
        data = _data;
        // The guild row is shown only when ShowType is 1, and its labels are filled only in that
        // case.
        guileGameObject.SetActive(data.ShowType == 1);
        if (data.ShowType == 1)//公会状态
        {
            label_GuildMoney.text = string.Format("[7eadb8]个人贡献 : [-][77e8ef]{0}[-]", data.guildMoney);
            var showtime = string.Empty;
            if (data.onLine)
            {
                showtime = "在线";
            }
            else
            {
                // Offline time is bucketed by thresholds of 1, 60 and 24 * 60, labelled as just
                // now, minutes, hours and days.
                if (data.guildOnLineTime < 1)
                {
                    showtime = "刚刚";
                }
                else if (data.guildOnLineTime < 60)
                {
                    showtime = data.guildOnLineTime + "分钟";
                }
                else if (data.guildOnLineTime < 24 * 60)
                {
                    showtime = data.guildOnLineTime / 60 + "小时";
                }
                else
                {
                    showtime = data.guildOnLineTime / 60 / 24 + "天";
                }
            }
            label_OnLineTime.text = string.Format("[7eadb8]最近在线 : [-][77e8ef]{0}[-]", showtime);
        }
        // The player state selects the model: Assassin uses model 2, MoWu uses model 3, and every
        // other state uses model 1.
        if (data.state == HKSpriteDefine.HKPlayerState.Assassin)
        {
            model_3d = hero_model_2;
        }
        else if (data.state == HKSpriteDefine.HKPlayerState.MoWu)
        {
            model_3d = hero_model_3;
        }
        else
        {
            model_3d = hero_model_1;
        }
        modelMoveListener.model_3d = model_3d;
        model_3d.gameObject.SetActive(true);
        // Puts the panel and the model on separate named layers, so they can be rendered apart.
        equipPanel.layer = LayerMask.NameToLayer("UIFront");
        model_3d.layer = LayerMask.NameToLayer("UI3DModel");
        foreach (var item in equips)
        {
            // Each slot view gets the item at its position; setData receives whatever
            // getItemByPostion returns for empty positions.
            HKItemDataL tempData = data.getItemByPostion(item.Key);
            HKEquipViewL _tempView = item.Value.GetComponent<HKEquipViewL>();
            _tempView.setData(tempData, item.Key);
        }
        HKClothManager.ChangeCloth(model_3d, data.getAllViewBodyEquip().ToArray(), data.state);
        // The equip animation is skipped while auto put-on is running.
        if (!HKApplicationDefine.autoPutOnEquip.isAutoPutOnIng)
        {
            playChangeEquipAction();
        }

        // Stopping by name before restarting leaves a single pending refresh when SetData is
        // called again within 0.2 seconds.
        StopCoroutine("DelayUpdateCloth");
        StartCoroutine("DelayUpdateCloth");
    }

    IEnumerator DelayUpdateCloth()
    {
        yield return new WaitForSeconds(0.2f);
        // Wings are hidden first; the last line shows them again only when the player has a
        // FASHION_WING item.
        HKPlayerL.WingShowOrHide(model_3d.transform, -1, false, true);
        HKClothManager.ChangeCloth(model_3d, data.getAllViewBodyEquip().ToArray(), data.state);
        if (!HKApplicationDefine.autoPutOnEquip.isAutoPutOnIng)
        {
            playChangeEquipAction();
        }

        // Equipment effects are added only when a sprite with this hero id exists and is an
        // HKPlayerL.
        var heroSp = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindPlayrById(data.heroId.ToString());
        if (heroSp is HKPlayerL)
        {
            ((HKPlayerL)heroSp).RefershEquipmentFX(model_3d, data.equips.Values.ToList());
        }

        var wingEquip = data.equips.ContainsKey((short)HKItemDefine.ItemPostion.FASHION_WING) ? data.equips[(short)HKItemDefine.ItemPostion.FASHION_WING] : null;
        HKPlayerL.WingShowOrHide(model_3d.transform, wingEquip == null ? 0 : wingEquip.itemModelId, wingEquip != null, true);
    }

    public void playChangeEquipAction()
    {
        // Plays the change-equip state only on models that carry an Animator.
        if (model_3d.GetComponent<Animator>() != null)
        {
            model_3d.GetComponent<Animator>().Play("STATE_OTHER.Siut");
        }
    }
}
