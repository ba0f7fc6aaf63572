/*
 * Drives the role selection screen: it loads a 3D scene once, keeps up to three role records in
 * fixed slots matched to the RoleList items, and shows the model, pedestal and selection marker
 * for the record flagged isLastLogin. Clicking a slot either opens role creation for an empty slot
 * (id 0) or moves the flag and redraws through showRoleList. Deletion goes through a confirm
 * dialog, a server request and deleteHeroDataBack, which compacts the slots and opens creation
 * when no role remains. OnOpen hides the login scene objects and sets camera and lighting, and
 * OnClose shows the login objects again.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
///选择角色窗口
/// </summary>
public class HKUISelectRoleWindow : HKUIWindowBase
{

    public UIButton m_backButton;

    public HKUISelectRoleItem[] RoleList;

    public Camera camera;
    /// <summary>
    /// Base field of view, read from the camera on the first OnOpen only; 0 means not yet read, so
    /// repeated opens scale from the same base instead of from an already scaled value.
    /// </summary>
    float CameraFOV = 0;

    public HKHeroData currSelectHeroData;

    private Color ambientLightColor;
    private bool fog;

    /// <summary>
    /// Three fixed slots kept in step with RoleList by index; showRoleList reads roledatas[i] for
    /// each RoleList item, so RoleList must not hold more than three items. Empty slots are null.
    /// </summary>
    private HKHeroData[] roledatas = new HKHeroData[3] ;

    public Transform role3DView;

    public GameObject ModelGameObject;
    /// <summary>
    /// Null until AddRoleScene has placed the scene, and AddRoleScene uses it as its guard against
    /// loading twice.
    /// </summary>
    public HKRoleScene sceneObj;

    /// <summary>
    /// Filled from the loaded scene by AddRoleScene and indexed through GetIndexForOccupation, as
    /// is skyBoxTransform.
    /// </summary>
    public GameObject[] DiZuo;

    public Transform[] skyBoxTransform;

    /// <summary>
    /// Selection marker that showRoleList hides and then reparents under the flagged slot's item.
    /// </summary>
    public GameObject selectObj;

    /// <summary>
    /// Subscribes once: the back button goes to OnBtnClick and every slot item's hero click goes to
    /// clickHeroItem.
    /// </summary>
    public void Awake()
    {
        EventDelegate.Add(m_backButton.onClick, OnBtnClick);
        for (int i = 0; i < RoleList.Length;i++ )
        {
            RoleList[i].OnSpriteHeroClick += clickHeroItem;
        }
    }

    public override void OnOpen()
    {
        if (CameraFOV == 0)
        {
            CameraFOV = camera.fieldOfView;
        }

        // The scene must exist before showRoleList touches DiZuo and skyBoxTransform; the second
        // call inside showRoleList returns at once.
        AddRoleScene();
        base.OnOpen();
        try
        {
            float f ;

           
            // Widens the view on screens narrower than 16:9 and narrows it on wider ones: at
            // 1024x768, f is 1.778 - 1.333 = 0.444, so a base of 60 becomes about 86.7; at 16:9, f
            // is 0 and the base is kept; at 2:1, f is about -0.222, giving about 46.7.
            f  = 16 / 9f - (float)Screen.width / (float)Screen.height;
           
            float n = CameraFOV*f+ CameraFOV;
            camera.fieldOfView = n;
        }
        catch {
            HKDebug.Error("错误就在这", "HKDEBUG");
        }
        // The login scene objects stay hidden while this window is open; OnClose turns them back
        // on.
        SetLoginSencen(false);
        // These global render settings are not put back by OnClose.
        RenderSettings.ambientLight = new Color32(100, 100, 100, 255);
        RenderSettings.fog = false;
        showRoleList();
    }

    public override void OnClose()
    {
        SetLoginSencen(true);
        base.OnClose();
    }

    void OnBtnClick()
    {
        UIButton obj = UIButton.current;//get the click target.

        if (obj == m_backButton)//back to the serverlist
        {
            // The dialog reports the player's choice to WantSendMessage.
            HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow(WantSendMessage, "是否返回到登录界面", null, "取   消", "确   认");
            return;
        }
    }

    /// <summary>
    /// Returns early once sceneObj is set. Otherwise it loads the role scene prefab, puts it under
    /// role3DView with zero position and unit scale, and copies its pedestal, sky box and
    /// model-root references into this window; when the load gives null, it logs an error and those
    /// references stay as they were.
    /// </summary>
    void AddRoleScene()//home build,3d scene
    {
        if (sceneObj != null)
        {
            return;
        }

        GameObject rescenes = HKResLoad.GetInstance().Load("Role3Dview", true, AssetBundleType.Prefab, "HKUI/Prefab/RoleScene") as GameObject;
        if (rescenes == null)
        {
            HKDebug.Error("角色场景文件找不到了","HKDEBUG");
            return;
        }
        rescenes.transform.parent = role3DView;
        rescenes.transform.localPosition = Vector3.zero;
        rescenes.transform.localScale = Vector3.one;
        sceneObj = rescenes.GetComponent<HKRoleScene>();
         DiZuo = sceneObj.diZuo;
        skyBoxTransform = sceneObj.skyBoxTransform;
        ModelGameObject =sceneObj.modelGameObject;

        
        // Each sky box gets an HKRotateThis component with rotateVect3.y set to 2; showRoleList
        // resets the chosen one's local rotation to zero.
        for (int i = 0; i < skyBoxTransform.Length; i++)
        {
         var component =   skyBoxTransform[i].gameObject.AddComponent<HKRotateThis>();
         if (component)
         {
             component.rotateVect3.y = 2;
         }
        }
    }

    /// <summary>
    /// Acts only on a true result: PC builds, or SDKs reported as lacking a logout function, go
    /// through ReloginWindow(true), and all others call the SDK logout.
    /// </summary>
    void WantSendMessage(bool _result, object _obj)
    {
        if (_result)//确定重新登录
        {
            if (CommonTools.IsPCPlatform() || HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().hasNoSDKLogoutFunc())//如果登录SDK没有退出方法,重新启动游戏
            {
                HKApplicationEvent.ReloginWindow(true);
            }
            else
            {
                HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().LogoutSDK();
            }
        }
    }

    /// <summary>
    /// Cached objects named Login_Scene and Login_FX. GameObject.Find only finds active objects, so
    /// this cache is what lets SetLoginSencen(true) turn them back on after they were hidden.
    /// </summary>
    List<GameObject> loginSence;
    public void SetLoginSencen(bool b)//设置登入场景
    {
        bool isRefresh = true;
        // The lookup is redone only when the cache is empty or one of its entries has been
        // destroyed.
        if (loginSence == null || loginSence.Count == 0)
        {
            isRefresh = false;
        }
        if (isRefresh)
        {
            for (int i = 0; i < loginSence.Count; i++)
            {
                if (loginSence[i] == null)
                {
                    isRefresh = false;
                    break;
                }
            }
        }

        if (isRefresh == false)
        {
            loginSence = new List<GameObject>();
            GameObject sceneObject = GameObject.Find("Login_Scene");
            if (sceneObject != null)
            {
                loginSence.Add(sceneObject);
            }
            GameObject fxObject = GameObject.Find("Login_FX");
            if (fxObject != null)
            {
                loginSence.Add(fxObject);
            }
        }
        for (int i = 0; i < loginSence.Count; i++)
        {
            loginSence[i].SetActive(b);
        }
    }



    /// <summary>
    /// Null or empty input leaves the current slots untouched. Otherwise all three slots are
    /// cleared first, so passing two roles leaves slot 2 null, and then the roles are copied in
    /// order and the list is redrawn.
    /// </summary>
    public void SetRoleList(HKHeroData[] _roledatas)
    {
        if (_roledatas == null || _roledatas.Length == 0)
        {
            return;
        }
        for (int i = 0; i < roledatas.Length; i++)
        {
            roledatas[i] = null;
        }
        for (int i = 0; i < _roledatas.Length; i++)
        {
            roledatas[i] = _roledatas[i];
        }
        showRoleList();
    }

    /// <summary>
    /// Resets the pedestals and marker and passes every slot's data, null included, to its item,
    /// then shows the flagged role. With more than one flagged record, each later one replaces the
    /// earlier model, marker position and currSelectHeroData; with none flagged, no model is added
    /// and currSelectHeroData keeps its old value.
    /// </summary>
    public void showRoleList()
    {
         AddRoleScene();
        foreach (GameObject diZuoObj in DiZuo)
        {
            diZuoObj.SetActive(false);
        }

        selectObj.gameObject.SetActive(false);


        for (int i = 0; i < RoleList.Length; i++)
        {
            HKHeroData roleData = roledatas[i];
            HKUISelectRoleItem item = RoleList[i];
            item.SetData(roleData);

            if (roleData != null)
            {
                if (roleData.isLastLogin ==1)
                {
                    currSelectHeroData = roleData;

                    selectObj.gameObject.SetActive(true);
                    selectObj.transform.parent = item.transform;
                    selectObj.transform.localPosition = Vector3.zero;

                   int index = GetIndexForOccupation( roleData.occupation);


                    DiZuo[index].SetActive(true);
                    skyBoxTransform[index].localRotation = Quaternion.Euler(Vector3.zero);
                    AddRole((HKSpriteDefine.HKPlayerState)( roleData.occupation), i);
                }
             
            }
        }
    }

   /// <summary>
   /// Maps occupation 0, 100 and 101 to pedestal and sky box slots 0, 1 and 2; any other value
   /// falls back to 0.
   /// </summary>
   private int GetIndexForOccupation(int _occupation)
    {
        if (_occupation==0)
        {
            return 0;
        }
        else if (_occupation==100)
        {
            return 1;
        }
        else if (_occupation==101)
        {
            return 2;
        }
        return 0;
    }

    /// <summary>
    /// The single preview model on display; AddRole destroys it before building the next one.
    /// </summary>
    private HKPlayerL currentShowSpriteL;

    /// <summary>
    /// Builds the preview for roledatas[_index]: it writes _occ back into that record's occupation,
    /// spawns the model through HKSpriteManager, swaps in the login animator controller for that
    /// occupation, binds the avatar components and parents the model under ModelGameObject.
    /// </summary>
    void AddRole(HKSpriteDefine.HKPlayerState _occ, int _index)//add the roles
    {
        HKSpriteData data = roledatas[_index] ;

        data.occupation = (int)_occ;
        HKDebug.LogOrange("不是哥哥不爱你呀", "HKDEBUG");

        if (currentShowSpriteL != null)
        {
            GameObject.Destroy(currentShowSpriteL.gameObject);
        }
        currentShowSpriteL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddPlayerEnterMap(data, Vector3.zero);
        UnityEngine.Object controllerObj = HKSingletonMonoBehaviour<HKAniControllerManager>.GetInstance().GetLoginControllerByOcc(((int)_occ));
        currentShowSpriteL.GetComponent<Animator>().runtimeAnimatorController = controllerObj as RuntimeAnimatorController;

        currentShowSpriteL.name = "model";
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().BindCompoentWithMonster(data, currentShowSpriteL.gameObject, data.avatarid);

        currentShowSpriteL.transform.parent = ModelGameObject.transform;

        if (currentShowSpriteL == null)
        {
            HKDebug.Error("添加角色失败，显示假角色.","HKDEBUG");
            return;
        }

        // Gravity, the CharacterController and root motion are turned off so the model stays at
        // the zeroed local position set below.
        currentShowSpriteL.isGravity = false;
        currentShowSpriteL.gameObject.GetComponent<CharacterController>().enabled = false;



        currentShowSpriteL.transform.localPosition = Vector3.zero;
        currentShowSpriteL.transform.localScale = Vector3.one;
        currentShowSpriteL.transform.localEulerAngles = Vector3.zero;

        currentShowSpriteL.SetSpriteRootMotion(false);
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().RemoveSpriteById(currentShowSpriteL.LocalId);
         sceneObj.transform.localRotation = Quaternion.Euler(Vector3.zero);

        currentShowSpriteL.ActionPlayAction.PlayActionByName("STATE_OTHER.Siut");
        List<HKItemDataBase> tempList = new List<HKItemDataBase>();
        List<HKItemDataL> itemlist = new List<HKItemDataL>();
        // Weapon, coat and wing items become fashion slots. Every item feeds the cloth change, and
        // only Equip-kind items feed the equipment effects.
        if (roledatas[_index].items != null  )
        {
            List<HKItemDataL> items = new List<HKItemDataL>(roledatas[_index].items);
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].itemModel.equipment_position == (int)HKItemDefine.ItemPostion.FASHION_WEAPON)
                {
                   currentShowSpriteL.FashionWeapon = items[i];
                }
                               //   衣服      翅膀
                else if (items[i].itemModel.equipment_position == (int)HKItemDefine.ItemPostion.FASHION_COAT )
                {
                   currentShowSpriteL. FashionCoat = items[i];
                }
                else if (items[i].itemModel.equipment_position == (int)HKItemDefine.ItemPostion.FASHION_WING)
                {
                  currentShowSpriteL. FashionWing = items[i];
                }
                tempList.Add(items[i].itemModel);
                if (items[i].itemModel.kind == HKItemDefine.ItemKind.Equip)
                {
                    itemlist.Add(items[i]);
                }
            }
            // tempList is passed by ref, so ChangeCloth receives whatever list ReplaceFashionEquip
            // leaves in it.
            HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().ReplaceFashionEquip(ref tempList);
        }

            // Also runs when the record has no items, with an empty array and an empty effect
            // list.
            HKClothManager.ChangeCloth(currentShowSpriteL.gameObject, tempList.ToArray(), (HKSpriteDefine.HKPlayerState)data.occupation);
            currentShowSpriteL.RefershEquipmentFX(null, itemlist);
        

    }


    /// <summary>
    /// Slot items report their data here; id 0 marks an empty slot and leads to role creation, any
    /// other id to selection.
    /// </summary>
    public void clickHeroItem(HKHeroData data)
    {//choose the heroitem.

        HKAudioCommon.playSelected();
        if (data.id == 0)
        {
            createHero();

            return;
        }
        selectRole(data.id);

    }

    /// <summary>
    /// Sets isLastLogin to 1 on the record whose id matches and to 0 on every other non-null
    /// record, then redraws. An id with no match leaves every flag at 0, so showRoleList adds no
    /// model.
    /// </summary>
    public void selectRole(int selectHeroid)
    {//select the role.and send the message.

        for (int i = 0; i < roledatas.Length; i++)
        {
            if (roledatas[i] == null)
            {
                continue;
            }

            if (roledatas[i].id == selectHeroid)
            {
                roledatas[i].isLastLogin =1;
            }
            else
            {
                roledatas[i].isLastLogin = 0;

            }
        }
        showRoleList();
    }

    /**
 * 创建角色
 */
    public void OnCreateRoleButton()
    {
        createHero();
    }

    /**
     * 创建角色
     */
    public void createHero(bool closeBtnShow=true)
    {

        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.SelectRole);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.CreateHeroWindow);
        GameObject createWindowObject = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.CreateHeroWindow);
        HKCreateRoleWindow_New hkCreateRoleWindow = createWindowObject.GetComponent<HKCreateRoleWindow_New>();
        if (hkCreateRoleWindow != null)
        {
            hkCreateRoleWindow.OpenWindow(closeBtnShow);
        }

        HKDebug.Log("创建角色!", "g", "HKDEBUG");
    }

    /**
     * 删除角色
     */
    public void deleteHero(GameObject obj)
    {
        HKAudioCommon.playSelected();
        if (currSelectHeroData != null)
        {
            string info = string.Format("确定要删除  {0}  角色吗？", currSelectHeroData.m_name_i18n);
            HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow(confirmDeleteHero, info, null, "确   认", "取   消");
        }
    }

    /// <summary>
    /// The waiting window and the delete request run only when the dialog reports false;
    /// deleteHeroDataBack handles the server's reply.
    /// </summary>
    public void confirmDeleteHero(bool isDelete, object roleObj)
    {
        if (isDelete == false)
        {
            HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().openWaittingWindow("删除角色中....");
            HKRequestManager.getInstance().reqDeleteRole(currSelectHeroData.id);
        }
    }

    /// <summary>
    /// Handles the deletion reply, and id 0 is ignored. It counts the empty slots, including the
    /// one just cleared: slots [A, B, null] with B deleted give 2 of 3, so the list is compacted
    /// and redrawn, while deleting the only role gives 3 of 3 and opens creation with its close
    /// button hidden.
    /// </summary>
    public void deleteHeroDataBack(int delheroId)
    {
        if (delheroId == 0)
        {//no need to do sth.
            return;
        }
        int nullplace = 0;
        for (int i = 0; i < roledatas.Length; i++)
        {
            if (roledatas[i] == null)
            {
                nullplace++;
                continue;

            }
            if (roledatas[i].id == delheroId)
            {
                roledatas[i] = null;
                nullplace++;
            }

        }
        if (nullplace == roledatas.Length)
        {
            createHero(false);
            return;
        }

        sortHeroData();
        showRoleList();
    }

    /// <summary>
    /// Moves non-null records forward and keeps their order: [null, A, B] and [A, null, B] both
    /// become [A, B, null]. If no remaining record is flagged, slot 0 is flagged so that
    /// showRoleList has a role to show.
    /// </summary>
    void sortHeroData()
    {//role data sort
        for (int i = 0; i < roledatas.Length; i++)
        {

            for (int j = i + 1; j < roledatas.Length; j++)
            {
                if (roledatas[i] == null)
                {
                    roledatas[i] = roledatas[j];
                    roledatas[j] = null;
                }
            }
        }
        bool _isHaveHeroSelected = false;
        for (int i = 0; i < roledatas.Length; i++)
        {
            if (roledatas[i] != null)
            {

                if (roledatas[i].isLastLogin == 1 )
                {
                    _isHaveHeroSelected = true;
                }
            }
        }

        if (!_isHaveHeroSelected && roledatas[0]!=null)
        {
            roledatas[0].isLastLogin = 1;
        }
    }

    /// <summary>
    /// Needs currSelectHeroData, which showRoleList sets. It stores the id in
    /// HKSpriteManager.heroId, and GetSelectedHeroDataOcc stores the flagged occupation in
    /// HKSpriteManager.selectedHeroOcc, before the join request goes out and the waiting window
    /// opens.
    /// </summary>
    public void ClickenterGame()
    {
        HKAudio.Play("Sound_UI_Fx_EnterGameButton");

        if (currSelectHeroData != null)
        {
            HKSpriteManager.heroId = currSelectHeroData.id;
            HKAudio.Play("Sound_UI_Fx_EnterGameButton");

            HKSpriteDefine.HKPlayerState state= GetSelectedHeroDataOcc();
            HKRequestManager.getInstance().reqJoinGame(currSelectHeroData.id);

            HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().openWaittingWindow("角色进入游戏中.....");

            HKDebug.Log("服务器serverid是:" + HKSingletonMonoBehaviour<HKServerInfoManager>.GetInstance().currServerInfo.id, "g", "HKDEBUG");

            // Only the GALRINEX asset-server agent starts its service, keyed by the current server id.
            if (AssetServerConfig.CurAgent ==AssetServerAgent.ASSETSERVER_GALRINEX)
            {
  HKSingletonMonoBehaviour<HKAndroidSDK_GALRINEX>.GetInstance().StartGalrinexService(HKSingletonMonoBehaviour<HKServerInfoManager>.GetInstance().currServerInfo.id.ToString());
            }
    
        }
        else
        {
            HKDebug.Log("没有选中角色!!", "g", "HKDEBUG");
        }
    }

    /// <summary>
    /// 获得选择的角色的职业
    /// </summary>
    /// <returns></returns>
    HKSpriteDefine.HKPlayerState GetSelectedHeroDataOcc()
    {
        foreach (HKHeroData item in roledatas)
        {
            if (item.isLastLogin == 1)
            {
                HKSpriteManager.selectedHeroOcc=(   HKSpriteDefine.HKPlayerState)( item.occupation);
                return HKSpriteManager.selectedHeroOcc;
            }
        }
        return HKSpriteDefine.HKPlayerState.Human;
    }

    /// <summary>
    /// 从avatar里面获得temp的装扮信息，每个部位只取分号前的部分
    /// </summary>
    /// <param name="avatar"></param>
    /// <returns></returns>
    public static string getTempAvatar(string avatar)
    {
        string result = string.Empty;
        string[] tempStr = avatar.Split(',');
        for (int i = 0; i < tempStr.Length; i++)
        {
            result += tempStr[i].Split(';')[0];
            if (i != tempStr.Length - 1)
            {
                result += ",";
            }
        }

        return result;
    }

}
