/*
 * Applies a radial blur to the effect camera for a short time. Each Execute destroys any existing
 * filter component on the camera and adds a fresh one. It then sets the intensity and disables
 * that component after a delay through vp_Timer. Parameter 0 is the intensity and parameter 1 the
 * delay in seconds; without both, 0.075 and 0.3 are used.
 */
using UnityEngine;

public class HKSE_Blur_Radial_Fast : HKScreenEffectBase
{
    private CameraFilterPack_Blur_Radial_Fast gaussianBlur;

    //默认值0.075
    public HKSE_Blur_Radial_Fast() { }

    public override void Execute()
    {
        base.Execute();
        if (null == screenEffectCamera)
        {
            return;
        }

        gaussianBlur = screenEffectCamera.GetComponent<CameraFilterPack_Blur_Radial_Fast>();

        // An existing filter is destroyed so each call starts from a newly added component.
        if (null != gaussianBlur)
        {
            Object.Destroy(gaussianBlur);
            gaussianBlur = null;
        }

        if (null == gaussianBlur)
        {
            gaussianBlur = screenEffectCamera.gameObject.AddComponent<CameraFilterPack_Blur_Radial_Fast>();
        }

        if (null != gaussianBlur)
        {
            float _intensityParams = 0.075f;
            float _during = 0.3f;

            // Both values are needed; with only one parameter the defaults are kept. Each must be
            // a boxed float, because unboxing another boxed type to float throws.
            if (screenEffectParams != null && screenEffectParams.Length >= 2)
            {
                _intensityParams = (float)screenEffectParams[0];
                _during = (float)screenEffectParams[1];
            }

            gaussianBlur.Intensity = _intensityParams;

            // The timer captures this local, so it disables this call's component even if the
            // field is replaced by a later Execute.
            CameraFilterPack_Blur_Radial_Fast _blur = gaussianBlur;
            vp_Timer.In(_during, () =>
            {
                if (null != _blur)
                {
                    _blur.enabled = false;
                } },
                null);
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
