/*
 * Creates a health or progress bar for a sprite and keeps it facing the camera at a fixed world
 * point. AddSpriteUI hides the sprite's own head info, instantiates the prefab under SpriteUIList
 * and calls Init. Init chooses between the plain bar and the by-times bar and colours the plain
 * one by the sprite's power. Instances are not cached, so every call makes a new bar. Update keeps
 * position, rotation and scale current and destroys the bar once the target or its HKTransform is
 * gone.
 */
using UnityEngine;
public class HKSpriteProgressUI : MonoBehaviour
{

    private bool _isSet = false;
    private HKSpriteL _target;
    public HKUIXueTiao xuetiao;
    public HKUIXueTiaoByTimes xueTiaoByTimes;

    private Vector3 _xuetiaoPoint;

    public float Fomat = 1.5f;
    void Start()
    {

    }

    /// <summary>
    /// 创建进度条
    /// </summary>
    public static HKSpriteProgressUI AddSpriteUI(HKSpriteL _spriteL, Vector3 v3, bool isXueTiaoByTimes = false)
    {
        // Head info is hidden before the SpriteUIList check, so it stays hidden even when null is
        // returned.
        if (_spriteL.ui != null)
        {
            _spriteL.ui.hideAllHeadInfo();
        }

        var xuetiaoObj = Resources.Load<GameObject>("HKUI/Sprite/SpriteProgressUI");
        var listObj = GameObject.Find("SpriteUIList");

        if (listObj == null)
        {
            return null;
        }

        var obj = NGUITools.AddChild(listObj, xuetiaoObj);

        var ui = obj.GetComponent<HKSpriteProgressUI>();

        obj.name = _spriteL.name + "_ProgressUI";


        // 初始化进度条UI
        ui.Init(_spriteL, v3, isXueTiaoByTimes);


        // Applies position, rotation and scale now instead of waiting for the next frame.
        ui.Update();

        return ui;
    }
    /// <summary>
    /// init
    /// </summary>
    public void Init(HKSpriteL _spriteL, Vector3 v3, bool isXueTiaoByTimes = false)
    {
        _target = _spriteL;
        // Stored once and never follows the target; Update keeps reapplying this point.
        _xuetiaoPoint = v3;

        _isSet = true;

        gameObject.SetActive(true);
        // Exactly one of the two bars is active, chosen by the flag.
        xuetiao.gameObject.SetActive(!isXueTiaoByTimes);
        xueTiaoByTimes.gameObject.SetActive(isXueTiaoByTimes);

        if (!isXueTiaoByTimes)
        {
            if (xuetiao != null)
            {
                UISlider slider = xuetiao.GetComponent<UISlider>();
                if (slider != null)
                {

                    UISprite sprit = slider.foregroundWidget.GetComponent<UISprite>();
                    if (sprit != null)
                    {
                        // Friendly sprites get the green fill; every other power gets the
                        // blood-line sprite.
                        if (_spriteL.power == HKSpriteDefine.HKSpritePower.Friendly)
                        {

                            sprit.spriteName = "UI_line_Green";
                        }
                        else
                        {
                            sprit.spriteName = "UI_HPline_Blood";
                        }
                    }
                }



            }

            xuetiao.Init(_spriteL, false);
        }
        else
        {
            xueTiaoByTimes.Init(_spriteL);
        }

    }
    /// <summary>
    /// update
    /// </summary>
    void Update()
    {
        if (!_isSet)
        {
            return;
        }

        if (_target != null && _target.HKTransform != null)
        {
            transform.position = _xuetiaoPoint;

            if (HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera() != null)
            {
                transform.rotation = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera().transform.rotation;
            }

            GameObject currentCameraGameObject = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCameraGameObject();
            if (currentCameraGameObject != null)
            {
                //计算出当前目标离摄像机的距离
                float disV = Vector3.Distance(_target.HKTransform.position, currentCameraGameObject.transform.position);

                float yuzhi = disV / Fomat;
                transform.localScale = new Vector3(yuzhi, yuzhi, yuzhi);
            }



        }
        else
        {
            Destroy(gameObject);
        }
    }
}
