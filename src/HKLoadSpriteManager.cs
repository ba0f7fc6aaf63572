/*
 * Resolves sprite prefabs by name, by full resource path or by numeric model id, and loads them
 * through HKResLoad as a Prefab asset. LoadSpriteByModelId maps a load type and model id to a
 * prefab name, then hands off to LoadSpriteByName, which picks a folder constant from the same
 * load type. LoadSpriteByFullPath works out name and folder from the path itself. Each entry point
 * returns null without loading when no name can be found, and both loaders log a magenta notice on
 * every call.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 负责加载精灵
/// </summary>
public class HKLoadSpriteManager :  HKSingletonMonoBehaviour<HKLoadSpriteManager>
{
	/// <summary>
	/// 精灵资源默认加载路径
	/// </summary>
	private const string SpriteResourceDefaultPath = "HKSprite/";


	/// <summary>
	/// 英雄资源默认加载路径
	/// </summary>
	private const string HeroResourceDefaultPath = "HKSprite/HKHero/";

	/// <summary>
	/// 怪物资源默认加载路径
	/// </summary>
	private const string MonsterResourceDefaultPath = "HKSprite/HKMonster/";
	
	/// <summary>
	/// Boss资源默认加载路径
	/// </summary>
	private const string BossResourceDefaultPath = "HKSprite/HKBoss/";

	/// <summary>
	/// SceneItem资源默认加载路径
	/// </summary>
	private const string SceneItemResourceDefaultPath = "HKSprite/HKSceneItem/";
	
	

	/// <summary>
	/// 武器资源的加载路径
	/// </summary>
	private const string EquipResourcesDefaultPath = "HKEquip/";
	
	/// <summary>
	/// The bullet resources default path.
	/// </summary>
	private const string BulletResourcesDefaultPath = "HKSprite/HKBullet/";



	#region MapResources
	/// <summary>
	/// 地图resources 加载路径
	/// </summary>
	private const string MapResourcesDefaultPath = "HKSprite/HKMap/";
	#endregion 

	/// <summary>
	/// NPC resources default path.
	/// </summary>
	private const string NPCResourcesDefaultPath = "HKSprite/HKNPC/";

	/// <summary>
	/// 预先加载的表  精灵列表
	/// </summary>
	public Dictionary<string,UnityEngine.Object> SpriteResList = new Dictionary<string,UnityEngine.Object>();

	/// <summary>
	/// 根据名字获取精灵
	/// </summary>
	public GameObject LoadSpriteByName (string _spriteName, SpriteLoadType _spriteLoadType)
	{
		// A null or empty name returns null before any folder is chosen or any resource is
		// requested.
		if (string.IsNullOrEmpty (_spriteName))
		{	
			HKDebug.Log("精灵名字为空，加载精灵失败");
			return null;
		}

		HKDebug.LogMagenta ("需要废弃的方法被使用 ");
		// Stays null when the load type matches none of the branches below, and is then passed to
		// Load as the folder.
		string path = null;

		#region  根据类型选择不同的加载路径
		if (_spriteLoadType == SpriteLoadType.HKHero)
		{
			path = HeroResourceDefaultPath;
		}

		//怪物加载
		else if (_spriteLoadType == SpriteLoadType.Monster)
		{
			path = MonsterResourceDefaultPath;
		}

		//装备加载
		else if (_spriteLoadType == SpriteLoadType.Equip) {
			path = EquipResourcesDefaultPath;
		} 

		//bullet 的加载
		else if (_spriteLoadType == SpriteLoadType.Bullet) {
			path = BulletResourcesDefaultPath;
		}

		//boss 加载
		else if (_spriteLoadType == SpriteLoadType.Boss) {
			path = BossResourceDefaultPath;
		}

		//地图加载
		else if (_spriteLoadType == SpriteLoadType.Map) {
			path = MapResourcesDefaultPath;
		}

		//加载sceneItem
		else if(_spriteLoadType == SpriteLoadType.ScnenItem)
		{
            path = SceneItemResourceDefaultPath;
		}

		//加载NPC
		else if (_spriteLoadType == SpriteLoadType.NPC) {
			path = NPCResourcesDefaultPath;
		}

		#endregion 

		// Passes false as the last argument where LoadSpriteByFullPath passes true; the as cast
		// yields null if the loaded object is not a GameObject.
		GameObject modelObj = HKResLoad.GetInstance().Load(_spriteName, true, AssetBundleType.Prefab, path, false) as GameObject;

        return modelObj;
	}

	/// <summary>
	/// 根据全路径 加载精灵
	/// </summary>
	public GameObject LoadSpriteByFullPath (string _fullPath)
	{
		if (string.IsNullOrEmpty (_fullPath))
		{
			return null;
		}

		HKDebug.LogMagenta ("需要废弃的方法被使用,请使用HKResLoad.GetInstance().Load 方法加载预制");

		//path地址
		string[] pathAndName = _fullPath.Split ("/".ToCharArray ());
		//路径分解  加载怪物 boss 的地址
		string path = _fullPath.Replace ("/" + pathAndName [pathAndName.Length - 1], string.Empty);

		// The segment after the last slash is the prefab name and the rest is the folder; e.g.
		// "HKSprite/HKBoss/CH_B001" loads "CH_B001" from "HKSprite/HKBoss". A path with no slash
		// becomes both name and folder, since Replace then finds nothing to remove.
		GameObject gb = HKResLoad.GetInstance ().Load (pathAndName [pathAndName.Length - 1], true, AssetBundleType.Prefab, path, true) as GameObject;

		return gb;
	}

	/// <summary>
	/// 根据modelId加载 精灵
	/// </summary>
	public GameObject LoadSpriteByModelId (int _modelId, SpriteLoadType _spriteLoadType)
	{
		// An empty name marks "not found" for the check after the switch; ids with no match, and
		// every Equip request, leave it empty.
		string spriteName = string.Empty;

		//根据id 获取模型的资源名称
		//加载英雄

		switch(_spriteLoadType)
		{

		case SpriteLoadType.HKHero:
			// Only hero id 1002 resolves; any other hero id ends in the not-found error below.
			if (_modelId == 1002)
			{
				spriteName = "CH_M002";
			}
			break;

			//加载怪物
		case SpriteLoadType.Monster:
			//怪物模型加载

			//小怪
			if (_modelId == 1001)
			{
				spriteName = "CH_M001";
			}
			//剑士LV2
			else if (_modelId == 1002)
			{
				spriteName = "CH_M002";
			}
			//剑士LV3
			else if (_modelId == 1004)
			{
				spriteName = "CH_M003";
			}
			
		break;

		case SpriteLoadType.Equip:

			break;

		case SpriteLoadType.Bullet:

			// Bullet ids 110 to 124 map one-to-one to prefab names; e.g. 112 gives "Bullet_5003",
			// while 125 leaves the name empty.
			if (_modelId == 110) {
				spriteName = "Bullet01";
			} else if (_modelId == 111) {
				spriteName = "Bullet_5002";
			} else if (_modelId == 112) {
				spriteName = "Bullet_5003";
			} else if (_modelId == 113) {
				spriteName = "Bullet_5004";
			} else if (_modelId == 114) {
				spriteName = "Bullet_5005";
			} else if (_modelId == 115) {
				spriteName = "Bullet_5006";
			} else if (_modelId == 116) {
				spriteName = "Bullet_5007";
			} else if (_modelId == 117) {
				spriteName = "Bullet_5008";
			} else if (_modelId == 118) {
				spriteName = "Bullet_5009";
			} else if (_modelId == 119) {
				spriteName = "Bullet_5010";
			} else if (_modelId == 120) {
				spriteName = "Bullet_5011";
			} else if (_modelId == 121) {
				spriteName = "Bullet_5012";
			} else if (_modelId == 122) {
				spriteName = "Bullet_5013";
			} else if (_modelId == 123) {
				spriteName = "Bullet_5014";
			} else if (_modelId == 124) {
				spriteName = "Bullet_5015";
			} 
			break;

		//地图
		case SpriteLoadType.Map:
			// Map and Boss requests ignore the model id and always resolve to the same prefab
			// name.
			spriteName = "Scene_Test_Oldcity_platform";
			break;

		case SpriteLoadType.Boss:
			//测试新手引导
			spriteName = "CH_B001";
			break;

		case SpriteLoadType.ScnenItem:
			
			// Scene items resolve only for ids 2001, 2002 and 2003.
			switch(_modelId)
			{
			case 2001:
				spriteName = "EVN_Com_MutongA";
				break;
			case 2002:
				spriteName = "Evn_Com_Ganzi01";
				break;
			case 2003:
				spriteName = "Evn_C4S4_Com_Nongbao";
				break;
			}
			break;

		}

		//资源没有找到
		if (string.IsNullOrEmpty (spriteName))
		{
			// Logs an error and returns null rather than calling LoadSpriteByName with an empty
			// name.
			HKDebug.Error ("没有获取到模型名字");
			return null;
		}
		// The same load type picks the folder there, so the name and the folder always come from
		// one type.
		return LoadSpriteByName (spriteName, _spriteLoadType);
	}
}
