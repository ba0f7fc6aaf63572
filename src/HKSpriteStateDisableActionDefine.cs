/// <summary>
/// Builds a shared catalogue of sprite states, each stating which actions it blocks. init fills
/// every static field with a SpriteStateDisableAction that holds a numeric Id, a Name and its
/// HKDisableAction list, and other code checks membership through Contains. The fields stay null
/// until init runs, so it must be called before any of them is read. _onLoad is invoked partway
/// through, before superArmor, disableSpell and SpellStart_Bati are created, so a callback that
/// reads those three still sees whatever values they held before this call.
/// </summary>
public class HKSpriteStateDisableActionDefine {
	public static SpriteStateDisableAction Dead;
	public static SpriteStateDisableAction Birth;
	public static SpriteStateDisableAction HitDown;
	public static SpriteStateDisableAction SpellStart_DisableRotate;
	public static SpriteStateDisableAction SpellStart_WuDi;
	public static SpriteStateDisableAction SpellStart_Bati;
	public static SpriteStateDisableAction EnterInstance;
	public static SpriteStateDisableAction Stun;
	public static SpriteStateDisableAction Banlock;
	public static SpriteStateDisableAction superArmor;
	public static SpriteStateDisableAction disableSpell;
	public static SpriteStateDisableAction joy;
	public static SpriteStateDisableAction disableRotate;
	public static SpriteStateDisableAction disableRun;
	public HKSpriteStateDisableActionDefine() {
	}
	public static void init(System.Action _onLoad) {
		// Each state is a fresh instance. Calling init again replaces every field, so references
		// taken before that call keep pointing at the old objects.
		disableRun = new SpriteStateDisableAction();
		disableRun.Id = 13;
		disableRun.Name = "单纯的禁止移动";
		disableRun.DisableActions = new HKSpriteDefine.HKDisableAction[] {
			HKSpriteDefine.HKDisableAction.Run,
		};
		disableRotate = new SpriteStateDisableAction();
		disableRotate.Id = 12;
		disableRotate.Name = "单纯的禁止旋转";
		disableRotate.DisableActions = new HKSpriteDefine.HKDisableAction[] {
			HKSpriteDefine.HKDisableAction.ROTATE,
		};
		// joy blocks both ROTATE and Run, the union of what disableRotate and disableRun each
		// block on their own.
		joy = new SpriteStateDisableAction();
		joy.Id = 11;
		joy.Name = "摇杆";
		joy.DisableActions = new HKSpriteDefine.HKDisableAction[] {
			HKSpriteDefine.HKDisableAction.ROTATE,
			HKSpriteDefine.HKDisableAction.Run,
		};
		// Dead and EnterInstance block the same five actions, so Contains returns identical
		// answers for the two.
		Dead = new SpriteStateDisableAction();
		Dead.Id = 1;
		Dead.Name = "死亡";
		Dead.DisableActions = new HKSpriteDefine.HKDisableAction[] {
			HKSpriteDefine.HKDisableAction.BUFF,
			HKSpriteDefine.HKDisableAction.INJURED,
			HKSpriteDefine.HKDisableAction.Run,
			HKSpriteDefine.HKDisableAction.ROTATE,
			HKSpriteDefine.HKDisableAction.SPELL,
		};
		Birth = new SpriteStateDisableAction();
		Birth.Id = 2;
		Birth.Name = "出生";
		Birth.DisableActions = new HKSpriteDefine.HKDisableAction[] {
			HKSpriteDefine.HKDisableAction.INJURED,
			HKSpriteDefine.HKDisableAction.Run,
		};
		HitDown = new SpriteStateDisableAction();
		HitDown.Id = 3;
		HitDown.Name = "击倒";
		HitDown.DisableActions = new HKSpriteDefine.HKDisableAction[] {
			HKSpriteDefine.HKDisableAction.ROTATE,
		};
		SpellStart_DisableRotate = new SpriteStateDisableAction();
		SpellStart_DisableRotate.Id = 4;
		SpellStart_DisableRotate.Name = "技能开始时禁止旋转";
		SpellStart_DisableRotate.DisableActions = new HKSpriteDefine.HKDisableAction[] {
			HKSpriteDefine.HKDisableAction.ROTATE,
		};
		// Besides INJURED and BUFF, this state also lists NOT_CUT_BLOOD, which no other state here
		// contains.
		SpellStart_WuDi = new SpriteStateDisableAction();
		SpellStart_WuDi.Id = 5;
		SpellStart_WuDi.Name = "无敌";
		SpellStart_WuDi.DisableActions = new HKSpriteDefine.HKDisableAction[] {
			HKSpriteDefine.HKDisableAction.INJURED,
			HKSpriteDefine.HKDisableAction.NOT_CUT_BLOOD,
			HKSpriteDefine.HKDisableAction.BUFF,
		};
		EnterInstance = new SpriteStateDisableAction();
		EnterInstance.Id = 6;
		EnterInstance.Name = "进入副本";
		EnterInstance.DisableActions = new HKSpriteDefine.HKDisableAction[] {
			HKSpriteDefine.HKDisableAction.BUFF,
			HKSpriteDefine.HKDisableAction.INJURED,
			HKSpriteDefine.HKDisableAction.Run,
			HKSpriteDefine.HKDisableAction.ROTATE,
			HKSpriteDefine.HKDisableAction.SPELL,
		};
		// Stun is the only state that lists HIT_ACTION, on top of blocking movement, rotation and
		// spells.
		Stun = new SpriteStateDisableAction();
		Stun.Id = 7;
		Stun.Name = "眩晕";
		Stun.DisableActions = new HKSpriteDefine.HKDisableAction[] {
			HKSpriteDefine.HKDisableAction.Run,
			HKSpriteDefine.HKDisableAction.ROTATE,
			HKSpriteDefine.HKDisableAction.SPELL,
			HKSpriteDefine.HKDisableAction.HIT_ACTION,
		};
		Banlock = new SpriteStateDisableAction();
		Banlock.Id = 8;
		Banlock.Name = "禁止锁定";
		Banlock.DisableActions = new HKSpriteDefine.HKDisableAction[] {
			HKSpriteDefine.HKDisableAction.LOCK,
		};
		// The callback fires before the last three states are rebuilt, so it must not rely on
		// their new instances.
		if (_onLoad != null) {
			_onLoad();
		}
		// superArmor blocks only INJURED, while SpellStart_Bati, created below, blocks BUFF as
		// well.
		superArmor = new SpriteStateDisableAction();
		superArmor.Id = 9;
		superArmor.Name = "霸体状态";
		superArmor.DisableActions = new HKSpriteDefine.HKDisableAction[] {
			HKSpriteDefine.HKDisableAction.INJURED,
		};
		disableSpell = new SpriteStateDisableAction();
		disableSpell.Id = 10;
		disableSpell.Name = "禁魔";
		disableSpell.DisableActions = new HKSpriteDefine.HKDisableAction[1];
		SpellStart_Bati = new SpriteStateDisableAction();
		// This Id is the same as joy's, so code that looks states up by Id alone cannot tell the
		// two apart.
		SpellStart_Bati.Id = 11;
		SpellStart_Bati.Name = "霸体";
		SpellStart_Bati.DisableActions = new HKSpriteDefine.HKDisableAction[] {
			HKSpriteDefine.HKDisableAction.INJURED,
			HKSpriteDefine.HKDisableAction.BUFF,
		};
	}
}
/// <summary>
/// Plain data holder that pairs an identifier and a label with the list of actions the state
/// blocks.
/// </summary>
public class SpriteStateDisableAction {
	public int Id;
	public string Name;
	public HKSpriteDefine.HKDisableAction[] DisableActions;
	public SpriteStateDisableAction() {
	}
	/// <summary>
	/// Scans DisableActions in order and returns true at the first equal entry, and false when the
	/// array is null or empty. For example, Stun.Contains(SPELL) is true while
	/// Birth.Contains(SPELL) is false.
	/// </summary>
	public bool Contains(HKSpriteDefine.HKDisableAction _action) {
		if (this.DisableActions != null) {
			foreach (HKSpriteDefine.HKDisableAction a in this.DisableActions) {
				if (a == _action) {
					return true;
				}
			}
		}
		return false;
	}
}
