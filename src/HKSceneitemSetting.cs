/*
 * Builds a scene item from its config by ID. It applies the stored transform, looks up monster
 * data by ConfigID, renames the object, and adds the data's avatar prefab from Resources as a
 * child.
 */
using UnityEngine;

/// <summary>
/// 场景物品装置
/// </summary>
public class HKSceneitemSetting : MonoBehaviour {

    public int ID;

    public void Init()
    {
        SceneItemConfig config = HKGuanQiaSetting.GetSceneItemConfig(ID);
        HKTranslateTools.StringToTransform(config.hkDalroDexTransform, transform);

        HKMonsterData data = HKSingletonMonoBehaviour<HKSpriteBaseModelManager>.GetInstance().GetMonsterDataById(config.ConfigID);

        // Without data the transform is still applied, but no model is added.
        if (data == null)
        {
            //不可用的静物
            HKDebug.Log("静态物品:" + ID + "还没有配置", HKDebug.LogLevel.red);
            return;
        }

        name = ID + "_" + data.m_name_i18n;
        GameObject go = Resources.Load<GameObject>(data.avatarid);
        if (go)
        {
            NGUITools.AddChild(gameObject, go);
        }
    }
	
}
