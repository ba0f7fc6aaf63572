/*
 * Dissolve effect: copies each original main texture into the dissolve material, sets a black
 * emission colour and starts _DissolvePower at 0.65. It then runs a callback that lowers the value
 * by half the activity's DeltaTime on each call.
 */
using jaldatec.system;
using UnityEngine;

/// <summary>
/// 当前只Unity Shader的替换dissolve:消融 PART UnityPro
/// </summary>
public class HKShaderDissolve : HKChangeShaderBase
{
    public override void ExecuteTexture(Material _oldMaterial, Material _newMaterial)
    {
        base.ExecuteTexture(_oldMaterial, _newMaterial);
        if (null == _oldMaterial || null == _newMaterial)
        {
            return;
        }
        Texture mainTexture = _oldMaterial.mainTexture;
        if (null != mainTexture)
        {
            _newMaterial.SetTexture("_MainTex", mainTexture);
            _newMaterial.SetColor("_DissolveEmissionColor", new Color(0f, 0f, 0f, 1f));
            float dissolvePower = 0.65f;
            _newMaterial.SetFloat("_DissolvePower", dissolvePower);
            // Each material captures its own dissolvePower. Going from 0.65 to below 0.2 is a drop
            // of 0.45, about 0.9 of accumulated DeltaTime. The callback returns false before
            // writing a value below 0.2, so the last value written is at least 0.2.
            jaldatec.system.Activity.Run((Activity _activity) =>
            {
                dissolvePower -= _activity.DeltaTime/2f;
                if (dissolvePower < 0.2f)
                {
                    return false;
                }
                _newMaterial.SetFloat("_DissolvePower", dissolvePower);
                return true;
            });
        }
    }
}
