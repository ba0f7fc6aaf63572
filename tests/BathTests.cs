using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The bath of holy light in the main city: the activity switched on at joining, the hero walking into the light's
/// trigger opens its window, two rewards come while it stands there and the day's limit then stops them.
/// </summary>
public class BathTests : TestGame
{
    [Fact]
    public void TheHeroInTheLightIsRewardedUpToTheLimit()
    {
        Role me = NewRole();
        HKSpriteManager.heroId = me.Id;
        HKBathHolyLightEnterEvent.bathHolyLightNuberInt = 0;
        JoinGame(me, () => HKApplicationEvent.bathHolyLightActivity && HKGameParam.bathHolyLightLevel == 1, true);
        Application.LoadLevel("HKScene_MainCity");
        EngineLoop.RunFrame(0.05f);
        HKUIManager.GetInstance().OpenRoot(HKUIDefine.RootType.CommonUI);
        try
        {
            Vector3 light = new Vector3(283.5f, 103.1218f, 215f);
            HKScene_MainCity.bathHolyLightFX = new GameObject("FX_Evn_Shenguang");
            HKScene_MainCity.bathHolyLightFX.transform.position = light;
            Transform trigger = ((GameObject)Object.Instantiate(Resources.Load("HKOther/BathHolyLightCollider"))).transform;
            trigger.parent = HKScene_MainCity.bathHolyLightFX.transform;
            trigger.localPosition = Vector3.zero;
            HKSpriteManager.GetInstance().Hero.HKTransform.position = light;
            HKRequestManager.getInstance().reqOpenOrCloseView(true);
            HKRequestManager.getInstance().reqMianCityPointInfo(light);
            HKUIBathHolyLightWindow window = null;
            PumpUntil(() => (window = HKUIManager.GetInstance().GetWindow<HKUIBathHolyLightWindow>(HKUIDefine.WindowType.BathHolyLightWindow, false)) != null
                && HKBathHolyLightEnterEvent.bathHolyLightNuberInt == 2, 12000, true);
            Assert.Equal("[AA1236]累计获得奖励 2/2 次", window.value.text);
            PumpUntil(() => false, 2500, true);
            lock (server.World)
            {
                Assert.Equal((2, 1200L), (me.BathCount, me.Gold));
            }
        }
        finally
        {
            HKScene_MainCity.bathHolyLightFX = null;
            HKApplicationEvent.bathHolyLightActivity = false;
        }
    }
}
