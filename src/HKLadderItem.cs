/*
 * Displays one ladder entry row and passes its clicks to whichever owner assigned the three
 * delegate fields. SetData fills or clears the row. Its two-argument overload can hide the change
 * behind a flip: the row turns edge-on, swaps its data, then turns back.
 */
using UnityEngine;
/// <summary>
/// 单个天梯对战项
/// </summary>
public class HKLadderItem : MonoBehaviour {
	
	public delegate void OnItemClickDelegate (HKLadderItem _item);
	
	public delegate void OnLookBtnCLickDelegate (HKLadderItem _item);
	
	public delegate void OnFightBtnClickDelegate (HKLadderItem _item);
	
	public UIButton fightBtn;
	
	public UILabel rankLabel;
	
	public UILabel nameLabel;

	public UILabel levelLabel;
	
	public UILabel fightLabel;
	
	public UISprite headIco;
	
	public UILabel vigorLabel;
	
	public UIButton lookBtn;
	
	public HKLadderVo data;
	
	public OnItemClickDelegate OnItemClick;
	
	public OnLookBtnCLickDelegate OnLookBtnClick;
	
	public OnFightBtnClickDelegate OnFightBtnClick;
	
	void Start () {
		if (this.lookBtn != null) {
			EventDelegate.Add(this.lookBtn.onClick, OnLookButtonClick);
		}
		if (this.fightBtn != null) {
			EventDelegate.Add(this.fightBtn.onClick, OnFightButtonClick);
		}
	}
	
	void Update () {
	}
	
	public void SetData (HKLadderVo vo) {
		this.data = vo;
		// The fight button shows only for a non-null, non-top entry whose hero is not the current
		// hero; the null check comes first, so heroData is never read from a null entry.
		this.ShowFightBtn(this.data != null && !this.data.isTop &&
			vo.heroData.heroId != HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.id);
		// A null entry blanks every label and disables the head icon; the rank and vigor labels
		// are optional and are null-checked.
		if (this.data == null) {
			if (this.rankLabel != null) {
				this.rankLabel.text = string.Empty;
			}
			this.nameLabel.text = string.Empty;
			this.levelLabel.text = string.Empty;
			this.fightLabel.text = string.Empty;
			this.headIco.enabled = false;
			if (this.vigorLabel != null) {
				this.vigorLabel.text = string.Empty;
			}
			return;
		}
		if (this.vigorLabel != null) {
			// Always shows 10, the same amount HKLadderFightInfoUI requires before a challenge.
			this.vigorLabel.text = 10.ToString();
		}
		if (this.rankLabel != null) {
			this.rankLabel.text = this.data.ranking + string.Empty;
		}
		this.nameLabel.text = this.data.heroData.heroName;
		this.levelLabel.text = "[c7e8ef]" + this.data.heroData.level + "[-]";
		this.fightLabel.text = this.data.heroData.power + string.Empty;
		
		string headIcon = HKIconDefine.getHeadIconByOcc(data.heroData.occupation);
		HKIconManager.SetImage(this.headIco, HKAtlasDefine.COMMON_ICON, headIcon, false);
	}
	
	/// <summary>
	/// 设置数据并播放翻转动画
	/// </summary>
	/// <param name="vo">Vo.</param>
	public void SetData(HKLadderVo vo, bool showEffect) {
		if(showEffect) {
			// Clicks are blocked while rotating; the first 0.3 s tween turns the row 90 degrees on
			// X, so it is edge-on when the data swaps.
			this.collider2D.enabled = false;
			UITweener tw = TweenRotation.Begin(gameObject, 0.3f, Quaternion.Euler(new Vector3(90, 0, 0)));
			tw.method = UITweener.Method.EaseIn;
			// Added as one-shot, so it fires once: it applies the data, starts a 0.3 s rotation
			// back to 0, and turns the collider back on.
			EventDelegate.Add (tw.onFinished, delegate() {
				this.SetData(vo);
				TweenRotation tr = TweenRotation.Begin(gameObject, 0.3f, Quaternion.Euler(new Vector3(0, 0, 0)));
				tr.method = UITweener.Method.EaseInOut;
				this.collider2D.enabled = true;
			}, true);
		} else {
			this.SetData(vo);
		}
	}
	
	/// <summary>
	/// NGUI sends OnClick to this component when the row's collider is clicked.
	/// </summary>
	void OnClick () {
		if (OnItemClick != null) {
			OnItemClick.Invoke (this);
		}
	}
	
	public void ShowFightBtn (bool _active) {
		if (this.fightBtn != null) {
			this.fightBtn.gameObject.SetActive (_active);
		}
	}
	
	void OnLookButtonClick () {
		if (OnLookBtnClick != null) {
			OnLookBtnClick.Invoke (this);
		}
	}
	
	void OnFightButtonClick () {
		if (OnFightBtnClick != null) {
			OnFightBtnClick.Invoke (this);
		}
	}
}
