/*
 * Plays the equip or unequip animation for one item and then closes itself. init resets every
 * effect and label, and show starts the run. show parents the item model under equip, shows the
 * hero without whatever sits in that slot, and starts a chain of iTween callbacks. The chain wipes
 * the prelude sprites, spins the model, flies it up, drops it to the slot's anchor height,
 * redresses the hero, counts the power label toward the new value, and closes after a delay. The
 * stages share addPower, type and to_body_postion.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKPutOnOrTakeOffWindow : HKUIWindowBase {
    /// <summary>
    /// Signed power change from show; showCenterEffectStart makes it absolute and updatePower
    /// counts it down to 0.
    /// </summary>
    public int addPower;

    public int eachFrameCount;

    public UISprite prelude_left;
    public UISprite prelude_right;


    public GameObject equip;
    public GameObject equip_bron_effect;
    public GameObject equip_bron_effect_1;
    public GameObject equip_body_effect;
    public GameObject equip_body_effect_1;
    /// <summary>
    /// Local position of the anchor chosen for the slot; only its y is used as the drop height.
    /// </summary>
    public Vector3 to_body_postion;
    /// <summary>
    /// Tells updatePower whether to add or subtract; STOP, kept when addPower is 0, leaves the
    /// power label unchanged.
    /// </summary>
    private OPTIONTYPE type;
    public GameObject hero;

    public UILabel power;
    public UILabel add_power;
    public GameObject power_add_effect;
    public GameObject power_reduce_effect;
    public GameObject power_play_over_effect;

    private int equipPostion;

    /// <summary>
    /// Ease curves read by index, with 0 for the wipe and the spin, 2 for the fly-up and 3 for the
    /// drop.
    /// </summary>
    public iTween.EaseType[] types = new iTween.EaseType[4];

    public float equip_rotating_time = 1.0f;
    public float equip_rotating_value = 1.0f;
    public float right_disappear_time = 1.0f;
    public float left_down_time = 1.0f;

    /// <summary>
    /// Saved in OnOpen so OnClose reopens the equipment window only when it was open before.
    /// </summary>
    private bool equipWindowIsOpen;

    /// <summary>
    /// Anchors picked by getEquip_position, and read only for their local y.
    /// </summary>
    public GameObject[] model_point = new GameObject[3];

    private void Start() {
        // The prelude sprites are moved under the front 2D UI root, found by its hierarchy path.
        GameObject root = GameObject.Find("/HKUI Root_Front(2D)");
        prelude_right.transform.parent = root.transform;
        prelude_left.transform.parent = root.transform;
    }

    public override void OnOpen() {
        //出入饰界面其实是HKWareHouseWindow装备的一个面板
        //但是打开出入饰界面的时候会出现穿戴到角色没有显示的BUG
        //因为穿装备是直接修改角色装备栏来实现的，但是由于HKWareHouseWindow界面打开着导致穿装备动画还没开始播放又修改角色装备栏
        //所以根本原因就是因为同时打开两个穿装备来界面导致的
        //于是就拿到打开出入饰界面底层界面装备界面的引用
        //调用装备界面关闭，然后出入饰界面OnClose的时候调用HKUIManager的关闭界面方式来打开装备界面
        GameObject equipWindowObj = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.EquipWindow);
        equipWindowIsOpen = equipWindowObj.active;
        if(equipWindowIsOpen) {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.EquipWindow, true);
        }
    }

    public override void OnClose() {
        if(equipWindowIsOpen) {
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.EquipWindow);
        }
    }

    /// <summary>
    /// Resets every visual to its hidden, start state, with the model at local (0,3,0), and must
    /// run before show, which resets none of it.
    /// </summary>
    public void init() {
        equip_bron_effect.gameObject.active = false;
        equip_bron_effect_1.gameObject.active = false;
        equip_body_effect.gameObject.active = false;
        equip_body_effect_1.gameObject.active = false;

        power_add_effect.gameObject.active = false;
        power_reduce_effect.gameObject.active = false;

        equip.gameObject.active = false;
        power_play_over_effect.gameObject.active = false;

        equip.transform.localPosition = new Vector3(0, 3, 0);

        add_power.text = "0";
        power.text = "0";
        type = OPTIONTYPE.STOP;

        prelude_right.fillAmount = 1;
        prelude_left.fillAmount = 1;

        prelude_right.gameObject.active = false;
        prelude_left.gameObject.active = false;
        to_body_postion = Vector3.zero;

        equipPostion = 0;
        HKDebug.Log("test init");
    }

    public void show(int addPower, int roleCurrPower, GameObject obj, short equip_postion) {
        equip.gameObject.active = true;
        setEquipModel(obj, equip_postion);
        power.text = roleCurrPower.ToString();
        add_power.text = addPower.ToString();
        this.addPower = addPower;

        prelude_right.gameObject.active = true;
        prelude_left.gameObject.active = true;

        to_body_postion = getEquip_position(equip_postion).transform.localPosition;
        equipPostion = equip_postion;

        initEquipView(equip_postion);

        // Shrinks both prelude fills from 1 to 0 over 0.5 s through preludeValue, and then calls
        // showRightEffectStart.
        iTween.ValueTo(gameObject, iTween.Hash("from", 1.0f, "to", 0.0f, "time", 0.5f, "oncomplete", "showRightEffectStart", "easeType", types[0], "onupdate", "preludeValue"));
    }

    public void preludeValue(float f) {
        prelude_left.fillAmount = f;
        prelude_right.fillAmount = f;
    }

    /// <summary>
    /// Dresses the hero in the current body equipment minus the first item in this slot; with no
    /// such item, Remove(null) finds nothing and the list is unchanged.
    /// </summary>
    public void initEquipView(short equip_postion) {
        List<HKItemDataBase> items = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getAllViewBodyEquip();
        HKItemDataBase destroyEquip = null;
        foreach(HKItemDataBase item in items) {
            if(item.equipment_position == equip_postion) {
                destroyEquip = item;
                break;
            }
        }
        items.Remove(destroyEquip);
        //这里相当于显示要卸载的装备,也就是装在身上的装备
        HKClothManager.ChangeCloth(hero, items.ToArray(), (HKSpriteDefine.HKPlayerState)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.occupation);
    }

    public void showRightEffectStart() {
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", equip_rotating_value, "time", equip_rotating_time, "oncomplete", "showRightEffectEnd", "easeType", types[0], "onupdate", "equipRotating"));
    }

    public void equipRotating(float p) {
        equip.transform.localEulerAngles = new Vector3(0, p, 0);
    }

    private void showRightEffectEnd() {
        HKAudio.Play("Sound_UI_EquipFly");
        // The tween runs on equip, so oncompletetarget sends the completion callback to this
        // window, which declares showLeftEffectStart.
        iTween.MoveBy(equip, iTween.Hash("y", 5, "time", right_disappear_time, "easeType", types[2], "oncomplete", "showLeftEffectStart", "oncompletetarget", gameObject));
    }

    private void showLeftEffectStart() {
        // Moves the model to x = -9, then drops it by the y gap to the anchor; e.g. from local y 8
        // to an anchor at y 1 the move is -7.
        Vector3 vector = equip.transform.localPosition;
        vector.x = -9;
        equip.transform.localPosition = vector;

        equip_body_effect.gameObject.active = true;

        //直接修改x值没有效果，所以这里采用移动的方式设置到指定的位置
        float distance = to_body_postion.y - equip.transform.localPosition.y;

        HKAudio.Play("Sound_UI_EquipFx");
        iTween.MoveBy(equip, iTween.Hash("y", distance, "time", left_down_time, "easeType", types[3], "oncomplete", "showLeftEffectEnd", "oncompletetarget", gameObject));
    }

    /// <summary>
    /// Places the landing effect at the anchor height, picks ADD or REDUCTION from the sign of
    /// addPower, hides the model and redresses the hero with the full current equipment.
    /// </summary>
    private void showLeftEffectEnd() {
        Vector3 vector = equip_body_effect_1.transform.localPosition;
        vector.y = to_body_postion.y;
        equip_body_effect_1.transform.localPosition = vector;

        equip_body_effect_1.gameObject.active = true;

        if(addPower > 0) {
            power_add_effect.gameObject.active = true;
            type = OPTIONTYPE.ADD;
        } else if(addPower < 0) {
            power_reduce_effect.gameObject.active = true;
            type = OPTIONTYPE.REDUCTION;
        }
        equip.active = false;

        List<HKItemDataBase> items = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getAllViewBodyEquip();
        //这里相当于刷新一边装备状态
        HKClothManager.ChangeCloth(hero, items.ToArray(), (HKSpriteDefine.HKPlayerState)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.occupation);

        showCenterEffectStart();
    }

    private void showCenterEffectStart() {
        // Integer division, so 150 gives 2, and 30 gives 0, which becomes 1 below.
        eachFrameCount = Mathf.Abs(addPower / 60);

        if(eachFrameCount == 0) {
            eachFrameCount = 1;
        }
        // The tween counts a positive amount down to 0; the direction now lives only in type.
        addPower = Mathf.Abs(addPower);
        // Linear over 2.5 s, calling updatePower each update and showCenterEffectEnd at the end.
        iTween.ValueTo(gameObject, iTween.Hash("from", addPower, "to", 0.0f, "time", 2.5f, "oncomplete", "showCenterEffectEnd", "easeType", iTween.EaseType.linear, "onupdate", "updatePower"));
        HKAudio.Play("Sound_UI_NumRock_2");
    }

    /// <summary>
    /// Turns each tween value into the whole-number step since the last update: with addPower 150
    /// and f 142.7, g is 142, so the step is 8, power moves by 8, and addPower and add_power both
    /// become 142.
    /// </summary>
    private void updatePower(float f) {
        int g = (int)f;
        int power_s = addPower - g;

        addPower = addPower - power_s;

        // Steps of 0 leave both labels untouched.
        if(power_s == 0) return;

        if(type == OPTIONTYPE.REDUCTION) {
            // Reads the running total back from the label, which show filled with an integer.
            power.text = (int.Parse(power.text) - power_s).ToString();
        } else if(type == OPTIONTYPE.ADD) {
            power.text = (int.Parse(power.text) + power_s).ToString();
        }
        add_power.text = addPower.ToString();
    }

    private void showCenterEffectEnd() {
        power_play_over_effect.gameObject.active = true;

        // Leaves the finishing effect on screen for 1.5 s before closing.
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1.5f, () => {
            closeWindow();
        });
    }

    /// <summary>
    /// Slots 1 and 8 map to model_point[1], slots 2, 6 and 7 to model_point[0], and every other
    /// slot to model_point[2].
    /// </summary>
    private GameObject getEquip_position(short equipment_position) {
        if(equipment_position == 1 || equipment_position == 8) {
            return model_point[1];
        }
        else if(equipment_position == 2 || equipment_position == 6 || equipment_position == 7) {
            return model_point[0];
        }
        else {
            return model_point[2];
        }
    }

    public void closeWindow() {

        //这里回收装备里面的模型。（为什么要把装备里面的模型回收呢？因为我为了让穿装备的时候显示30级的模型，
        //所以隐藏了装备背包里面的玩家）
        for(int i = 0; i < equip.transform.childCount; i++) {
            // Unity defers Destroy to the end of the frame, so childCount stays the same and index
            // i stays valid while the loop runs.
            Destroy(equip.transform.GetChild(i).gameObject, 0.0f);
        }

        //销毁动画组件
        Component component1 = gameObject.GetComponent("iTween");
        if(component1 != null) {
            Destroy(component1, 0.0f);
        }
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(gameObject.GetComponent<HKUIWindow>().windowType, true);
    }

    private void setEquipModel(GameObject obj, short equipment_position) {
        // The layer is set on obj itself, matching equip; its children keep their own layers.
        obj.gameObject.layer = equip.gameObject.layer;

        obj.transform.parent = equip.transform;
        obj.transform.localPosition = Vector3.zero;

        // Slot 1 gets an extra 0.5 x offset and a zero rotation; other slots stay at the parent's
        // origin.
        if(equipment_position == 1) {
            obj.transform.localPosition = new Vector3(0.5f, 0.0f, 0.0f);
            obj.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
        }
    }
}
