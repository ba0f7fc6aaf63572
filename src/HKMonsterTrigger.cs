/*
 * Drives a monster's scripted triggers on a throttled tick. Update runs at most once per TimeSpan
 * seconds of wall-clock time, asks the NewTriggerManage whether an event is pending and executes
 * it if so. The monster, its group and the hero are captured at construction.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
public class HKMonsterTrigger {
    public HKMonsterQunPlay Qun;
    public HKSpriteMonsterL MonsterL;
    public NewTriggerManage TriggerManage;
	/// <summary>
	/// Seconds between ticks: 0.2 means at most 5 ticks a second. It is measured with DateTime.Now,
	/// so Time.timeScale does not affect it.
	/// </summary>
	public float TimeSpan = 0.2f;
	public System.DateTime LastTime;
    public HKHeroL Hero;
    public bool isWaring;
    public bool inAttackRange;
    public bool hasEvent;
    public bool canAttack;
    public int WaittingNextSpell = -1;
    private Vector3 toPos= new Vector3();
    /// <summary>
    /// TriggerManage stays null when the monster, its GameObject or the trigger list is missing,
    /// and Update then finds no event in StateUpdate.
    /// </summary>
    public HKMonsterTrigger(HKMonsterQunPlay _qun ,HKSpriteMonsterL _monsterL, List<TriggerConfigBase> _Triggers) { 
        Qun = _qun;
        MonsterL = _monsterL;
        LastTime = System.DateTime.Now;
        Hero = HKSpriteManager.GetInstance().Hero;
        if (MonsterL != null&& MonsterL.gameObject!=null && _Triggers != null) {
            TriggerManage = new NewTriggerManage(MonsterL.gameObject, _Triggers);
        }
        
    }

    public void Update() {
		if ((System.DateTime.Now - LastTime).TotalSeconds < TimeSpan)
			return;
		LastTime = System.DateTime.Now;
        // StateUpdate must run before ExcuteFunction, because it sets the hasEvent flag that
        // ExcuteFunction reads.
        StateUpdate();
        ExcuteFunction();
        Speak();
    }

    /// <summary>
    /// Takes a spell id out of the monster's freeSpells: the awaited WaittingNextSpell when it is
    /// present, or otherwise the first free spell.
    /// </summary>
    private void SkillCheck() { 
        if (WaittingNextSpell != -1) { 
            if (MonsterL.freeSpells.Contains(WaittingNextSpell)) { 
                MonsterL.freeSpells.Remove(WaittingNextSpell);
                WaittingNextSpell = -1;
            }
        }
        else if (MonsterL.freeSpells.Count > 0) { 
            int skillID = MonsterL.freeSpells[0];
            MonsterL.freeSpells.RemoveAt(0);
        }

    }

    private void Speak() { 
    
    }

    private void ExcuteFunction() { 
        if (hasEvent) {
            TriggerManage.ExecuteTrigger();
        }
    }

    private void MoveToHero() { 
        float distance = Vector3.Distance(Hero.HKTransform.position, toPos);
        // A new destination is picked only when the old one is 3 or more, or 2 or less, from the
        // hero. Random.Range with ints excludes the maximum, so for hero x 10.6 it picks x in
        // 8..11.
        if (distance >= 3 || distance <= 2) {
            
            toPos = Hero.HKTransform.position;
            toPos.x = Random.Range((int)(toPos.x - 2), (int)(toPos.x + 2));
            toPos.z = Random.Range((int)(toPos.z - 2), (int)(toPos.z + 2));
            MonsterL.GetComponent<UnityEngine.NavMeshAgent>().SetDestination(toPos);
            MonsterL.transform.LookAt(MonsterL.GetComponent<UnityEngine.NavMeshAgent>().nextPosition);
            MonsterL.Run();
        }
    }

    private void StateUpdate() {
        // Cleared on every tick so an event is executed only on ticks where TriggerManage reports
        // one.
        hasEvent = false;
        if (TriggerManage != null && TriggerManage.hasEvent()) { 
            hasEvent = true;
        }

    }

 
}
