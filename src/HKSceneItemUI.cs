/*
 * Creates one floating UI per scene object and keeps it above that object, facing the camera.
 * AddSceneItemUI caches each instance in a static dictionary keyed by the target, so repeated
 * calls return the same UI. Init must run before Update does anything, because isSet gates it.
 * Each frame Update places the UI hight units above the target, copies the main camera's rotation
 * and scales by the square root of distance over Fomat. Once the target is gone, the UI removes
 * its dictionary entry and destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKSceneItemUI : MonoBehaviour
{
    GameObject target;

    public HKSpriteHubIcon Hub;

    private bool isSet = false;
    public float hight = 2;
    public float Fomat = 3.44f;

    /// <summary>
    /// Shared by all instances; entries are removed only from Update, after the target has been
    /// destroyed.
    /// </summary>
    static Dictionary<GameObject, HKSceneItemUI> sceneItemUis = new Dictionary<GameObject, HKSceneItemUI>();

    /// <summary>
    /// 创建场景物品UI
    /// </summary>
    public static HKSceneItemUI AddSceneItemUI(GameObject _target)
    {
        if (sceneItemUis.ContainsKey(_target))
        {
            return sceneItemUis[_target];
        }

        var xuetiaoObj = Resources.Load<GameObject>("HKUI/Sprite/SceneItemUI");
        var listObj = GameObject.Find("SpriteUIList");

        if (listObj == null)
        {
            // No entry is cached on this path, so a later call tries creation again.
            return null;
        }

        var obj = NGUITools.AddChild(listObj, xuetiaoObj);

        var ui = obj.GetComponent<HKSceneItemUI>();

        obj.name = _target.name + "_UI";


        // 初始化UI
        ui.Init(_target);

        // Applies position, rotation and scale immediately instead of waiting for Unity's next
        // Update call.
        ui.Update();

        sceneItemUis.Add(_target, ui);


        return ui;
    }

    /// <summary>
    /// 获取场景物品UI
    /// </summary>
    public static HKSceneItemUI GetUI(GameObject _target)
    {
        if (sceneItemUis.ContainsKey(_target))
        {
            return sceneItemUis[_target];
        }
        return null;
    }

    /// <summary>
    /// init
    /// </summary>
    private void Init(GameObject _target)
    {
        target = _target;
        isSet = true;
    }

    /// <summary>
    /// update
    /// </summary>
    void Update()
    {
        if (!isSet)
        {
            return;
        }

        if (target != null && target.transform != null)
        {

            var xueTiaoPoint = target.transform.position;

            xueTiaoPoint = new Vector3(xueTiaoPoint.x, xueTiaoPoint.y + hight, xueTiaoPoint.z);

            if (transform.position != xueTiaoPoint)
            {
                transform.position = xueTiaoPoint;
            }

            if (HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera() != null)
            {
                transform.rotation = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera().transform.rotation;
            }


            GameObject currentCameraGameObject = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCameraGameObject();
            if (currentCameraGameObject != null)
            {
                //计算出当前UI离摄像机的距离
                var disV = Vector3.Distance(transform.position, currentCameraGameObject.transform.position);

                // 计算出缩放比值
                var yuzhi = disV / Fomat;

                // The square root damps growth: at distance 13.76 with Fomat 3.44 the ratio is 4,
                // giving scale 2.
                yuzhi = Mathf.Sqrt(yuzhi);

                transform.localScale = new Vector3(yuzhi, yuzhi, yuzhi);
            }
        }
        else
        {
            // The object cast skips Unity's overloaded null check, so a destroyed target still
            // counts as non-null here and its key can still be removed.
            if ((object)target != null)
            {
                sceneItemUis.Remove(target);
            }
            Destroy(gameObject);
        }
    }
}
