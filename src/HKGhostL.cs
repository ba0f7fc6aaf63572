/// <summary>
/// A hero variant whose per-frame update runs only while its player state is Fire, which Init sets
/// together with a default attack distance of 5. Each spell it installs is tagged with a short key
/// from a fixed id table and filed into a per-key list in spellShortKeys. RushPlaySpell picks the
/// transition from the spell id and the current attack speed. Injury and stun calls are overridden
/// with empty bodies, so they have no effect on this sprite.
/// </summary>
public class HKGhostL : HKHeroL {
	public HKGhostL() {
	}
	public override void Init(HKSpriteData _spriteData, string _localId) {
		base.Init(_spriteData, _localId);
		currentPlayerState = HKSpriteDefine.HKPlayerState.Fire;
		DefaultAttackDistance = 5f;
	}
	public override void Update() {
		// Any other state skips the base update entirely, so nothing in HKHeroL.Update runs for
		// this sprite until the state is Fire again.
		if (currentPlayerState == HKSpriteDefine.HKPlayerState.Fire) {
			base.Update();
		}
	}
	public override HKSpellDataL InstallSpellDataById(int _spellId) {
		HKSpellDataL hkSpellDataL = base.InstallSpellDataById(_spellId);
		if (hkSpellDataL == null) {
			return null;
		}
		hkSpellDataL.SpellShortKey = GetSpellShortKeyById_Temp(_spellId);
		System.Collections.Generic.List<HKSpellDataL> value;
		if (!spellShortKeys.TryGetValue(hkSpellDataL.SpellShortKey, out value)) {
			value = new System.Collections.Generic.List<HKSpellDataL>();
			spellShortKeys.Add(hkSpellDataL.SpellShortKey, value);
		}
		// If an entry with the same id is already filed under this key, the call returns null and
		// the list is left unchanged.
		foreach (HKSpellDataL item in value) {
			if (item != null && item.Data.id == _spellId) {
				return null;
			}
		}
		value.Add(hkSpellDataL);
		// Under the enum's default key, entries are kept sorted by combo_index from highest to
		// lowest, so indexes 1, 3, 2 end up ordered 3, 2, 1.
		if (hkSpellDataL.SpellShortKey == default(HKSpellDefine.SpellShortKey)) {
			value.Sort(((HKSpellDataL _one, HKSpellDataL _other) => _other.Data.combo_index.CompareTo(_one.Data.combo_index)));
		}
		else {
			// For any other key, every entry after the first gets IsCdZero set. Adding a second
			// Roll spell therefore flags that second spell but not the first.
			for (int i = 0; i < value.Count; i++) {
				HKSpellDataL spellDataL = value[i];
				if (spellDataL != null && i != 0) {
					spellDataL.IsCdZero = true;
				}
			}
		}
		return hkSpellDataL;
	}
	public override void RushPlaySpell(int _spellId, float _transition = 0f) {
		// Ids 1102, 1202 and 1502, which the table maps to Roll, Spell01 and Spell03, always play
		// with a 0.1 transition and ignore _transition.
		if (_spellId == 1102 || _spellId == 1202 || _spellId == 1502) {
			PlaySpell(_spellId, 0.1f);
		}
		else if (attackSpeed != 1f) {
			PlaySpell(_spellId, 0f);
		}
		else {
			base.RushPlaySpell(_spellId, _transition);
		}
	}
	private HKSpellDefine.SpellShortKey GetSpellShortKeyById_Temp(int _id) {
		switch (_id) {
		case 1012:
		case 1013:
		case 1014:
		case 1015:
			return HKSpellDefine.SpellShortKey.NormalAttack;
		case 1102:
			return HKSpellDefine.SpellShortKey.Roll;
		case 1202:
			return HKSpellDefine.SpellShortKey.Spell01;
		case 1302:
			return HKSpellDefine.SpellShortKey.Spell02;
		case 1502:
			return HKSpellDefine.SpellShortKey.Spell03;
		default:
			return HKSpellDefine.SpellShortKey.None;
		}
	}
	public override void SpriteInjured(HKAttackParams _attackParams) {
	}
	public override void InjuredAction(HKAttackParams _attackParams) {
	}
	public override void Stun() {
	}
	public override void StunEnd() {
	}
}
