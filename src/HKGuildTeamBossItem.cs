/*
 * Shows one boss stage of the guild boss mode in a slot of the boss window: its level label, boss
 * name, element icon, box button, kill progress, a pooled 3D boss model and state particles.
 * SetData loads the stage config and monster data for a level. It then calls SetDataForLevel to
 * classify the stage against the team's current and history levels, ShowParticles to play the
 * effect for that class, and SetBoss3dModel to place the model. SetDataForLevel can also run alone
 * to refresh only the state. The element and box buttons read currConfigModel, so SetData must
 * have run before either is clicked.
 */
using UnityEngine;
/// <summary>
/// 刷新炼狱秘境
/// </summary>
public class HKGuildTeamBossItem : MonoBehaviour
{
    /// <summary>
    /// Slot position 0, 1 or 2 in the window; SetPostion picks its base X offset from this value.
    /// </summary>
    public int index; // 位置
    public UILabel labelLevel; // 关卡
    public UISprite spriteSelect; // 进度特效,是否选择
    public UILabel labelBossName; // Boss名字
    public UIButton btnElement; // Boss属性图标
    public UIButton btnBox; // 宝箱
    public UISlider sliderBossHP; // Boss血条
    public UILabel labelProgress; // Boss击杀进度
    public UILabel labelKillGetMes; // 击杀进度

    public GameObject bossParent; // bossModel
    public GameObject boss3dModelObj;
    public ParticleSystem lockParticles; // 解锁特效
    public ParticleSystem killParticles; // 击杀特效

    // 1 已击杀  2 当前击杀  3 未解锁  4 已开启
    enum type
    {
        killType,
        currKillType,
        lockType,
        openType
    };
    /// <summary>
    /// Set by SetDataForLevel. ShowParticles and the visibility of the box, progress, HP bar and
    /// select sprite all read it, so it must be computed before them.
    /// </summary>
    private type levelType;
    private Table_GuildBossConfigModel currConfigModel;//     当前BOSS的配置模型
    /// <summary>
    /// Level passed to the last SetData; the window's FixedUpdate compares it with the team's
    /// current level to decide whether to poll.
    /// </summary>
    public int currLevel;

    // 宝箱的事件
    public delegate void OnBtnBoxClickDelegate(Table_GuildBossConfigModel model);
    /// <summary>
    /// Assigned by the owning window. OnBtnClick invokes it without a null check, so it must be set
    /// before the box can be clicked.
    /// </summary>
    public OnBtnBoxClickDelegate OnBtnBoxClick;
    void Awake()
    {
        // Both buttons share one handler, which tells them apart through UIButton.current.
        EventDelegate.Add(btnBox.onClick, OnBtnClick);
        EventDelegate.Add(btnElement.onClick, OnBtnClick);
    }
    void Start()
    {
    }

