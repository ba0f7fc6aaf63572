/*
 * One milestone chest on the guild altar progress bar. SetData works out whether the chest is
 * claimable, meaning reached and not yet received, and colours the threshold number. It swaps the
 * sprite to its "_Open" variant once received, and turns the looping chest animation and particles
 * on or off through SetParticleState. The default sprite name and position are captured on the
 * first SetData so later calls can restore them.
 */
using UnityEngine;

/// <summary>
/// 公会祭坛进度记录单元项挂载脚本
/// </summary>
public class HKGuildAltarProgressItem : MonoBehaviour 
{
    public UILabel labelNum;                                    //当前宝箱的进度值
    public UISprite spriteChest;//进度宝箱
    public GameObject chestHouParticle;//当点击开启宝箱的时候产生的宝箱动态特效（宝箱的周围的特效）
    public ParticleSystem chestQianParticle;////当点击开启宝箱的时候产生的宝箱动态特效（宝箱上的特效）
	
	public GameObject particleParentObj;						//父对象(目前UIPanel为3000)
	
    private string SpriteChestDefaultName;                      // 默认宝箱的贴图名称
    private Vector3 sprteChestPostion;                          // 默认宝箱贴图位置
    private Animation animation;
    [HideInInspector]
    public bool currIsReceive = false;                          // 当前是否可以领取
    [HideInInspector]
    public Table_GuildExpGiftModel currModel = null;             // 当前公会增加时的经验配置
    void Start()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// Stops only the front particle through the UI manager; the surrounding particle object is
    /// left as is.
    /// </summary>
    public void CloseWin()
    {
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(chestQianParticle,false);
    }
    /// <summary>
    ///  设置数据
    /// </summary>
    /// <param name="currNum">玩家已达到的数据</param>
    /// <param name="itemNum">当前配置数据</param>
    public void SetData(int currNum, int itemNum, bool _isReceive, Table_GuildExpGiftModel _model)
    {
        // With currNum 120, itemNum 100 and not yet received, the chest is claimable. With currNum
        // 80, or once received, it is not.
        currIsReceive = !_isReceive && !(currNum < itemNum);
        currModel = _model;
        if (labelNum != null)
            labelNum.text = string.Format("{0}{1}", (currNum < itemNum) ? "[7eadb8]" : "[c7e8ef]", itemNum);
        if (spriteChest != null)
        {
            // Captured only once, when the name is still empty, so "_Open" is never appended to an
            // already opened name.
            if (string.IsNullOrEmpty(SpriteChestDefaultName))
            {
                SpriteChestDefaultName = spriteChest.spriteName;
                sprteChestPostion = spriteChest.transform.localPosition;
            }
            spriteChest.spriteName = _isReceive ? SpriteChestDefaultName + "_Open" : SpriteChestDefaultName;
			
        }
        SetParticleState(currIsReceive);
    }
    /// <summary>
    /// 设置item上的动画
    /// </summary>
    /// <param name="isShow"></param>
    public void SetParticleState(bool isShow)
    {
        // Without the surrounding particle object, nothing is toggled: no animation, no front
        // particle.
        if (chestHouParticle == null)
            return;

        if (spriteChest != null)
        {
            if (animation == null)
            {
                // spriteChest must carry an Animation component for the lines below.
                animation = spriteChest.GetComponent<Animation>();
            }
            animation.enabled = isShow;
            if (!isShow)
            {
                // When the effect is off, the chest goes back to the position captured in SetData.
                spriteChest.transform.localPosition = sprteChestPostion;
            }
            else
            {
                animation.Play();
                animation.wrapMode = WrapMode.Loop;
            }
			
        }
		
		chestHouParticle.gameObject.SetActive(isShow);
		
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(chestQianParticle,isShow);
    }
}
