/*
 * Base for scene states: sets up shared systems on entry and frees per-scene resources on exit.
 * Subclasses call base.EnterScene first and base.ExitScene at the end of their own overrides. The
 * hub scenes (Loading, MainCity, Login) skip the battle-only steps, such as pool setup and the
 * animator controller swap.
 */
using UnityEngine;

public class HKSceneStateBaseModel
{
	public string sceneName;

	public virtual void EnterScene(string _nextName = null, System.Action _loadEndEvent = null)
	{
		HKSingletonMonoBehaviour<HKGameQualitySetting>.GetInstance().SetHKSceneFX(HKCommondSetting.GameQuality);
		if (sceneName != "HKScene_Loading")
		{
			HKSingletonMonoBehaviour<HKSceneLightManager>.GetInstance().SetSceneRenderLightInfo();
		}
		// Pools are built only for battle scenes and only when HKGuanQiaPlay already has data;
		// they use whatever guanQiaId that data holds at this point.
		if (HKGuanQiaPlay.Instance.data != null && sceneName != "HKScene_Loading" && sceneName != "HKScene_MainCity" && sceneName != "HKScene_Login")
		{
			HKSingletonMonoBehaviour<HKInstancePool>.GetInstance().InitAllPool(HKGuanQiaPlay.Instance.data.guanQiaId);
		}
		if (sceneName != "HKScene_MainCity" && sceneName != "HKScene_Loading" && sceneName != "HKScene_Login")
		{
			// In a battle scene the hero gets the controller picked with false; ExitScene switches
			// it back with the one picked with true.
			Object _runTimeAnimatorController = HKSingletonMonoBehaviour<HKAniControllerManager>.GetInstance().GetActOrMainCityControllerByOcc(false);
			HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.GetComponent<Animator>().runtimeAnimatorController = (RuntimeAnimatorController)_runTimeAnimatorController;
		}
		HKSingletonMonoBehaviour<HKMemoryManager>.GetInstance().GetMemoryInfo("进入场景");
	}

	public virtual void ExitScene()
	{
		HKDebug.Log("退出场景开始" + sceneName, "g", "HKDEBUG");
		if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero != null)
		{
			HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.ClearAllSpellCD();
			HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.SpriteBuff.RemoveAllBuff();
			HKSingletonMonoBehaviour<HKShaderManager>.GetInstance().ResumeDefaultShader(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero);
		}
		// Other players stay when leaving the Loading scene and are removed when leaving any other
		// scene.
		if (sceneName != "HKScene_Loading")
		{
			HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().RemoveAllOtherPlayer();
		}
		if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero != null && sceneName != "HKScene_Loading" && sceneName != "HKScene_MainCity" && sceneName != "HKScene_Login")
		{
			Object _runTimeAnimatorController = HKSingletonMonoBehaviour<HKAniControllerManager>.GetInstance().GetActOrMainCityControllerByOcc(true);
			HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.GetComponent<Animator>().runtimeAnimatorController = (RuntimeAnimatorController)_runTimeAnimatorController;
		}
		// Caches, pools and dynamic audio are released before UnloadUnusedAssets, because Unity
		// frees only assets that are no longer referenced.
		HKResLoad.GetInstance().ClearObjectDic();
		HKSingletonMonoBehaviour<HKInstancePool>.GetInstance().commondEffects.Clear();
		HKSingletonMonoBehaviour<HKInstancePool>.GetInstance().commondSprite.Clear();
		HKSingletonMonoBehaviour<HKShaderManager>.GetInstance().shaderMaterialTextrues.Clear();
		HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().ClearAllEffectPool();
		HKSingletonMonoBehaviour<HKInstancePool>.GetInstance().ClearAllSpritePool();
		HKResLoad.GetInstance().ReturnMemoryObjectByAssetObject();
		HKAudio.UnloadDynamicAudio();
		HKDebug.Log("退出场景结束", "g", "HKDEBUG");
		Resources.UnloadUnusedAssets();
		HKSingletonMonoBehaviour<HKMemoryManager>.GetInstance().GetMemoryInfo("退出场景");
	}
}
