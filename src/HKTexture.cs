/*
 * Keeps a UITexture's image loaded only while the object is enabled. On disable (unless
 * UninstallInDestory is set) and on destroy, it records the texture's name, detaches the texture
 * and unloads the asset. On enable, it reloads the image by that recorded name through
 * HKUIManager.GetNormalTexture. TextureName is the state carried between these steps.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(UITexture))]
public class HKTexture : MonoBehaviour {

    [NonSerialized]
    public string TextureName;

    [NonSerialized]
    public UITexture MyTexture;

    void OnEnable()
    {
        if (MyTexture == null)
        {
            MyTexture = transform.GetComponent<UITexture>();
        }
        if (MyTexture == null)
        {
            return;
        }
        // With no stored name, whatever mainTexture is already assigned stays untouched.
        if (!string.IsNullOrEmpty(TextureName))
        {
            Texture2D _texture = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetNormalTexture(TextureName);
            MyTexture.mainTexture = _texture;
        }
    }

    /// <summary>
    /// 禁用之后 保存名字，释放图片
    /// </summary>
    void OnDisable()
    {
        // When UninstallInDestory is true, disabling keeps the texture loaded; only OnDestroy then
        // releases it.
        if (UninstallInDestory)
        {
            return;
        }
        if (MyTexture == null || MyTexture.mainTexture == null)
        {
            return;
        }
        // The name is saved before the texture is detached, because OnEnable needs it to load the
        // same image again.
        TextureName = MyTexture.mainTexture.name;
        Texture _texture = MyTexture.mainTexture;
        MyTexture.mainTexture = null;
        //可能会不释放
        Resources.UnloadAsset(_texture);
    }

    void OnDestroy()
    {
        if (MyTexture == null || MyTexture.mainTexture == null)
        {
            return;
        }
        TextureName = MyTexture.mainTexture.name;
        Texture _texture = MyTexture.mainTexture;
        MyTexture.mainTexture = null;
        Resources.UnloadAsset(_texture);
    }

    public bool UninstallInDestory = false;


}
