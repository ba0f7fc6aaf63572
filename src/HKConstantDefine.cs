/*
 * Holds animator state names, parameter names and event identifiers shared by character animation
 * code, plus a runtime table built from them. HKAnimatorStaticList.Awake hashes each action name
 * with Animator.StringToHash and fills two maps keyed by that hash. One map gives the animator
 * parameters to set for the action, the other gives back the readable name. GetParamsByNameHash
 * then answers lookups by hash, so a caller finds an entry only by hashing the identical full
 * string from HKAnimatorConstVar. The other classes and the enum hold only constants.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plain holder class; it only nests the action table, its constants and the event enum.
/// </summary>
public class HKActionDefine{
	/// <summary>
	/// Singleton MonoBehaviour whose tables are filled only once Unity has run Awake on the
	/// instance. Until then both maps are empty and GetParamsByNameHash returns null for every
	/// hash.
	/// </summary>
	public class HKAnimatorStaticList:HKSingletonMonoBehaviour<HKActionDefine.HKAnimatorStaticList>
	{// key actionhash value 参数


		/// <summary>
		/// Maps an action hash to its parameter map. Each value pairs an animator parameter name
		/// with a bool, an int, or the parameter's own name as a string. The value's runtime type
		/// is the only thing that tells these three cases apart.
		/// </summary>
		public Dictionary<int,Dictionary<string,object>> animatorParamsByNameHash = new Dictionary<int, Dictionary<string, object>>();
		/// <summary>
		/// Maps an action hash back to its name string. It also holds ACTION_NAME_IDLE, which has
		/// no entry in animatorParamsByNameHash, so the two maps do not share the same key set.
		/// </summary>
		public Dictionary<int, string> animationHashCodeName = new Dictionary<int, string>();

		/// <summary>
		/// Fills both maps once per instance. Dictionary.Add throws ArgumentException on a repeated
		/// key, so adding an action whose name, or hash, is already present stops Awake at that
		/// line and leaves every later action unregistered.
		/// </summary>
		void Awake()
		{
			#region 待机 {"P_Run_Bool" : false}
			Dictionary<string,object> dic_idle = new Dictionary<string, object> ();
			dic_idle.Add ("P_Run_Bool", false);

			// The standing state, not idle, carries P_Run_Bool false; for IDLE,
			// GetParamsByNameHash returns null.
			animatorParamsByNameHash.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_STAND),dic_idle);

			animationHashCodeName.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_IDLE),HKAnimatorConstVar.ACTION_NAME_IDLE);
			animationHashCodeName.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_STAND),HKAnimatorConstVar.ACTION_NAME_STAND);

			#endregion

			#region 跑 { "P_Run_Bool" : true}
			Dictionary<string,object> dic_run = new Dictionary<string, object> ();
			// Run uses the same parameter as stand with the opposite value, so the pair toggles
			// one bool.
			dic_run.Add ("P_Run_Bool", true);

			animatorParamsByNameHash.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_RUN), dic_run);

			animationHashCodeName.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_RUN),HKAnimatorConstVar.ACTION_NAME_RUN);
			#endregion

			#region 开始攻击 {"P_AttackStart_Tri" : "P_AttackStart_Tri"}
			Dictionary<string,object> dic_attackStart = new Dictionary<string, object> ();
			// Key and value are the same parameter name; every *_Tri and similar named entry below
			// is stored this way.
			dic_attackStart.Add (HKAnimatorConstVar.P_ATTACKSTART_TRI, HKAnimatorConstVar.P_ATTACKSTART_TRI);

			animatorParamsByNameHash.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_ATTACK_START), dic_attackStart);

			animationHashCodeName.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_ATTACK_START),HKAnimatorConstVar.ACTION_NAME_ATTACK_START);
			#endregion

			#region 攻击01 {"P_Combo0_Bool" : true}
			Dictionary<string,object> dic_funxi = new Dictionary<string, object> ();
			// Combo 0 starts from P_Combo0_Bool, while its later steps 02 to 04 each set their own
			// P_AttackNN_Bool.
			dic_funxi.Add (HKAnimatorConstVar.P_COMBO0_BOOL, true);

			animatorParamsByNameHash.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_COMBOATTACK_01), dic_funxi);

			animationHashCodeName.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_COMBOATTACK_01),HKAnimatorConstVar.ACTION_NAME_COMBOATTACK_01);
			#endregion

			#region 攻击02 {"P_Attack02_Bool" : true}
			Dictionary<string,object> dic_funxi2 = new Dictionary<string, object> ();
			dic_funxi2.Add (HKAnimatorConstVar.P_ATTACK02_BOOL, true);

			animatorParamsByNameHash.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_COMBOATTACK_02), dic_funxi2);

			animationHashCodeName.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_COMBOATTACK_02),HKAnimatorConstVar.ACTION_NAME_COMBOATTACK_02);
			#endregion

			#region 攻击03 {"P_Attack03_Bool" : true}
			Dictionary<string,object> dic_funxi3 = new Dictionary<string, object> ();
			dic_funxi3.Add (HKAnimatorConstVar.P_ATTACK03_BOOL, true);

			animatorParamsByNameHash.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_COMBOATTACK_03), dic_funxi3);

			animationHashCodeName.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_COMBOATTACK_03),HKAnimatorConstVar.ACTION_NAME_COMBOATTACK_03);
			#endregion

			#region 攻击04 {"P_Attack04_Bool" : true}
			Dictionary<string,object> dic_funxi4 = new Dictionary<string, object> ();
			dic_funxi4.Add (HKAnimatorConstVar.P_ATTACK04_BOOL, true);

			animatorParamsByNameHash.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_COMBOATTACK_04), dic_funxi4);

			animationHashCodeName.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_COMBOATTACK_04),HKAnimatorConstVar.ACTION_NAME_COMBOATTACK_04);

			#endregion


			#region 攻击11 {"P_Combo1_Bool" : true}
			Dictionary<string,object> dic_funxi11 = new Dictionary<string, object> ();
			dic_funxi11.Add (HKAnimatorConstVar.P_COMBO1_BOOL, true);
			
			animatorParamsByNameHash.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_COMBOATTACK_11), dic_funxi11);
			
			animationHashCodeName.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_COMBOATTACK_11),HKAnimatorConstVar.ACTION_NAME_COMBOATTACK_11);
			#endregion
			
			#region 攻击12 {"P_Attack02_Bool" : true}
			Dictionary<string,object> dic_funxi12 = new Dictionary<string, object> ();
			// Uses the literal string rather than P_ATTACK02_BOOL. The text is identical, so this
			// combo-1 step sets the same parameter as ACTION_NAME_COMBOATTACK_02.
			dic_funxi12.Add ("P_Attack02_Bool", true);
			
			animatorParamsByNameHash.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_COMBOATTACK_12), dic_funxi12);
			
			animationHashCodeName.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_COMBOATTACK_12),HKAnimatorConstVar.ACTION_NAME_COMBOATTACK_12);
			#endregion
			
			#region 攻击13 {"P_Attack03_Bool" : true}
			Dictionary<string,object> dic_funxi13 = new Dictionary<string, object> ();
			// Likewise shares P_ATTACK03_BOOL with ACTION_NAME_COMBOATTACK_03; only the action
			// hash key differs.
			dic_funxi13.Add (HKAnimatorConstVar.P_ATTACK03_BOOL, true);
			
			animatorParamsByNameHash.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_COMBOATTACK_13), dic_funxi13);
			
			animationHashCodeName.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_COMBOATTACK_13),HKAnimatorConstVar.ACTION_NAME_COMBOATTACK_13);
			#endregion
			
			

			#region 放法术0 {"P_SpellIndex_Int":0}
			
			Dictionary<string,object> dic_spell0 = new Dictionary<string, object> ();
			// The three spell actions share P_SpellIndex_Int and differ only in the int value 0, 1
			// or 2, which is boxed as object in the map.
			dic_spell0.Add (HKAnimatorConstVar.P_SPELLINDEX_INT, 0);
			
			animatorParamsByNameHash.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_SPELL_0), dic_spell0);
			animationHashCodeName.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_SPELL_0),HKAnimatorConstVar.ACTION_NAME_SPELL_0);
			#endregion

			#region 放法术1 {"P_SpellIndex_Int":1}
			Dictionary<string,object> dic_spell1 = new Dictionary<string, object> ();
			dic_spell1.Add (HKAnimatorConstVar.P_SPELLINDEX_INT, 1);
			
			animatorParamsByNameHash.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_SPELL_1), dic_spell1);
			animationHashCodeName.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_SPELL_1),HKAnimatorConstVar.ACTION_NAME_SPELL_1);
			#endregion

			#region 放法术2 {"P_SpellIndex_Int":2}
			Dictionary<string,object> dic_spell2 = new Dictionary<string, object> ();
			dic_spell2.Add (HKAnimatorConstVar.P_SPELLINDEX_INT, 2);
			
			animatorParamsByNameHash.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_SPELL_2), dic_spell2);
			animationHashCodeName.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_SPELL_2),HKAnimatorConstVar.ACTION_NAME_SPELL_2);
			#endregion

			#region 下一次攻击开始 {"P_AttackStart2_Tri" : "P_AttackStart2_Tri"}
			Dictionary<string,object> dic_attackStart2 = new Dictionary<string, object> ();
			// Uses P_AttackStart2_Tri, a parameter distinct from the one ACTION_NAME_ATTACK_START
			// maps to.
			dic_attackStart2.Add (HKAnimatorConstVar.P_ATTACKSTART2_TRI, HKAnimatorConstVar.P_ATTACKSTART2_TRI);
			
			animatorParamsByNameHash.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_ATTACK_START_2), dic_attackStart2);
			
			animationHashCodeName.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_ATTACK_START_2),HKAnimatorConstVar.ACTION_NAME_ATTACK_START_2);
			#endregion


			#region 灵波弓 {"P_Xieya_Tri" : "P_Xieya_Tri"}
			Dictionary<string,object> dic_lbg = new Dictionary<string, object> ();
			// Key and value are P_XIEYA_START, whose text is P_Xieya_Tri. P_XIEYA_OUT and
			// P_XIEYA_CANCEL are not registered in this table.
			dic_lbg.Add (HKAnimatorConstVar.P_XIEYA_START, HKAnimatorConstVar.P_XIEYA_START);


			animatorParamsByNameHash.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_SPELL_XIEYA), dic_lbg);

			animationHashCodeName.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_SPELL_XIEYA),HKAnimatorConstVar.ACTION_NAME_SPELL_XIEYA);
			#endregion

			#region 格挡开始 {"P_Block_Start_Tri" : "P_Block_Start_Tri"}
			Dictionary<string,object> dic_rb = new Dictionary<string, object> ();
			// The block start, hit and end actions each map to their own parameter, with the name
			// as both key and value.
			dic_rb.Add (HKAnimatorConstVar.P_BLOCK_START, HKAnimatorConstVar.P_BLOCK_START);

			animatorParamsByNameHash.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_BLOCK_START), dic_rb);

			animationHashCodeName.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_BLOCK_START),HKAnimatorConstVar.ACTION_NAME_BLOCK_START);
			#endregion

			#region 格挡受击 {"P_Block_Hit_Tri": "P_Block_Hit_Tri"}
			Dictionary<string,object> dic_rbhit = new Dictionary<string, object> ();
			dic_rbhit.Add (HKAnimatorConstVar.P_BLOCK_HIT, HKAnimatorConstVar.P_BLOCK_HIT);
			
			animatorParamsByNameHash.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_BLOCK_HIT), dic_rbhit);
			
			animationHashCodeName.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_BLOCK_HIT),HKAnimatorConstVar.ACTION_NAME_BLOCK_HIT);
			#endregion

			#region 格挡结束 {"P_Block_End_Tri" : "P_Block_End_Tri"}
			Dictionary<string,object> dic_rbend = new Dictionary<string, object> ();
			dic_rbend.Add (HKAnimatorConstVar.P_BLOCK_END, HKAnimatorConstVar.P_BLOCK_END);
			
			animatorParamsByNameHash.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_BLOCK_END), dic_rbend);
			
			animationHashCodeName.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_BLOCK_END),HKAnimatorConstVar.ACTION_NAME_BLOCK_END);
			#endregion

			#region 头盔 {"P_HelmSplitter" : "P_HelmSplitter"}
			Dictionary<string,object> dic_helm = new Dictionary<string, object> ();
			// ACTION_NAME_HELM is the fourth BLOCK_STATE entry (BLOCK_04) but gets its own
			// P_HelmSplitter parameter.
			dic_helm.Add (HKAnimatorConstVar.P_HELM_SPLITTER, HKAnimatorConstVar.P_HELM_SPLITTER);
			
			animatorParamsByNameHash.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_HELM), dic_helm);
			
			animationHashCodeName.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_HELM),HKAnimatorConstVar.ACTION_NAME_HELM);
			#endregion

			#region 传送 {"P_Translate_Tri": "P_Translate_Tri"}
			Dictionary<string,object> dic_trans = new Dictionary<string, object> ();
			// ACTION_NAME_TRANSLATE ties to P_Translate_Tri. HKAnimatorNames.TRANS is a separate
			// STATE_OTHER.Trans path and is not in this table.
			dic_trans.Add (HKAnimatorConstVar.P_TRANSLATE, HKAnimatorConstVar.P_TRANSLATE);

			animatorParamsByNameHash.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_TRANSLATE), dic_trans);

			animationHashCodeName.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_TRANSLATE),HKAnimatorConstVar.ACTION_NAME_TRANSLATE);
			#endregion

			#region 被起 {"P_InjuredUp_Tri": "P_InjuredUp_Tri"}
			Dictionary<string,object> dic_att = new Dictionary<string, object> ();
			// The literal text equals HKAnimatorConstVar.P_INJUREDUP_TRI, so editing that constant
			// does not change this entry.
			dic_att.Add ("P_InjuredUp_Tri", "P_InjuredUp_Tri");
			
			animatorParamsByNameHash.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_INJURED_UP), dic_att);
			
			animationHashCodeName.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_INJURED_UP),HKAnimatorConstVar.ACTION_NAME_INJURED_UP);
			#endregion

			#region 背击反击
			Dictionary<string,object> dic_block5 = new Dictionary<string, object> ();
			// The literal equals P_BLOCK_COUNTER; as above, a change to that constant would not
			// reach this entry.
			dic_block5.Add ("P_Block_Counter", "P_Block_Counter");
			
			animatorParamsByNameHash.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_BLOCK_COUNTER), dic_block5);
			
			animationHashCodeName.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_BLOCK_COUNTER),HKAnimatorConstVar.ACTION_NAME_BLOCK_COUNTER);
			#endregion

			#region 独破术

			Dictionary<string,object> dic_duopoLoop = new Dictionary<string, object> ();
			// The DUOPO skill registers two actions, loop and end, each mapped to its own bool set
			// to true.
			dic_duopoLoop.Add (HKAnimatorConstVar.P_DUOPO_LOOP_BOOL, true);
			
			animatorParamsByNameHash.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_DUOPO_LOOP), dic_duopoLoop);
			
			animationHashCodeName.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_DUOPO_LOOP),HKAnimatorConstVar.ACTION_NAME_DUOPO_LOOP);


			Dictionary<string,object> dic_duopoEnd = new Dictionary<string, object> ();
			dic_duopoEnd.Add (HKAnimatorConstVar.P_DUOPO_END_BOOL, true);
			
			animatorParamsByNameHash.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_DUOPO_END), dic_duopoEnd);
			
			animationHashCodeName.Add (Animator.StringToHash (HKAnimatorConstVar.ACTION_NAME_DUOPO_END),HKAnimatorConstVar.ACTION_NAME_DUOPO_END);

			#endregion

		}

		public Dictionary<string,object> GetParamsByNameHash(int _actionHash)
		{
			// A hash of -1 returns null without touching the map, even if some registered name
			// hashed to -1.
			if (_actionHash == -1)		
			{
				return null;				
			}				
			Dictionary<string,object> dic = null;
			// TryGetValue leaves dic null when the hash is absent, so unregistered actions such as
			// IDLE, DEAD or REVIVE also give null. The returned map is the stored instance, so
			// changing it changes the table for every later caller.
			animatorParamsByNameHash.TryGetValue (_actionHash,out dic);
			
			return dic;            	
		}
	}



	/// <summary>
	/// These are const strings, so their values are copied into each use at compile time. A changed
	/// value takes effect only where the using code is rebuilt.
	/// </summary>
	public class HKAnimatorConstVar
	{
		#region 动作名 以hash 比对
		/// <summary>
		/// IDLE is registered only in the name map. STOP, DEAD, REVIVE, the COMBO_2 and COMBO_4
		/// attacks, INJURED_01, INJURED_DOWN and BIRTH appear in neither map.
		/// </summary>
		public const string ACTION_NAME_IDLE = "IDLE_STATE.IDLE";//待机
		public const string ACTION_NAME_STAND = "IDLE_STATE.STAND";//I站立或者经直接过角色死亡动画切换
		public const string ACTION_NAME_STOP = "IDLE_STAND.STOP";//停止
		public const string ACTION_NAME_RUN = "RUN_STATE.RUN";//跑
		public const string ACTION_NAME_SPELL_0 = "SPELL_STATE.SPELL_0";
		public const string ACTION_NAME_SPELL_1 = "SPELL_STATE.SPELL_1";
		public const string ACTION_NAME_SPELL_2 = "SPELL_STATE.SPELL_2";
		public const string ACTION_NAME_ATTACK_START = "ATTACK_STATE.ATTACK_START";//攻击开始
		public const string ACTION_NAME_ATTACK_START_2 = "ATTACK_STATE.ATTACK_START_2";//攻击开始2
		public const string ACTION_NAME_DEAD = "DEAD_STATE.DEAD";//死亡
		public const string ACTION_NAME_REVIVE = "DEAD_STATE.REVIVE";//复活
		/// <summary>
		/// In these names the first digit is the combo and the second the step; for example,
		/// COMBOATTACK_12 is COMBO_1_STATE.ATTACK_02.
		/// </summary>
		public const string ACTION_NAME_COMBOATTACK_01 = "COMBO_0_STATE.ATTACK_01";//连斩1
		public const string ACTION_NAME_COMBOATTACK_02 = "COMBO_0_STATE.ATTACK_02";//连斩2
		public const string ACTION_NAME_COMBOATTACK_03 = "COMBO_0_STATE.ATTACK_03";//连斩3
		public const string ACTION_NAME_COMBOATTACK_04 = "COMBO_0_STATE.ATTACK_04";//连斩4
		public const string ACTION_NAME_COMBOATTACK_11 = "COMBO_1_STATE.ATTACK_01";//风玄1
		public const string ACTION_NAME_COMBOATTACK_12 = "COMBO_1_STATE.ATTACK_02";//风玄2
		public const string ACTION_NAME_COMBOATTACK_13 = "COMBO_1_STATE.ATTACK_03";//风玄3
		public const string ACTION_NAME_COMBOATTACK_21 = "COMBO_2_STATE.ATTACK_01";//弓箭冲击1
		public const string ACTION_NAME_COMBOATTACK_22 = "COMBO_2_STATE.ATTACK_02";//弓箭冲击2
		public const string ACTION_NAME_COMBOATTACK_23 = "COMBO_2_STATE.ATTACK_03";//弓箭冲击3
		public const string ACTION_NAME_COMBOATTACK_31 = "COMBO_4_STATE.ATTACK_01";//狂旋
		public const string ACTION_NAME_INJURED_01 = "INJURED_STATE.INJURED_01";//受击1
		public const string ACTION_NAME_INJURED_DOWN = "INJURED_STATE.INJURED_DOWN";//倒地
		public const string ACTION_NAME_INJURED_UP = "INJURED_STATE.INJURED_UP";//被起
		/// <summary>
		/// The BLOCK_STATE steps are numbered 01 to 05: start, hit, end, helm and, further down,
		/// counter.
		/// </summary>
		public const string ACTION_NAME_BLOCK_START = "BLOCK_STATE.BLOCK_01"; //格挡开始
		public const string ACTION_NAME_BLOCK_HIT = "BLOCK_STATE.BLOCK_02"; //格挡中
		public const string ACTION_NAME_BLOCK_END = "BLOCK_STATE.BLOCK_03"; //格挡结束
		public const string ACTION_NAME_HELM = "BLOCK_STATE.BLOCK_04"; //头盔
		public const string ACTION_NAME_BIRTH = "BIRTH_STATE.BIRTH"; //出生
		public const string ACTION_NAME_TRANSLATE = "TRANSLATE_STATE.TRANSLATE"; //传送
		public const string ACTION_NAME_BLOCK_COUNTER = "BLOCK_STATE.BLOCK_05"; //背击反击
		public const string ACTION_NAME_DUOPO_LOOP = "ATTACK_DUOPO.DUOPO_LOOP"; //独破
		public const string ACTION_NAME_DUOPO_END = "ATTACK_DUOPO.DUOPO_END"; //独破
		public const string ACTION_NAME_SPELL_XIEYA = "SPELL_01.XIEYA_START"; //灵波弓
		#endregion

		#region 动作参数
		/// <summary>
		/// The *_TRI names here are different strings from the *_BOOL ones in the next region; for
		/// example, P_ATTACK02_TRI differs from P_ATTACK02_BOOL. The table above uses the _BOOL
		/// forms for combo steps.
		/// </summary>
		public const string P_INJUREDUP_TRI = "P_InjuredUp_Tri"; //被起
		public const string P_RUN = "P_Run_Bool"; // 跑
		public const string P_ATTACKSTART_TRI = "P_AttackStart_Tri";//攻击
		public const string P_ATTACKSTART2_TRI = "P_AttackStart2_Tri";//下一次攻击开始
		public const string P_SPELLINDEX_INT = "P_SpellIndex_Int";//法术
		public const string P_ATTACK02_TRI = "P_Attack02_Tri"; //攻击02
		public const string P_ATTACK03_TRI = "P_Attack03_Tri"; // 攻击03
		public const string P_ATTACK04_TRI = "P_Attack04_Tri"; // 攻击04
		public const string P_COMBO0_TRI = "P_Combo0_Tri"; // 连击0
		public const string P_COMBO1_TRI = "P_Combo1_Tri"; // 连击1
		public const string P_COMBO2_TRI = "P_Combo2_Tri"; // 连击2
		public const string P_COMBO3_TRI = "P_Combo3_Tri"; // 连击3
		public const string P_XIEYA_START = "P_Xieya_Tri"; //谢埃
		public const string P_XIEYA_OUT = "P_Xieya_Out_Tri"; //谢埃
		public const string P_XIEYA_CANCEL = "P_Xieya_Cancel_Tri"; //谢埃
		public const string P_BLOCK_START = "P_Block_Start_Tri";//格挡开始
		public const string P_BLOCK_HIT = "P_Block_Hit_Tri";//格挡受击
		public const string P_BLOCK_END = "P_Block_End_Tri";//格挡结束
		public const string P_TRANSLATE = "P_Translate_Tri";//传送
		public const string P_DEAD = "P_Dead";//死亡
		public const string P_HELM_SPLITTER = "P_HelmSplitter"; //头盔
		public const string P_BLOCK_COUNTER = "P_Block_Counter"; //背击反击
		#endregion


		#region 连击判定参数
		/// <summary>
		/// These bools are set for combo steps and the skill loop. P_ATTACK01_BOOL is the only one
		/// here that HKAnimatorStaticList does not use.
		/// </summary>
		public const string P_ATTACK02_BOOL = "P_Attack02_Bool";
		public const string P_ATTACK01_BOOL = "P_Attack01_Bool";
		public const string P_COMBO0_BOOL = "P_Combo0_Bool";
		public const string P_COMBO1_BOOL = "P_Combo1_Bool";
		public const string P_ATTACK03_BOOL = "P_Attack03_Bool";
		public const string P_ATTACK04_BOOL = "P_Attack04_Bool";
		public const string P_DUOPO_LOOP_BOOL = "P_DuopoLoop_Bool";
		public const string P_DUOPO_END_BOOL = "P_DuopoEnd_Bool";
		#endregion
	}
	
	/// <summary>
	/// Each member has an explicit value: HKDefaultKey is -1 and the rest run 0 to 17 without gaps.
	/// Reordering members therefore changes no member's number.
	/// </summary>
	public enum HKAnimatorEventType
	{
		HKDefaultKey = -1,
		HKStart = 0,
		HKAttackStart = 1,
		HKAttackEnd = 2,
		HKEnd = 3,
		HKRunSound = 4,
		HKAttackStage = 5,
		HKAttackKeyFrame = 6,
		HKHeroShout = 7,
		HKAudio = 8,
		HKBirthStart = 9,
		HKKnockOff = 10,
		HKTranslateHideNode = 11,
		HKBlockStart = 12,
		HKBlockEnd = 13,
		HKPlayEffect = 14,
		HKPushNextSpell = 15,
		HKDuopoKeyFrame = 16,
		HKToDeath = 17
	}
}
/// <summary>
/// A second set of names: lower-case STATE_* state paths and upper-case P_*_BOOL parameters. They
/// are separate from the *_STATE paths used by HKActionDefine.
/// </summary>
public class HKAnimationDefine
{// 不要随意更改生成分配事件
    /// <summary>
    /// String names for animation events; the set mixes snake_case, such as attack_start, with
    /// camelCase, such as birthEffect.
    /// </summary>
    public class HKAnimatorEvents
    {
        public const string FOOT_STEP_LEFT = "footstep_left";			// 左脚
        public const string FOOT_STEP_RIGHT = "footstep_right";		// 右脚
        public const string ATTACK_START = "attack_start";			// 攻击开始
        public const string ATTACK_END = "attack_end";				// 攻击结束
        public const string ACTION_AUDIO = "action_audio";			// 声音参数由animator传递
        public const string ATTACK_KEY_FRAME = "attack_key_frame";	// 效果引子（触发攻击，主要用于有音效无特效的技能）
        public const string ATTACK_STAGE = "attack_stage";			// 段落连续动作事件
        public const string COMBO_START = "combo_start";				// 连斩开始
        public const string COMBO_END = "combo_end";					// 连斩结束
        public const string BIRTH_EFFECT = "birthEffect";				// 出生特效
        public const string BIRTH_AUDIO = "birthAudio";				// 出生音效
        public const string TRAIL_START = "trail_start";				//刀光开始
        public const string TRAIL_END = "trail_end";					// 刀光结束
        public const string HIT_DOWN_KEY_FRAME = "hitDownKeyFrame";	// 只执行一次的受击引子
        public const string RESUME_SPEED = "resumeSpeed";				// 恢复速度
        public const string HIT_AFTER = "hitAfter";	// 受击后的硬直
    }
	//public class for unity_mecanim animator controller
    public class HKAnimatorNames
    {
        /// <summary>
        /// BASELAYER ends with a dot, so prefixing it to a name below gives a full path such as
        /// Base Layer.STATE_RUN.run.
        /// </summary>
        public const string BASELAYER		= "Base Layer.";
        /// <summary>
        /// IDLE through WAKE_UP are paths of the form STATE_X.name. They are not keys of
        /// HKAnimatorStaticList, which hashes the X_STATE.NAME strings from HKAnimatorConstVar.
        /// </summary>
        public const string IDLE			= "STATE_IDLE.idle";	//等待
        public const string IDLE_OTHER		= "STATE_IDLE.idle_other"; //随机等待
        public const string STAND			= "STATE_IDLE.stand"; //站立
        public const string SPEAK			= "STATE_IDLE.speak"; //讲话
        public const string RUN				= "STATE_RUN.run";//跑
        public const string RUN_FASTER		= "STATE_RUN.run_faster";//跑
        public const string HIT_01			= "STATE_INJURED.hit_01";//受击
        public const string DEAD			= "STATE_DEAD.dead";//死亡
        public const string DEAD_2			= "STATE_DEAD.dead_02";//死亡2
        public const string BIRTH			= "STATE_BIRTH.birth";//出生
        public const string HITDOWN			= "STATE_INJURED.hitdown";//卡主被击倒地
        public const string UP				= "STATE_INJURED.getup";//被起
        public const string BLOCK_LOOP		= "STATE_BLOCK.block_loop";//格挡
        public const string BLOCK_HIT		= "STATE_BLOCK.block_hit";//格挡中
        public const string BLOCK_END		= "STATE_BLOCK.block_end";//格挡结束
        public const string BLOCK_HELM		= "STATE_BLOCK.block_helm";//头盔
        public const string DUNDI_OUT		= "STATE_OTHER.dundi_out";//盾遁
        public const string SHAPE_CHANGE	= "STATE_OTHER.ShapeChange";//变形
        public const string TRANS			= "STATE_OTHER.Trans";//传送
        public const string RUN_BACK		= "STATE_RUN.run_back";//向后跑
        public const string RUN_LEFT		= "STATE_RUN.run_left";//向左后跑
        public const string RUN_RIGHT		= "STATE_RUN.run_right";//向右后向
        public const string HIT_AIR			= "STATE_INJURED.air";//空中被击
        public const string DEBUFF_STUN		= "STATE_DEBUFF.stun";
        public const string Siut			= "STATE_OTHER.Siut"; //家园蹲下
        public const string Win				= "STATE_OTHER.Win";
        public const string CHUANSONG_DOWN	= "STATE_ATTACK.chuansong_down"; //传送技能下降
        public const string TALK			= "STATE_OTHER.TALK"; //讲话
        public const string Show			= "STATE_SHOW.Show"; // 待机但不为站立所以改了一下
        public const string ShowIdle		= "STATE_SHOW.ShowIdle"; // 展示界面的待机，因为controller没配警告，目前改动不大
        public const string WALK			= "STATE_PLOT.walk"; //剧情中行走
        public const string WALK_NORMAL		= "STATE_RUN.walk"; //行走
        public const string WAKE_UP			= "STATE_PLOT.wakeup"; //唤醒
        
        
		/// <summary>
		/// Static rather than const, since a C# const cannot hold an array, and not readonly, so
		/// any code can replace or edit it. It has 19 entries: index i from 0 to 17 is
		/// attack_(i+1), so index 4 is attack_05, and index 18 is STATE_DEFENSE.roll.
		/// </summary>
		public static string[] ATTACK_NAMES = { "STATE_ATTACK.attack_01", "STATE_ATTACK.attack_02", "STATE_ATTACK.attack_03", "STATE_ATTACK.attack_04", "STATE_ATTACK.attack_05", "STATE_ATTACK.attack_06", "STATE_ATTACK.attack_07", "STATE_ATTACK.attack_08", "STATE_ATTACK.attack_09", "STATE_ATTACK.attack_10",
            "STATE_ATTACK.attack_11", "STATE_ATTACK.attack_12", "STATE_ATTACK.attack_13", "STATE_ATTACK.attack_14", "STATE_ATTACK.attack_15", "STATE_ATTACK.attack_16", "STATE_ATTACK.attack_17", "STATE_ATTACK.attack_18", "STATE_DEFENSE.roll"};
    }

    /// <summary>
    /// Upper-case parameter names. For example, P_RUN_BOOL is a different string from
    /// HKAnimatorConstVar.P_RUN (P_Run_Bool), so Animator.StringToHash gives a different value for
    /// it.
    /// </summary>
    public class HKAnimatorParams
    {
        public const string RUN = "P_RUN_BOOL";
        public const string FIGHT = "P_FIGHT_BOOL";
        public const string GETUP = "P_GETUP_TRI";
        public const string STUNEND = "P_STUN_END";

        public const string XUANFENG_STOP = "xuanfeng_stop"; // 状态机一旦发生变化，则取消该循环
	}
}
