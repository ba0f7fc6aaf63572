/*
 * Tests one monster's skills. AddMonster spawns the monster chosen by addMonsterId at a fixed
 * spot, points the camera at it and parses its '#'-separated skill list. MonsterPlaySkill and
 * GetCDRts then index into that list.
 */
using UnityEngine;
using System.Collections.Generic;
public class HKRescording : MonoBehaviour {

	public int addMonsterId = -1;

	public List<int> skillList = new List<int>();

	public List<HKSpellDataL> spellDataLs = new List<HKSpellDataL>();

	public int skillIndex=0;
	public HKSpriteMonsterL addMonster;
	void Start () {
		HKSingletonMonoBehaviour<HKGameDataInit>.GetInstance().Init(()=>{

		});
		HKSingletonMonoBehaviour<HKHotFixManager>.GetInstance().InitHotFixEvn();
	}
	
	void Update () {
	
	}

	/// <summary>
	/// Removes any previously spawned monster and clears both lists first, so an id of -1 or an
	/// unknown id leaves both lists empty.
	/// </summary>
	public void AddMonster() {
		if (null != addMonster) {
			HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().RemoveSpriteById(addMonster.LocalId, true);
		}
		this.skillList.Clear();
		this.spellDataLs.Clear();
		if(this.addMonsterId == -1) {
			return;
		}
		HKMonsterData _md = HKSingletonMonoBehaviour<HKSpriteBaseModelManager>.GetInstance().GetMonsterDataById(this.addMonsterId);
		if(_md == null){
			HKDebug.Error("无法获取怪物数据= "+this.addMonsterId);
			return;
		}
		this.addMonster = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddMonsterEnterMap(this.addMonsterId, new Vector3(-3.2f, 1f, -15.4f), Vector3.zero);
		if (null == this.addMonster) {
			return;
		}
		HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().target = addMonster.HKTransform;

		string skillStr = _md.skill;
		if(!string.IsNullOrEmpty(skillStr)){
			// For example, "101#102#x" yields [101, 102], because parts that fail TryParse are
			// skipped.
			string[] skills = skillStr.Split ('#');
			if(skills.Length >0){
				foreach(string item in skills){
					int tempParseId;
					if(int.TryParse(item, out tempParseId)){
						skillList.Add(tempParseId);
					}
				}
			}
		}
	}

	public void MonsterPlaySkill() {
		// An out-of-range index does nothing, and so does a missing monster.
		if(skillIndex <0 || skillIndex >= skillList.Count) {
			return;
		}
		int skillId = skillList[skillIndex];
		if (null != this.addMonster) {
			this.addMonster.PlaySpell(skillId);
		}
	}

	/// <summary>
	/// 技能冷却时间
	/// </summary>
	public string GetCDRts(int _index) {
		if(_index <0 || _index >= skillList.Count) {
			return string.Empty;
		}
		if (null == this.addMonster) {
			return string.Empty;
		}
		int skillId = this.skillList[_index];
		HKSpellDataL sp = addMonster.GetSpellDataById(skillId);
		if(sp!=null){
		    // Returns the ready label when cdRts is 0 and cdRts as text otherwise; the ternary
		    // binds more loosely than +, so the concatenation is the else branch.
		    return sp.cdRts ==0 ? "可以释放" : string.Empty +sp.cdRts;
		}
		return string.Empty;
	}
}
