/*
 * Fills one ladder reward row from an HKTiantiRewardItem: the title, the diamond, honor and score
 * values, and the chest icon.
 */
using UnityEngine;

public class HKLadderRewardItem : MonoBehaviour {

	public UILabel titleLabel;

	public UISprite chestIcon;
	
	public UILabel diamondLabel;

	public UILabel honorLabel;
	
	public UILabel scoreLabel;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void RefreshData_Self(HKTiantiRewardItem vo){
		// Used for the player's own reward, so the title is fixed text rather than a rank.
		titleLabel.text = "[7eadb8]当前排名可领取的奖励[-]";
		diamondLabel.text = vo.diamond_value.ToString();
		honorLabel.text = vo.honor_value.ToString();
		scoreLabel.text = vo.title_integral_value.ToString ();
		HKIconManager.SetImage (chestIcon,HKAtlasDefine.COMMON_ICON,vo.chest_icon);
	}

	public void RefreshData_Normal(HKTiantiRewardItem vo){
		// A single-rank tier shows one number, so min 3 and max 3 gives 3; otherwise min then max,
		// so 4 and 10 give "4 - 10". The value labels are set the same way in both branches.
		if (vo.rank_max == vo.rank_min) {
			this.titleLabel.text = string.Format("[7eadb8]排名[2fdcd6] {0} [-]可领取的奖励[-]", vo.rank_max);
			diamondLabel.text = vo.diamond_value + string.Empty;
			honorLabel.text = vo.honor_value + string.Empty;
			scoreLabel.text = vo.title_integral_value + string.Empty;
		} else {
			this.titleLabel.text = string.Format("[7eadb8]排名[2fdcd6] {0} [-]可领取的奖励[-]",vo.rank_min + " - " + vo.rank_max);
			diamondLabel.text = vo.diamond_value + string.Empty;
			honorLabel.text = vo.honor_value + string.Empty;
			scoreLabel.text = vo.title_integral_value + string.Empty; 
		}
		HKIconManager.SetImage(chestIcon,HKAtlasDefine.COMMON_ICON,vo.chest_icon);
	}
}
