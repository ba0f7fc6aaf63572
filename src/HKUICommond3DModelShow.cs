/*
 * Shows a copy of the local hero as a 3D model inside a UI view. SetPlayer builds the copy from
 * cloned hero data with the given equipment and an optional wing. PackSprite must follow it to
 * move the copy onto the sprite layer and under one of the model roots, and ClearModel removes the
 * copy through the sprite manager.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKUICommond3DModelShow : MonoBehaviour
{
    public GameObject[] ModelRoot;

    [HideInInspector]
    public HKSpriteL showObj;

    public Camera modelCamera;

    #region 2.0
    void Awake()
    {
        var c = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetCameraByLayer("UI");
        if (c != null)
        {
            // Scales the model camera by the UI camera's size: a model size of 2 with a UI size of
            // 1.5 becomes 2 + 2 × 0.5 = 3, so the two sizes are in effect multiplied.
            float add = c.orthographicSize - 1;
            modelCamera.orthographicSize = modelCamera.orthographicSize + modelCamera.orthographicSize * add;
        }
    }

    #endregion


    /// <summary>
    /// 展示的人物模型
    /// </summary>
    public HKSpriteL SetPlayer(List<HKItemDataBase> _items, HKItemDataBase _wing = null)
    {

        //获取当前英雄数据，复制一份数据为当前的Data数据
        var hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        var data = hero.Data.HKClone();
        if (data != null)
        {
            data.m_name_i18n = hero.name + "_UI";
            data.occupation = hero.Data.occupation;

            // The copy is given a random negative id in place of the hero's.
            data.id = UnityEngine.Random.Range(-10000,-20000);
        }

        //添加显示空间，但不设置ID，目的是自己负责删除
        var obj = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddPlayerEnterMap(data, Vector3.zero, false, false);

        HKClothManager.ChangeCloth(obj.gameObject, _items.ToArray(), (HKSpriteDefine.HKPlayerState)obj.Data.occupation);
        if (_wing != null)
        {
            HKPlayerL.WingShowOrHide(obj.transform, _wing.id, true, _isUI: true);
        }

        showObj = obj;

        //设置该场景下的人物状态
        showObj.animator.applyRootMotion = false;
        return obj;
    }

    public void PackSprite(int _posIndex, Vector3 _postion, Vector3 _localEuler, Vector3 _scale)
    {
        var list = HKFindTools.GetAllChildren(showObj.transform);
        foreach (var transform in list)
        {
            // Every child transform is put on HKSpriteLayer before the copy is parented under
            // ModelRoot[_posIndex], so showObj must already be set by SetPlayer.
            transform.gameObject.layer = LayerMask.NameToLayer("HKSpriteLayer");
        }

        showObj.transform.parent = ModelRoot[_posIndex].transform;
        showObj.transform.localPosition = _postion;
        showObj.transform.localEulerAngles = _localEuler;
        showObj.transform.localScale = _scale;
        showObj.GetComponent<CharacterController>().enabled = false;
    }

    /// <summary>
    /// 移除模型
    /// </summary>
    public void ClearModel()
    {
        if (showObj != null) HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().RemoveSpriteL(showObj, true);
    }

}
