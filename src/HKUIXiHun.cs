/*
 * Spawns a pooled pickup at a world position and flies it to the hero. On arrival it adds its
 * amount to the hero's currentSoul and refreshes the BianShenControlWindow. AddXiHun is the gated
 * entry point, AddXihunByPos spawns with no gate, and Arrive applies the effect once per flight.
 */
using UnityEngine;
using EZ_Pooling;

public class HKUIXiHun : MonoBehaviour
{

    /// <summary>
    /// This static switch is checked only by AddXiHun; AddXihunByPos ignores it.
    /// </summary>
    public static bool isWork = true;
    private float hun;
    private MyState mState;


    private enum MyState
    {
        None = 0,
        Flying = 1
    }


    public static void AddXiHun(Transform from, float _hun = 5)
    {
        if (null == from)
            return;
        if (!isWork)
            return;
        GameObject windowObj = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.BianShenControlWindow, false);
        // A pickup spawns only when HasTurned is true and the window's IsTurned is false. Any
        // other combination returns with nothing created.
        if (!HKSingletonMonoBehaviour<HKTurnManager>.GetInstance().HasTurned)
        {
            return;
        }
        HKUIBianShenControlWindow win = windowObj.GetComponent<HKUIBianShenControlWindow>();
        if (win.IsTurned)
        {
            return;
        }
        AddXihunByPos(from.position, _hun);
    }

    public static void AddXihunByPos(Vector3 _pos, float _hun)
    {
        GameObject _go = null;
        GameObject _prefab = HKResLoad.GetInstance().Load("XiHunPre", false, AssetBundleType.Prefab, "DalroDexTestPre", false) as GameObject;
        if (null != _prefab)
        {
            // The pickup is spawned at the origin, then placed at _pos once spawning has
            // succeeded.
            _go =EZ_PoolManager.Spawn(_prefab.transform, Vector3.zero, Quaternion.identity).gameObject;
        }
        if (_go == null)
            return;
        _go.transform.position = _pos;
        HKUIXiHun hxi = _go.GetComponent<HKUIXiHun>();
        hxi.hun = _hun;
        hxi.mState = MyState.Flying;
        HKItemFly hif = _go.GetComponent<HKItemFly>();
        // On collision the pickup applies its amount and returns to the pool.
        hif.ColliderActions.Add(() =>
        {
            hxi.Arrive();
            EZ_PoolManager.Despawn(hif.transform);
        });
        hif.FlyTo(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.gameObject, HKItemFly.FlyType.Uniform);
    }

    public void Arrive()
    {
        // mState blocks a second arrival. Only a spawn sets Flying again, so a repeated collision
        // adds nothing.
        if (mState == MyState.None)
            return;
        mState = MyState.None;
        HKSingletonMonoBehaviour<HKShaderManager>.GetInstance().ChangeSpriteShader(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero, HKShaderDefine.HKShaderType.Xihun,0.25f);
        HKAudio.Play("Sound_SpriteXihun_1",0.6f);
        HKSpriteData spriteData = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data;
        spriteData.currentSoul += hun;
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().UpdateWindow(HKUIDefine.WindowType.BianShenControlWindow);
        HKGuanQiaPlay.Log("添加了" + hun + "魂魄,剩余：" + HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.currentSoul);
    }
}