    // 按钮的监听
    void OnBtnClick()
    {
        UIButton btn = UIButton.current;

        if (btn == this.btnBox)
        {
            OnBtnBoxClick(currConfigModel);
        }
        else if (btn == this.btnElement)
        {
            OnElementClick();
        }

    }
    // 点击boss属性
    public void OnElementClick()
    {
        GameObject go = HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.ElementDesWindow);
        HKUIElementDesWindow elementWindow = go.GetComponent<HKUIElementDesWindow>();
        elementWindow.SetData(currConfigModel.monster_model_id, "Boss属性");
        // Plays the window's animation from the element button's position. When the callback runs,
        // it broadcasts CMD_CLOSE_UI with 1 only if the guild team window is still open.
        elementWindow.Play(btnElement.transform.position, () =>
        {
            if (!HKUIManager.GetInstance().IsOpen(HKUIDefine.WindowType.GuildTeamWindow)) return;
            HKEventSystem.getInstance().broadcastEvent(HKEventSystem.CMD_CLOSE_UI, 1);
        });
        HKEventSystem.getInstance().broadcastEvent(HKEventSystem.CMD_CLOSE_UI, 2);

    }
    // 设置
    public void SetData(int _currLevel)
    {
        currLevel = _currLevel;
        currConfigModel = HKGuildBossConfigManager.GetInstance().GetBossModelByLevel(_currLevel);
        HKMonsterData monsterData = HKSpriteBaseModelManager.GetInstance().GetMonsterDataById(currConfigModel.monster_model_id);
        labelLevel.text = string.Format("第{0}关", currConfigModel.level);
        labelBossName.text = monsterData.m_name_i18n;
        CommonTools.SetButtonSpriteName(btnElement, HKMercenNetData.GetInstance().GetIconNameByElement(monsterData.m_element));
        // Places the element icon left of the centred boss name: with a name width of 100 the
        // icon's X becomes -50 - 25 = -75.
        btnElement.transform.localPosition = new Vector3(-labelBossName.width / 2 - 25, btnElement.transform.localPosition.y, 0f);
        // State is computed before ShowParticles, which picks its effect from levelType.
        SetDataForLevel();
        ShowParticles();
        SetBoss3dModel();
    }
    // 只设置等级的状态，方便只刷新状态
    public void SetDataForLevel()
    {
        //                                                       小于服务器返回的历史进度
        int teamCurrLevel = HKTeamListNetData.GetInstance().guildCurrTeamLevel;
        int maxLevel = HKTeamListNetData.GetInstance().guildHistoryMaxLevel;
        // Example with current team level 5 and history max 8: level 5 is current, 3 is killed, 6
        // is open, and 8 or above is locked because the open range excludes maxLevel itself.
        if (currConfigModel.level == teamCurrLevel)//               为当前关卡
        {
            this.levelType = type.currKillType;
        }
        else if (currConfigModel.level < teamCurrLevel)//           小于当前关卡
        {
            this.levelType = type.killType;
        }

        else if (currConfigModel.level > teamCurrLevel && currConfigModel.level < maxLevel)    //大于当前关卡 小于历史最高关卡
        {
            this.levelType = type.openType;
        }
        else//                                                    大于最高历史关卡时
        {
            this.levelType = type.lockType;
        }
        // Killed stages hide their box; every other state keeps it.
        btnBox.gameObject.SetActive(levelType != type.killType);//             宝箱

        if (null != labelKillGetMes)
        {
            labelKillGetMes.gameObject.SetActive(levelType == type.lockType || levelType == type.openType);//不解锁时显示击败XXX解锁文本
            if (levelType == type.lockType)
            {
                // The unlock hint names the boss of the previous level, looked up from currLevel -
                // 1.
                Table_GuildBossConfigModel lastBossModel = HKGuildBossConfigManager.GetInstance().GetBossModelByLevel(currLevel - 1);
                HKMonsterData monsterData = HKSpriteBaseModelManager.GetInstance().GetMonsterDataById(lastBossModel.monster_model_id);
                labelKillGetMes.text = string.Format("击杀{0}后开启", monsterData.m_name_i18n);
            }
        }


        // 判断当前的Boss状态
        GuildTeamCurrProgressModel progressModel = HKGuildTeamManager.GetInstance().guildTeamCurrProgressModel;
        // Progress and HP are shown only when the activity has started, this is the current stage,
        // and the stored progress model refers to the same level.
        bool currLevelState = HKTeamListNetData.GetInstance().GuildTeamIsStart && levelType == type.currKillType && teamCurrLevel == progressModel.currLevel;// 是进度关卡，在第一层时，必须为开启状态

        labelProgress.gameObject.SetActive(currLevelState); // 显示进度文本
        sliderBossHP.gameObject.SetActive(currLevelState); // 显示血条
        spriteSelect.gameObject.SetActive(levelType == type.currKillType); // 特效

        if (currLevelState)
        {
            int monsterNum = HKGuildBossConfigManager.GetInstance().GetGuildBossNumByLevel(currConfigModel.level);
            labelProgress.text = string.Format("[c7e8ef]击杀进度 {0} [2fdcd6]/[-] {1}", progressModel.monsterDeadNum, monsterNum);
            // The bar shows remaining HP as a fraction: hpHurt 300 of hpMax 1000 gives 0.7.
            sliderBossHP.value = HKTeamListNetData.GetInstance().GuildTeamIsStart ? (1f - (float)progressModel.hpHurt / progressModel.hpMax) : 1f;
        }
    }
    // 设置3DModel
    void SetBoss3dModel()
    {
        // 设置3D 模型
        HKMonsterData monsterData = HKSpriteBaseModelManager.GetInstance().GetMonsterDataById(currConfigModel.monster_model_id);
        if (monsterData == null)
        {
            HKDebug.Log("找不到 HKMonsterData configId = " + currConfigModel.monster_model_id, "g", "HKDEBUG");
            return;
        }

        // The previous model goes back to the pool before another is taken, so repeated SetData
        // calls return the old one first.
        DestroyM_3dModelObject();
        var itemPrefab = HKResLoad.GetInstance().Load(monsterData.avatarid, false, AssetBundleType.Prefab, "HKSprite/HKMonster", false) as GameObject;
        if (itemPrefab == null)
        {
            HKDebug.Error("找不到模型，找策划", "HKDEBUG");
            return;
        }

        boss3dModelObj = HKPoolsManager.GetInstance().Take(itemPrefab, null, 3, 5);
        boss3dModelObj.transform.parent = bossParent.transform;

        if (boss3dModelObj.GetComponent<HKSpriteMonsterL>() != null)
        {
            // The monster behaviour component and animation root motion are turned off, so the
            // model is only displayed and not driven by its monster logic.
            boss3dModelObj.GetComponent<HKSpriteMonsterL>().enabled = false;
        }
        if (boss3dModelObj.GetComponent<Animator>() != null)
        {
            boss3dModelObj.GetComponent<Animator>().applyRootMotion = false;
        }
        boss3dModelObj.transform.localScale = Vector3.one;
        boss3dModelObj.transform.localEulerAngles = new Vector3(0, 180, 0);

        boss3dModelObj.transform.parent = bossParent.transform;

        // 根据NGUI的界面使用的透视相机（这里视角是60），透视坐标 = z / (z + 15)小于1就会缩小，比原来的坐标要小。a * 透视坐标 < a 。现在直角边已知。想解出a
        // 设 中间视角为15
        SetPostion(boss3dModelObj, currConfigModel.boss_coordinate_vector);

    }
    /// <summary>
    /// Offsets X to make up for perspective shrink at depth z: the factor 15/(z+15) scales x, so
    /// x/factor - x is the extra offset. Example: for index 0 with z = 15 the factor is 0.5, and
    /// 2.1/0.5 - 2.1 = 2.1, negated to -2.1. With z = 0 the offset is 0. Index 0 goes left; the
    /// other slots go right.
    /// </summary>
    void SetPostion(GameObject go, Vector3 vPostion)
    {
        float x = index == 0 ? 2.1f : index == 1 ? 0.4f : 3f; // 根据类型，获取基础的X

        //公式，设置添加角度
        float rate = 15 / (vPostion.z + 15);
        rate = x / rate - x;
        if (index == 0) { rate = -rate; }

        go.transform.localPosition = new Vector3(rate, vPostion.y, vPostion.z);
    }
    public void DestroyM_3dModelObject()
    {
        if (boss3dModelObj != null)
        {
            HKPoolsManager.GetInstance().Recover(boss3dModelObj);
        }
    }
    /// <summary>
    /// 3DModel的显示状态
    /// </summary>
    /// <param name="b"></param>
    public void Change3DModelActive(bool active)
    {
        if (boss3dModelObj != null)
        {
            boss3dModelObj.SetActive(active);
        }

        // Hiding also stops both effects; showing replays the effect for the current state.
        if (!active)
        {
            HideParticles();
        }
        else
        {
            ShowParticles();
        }
    }
    public void HideParticles()
    {
        HKUIManager.GetInstance().PlayUIEffect(lockParticles, false, true);
        HKUIManager.GetInstance().PlayUIEffect(killParticles, false, true);
    }
    public void ShowParticles()
    {
        // Both effects are stopped first, so only the one matching levelType plays; current and
        // open stages get none.
        HideParticles();
        if (levelType == type.killType)
        {
            HKUIManager.GetInstance().PlayUIEffect(killParticles, true, true);
        }
        else if (levelType == type.lockType)
        {
            HKUIManager.GetInstance().PlayUIEffect(lockParticles, true, true);
        }

    }
}
