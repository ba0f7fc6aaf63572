/*
 * Occlusion effect: copies each original texture, _Diffuse first, into _MainTexture and sets the
 * rim colour and a rim power of 1.26.
 */
using UnityEngine;

public class HKShaderOcclusion : HKChangeShaderBase {

    /// <summary>
    /// 修改Occlusion:描边的颜色
    /// </summary>
    public Color rimColor = new Color(0.45490196078431372549019607843137f, 0.46666666666666666666666666666667f, 0.59607843137254901960784313725490f);

    /// <summary>
    /// 替换Occlusion:描边的贴图
    /// </summary>
    public override void ExecuteTexture(UnityEngine.Material _oldMaterial, UnityEngine.Material _newMaterial)
    {
        base.ExecuteTexture(_oldMaterial, _newMaterial);
        if (null == _oldMaterial || null == _newMaterial)
        {
            return;
        }
        Texture mainTexture = GetMainTextureByMaterial(_oldMaterial);
        if (null != mainTexture)
        {
            _newMaterial.SetTexture("_MainTexture", mainTexture);
            // A set color01 overwrites the rimColor field itself, so that colour stays for later
            // materials even if color01 is cleared again.
            if(color01 != null)
            {
                rimColor = (Color)color01;
            }
            _newMaterial.SetColor("_RimColor", rimColor);
            _newMaterial.SetFloat("_RimPower", 1.26f);
        }
    }
}
