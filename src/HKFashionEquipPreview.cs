/*
 * Shows a 3D model of the hero wearing shop fashion items over the hero's own gear. init picks the
 * model for the hero's player state, reads the equipped item of each slot, copies the hero's own
 * fashion weapon, coat and wing into the three preview fields, and dresses the model.
 * OnFashionToggleChange then points one of those fields at the toggled shop item or back at the
 * hero's own item. InstallEquipAndRefreshAvatar rebuilds equipList from those fields plus the
 * recorded kind-10 items and dresses the model 0.2 s later. init must run first, because it sets
 * model_3d and equipList and fills normalBodyEquipList.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

#region preview avatar on the hero
/// <summary>
/// avatar preview
/// </summary>
public class HKFashionEquipPreview : MonoBehaviour
{
	public UIButton resetBtn;
    public EquipWindow3DModelTextureListener modelMoveListener;

    public Camera HeroCamera;
    //default role model
    public GameObject hero_model_1;
    public GameObject hero_model_2;
    public GameObject hero_model_3;
    //cur role model
    GameObject model_3d;

    //to avatar
	HKItemDataBase fashionWeapon;
    /// <summary>
    /// Each toggle field holds the shop toggle whose item fills the matching preview field, so that
    /// checking another toggle for the same slot can uncheck it. It is null while that slot shows
    /// the hero's own item.
    /// </summary>
    UIToggle weaponToggle;
	HKItemDataBase fashionCoat;
    UIToggle coatToggle;
    HKItemDataBase fashionWing;
    UIToggle wingToggle;

    //-----------------------------------------------Replace normal equip preview
    List<int> equipKeyList;
    //hero all normal equip
    List<HKItemDataBase> normalBodyEquipList;
    //is replaced normal with fashion equips
    List<HKItemDataBase> equipList;

    /// <summary>
    /// Starts true, so OnFashionToggleChange ignores every toggle event until other code sets it to
    /// false.
    /// </summary>
    [HideInInspector]
    public bool toggleEventDisable = true;
    
	void Awake()
	{
        // Slot positions in the order GetAllBudyEquipsAndInstallNormalEquip reads them, which is
        // also the order their items enter equipList. Slots 9, 10 and 11 are checked there against
        // the hero's FashionWeapon, FashionCoat and FashionWing.
        equipKeyList = new List<int>();
        equipKeyList.Add(1);
        equipKeyList.Add(2);
        equipKeyList.Add(4);
        equipKeyList.Add(3);
        equipKeyList.Add(5);
        equipKeyList.Add(6);
        equipKeyList.Add(7);
        equipKeyList.Add(8);
        equipKeyList.Add(9);
        equipKeyList.Add(10);
        equipKeyList.Add(11);
        //-----------------------------------------------
        //Reset
        EventDelegate.Add(resetBtn.onClick, ResetAvatar);

        // Scales the hero camera by the UI camera's orthographic size, because size + size * (ui -
        // 1) equals size * ui. For example, a UI size of 1.5 turns a hero size of 2 into 2 + 2 *
        // 0.5 = 3. Without a UI camera the size is left as set.
        Camera uiCamera = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetCameraByLayer("UI");
        if (uiCamera != null)
        {
            float dis = uiCamera.orthographicSize - 1;
            HeroCamera.orthographicSize = HeroCamera.orthographicSize + HeroCamera.orthographicSize * dis;
        }
	}

    /// <summary>
    /// Set preview model
    /// </summary>
	public void init()
	{
        if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.playerState == HKSpriteDefine.HKPlayerState.Assassin)
        {
            model_3d = hero_model_2;
        }
        else if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.playerState == HKSpriteDefine.HKPlayerState.MoWu)
        {
            model_3d = hero_model_3;
        }
        else
        {
            model_3d = hero_model_1;
        }
        
        modelMoveListener.model_3d = model_3d;

        //hide other default model
        if (hero_model_1 != model_3d)
        {
            // The default models that were not chosen are switched off, so only model_3d is
            // visible.
            if(hero_model_1.gameObject.activeSelf) hero_model_1.gameObject.SetActive(false);
        }
        if (hero_model_2 != model_3d)
        {
            if(hero_model_2.gameObject.activeSelf) hero_model_2.gameObject.SetActive(false);
        }
        if (hero_model_3 != model_3d)
        {
            if(hero_model_3.gameObject.activeSelf) hero_model_3.gameObject.SetActive(false);
        }
        if (model_3d != null && !model_3d.activeSelf) model_3d.gameObject.SetActive(true);
        //---------------------------
        model_3d.layer = LayerMask.NameToLayer("UI3DModel");
        // With isInit true this call also copies the hero's own fashion items into fashionWeapon,
        // fashionCoat and fashionWing, which drops any earlier shop preview. ReplaceFashionEquip
        // takes the list by ref, so it can change the list or swap in a new one before equipList
        // copies it.
        List<HKItemDataBase> ui = GetAllBudyEquipsAndInstallNormalEquip(true);
        HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().ReplaceFashionEquip(ref ui);
        equipList = new List<HKItemDataBase>(ui);

        // When the panel is inactive the model is not dressed now, and equipList is kept for a
        // later refresh. Stopping the named coroutine first keeps a pending delayed update from
        // running after this immediate one.
        if (!gameObject.activeInHierarchy) return;
        StopCoroutine("DelayUpdateCloth");
        UpdateCloth();
    }

    /// <summary>
    /// Get all coat, and install
    /// </summary>
    /// <param name="isInit"></param>
    /// <returns></returns>
    private List<HKItemDataBase> GetAllBudyEquipsAndInstallNormalEquip(bool isInit)
    {
        // Returns the item at each slot in equipKeyList. Slots 9, 10 and 11 are skipped unless the
        // hero owns a fashion item for them. With isInit true the hero's fashion models are also
        // written into the preview fields. normalBodyEquipList is rebuilt from empty on each call
        // and holds only returned items of kind 10.
        List<HKItemDataBase> equips = new List<HKItemDataBase>();

        HKItemDataL item;
        if (normalBodyEquipList == null)
        {
            normalBodyEquipList = new List<HKItemDataBase>();
        }
        normalBodyEquipList.Clear();

        HKHeroL hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        for (int j = 0; j < equipKeyList.Count; j++)
        {
            item = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getItemByPostion(equipKeyList[j]);
            if (isInit)
            {
                if (equipKeyList[j] == 9)
                {
                    fashionWeapon = hero.FashionWeapon == null ? null : hero.FashionWeapon.itemModel;
                    if (fashionWeapon == null) continue;
                }
                else if (equipKeyList[j] == 10)
                {
                    fashionCoat = hero.FashionCoat == null ? null : hero.FashionCoat.itemModel;
                    if (fashionCoat == null) continue;
                }
                else if (equipKeyList[j] == 11)
                {
                    fashionWing = hero.FashionWing == null ? null : hero.FashionWing.itemModel;
                    if (fashionWing == null) continue;
                }
            }
            else
            {
                if (equipKeyList[j] == 9)
                {
                    if (hero.FashionWeapon == null) continue;
                }
                else if (equipKeyList[j] == 10)
                {
                    if (hero.FashionCoat == null) continue;
                }
                else if (equipKeyList[j] == 11)
                {
                    if (hero.FashionWing == null) continue;
                }
            }
            // An empty slot is skipped only after the fashion checks, so with isInit true a
            // preview field is still set even when getItemByPostion finds nothing at that slot.
            if (item == null) continue;
            
            equips.Add(item.itemModel);
            //record normal coat
            if (item.itemModel.kind == 10)
            {
                normalBodyEquipList.Add(item.itemModel);
            }
        }
        return equips;
    }

    /// <summary>
    /// Only unchecks the checked preview toggles; the preview fields and the model are not touched
    /// here. The avatar reverts only through the toggle change handling, where the unchecked branch
    /// of OnFashionToggleChange restores the hero's own item.
    /// </summary>
    public void ResetAvatar()
    {
        //If has on
        if(weaponToggle != null && weaponToggle.value)
        {
            weaponToggle.value = false;
        }
        if(coatToggle != null && coatToggle.value)
        {
            coatToggle.value = false;
        }
        if(wingToggle != null && wingToggle.value)
        {
            wingToggle.value = false;
        }
    }

    /// <summary>
    /// Fashion toggle change, Re-preview avatar
    /// </summary>
    /// <param name="item"></param>
    public void OnFashionToggleChange(HKShopItem _item)
    {
        if (toggleEventDisable)
        {
            return;
        }

        // UIToggle.current is read here, so this must be invoked from a toggle's change event.
        // Items whose kind is not 18 are ignored. A kind-18 item at a position other than 9, 10 or
        // 11 changes no field but still triggers the refresh.
        UIToggle toggle = UIToggle.current;
        HKItemDataBase item = _item.currModel.itemDataBase;
        if (item == null || item.kind != 18) return;

        HKHeroL hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        if (item.equipment_position == 9)
        {
            if (toggle.value)
            {
                // The old toggle is unchecked before the new item and toggle are stored. If that
                // uncheck re-enters this handler, its restore of the hero's item is overwritten by
                // the assignments that follow.
                if (weaponToggle != null && weaponToggle != toggle)
                {
                    weaponToggle.value = false;
                }
                fashionWeapon = item;

                weaponToggle = toggle;
            }
            else
            {
                // Unchecking falls back to the hero's own fashion weapon, or to null when the hero
                // has none. The coat and wing branches below do the same for their slots.
                fashionWeapon = hero.FashionWeapon == null ? null : hero.FashionWeapon.itemModel;
                weaponToggle = null;
            }
        }
        else if (item.equipment_position == 10)
        {
            if (toggle.value)
            {
                if (coatToggle != null && coatToggle != toggle)
                {
                    coatToggle.value = false;
                }
                fashionCoat = item;

                coatToggle = toggle;
            }
            else
            {
                fashionCoat = hero.FashionCoat == null ? null : hero.FashionCoat.itemModel;
                coatToggle = null;
            }
        }
        else if (item.equipment_position == 11) 
        {
            if (toggle.value)
            {
                if (wingToggle != null && wingToggle != toggle)
                {
                    wingToggle.value = false;
                }
                fashionWing = item;

                wingToggle = toggle;
            }
            else
            {
                fashionWing = hero.FashionWing == null ? null : hero.FashionWing.itemModel;
                wingToggle = null;
            }
        }
        
        InstallEquipAndRefreshAvatar();
    }

    /// <summary>
    /// Install Equip And Refresh Avatar
    /// </summary>
    private void InstallEquipAndRefreshAvatar()
    {
        HKHeroL hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        // For each slot the previewed item is used, and when its field is null the hero's own item
        // is used if there is one. The kind-10 items recorded by the last
        // GetAllBudyEquipsAndInstallNormalEquip call come after the three fashion entries.
        List<HKItemDataBase> ui = new List<HKItemDataBase>();
        if (fashionWeapon == null)
        {
            if (hero.FashionWeapon != null)
            {
                ui.Add(hero.FashionWeapon.itemModel);
            }
        }
        else
        {
            ui.Add(fashionWeapon);
        }

        if (fashionCoat == null)
        {
            if (hero.FashionCoat != null)
            {
                ui.Add(hero.FashionCoat.itemModel);
            }
            
        }
        else
        {
            ui.Add(fashionCoat);
        }

        if (fashionWing == null)
        {
            if (hero.FashionWing != null)
            {
                ui.Add(hero.FashionWing.itemModel);
            }
            
        }
        else
        {
            ui.Add(fashionWing);
        }
        ui.AddRange(normalBodyEquipList);
        HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().ReplaceFashionEquip(ref ui);

        equipList = new List<HKItemDataBase>(ui);
        RefreshAvatar();
    }

    public void RefreshAvatar()
    {
        if (!gameObject.activeInHierarchy) return;

        // Restarting by name means a burst of toggle changes is applied once, 0.2 s after the last
        // change. StopCoroutine by string only affects coroutines started by string, as they are
        // here.
        StopCoroutine("DelayUpdateCloth");
        StartCoroutine("DelayUpdateCloth");

    }

    /// <summary>
    /// Delay Update Cloth
    /// </summary>
    /// <returns></returns>
    IEnumerator DelayUpdateCloth()
    {
        yield return new WaitForSeconds(0.2f);
        UpdateCloth();
    }

    /// <summary>
    /// Update Cloth
    /// </summary>
    private void UpdateCloth()
    {
        HKClothManager.ChangeCloth(model_3d, equipList.ToArray(), (HKSpriteDefine.HKPlayerState)(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.occupation));
        //是否在自动换装界面
        if (!HKApplicationDefine.autoPutOnEquip.isAutoPutOnIng)
        {
            //Play
            playChangeEquipAction();
        }
        //Show equip fx
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.RefershEquipmentFX(model_3d, null);

        //------------------Show wing
        HKPlayerL.WingShowOrHide(model_3d.transform, -1, false, true);
        // Every update first calls WingShowOrHide with -1 and false. A second call with a wing id
        // and true follows only when there is a previewed wing or, failing that, a wing the hero
        // owns. With neither, only the first call runs.
        if (fashionWing == null)
        {
            //if fashionWing == null and Have a hero avatar, that's need to show hero avatar
            if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.FashionWing == null)
            {
            }
            else
            {
                HKPlayerL.WingShowOrHide(model_3d.transform, HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.FashionWing.itemModel.id, true, true);
            }
        }
        else
        {
            HKPlayerL.WingShowOrHide(model_3d.transform, fashionWing.id, true, true);
        }
    }

    /// <summary>
    /// Play equip action
    /// </summary>
    public void playChangeEquipAction()
    {
        // Models without an Animator are dressed without playing the state.
        if (model_3d.GetComponent<Animator>() != null)
        {
            model_3d.GetComponent<Animator>().Play("STATE_OTHER.Siut");
        }
    }
}

#endregion
