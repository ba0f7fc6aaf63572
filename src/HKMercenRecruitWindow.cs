/*
 * Runs the mercenary recruit window. OnOpen saves the main-city camera settings, moves the camera
 * to a fixed recruit view and sends a request through HKRequestManager. SetData then supplies the
 * free-recruit counts and countdowns; it refreshes the labels and runs a once-per-second countdown
 * through InvokeRepeating. Each of the three recruit buttons goes through OnBtnClick to a Recruit
 * method, whose Verify method returns 1 (free, request at once), 2 (blocked) or 3 (paid, confirm
 * first) before RequetRecruit is called with type 0, 1 or 2. Results arrive through
 * SetRecruitSingleData or SetTenData, and clicking a result opens a detail panel or an item
 * window. CloseWindow puts the camera back from the saved snapshot.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKMercenRecruitWindow : HKUIWindowBase, HKGuideCommpant {

    public UIButton back;

    public HKMercenRecruitDetail detail; 			// 点击某一个之后的详情

    public HKMercenRecruitItemDetail itemDetail;	// 单抽物品界面

    public HKMercenRecruitTenDetail tenDetail;   	// 10连抽详情

    public GameObject recruitBtns;					// 招募按钮集合

    //普通招募
    public UIButton m_BtnPuTongRecruit;
    public UILabel  Label_PuTongLastTime;			// 免费倒计时
    public UILabel  Label_PuTongCoin;				// 花费的金币数量

    //神圣招募
    public UIButton m_BtnShenShengRecruit;
    public UILabel  Label_ShenShengLastTime;		// 免费倒计时
    public UILabel  Label_ShenShengCoin;			// 花费的钻石数量
    public UILabel  label_ShenShengLastNum;			// 再几次必的佣兵

    //神圣十连
    public int shenshengFreeMaxNum = 1;

    public UIButton m_BtnShenShengTenRecruit;
    public UILabel  Label_ShenShengTenCoin;			// 花费的钻石数量

    /// <summary>
    /// Free normal recruits already used today, as passed to SetData; it is compared with
    /// HKGameParam.mercen_putong_recruit_free_max_count.
    /// </summary>
    private int     putongFreeRecruitNum;
    /// <summary>
    /// Seconds until the next free normal recruit: 0 means free now, a positive value counts down
    /// once per second, and a negative value means the countdown has finished.
    /// </summary>
    private int     putongFreeLastTime;

    /// <summary>
    /// Same countdown rules as putongFreeLastTime, for the holy recruit.
    /// </summary>
    private int shenshengFreeLastTime;

    /// <summary>
    /// Set by the label methods, and true only when the matching countdown was exactly 0 at the
    /// last refresh; the Verify methods read these flags, not the counters.
    /// </summary>
    private bool isPutongFreeRecruit;
    private bool isShenshengFreeRecruit;

    public GameObject m_MercenGameObject;

    public GameObject m_3dModelObject;

    public GameObject m_Background;

    public GameObject[] openWindowHideObj;

    private Vector3 cameraAnchor;
    /// <summary>
    /// Ambient light from before CameraFllow sets it to white; CloseWindow restores it.
    /// </summary>
    private Color RenderSettingVlaue;

    /// <summary>
    /// Ordered snapshot: indices 0-6 hold the smooth-follow fields and the last entry holds the
    /// field of view, so a full snapshot has exactly 8 entries.
    /// </summary>
    private List<float> mainCitySmoothFollow = new List<float>();

    private Vector3 cameraPostion;
    /// <summary>
    /// Layers taken out of the camera culling mask on open and put back on close.
    /// </summary>
    private List<int> cameraCullingMask = new List<int>();

    /// <summary>
    /// Objects whose Animator is driven here; entry 0 is the first child of the gear with id 1 when
    /// that gear was found.
    /// </summary>
    private List<GameObject> animatorList  = new List<GameObject>();
    private List<GameObject> effectParentList = new List<GameObject>();
    private List<GameObject> effectList = new List<GameObject>();//机关效果
    /// <summary>
    /// How far CameraFllow shifted the camera z away from its fixed base position.
    /// </summary>
    private float sceneZ;

    /// <summary>
    /// Filled by GetSceneTrapTrigger from the gears with id 1, 2 and 3.
    /// </summary>
    private GameObject doorGameobject;
    private GameObject leftLunGameobject;
    private GameObject rightLunRightobject;
    // Use this for initialization
    void Awake()
    {
        // All four buttons share one handler, which tells them apart through UIButton.current.
        back.onClick.Add(new EventDelegate(OnBtnClick));
        m_BtnPuTongRecruit.onClick.Add(new EventDelegate(OnBtnClick));
        m_BtnShenShengRecruit.onClick.Add(new EventDelegate(OnBtnClick));
        m_BtnShenShengTenRecruit.onClick.Add(new EventDelegate(OnBtnClick));
        // Closing the mercenary detail also turns the result particles back on.
        UIEventListener.Get(detail.sprite_Close.gameObject).onClick += CloseMercenDetail;

        // The costs are read once here, so these labels keep whatever HKGameParam held when Awake
        // ran.
        Label_PuTongCoin.text = HKGameParam.mercen_putong_recruit_gold.ToString();
        Label_ShenShengCoin.text = HKGameParam.mercen_shensheng_recruit_diamond.ToString();
        Label_ShenShengTenCoin.text = HKGameParam.mercen_shensheng10_recruit_diamond.ToString();
    }

    void Start()
    {
        // Registered under the full type name, the same string GetInstanceName returns.
        HKSingletonMonoBehaviour<HKGuideManager>.GetInstance().Register(this, gameObject, GetType().FullName);
        // Results from a ten-pull and from a single pull go to the same click handler.
        tenDetail.OnTenItemClick += OnTenItemClick;
        itemDetail.OnItemDetailClick += OnTenItemClick;
    }

    public override void OnClose()
    {
        // Stop the countdown first so UpdatePassTime does not keep firing on a closed window.
        StopTime();
        base.OnClose();
    }

    private void CloseMercenDetail(GameObject _go){
        detail.gameObject.SetActive(false);
        HideItemParticle(true);
    }

    /// <summary>
    /// Scans the scene's HKGearConfig objects for ids 1, 2 and 3; if an id appears more than once,
    /// the last one found wins. From gear 1 only the first child is added to animatorList, while
    /// gears 2 and 3 add every child. The lists are cleared first, so calling this again does not
    /// duplicate entries.
    /// </summary>
    private void GetSceneTrapTrigger()
    {
        animatorList.Clear();
        effectParentList.Clear();
        // FindObjectsOfType returns only active objects, so an inactive gear counts as missing and
        // is logged below.
        HKGearConfig[] gearConfig = FindObjectsOfType<HKGearConfig>();
        for (int i = 0; i < gearConfig.Length; i++)
        {
            HKGearConfig gear = gearConfig[i];
            if (gear.gearId == 1)
            {
                doorGameobject = gear.gameObject;
            }
            else if (gear.gearId == 2)
            {
                leftLunGameobject = gear.gameObject;
            }
            else if (gear.gearId == 3)
            {
                rightLunRightobject = gear.gameObject;
            }
        }
        if (doorGameobject == null)
        {
            HKDebug.Error("找不到场景机关. 类型【" + ((SceneTrapDefine.TrapTypes)System.Enum.Parse(typeof(SceneTrapDefine.TrapTypes), "1")) + "】  ID: " + 1);
        }
        else
        {
            GameObject showDoorObj = doorGameobject.transform.GetChild(0).gameObject;
            animatorList.Add(showDoorObj);

            GameObject parentEffectObj = doorGameobject;
            effectParentList.Add(parentEffectObj);
        }
        if (leftLunGameobject == null)
        {
            HKDebug.Error("找不到场景机关. 类型【" + ((SceneTrapDefine.TrapTypes)System.Enum.Parse(typeof(SceneTrapDefine.TrapTypes), "1")) + "】  ID: " + 2);
        }
        else
        {
            for (int i = 0; i < leftLunGameobject.transform.childCount; i++)
            {
                animatorList.Add(leftLunGameobject.transform.GetChild(i).gameObject);
            }
            GameObject parentEffectObj2 = leftLunGameobject;
            effectParentList.Add(parentEffectObj2);
        }
        if (rightLunRightobject == null)
        {
            HKDebug.Error("找不到场景机关. 类型【" + ((SceneTrapDefine.TrapTypes)System.Enum.Parse(typeof(SceneTrapDefine.TrapTypes), "1")) + "】  ID: " + 3);
        }
        else
        {
            for (int i = 0; i < rightLunRightobject.transform.childCount; i++)
            {
                animatorList.Add(rightLunRightobject.transform.GetChild(i).gameObject);
            }
            GameObject parentEffectObj3 = rightLunRightobject;
            effectParentList.Add(parentEffectObj3);
        }

    }

    /// <summary>
    /// Back needs no check, while each recruit button first checks that its module is open.
    /// </summary>
    private void OnBtnClick()
    {
        UIButton btn = UIButton.current;
        if (btn == back) //返回
            CloseWindow();
        else if (btn == m_BtnPuTongRecruit)
        {
            // If the module is not open, the click is ignored without any message.
            if(!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.NormalZhaoMu)){
                return;
            }
            RecruitPutong();
        }
        else if (btn == m_BtnShenShengRecruit)
        {
            if(!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.GodZhaoMu)){
                return;
            }
            RecruitShenSheng();
        }
        else if (btn == m_BtnShenShengTenRecruit)
        {
            if(!HKSingletonMonoBehaviour<HKModuleOpenDataManager>.GetInstance().IsOpen(HKModuleDefine.moduleType.GodZhaoMu_10)){
                return;
            }            
            RecruitShenShengTen();
        }
    }

    /// <summary>
    /// 普通招募
    /// </summary>
    public void RecruitPutong()
    {
        // 1 sends the free request at once, 2 means the check already failed and showed its tip,
        // and 3 asks the player to confirm the gold cost.
        int state = VerifyRecruitPutong(true);
        if (state == 1)
        {
            HKSingletonMonoBehaviour<HKMercenRecruitManager>.GetInstance().RequetRecruit(0);
        }
        else if (state == 2)
        {
            return;
        }
        else if (state == 3)
        {
            // The request is sent only from CallBackMercenPuTongRecruit, when the player answers
            // yes.
            HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow(CallBackMercenPuTongRecruit, string.Format("是否消耗[77e8ef]{0}[-]个金币进行普通招募？", HKGameParam.mercen_putong_recruit_gold));
        }
    }

    /// <summary>
    /// 验证普通招募
    /// </summary>
    public int VerifyRecruitPutong(bool isShowTips = false){
        // A free recruit needs both a finished countdown and uses left under the daily cap.
        // Example: with a cap of 5 and 5 used, a zero countdown still falls through to the gold
        // check.
        if (isPutongFreeRecruit && putongFreeRecruitNum < HKGameParam.mercen_putong_recruit_free_max_count){
            return 1;
        }
        else if (HKSingletonMonoBehaviour <HKSpriteManager>.GetInstance().Hero.Data.gold < HKGameParam.mercen_putong_recruit_gold)
        {
            // Tips are optional, so callers can check the state without showing a message.
            if (isShowTips){
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("当前金币数量不足{0}，无法进行招募", HKGameParam.mercen_putong_recruit_gold));
            }
            return 2;
        }
        // Enough gold: the caller has to confirm the spend before sending the request.
        return 3;
    }

    /// <summary>
    /// 神圣招募
    /// </summary>
    public void RecruitShenSheng()
    {
        // Same state codes as RecruitPutong; type 1 is sent for the holy recruit.
        int state = VerifyRecruitShenSheng(true);
        if (state == 1)
        {
            HKSingletonMonoBehaviour<HKMercenRecruitManager>.GetInstance().RequetRecruit(1);
        }
        else if (state == 2)
        {
            return;
        }
        else if (state == 3)
        {
            HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow(CallBackMercenShenShengRecruit, string.Format("是否消耗[77e8ef]{0}[-]个钻石进行{1}？", HKGameParam.mercen_shensheng_recruit_diamond, "神圣招募"));
        }
    }

    /// <summary>
    /// 验证神圣招募
    /// </summary>
    public int VerifyRecruitShenSheng(bool isShowTips = false){
        // The holy free recruit checks only the countdown flag; no daily count is involved.
        if (isShenshengFreeRecruit)
            return 1;
        // Diamonds are counted through GetAllDiamond, not a single currency field.
        if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.GetAllDiamond() < HKGameParam.mercen_shensheng_recruit_diamond)
        {
            if (isShowTips)
                HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("当前钻石数量不足{0}，无法进行招募", HKGameParam.mercen_shensheng_recruit_diamond));
            return 2;
        }
        return 3;
    }

    /// <summary>
    /// 神圣10连
    /// </summary>
    public void RecruitShenShengTen()
    {
        // VerifyRecruitShenShengTen returns only 2 or 3, so the ten-pull is always confirmed in a
        // dialog before type 2 is requested.
        int state = VerifyRecruitShenShengTen(true);
        if (state == 2){
            return;
        }
        else if(state == 3)
        {
            HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow(callbackMercenShenShengTenRecruit, string.Format("是否消耗[77e8ef]{0}[-]个钻石进行{1}？", HKGameParam.mercen_shensheng10_recruit_diamond, "神圣十连"));
        }
    }

    /// <summary>
    /// 验证神圣十连
    /// </summary>
    public int VerifyRecruitShenShengTen(bool isShowTips = false){
        if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.GetAllDiamond() < HKGameParam.mercen_shensheng10_recruit_diamond)
        {
			if(isShowTips)
            	HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("当前钻石数量不足{0}，无法进行招募", HKGameParam.mercen_shensheng10_recruit_diamond));
            return 2;
        }
        return 3;
    }

    /// <summary>
    /// 对话框事件回调
    /// </summary>
    public void CallBackMercenPuTongRecruit(bool isYes, object param)
    {
        if (isYes)
        {
            // 0 is the normal recruit type, the same value RecruitPutong sends for a free recruit.
            HKSingletonMonoBehaviour<HKMercenRecruitManager>.GetInstance().RequetRecruit(0);
        }
    }

    /// <summary>
    /// 对话框事件回调
    /// </summary>
    public void CallBackMercenShenShengRecruit(bool isYes, object param)
    {
        if (isYes)
        {
            HKSingletonMonoBehaviour<HKMercenRecruitManager>.GetInstance().RequetRecruit(1);
        }
    }

    public void callbackMercenShenShengTenRecruit(bool isYes, object param)
    {
        if (isYes)
        {
            // 2 is the ten-pull type, sent only from this dialog callback.
            HKSingletonMonoBehaviour<HKMercenRecruitManager>.GetInstance().RequetRecruit(2);
        }
    }

    public void BtnStateForRecruit(bool b){
        // Shows or hides the whole button group at once; SetBtnRecruitClick only changes the
        // button state.
        recruitBtns.SetActive(b);
    }

    /// <summary>
    /// Closes both result panels and shows the recruit buttons again.
    /// </summary>
    public void ClearDetailWin(){
        tenDetail.gameObject.SetActive(false);
        itemDetail.gameObject.SetActive(false);
        BtnStateForRecruit(true);
    }

    /// <summary>
    /// Hands the displayed model back to the pool, then resets the door animation to Idle. If the
    /// first animator entry has been destroyed, the lists are rebuilt from the current scene and
    /// this call returns without playing anything.
    /// </summary>
    private void Clear3DModel(){
        DestroyM_3dModelObject();

    if (animatorList.Count > 0)
    {
        // A destroyed Unity object compares equal to null, which is what this test relies on.
        if (animatorList[0] == null){
            GetSceneTrapTrigger();
            return;
        }
        Animator showAni = animatorList[0].GetComponent<Animator>();
        showAni.Play("Idle");
    }
  }

    private void SetBtnRecruitClick(bool b)
    {
        CommonTools.SetBtnState(m_BtnPuTongRecruit, b);
        CommonTools.SetBtnState(m_BtnShenShengRecruit, b);
        CommonTools.SetBtnState(m_BtnShenShengTenRecruit, b);
    }

    /// <summary>
    /// Buttons, back and the guaranteed-count label stay hidden or disabled until the camera is
    /// set. CameraFllow, reached through SetMainCityHKSmoothFollow, enables the recruit buttons and
    /// back, and SetData shows the button group and the label.
    /// </summary>
    public override void OnOpen()
    {
        ClearData();
        BtnStateForRecruit(false);
        label_ShenShengLastNum.gameObject.SetActive(false);
        SetBtnRecruitClick(false);
        back.gameObject.SetActive(false);
        SetMainCityHKSmoothFollow();
        HKRequestManager.getInstance().OpenMercenRecruitWindow();
        SetBackgroundShow(true);
        // The background is shown for 0.3 seconds, then hidden as the open sound plays.
        vp_Timer.In(0.3f, () =>{
            HKAudio.Play("Sound_UI_Window_Open");
            SetBackgroundShow(false);
        });
    }

    /// <summary>
    /// 清理界面函数
    /// </summary>
    private void ClearData(){
        // Also resets the door animation and closes both the mercenary detail and the ten-pull
        // panel.
        Clear3DModel();
        detail.gameObject.SetActive(false);
        tenDetail.gameObject.SetActive(false);
    }

    /// <summary>
    /// 设置没招募之前的背景显示关闭
    /// </summary>
    /// <param name="b">If set to <c>true</c> b.</param>
    private void SetBackgroundShow(bool b)
    {
        m_Background.SetActive(b);
    }

    /// <summary>
    /// 镜头转向
    /// </summary>
    private void CameraFllow()
    {
        // Detaches the smooth follow by clearing its target, places the camera at a fixed position
        // and rotation, sets white ambient light, and hides the UI and hero layers.
        var smoothFollow = HKSingletonMonoBehaviour <HKCameraManager>.GetInstance().GetSmoothFollow();
        smoothFollow.distance = -3.5f;
        smoothFollow.height = -0.35f;
        smoothFollow.myRotation = 0;
        smoothFollow.target = null;
        var mainCamera = HKSingletonMonoBehaviour <HKCameraManager>.GetInstance().GetMainCamera();
        mainCamera.transform.position = new Vector3(354.25f, 100.2f, 135.74f);
        mainCamera.transform.eulerAngles = new Vector3(-4.5f, -180, 0);
        RenderSettings.ambientLight = new Color(1, 1, 1);
        // Zero on a 16:9 screen, positive on narrower screens and negative on wider ones. Example:
        // at 4:3 it is 1.778 - 1.333 = 0.444.
        float widthOrHight = 16.0f / 9.0f - (float)Screen.width / (float)Screen.height;
        float cameraZ = 128.24f;

        cameraZ = mainCamera.transform.position.z - cameraZ;
        // The fixed z gap of 135.74 - 128.24 = 7.5 is scaled by the aspect difference and added to
        // the base z. Example: at 4:3, 7.5 × 0.444 ≈ 3.33 gives z ≈ 139.07, and at 16:9 z stays
        // 135.74.
        cameraZ = cameraZ * widthOrHight + mainCamera.transform.position.z;
        mainCamera.transform.position = new Vector3(mainCamera.transform.localPosition.x,mainCamera.transform.position.y, cameraZ);
        sceneZ = cameraZ - 135.74f;

        //不显示英雄
        cameraCullingMask.Clear();
        cameraCullingMask.Add(LayerMask.NameToLayer("UI"));
        cameraCullingMask.Add(LayerMask.NameToLayer("HKHeroLayer"));
        for (int i = 0; i < cameraCullingMask.Count; i++)
        {
            // Clears each saved layer bit; masking with 0x1f keeps the shift within the 32 layer
            // bits.
            mainCamera.cullingMask &= ~(1 << (cameraCullingMask[i] & 0x1f));
        }
        SetBtnRecruitClick(true);
        back.gameObject.SetActive(true);
    }

    /// <summary>
    /// 保存主城镜头参数
    /// </summary>
    private void SetMainCityHKSmoothFollow()
    {
        // Without a smooth follow, only the field of view is stored, so the snapshot has one entry
        // and CloseWindow uses its default values.
        mainCitySmoothFollow.Clear();
        var smoothFollow = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow();
        if (null != smoothFollow)
        {
            mainCitySmoothFollow.Add(smoothFollow.distance);
            mainCitySmoothFollow.Add(smoothFollow.height);
            mainCitySmoothFollow.Add(smoothFollow.heightDamping);
            mainCitySmoothFollow.Add(smoothFollow.rotationDamping);
            mainCitySmoothFollow.Add(smoothFollow.myRotation);
            mainCitySmoothFollow.Add(smoothFollow.centerOffsetX);
            mainCitySmoothFollow.Add(smoothFollow.centerOffsetY);
        }
        mainCitySmoothFollow.Add(HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera().fieldOfView);

        if (null != HKSingletonMonoBehaviour <HKSpriteManager>.GetInstance().Hero.cameraAnchor) {
            cameraAnchor = HKSingletonMonoBehaviour <HKSpriteManager>.GetInstance().Hero.cameraAnchor.localPosition;
        }
        RenderSettingVlaue = RenderSettings.ambientLight;
        //保存镜头位置
        cameraPostion = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera().transform.position;

        // Must run after the snapshot so the saved values are the main-city ones and not the
        // recruit view.
        CameraFllow();
    }

    /// <summary>
    /// 单抽
    /// </summary>
    /// <param name="_data">data.</param>
    public void SetRecruitSingleData(HKMercenAndItemModel _data)
    {
        // Closes the ten-pull panel and the button group before the single result is shown.
        tenDetail.gameObject.SetActive(false);
        Clear3DModel();
        BtnStateForRecruit(false);
        itemDetail.SetData( _data );
    }

    /// <summary>
    /// The model is returned to HKPoolsManager instead of being destroyed.
    /// </summary>
    public void DestroyM_3dModelObject(){
        if (m_3dModelObject != null){
			HKSingletonMonoBehaviour<HKPoolsManager>.GetInstance ().Recover (m_3dModelObject);
        }
    }



    /// <summary>
    /// 十连
    /// </summary>
    /// <param name="_tenList">_ten list.</param>
    public void SetTenData(List<HKMercenAndItemModel> _tenList){
        
        // ClearData also runs Clear3DModel and closes the mercenary detail before the ten results
        // are handed to tenDetail.
        itemDetail.gameObject.SetActive(false);
        Clear3DModel();
        BtnStateForRecruit(false);
        
        ClearData();
        
        tenDetail.SetData( _tenList );
    }

    /// <summary>
    /// 10连十点击
    /// </summary>
    /// <param name="_item">_item.</param>
    private void OnTenItemClick(HKMercenRecruitTenItem _item){
        // For a mercenary, the detail panel opens and the result particles are hidden so they do
        // not show over it; for an item, the item information window opens with its id.
        if(_item.currData.type == HKMercenAndItemModel.recruityType.mercen){
            detail.gameObject.SetActive(true);
            HideItemParticle(false);
            detail.SetData( _item.currData.mercenBaseData );
        }else if(_item.currData.type == HKMercenAndItemModel.recruityType.item){
            var itemWin = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.ItemInfomationWindow, false);
            var win = itemWin.GetComponent<HKUIItemInfomationWindow>();
            win.Init(_item.currData.itemId);
        }
    }

    /// <summary>
    /// Only one panel is touched, and the ten-pull panel is checked first.
    /// </summary>
    private void HideItemParticle(bool b){
        if(tenDetail.gameObject.activeInHierarchy){
            tenDetail.ShowItemParticle(b);
        }else if(itemDetail.gameObject.activeInHierarchy){
            itemDetail.ShowItemParticle(b);
        }
    }
    #region 顶置按钮事件

    /// <summary>
    /// 关闭界面
    /// </summary>
    private void CloseWindow()
    {
        Clear3DModel();
        //还原镜头
        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCameraGameObject().transform.position = cameraPostion;
        var smoothFollow = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow();
        // Exactly 8 entries means the full snapshot was taken, so every saved field, the field of
        // view, the ambient light and the culling layers can be restored.
        if (mainCitySmoothFollow.Count == 8)
        {
            if (null != smoothFollow)
            {
                smoothFollow.distance = mainCitySmoothFollow[0];
                smoothFollow.height = mainCitySmoothFollow[1];
                smoothFollow.heightDamping = mainCitySmoothFollow[2];
                smoothFollow.rotationDamping = mainCitySmoothFollow[3];
                smoothFollow.myRotation = mainCitySmoothFollow[4];
                smoothFollow.centerOffsetX = mainCitySmoothFollow[5];
                smoothFollow.centerOffsetY = mainCitySmoothFollow[6];
                smoothFollow.target = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.transform;
            }
            var camera = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera();
            camera.fieldOfView = mainCitySmoothFollow[7];
            RenderSettings.ambientLight = RenderSettingVlaue;

            for (int i = 0; i < cameraCullingMask.Count; i++)
            {
                // Sets the layer bits back, undoing the clearing done in CameraFllow.
                camera.cullingMask |= 1 << (cameraCullingMask[i] & 0x1f);
            }
            if (null != smoothFollow)
            {
                // The follow target set above is replaced by the camera follow target; if none is
                // found, the hero's HKTransform is used and an error is logged.
                Transform target = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetCameraFloowTarget(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.gameObject);
                if (null == target)
                {
                    HKDebug.Error("Get camera floow fail !!!");
                    target = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform;
                }
                smoothFollow.target = target;
            }
        }
        else
        {
            // Without a full snapshot, the smooth follow gets fixed default values; field of view,
            // ambient light and culling mask keep the values CameraFllow gave them.
            if (null != smoothFollow)
            {
                smoothFollow.distance = 5.72f;
                smoothFollow.height = 4.91f;
                smoothFollow.heightDamping = 15f;
                smoothFollow.rotationDamping = 15f;
                smoothFollow.myRotation = 230;
                smoothFollow.target = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.transform;
            }

            if (null != smoothFollow)
            {
                Transform target = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetCameraFloowTarget(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.gameObject);
                if (null == target)
                {
                    HKDebug.Error("Get camera floow fail !!!");
                    target = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform;
                }
                smoothFollow.target = target;
            }
        }
        // The window is closed only after the camera has been restored.
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.MercenRecruitWindow);
    }

    private void DestroyEffect()
    {
        // Entries that are already destroyed are skipped, and the list is emptied afterwards.
        for (int i = 0, max = effectList.Count; i < max; i++)
        {
            if (effectList[i] != null)
            {
                Destroy(effectList[i]);
            }
        }
        effectList.Clear();
    }

    private void EffectActive(bool b)
    {
        for (int i = 0, max = effectList.Count; i < max; i++)
        {
            // Unlike DestroyEffect, there is no null check here.
            effectList[i].gameObject.SetActive(b);
        }
    }
    #endregion

    #region  免费徽章

    /// <summary>
    /// Takes the used free-normal count, both countdowns in seconds and the number of recruits left
    /// before a guaranteed S-grade mercenary. It updates the labels and the open single-result
    /// panel, and restarts the countdown.
    /// </summary>
    public void SetData(int _putongFreeRecruitNum, int _putongFreeLastTime, int _shenshengFreeLastTime, int _shenshengLastNum)
    {
        string _shenshengLastNumStr = string.Format("[c7e8ef]再招 [2fdcd6]{0}[-] 次必得[7eadb8]S级[-]佣兵", _shenshengLastNum);
        label_ShenShengLastNum.text = _shenshengLastNumStr;
        label_ShenShengLastNum.gameObject.SetActive(true);
        if(itemDetail.gameObject.activeInHierarchy){
            itemDetail.SetLastNum(_shenshengLastNumStr);
        }
        putongFreeRecruitNum = _putongFreeRecruitNum;
        //可能存在游戏当天零时，玩家还在线，所以+2，让其刷新
        putongFreeLastTime = _putongFreeLastTime > 0 ? _putongFreeLastTime + 2 : _putongFreeLastTime;
        shenshengFreeLastTime = _shenshengFreeLastTime > 0 ? _shenshengFreeLastTime + 2 : _shenshengFreeLastTime;

        // The button group is shown again only when no result or detail panel is open.
        if(!tenDetail.gameObject.activeInHierarchy
            && !itemDetail.gameObject.activeInHierarchy
            && !detail.gameObject.activeInHierarchy){
            BtnStateForRecruit(true);
        }

        SetPuTongLabelByTime();
        SetShenShengLabelByTime();

        // Stopping first keeps repeated SetData calls from starting a second timer.
        StopTime();
        // The first tick runs at once, since the delay is 0, and then one runs every second.
        if (putongFreeLastTime > 0 || shenshengFreeLastTime > 0)
            InvokeRepeating("UpdatePassTime", 0, 1);
    }

    private void SetPuTongLabelByTime()
    {
        // Example: with a cap of 5, 2 used and a countdown of 0, the label reads free (3/5) and
        // the free flag is true.
        isPutongFreeRecruit = (putongFreeLastTime == 0) ? true : false;//0可招
        int putongRecruitCount = HKGameParam.mercen_putong_recruit_free_max_count - putongFreeRecruitNum;
        if (putongFreeRecruitNum == HKGameParam.mercen_putong_recruit_free_max_count)
        {
            Label_PuTongLastTime.text = "[c7e8ef]今日免费次数用完";
        }
        else if (putongFreeLastTime > 0)
        {
            Label_PuTongLastTime.text = string.Format("[2fdcd6]{0}[-]  [c7e8ef]后免费 ({1}[2fdcd6]/[-]{2})", CommonTools.GetMinTypeBySecond(putongFreeLastTime), putongRecruitCount, HKGameParam.mercen_putong_recruit_free_max_count);
        }
        else
        {
            Label_PuTongLastTime.text = string.Format("[c7e8ef]免费 ({0}[2fdcd6]/[-]{1})", putongRecruitCount, HKGameParam.mercen_putong_recruit_free_max_count);
        }

        // The gold cost is shown while a countdown is running or once the daily cap is reached.
        Label_PuTongCoin.gameObject.SetActive(putongFreeLastTime > 0 || putongFreeRecruitNum >= HKGameParam.mercen_putong_recruit_free_max_count);
        // The button tip stays on while any free uses remain today.
        m_BtnPuTongRecruit.GetComponent<HKUIButton>().IsShowTips = putongFreeRecruitNum < HKGameParam.mercen_putong_recruit_free_max_count;
    }

    private void SetShenShengLabelByTime()
    {
        isShenshengFreeRecruit = shenshengFreeLastTime == 0 ? true : false;//0代表可以招
        if (shenshengFreeLastTime > 0)
        {
            // While the countdown runs the label shows 0 of the maximum; when it reaches zero it
            // shows 1.
            Label_ShenShengLastTime.text = string.Format("[2fdcd6]{0}[-]  [c7e8ef]后免费 ({1}[2fdcd6]/[-]{2})", CommonTools.GetMinTypeBySecond(shenshengFreeLastTime), 0, this.shenshengFreeMaxNum);
        }
        else
        {
            Label_ShenShengLastTime.text = string.Format("[c7e8ef]本次免费 ({0}[2fdcd6]/[-]{1})", 1, shenshengFreeMaxNum);
        }

        Label_ShenShengCoin.gameObject.SetActive(shenshengFreeLastTime > 0);
        m_BtnShenShengRecruit.GetComponent<HKUIButton>().IsShowTips = shenshengFreeLastTime == 0;
    }

    /// <summary>
    /// 轮
    /// </summary>
    private void UpdatePassTime()
    {
        // Nothing runs when the normal countdown is finished or capped and the holy one has run
        // out.
        if ((putongFreeRecruitNum == HKGameParam.mercen_putong_recruit_free_max_count || putongFreeLastTime < 0) && shenshengFreeLastTime < 0)
            return;
        if (putongFreeRecruitNum < HKGameParam.mercen_putong_recruit_free_max_count && putongFreeLastTime >= 0)
        {
            // The label is refreshed before the decrement. Example: from 2, ticks show 2, 1 and
            // then 0 (free), leaving the counter at -1 with the free flag still true.
            SetPuTongLabelByTime();
            putongFreeLastTime--;
        }
        if (shenshengFreeLastTime >= 0)
        {
            SetShenShengLabelByTime();
            shenshengFreeLastTime--;
        }

        // The timer stops itself only after both counters have gone negative.
        if (putongFreeLastTime < 0 && shenshengFreeLastTime < 0)
            StopTime();
    }

    /// <summary>
    /// 关掉计时器
    /// </summary>
    public void StopTime()
    {
        // Cancels the repeating UpdatePassTime started in SetData.
        CancelInvoke("UpdatePassTime");
    }

    public void CloseDetail(){
        BtnStateForRecruit(true);
    }

    #endregion

	#region 引导

    /// <summary>
    /// 气泡返回
    /// </summary>
    /// <param name="_baseData"></param>
    public void GuideProgress(HKGuideBaseData _baseData)
    {
		// Only guide step 1 is acted on, and only with a log message.
		if(_baseData != null && _baseData.sequence == 1){
			HKDebug.LogOrange("引导第一步。。。。");
		}
    }

    /// <summary>
    /// 引导清理
    /// </summary>
    public void GuideClear(){
        HKDebug.Log("引导完毕，处理后续事件", "g");
    }

	/// <summary>
	/// 组件名子
	/// </summary>
	/// <returns></returns>
	public string GetInstanceName(){
		// Must match the name passed to HKGuideManager.Register in Start.
		return GetType().FullName;
	}

	#endregion
}
