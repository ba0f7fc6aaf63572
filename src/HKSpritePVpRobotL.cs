/// <summary>
/// A player sprite that fixes spell_link_odds at 1 during Init and, after each base update, runs
/// its Behavior when one is set.
/// </summary>
public class HKSpritePVpRobotL : HKPlayerL {
	public HKSpritePVpRobotL() {
	}
	public override void Init(HKSpriteData _spriteData, string _localId) {
		base.Init(_spriteData, _localId);
		Data.spell_link_odds = 1f;
	}
	public override void Update() {
		base.Update();
		if (Behavior != null) {
			Behavior.Process();
		}
	}
}
