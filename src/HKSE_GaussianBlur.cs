/*
 * Applies a Gaussian blur to the effect camera. It reuses the camera's filter component or adds
 * one, and sets its size from the first parameter. UnloadScreenEffect destroys that component.
 */
using UnityEngine;

public class HKSE_GaussianBlur : HKScreenEffectBase
{
    private CameraFilterPack_Blur_GaussianBlur gaussianBlur;

    public HKSE_GaussianBlur() { }

    public override void Execute()
    {
        base.Execute();

        if (null == screenEffectCamera)
        {
            return;
        }

        gaussianBlur = screenEffectCamera.GetComponent<CameraFilterPack_Blur_GaussianBlur>();
        if (null == gaussianBlur)
        {
            gaussianBlur = screenEffectCamera.gameObject.AddComponent<CameraFilterPack_Blur_GaussianBlur>();
        }

        if (null != gaussianBlur)
        {
            float _size = 10;

            // Size is written only when a parameter is given, and it must be a boxed float;
            // otherwise the component keeps its current Size.
            if (screenEffectParams != null && screenEffectParams.Length > 0)
            {
                _size = (float)screenEffectParams[0];
                gaussianBlur.Size = _size;
            }
        }
    }

    public override void UnloadScreenEffect()
    {
        base.UnloadScreenEffect();

        if (null != gaussianBlur)
        {
            Object.Destroy(gaussianBlur);
        }
    }
}
