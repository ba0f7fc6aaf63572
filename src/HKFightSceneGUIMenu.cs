/*
 * Drives a debug fight scene. On Start it initializes game data, opens the stage UI root and the
 * fight button window, places the hero on the map, and overwrites the hero's stats and spells with
 * fixed test values. OnGUI then draws an immediate-mode panel whose text fields feed int.Parse for
 * spell and monster ids. Its buttons let a tester cast hero spells, spawn one monster and command
 * it, switch the hero into the Poison or Wind state, and knock the hero down. Update maps the Q,
 * Space and R keys to an attack, a knockdown and a fixed spell. All game state lives in shared
 * singletons reached through HKSingletonMonoBehaviour.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class HKFightSceneGUIMenu : MonoBehaviour {

	/// <summary>
	/// Resource paths for one suit's weapon and five armor pieces, each written as folder/asset
	/// name.
	/// </summary>
	public static string[] equip50 = {"CH_H001_Man_Suit06/CH_H001_Man_Weapon06", "CH_H001_Man_Suit06/CH_H001_Man_Suit06_Chest", "CH_H001_Man_Suit06/CH_H001_Man_Suit06_Foot", "CH_H001_Man_Suit06/CH_H001_Man_Suit06_Hat", "CH_H001_Man_Suit06/CH_H001_Man_Suit06_Hand", "CH_H001_Man_Suit06/CH_H001_Man_Suit06_Waist"};
	public static string[] equip60 = {"CH_H001_Man_Suit05/CH_H001_Man_Weapon05", "CH_H001_Man_Suit05/CH_H001_Man_Suit05_Chest", "CH_H001_Man_Suit05/CH_H001_Man_Suit05_Foot", "CH_H001_Man_Suit05/CH_H001_Man_Suit05_Hat", "CH_H001_Man_Suit05/CH_H001_Man_Suit05_Hand", "CH_H001_Man_Suit05/CH_H001_Man_Suit05_Waist"};

	/// <summary>
	/// Static, so the lists that InstallHeroData appends persist across scene loads and accumulate
	/// with each Start.
	/// </summary>
	public static List<List<int>> womanSpellList = new List<List<int>>();//组合放了各自释放的技能
	public static int wonmanSpellIndex=0;
	private string addMonsterId = string.Empty;
	/// <summary>
	/// Last monster spawned by the add-monster button. The monster spell and death buttons need it
	/// to be non-null, and the R key skips it when it is null.
	/// </summary>
	HKSpriteMonsterL addSpriteMonsterL = null;
	HKSpriteMonsterL addMercenL = null;
	private string installSpellId = string.Empty;
	private string playMonsterSpellId =string.Empty;
	private string spellId = string.Empty;
	private string addBuffId = string.Empty;
	private string heroPlaySpellId = string.Empty;
	private string buffId = string.Empty;
	private GameObject testPoolGameObject = null;

	public int converSpellId = 0;
	/// <summary>
	/// Sets the shared selected hero occupation to MoWu when the component is enabled, which Unity
	/// does before Start.
	/// </summary>
	public  void OnEnable()
	{
		HKSpriteManager.selectedHeroOcc = HKSpriteDefine.HKPlayerState.MoWu;
	}


	HKPlayerL otherPlayer;
	HKPlayerL turnedPlayer;
	HKMercenL mercenL;
	public GameObject go;

	void Start () {
		// The init callback is empty, so the steps below do not wait on it.
		HKSingletonMonoBehaviour<HKGameDataInit>.GetInstance().Init(()=>{

		});
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenRoot(HKUIDefine.RootType.GuanQiaUI);
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.FightButton,false);
		// The hero must be on the map before InstallHeroData runs, because that method reads and
		// writes HKSpriteManager's Hero.
		HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().HeroEnterMap(new Vector3(175.2f,104, 76));

		InstallHeroData();

		GameObject fightButtomPanel = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.FightButton, false);
		Transform animationTrans = fightButtomPanel.transform.FindChild("anmitions");
		// The animation child is looked up by name and hidden only when it is found and the panel
		// is active; otherwise this step is skipped.
		if(animationTrans !=null && fightButtomPanel.activeSelf)
		{
			HKUIShowAnimation tag = animationTrans.gameObject.GetComponent<HKUIShowAnimation>();
			tag.show(false);
		}


		Application.targetFrameRate = 30;



    }

	/// <summary>
	/// Gives the hero large test stats (1000 attack, 10,000,000 HP), occupation 101 and the four
	/// spell combos, then learns spells. Normal spells 3001 to 3004 each go into m_spellData with
	/// key 1 before they are installed.
	/// </summary>
	private static void InstallHeroData(){
	
		HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.attack = 1000;
		HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.hp_max = 10000000;
		HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.hp = 10000000;
		HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.move_speed = 8;


		HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.occupation =  101;
		//武僧技能
		{
			// Each call appends four three-spell combos, so two calls leave eight entries.
			womanSpellList.Add(new List<int>{2008,2010, 2013});
			womanSpellList.Add(new List<int>{2006, 2017,  2015});
			womanSpellList.Add(new List<int>{2009,2005,  2018});
			womanSpellList.Add(new List<int>{2019,2014,  2012});
			
		}

		int[] normalSpellId  = {3001,3002,3003,3004};
		int[] extraSpell2SpellId = {3006};

		foreach(int id in normalSpellId){
			HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().m_spellData.Add(id, new HKSpellItemData{id=id, key=1});
			HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.LearnAndInstallByid(id, 1);
		}

		// Each extra spell takes its key from the switch. For 3006 no case matches, so key stays
		// -1 and the spell is learned and installed without an m_spellData entry.
		foreach(int id in extraSpell2SpellId){
			int key = -1;
			switch(id){
			case 2013:
				key=3;
				break;
			case 2015:
				key =4;
				break;
			case 2014:
				key= 6;
				break;
			case 2017:
				key= 7;
				break;
			case 2019:
				key= 8;
				break;

			case 2020:
				key= 2;
				break;
			}

			if(key!=-1)
				HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().m_spellData.Add(id, new HKSpellItemData{id=id, key=key});

			HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.LearnAndInstallByid(id, 1);
		}

		HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().myRotation = -140f;

		// Time.timeScale is global, so this restores normal speed whatever set it before.
		Time.timeScale = 1.0f;

		return;

	}

	/// <summary>
	/// Unity calls OnGUI several times per frame for layout and events, and each GUILayout.Button
	/// returns true only on the event where it was clicked.
	/// </summary>
	private void OnGUI(){
		
		heroPlaySpellId = GUILayout.TextField(heroPlaySpellId);

		// This button only forces a garbage collection.
		if(GUILayout.Button("冰冻")){
			GC.Collect();
		}


		if(GUILayout.Button("主角释放技能")){
			// Cooldowns are cleared first so the typed spell casts even if it was just used;
			// int.Parse throws on an empty or non-numeric field.
			HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.ClearAllSpellCD();
			HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.PlaySpell(int.Parse(heroPlaySpellId), 0f);

		}
		

		addMonsterId = GUILayout.TextField(addMonsterId);
		if(GUILayout.Button("添加怪物", GUILayout.Width(150)))
		{
			HKHeroL hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
			// The spawn probe starts 2 units along the hero's facing, raised 5 units, and is
			// dropped onto the collider below by a downward raycast. For example, a hero at
			// (0,0,0) facing +z probes from (0,5,2).
			Vector3 tempPosition=hero.transform.forward*2+hero.HKTransform.position;
			tempPosition.y += 5;
			RaycastHit _rayhit;
			if(Physics.Raycast(tempPosition, Vector3.down*10, out _rayhit)){
				// The monster is placed 0.5 above the hit point and given 100,000,000 HP so it
				// survives testing. A later spawn replaces this reference but not the earlier
				// monster.
				this.addSpriteMonsterL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddMonsterEnterMap(int.Parse(addMonsterId),new Vector3(_rayhit.point.x, _rayhit.point.y+0.5f, _rayhit.point.z), Vector3.zero);
				this.addSpriteMonsterL.Data.hp = this.addSpriteMonsterL.Data.hp_max= 100000000;
			}else {
				// When there is no ground under the probe, a tip asks the tester to turn and try
				// again.
				HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("换个方向再来一次", false);
			}



		}
		playMonsterSpellId = GUILayout.TextField(playMonsterSpellId);
		// The button sits on the left of && so it is drawn on every pass, which keeps the
		// GUILayout layout stable whether or not a monster exists.
		if(GUILayout.Button("怪物释放技能") && null != addSpriteMonsterL)
		{
			addSpriteMonsterL.PlaySpell(int.Parse(playMonsterSpellId),0f);
		}

		if(GUILayout.Button("force dead") && null != addSpriteMonsterL){
			addSpriteMonsterL.DeadForce();
		}

		if(GUILayout.Button("怪物死亡") && null != addSpriteMonsterL){
			addSpriteMonsterL.Dead();
		}

		// Registers the Poison form's spells in m_spellData before switching state: normal spells
		// get key 1, and extras get keys from the switch (for example, 1032 gets 5). The
		// ContainsKey guards let the button be pressed again without adding duplicates.
		if(GUILayout.Button("变身毒灵")){
			int[] normalSpellId  = {1028,1029, 1030};
			int[] extraSpell2SpellId = {1031, 1032, 1033, 1034};

			foreach(int id in normalSpellId){
				if(!HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().m_spellData.ContainsKey(id)){
					HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().m_spellData.Add(id, new HKSpellItemData{id=id, key=1});
				}
			}
			
			foreach(int id in extraSpell2SpellId){
				int key = -1;
				switch(id){
				case 1031:
					key=3;
					break;
				case 1032:
					key =5;
					break;
				case 1033:
					key= 2;
					break;
				case 1034:
					key= 4;
					break;
				}
				
				if(key!=-1){
					if(!HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().m_spellData.ContainsKey(id))
						HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().m_spellData.Add(id, new HKSpellItemData{id=id, key=key});
				}
			}
			
			HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.TurnPlayerState(HKSpriteDefine.HKPlayerState.Poison, 1);
		}

		// Does the same registration as the Poison button for the Wind form's ids (for example,
		// 1024 gets key 3), then switches to the Wind state.
		if(GUILayout.Button("变身风灵")){
			int[] normalSpellId  = {1020,1021, 1022, 1023};
			int[] extraSpell2SpellId = {1024, 1025, 1026, 1027};
			
			foreach(int id in normalSpellId){
				if(!HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().m_spellData.ContainsKey(id)){
					HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().m_spellData.Add(id, new HKSpellItemData{id=id, key=1});
				}
			}
			
			foreach(int id in extraSpell2SpellId){
				int key = -1;
				switch(id){
				case 1024:
					key=3;
					break;
				case 1025:
					key =5;
					break;
				case 1026:
					key= 2;
					break;
				case 1027:
					key= 4;
					break;
				}
				
				if(key!=-1){
					if(!HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().m_spellData.ContainsKey(id))
						HKSingletonMonoBehaviour<HKSpellNetData>.GetInstance().m_spellData.Add(id, new HKSpellItemData{id=id, key=key});
				}
			}
			
			HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.TurnPlayerState(HKSpriteDefine.HKPlayerState.Wind, 1);

		}

		if(GUILayout.Button("Resume Human")){
			HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.ResumeHuman();
		}
		// Plays the knockdown action, then asks the hero to get up after a random delay between
		// 0.5 and 0.8.
		if(GUILayout.Button("主角倒地")){
			HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.ActionPlayAction.PlayActionByName("STATE_INJURED.hitdown");
			HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.SpriteGetUp(UnityEngine.Random.Range(0.5f, 0.8f));
		}
	}


	public void Update(){
		if(null != addSpriteMonsterL){
		}


		// Keys act on release through GetKeyUp, so holding a key fires only once.
		if(Input.GetKeyUp(KeyCode.Q)){
			HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.SpellByShortKey(HKSpellDefine.SpellShortKey.NormalAttack);
		}


		if(Input.GetKeyUp(KeyCode.Space))
		{
			HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.ActionPlayAction.PlayActionByName("STATE_INJURED.hitdown");
		}


		if(Input.GetKeyUp(KeyCode.R))
		{
			// Before the hero casts 1703, the current monster spell, if there is one, gets
			// SpellPauseSwith(false).
			if(null != addSpriteMonsterL && null!= addSpriteMonsterL.CurrentSpellDataL)
				addSpriteMonsterL.CurrentSpellDataL.SpellPauseSwith(false);
			HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.PlaySpell(1703);
		}
	}
}
