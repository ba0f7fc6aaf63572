/*
 * A slot widget that shows one equipped item or an empty background, and keeps the slot position
 * and item model id that HKEquipWindow reads back. setData first hides the tip and blanks both
 * level labels, then takes one of two branches. With null data it shows only the back sprite. With
 * data it fills the icon, the grade frame, the level and strengthen texts, and, for one item kind,
 * a time box. The level labels, time label and tip sprite are null-checked, but the two icons and
 * the back sprite are used without checks.
 */
using UnityEngine;

public class HKEquipViewL : MonoBehaviour
{
	/// <summary>
	/// Slot key given by the window; clickEquip in HKEquipWindow reads it to fetch the item for
	/// this slot.
	/// </summary>
	public short equipPostion;

	public UISprite equipIcon;

	public UISprite equipIcon_back;

	public UISprite gradeIcon;

	public UILabel strengthenLvLabel;

	public UILabel lvLabel;

	/// <summary>
	/// Holds 0 whenever the slot is empty.
	/// </summary>
	public int itemModelId;

	public UILabel timeLabel;

	/// <summary>
	/// Null while the slot is empty; the window reads this to decide which fashion toggles may be
	/// used.
	/// </summary>
	public HKItemDataL data;

	public UISprite tipSp;

	public void setData(HKItemDataL _data, short equipPostion)
	{
		this.data = _data;
		this.ShowTip(false);
		this.equipPostion = equipPostion;
		// Both labels are blanked first, so a new item with strengthenGrade 0 never keeps the
		// previous item's "+n".
		if (this.strengthenLvLabel != null)
		{
			this.strengthenLvLabel.text = string.Empty;
		}
		if (this.lvLabel != null)
		{
			this.lvLabel.text = string.Empty;
		}
		if (this.data == null)
		{
			this.equipIcon_back.gameObject.SetActive(true);
			this.equipIcon.gameObject.SetActive(false);
			this.gradeIcon.gameObject.SetActive(false);
			this.itemModelId = 0;
			if (this.timeLabel != null)
			{
				// Hides the time label's parent, so any frame around the label goes with it.
				this.timeLabel.transform.parent.gameObject.SetActive(false);
			}
		}
		else
		{
			this.itemModelId = this.data.itemModelId;
			this.equipIcon_back.gameObject.SetActive(false);
			// A grade of 0 leaves the label empty; a grade of 3 shows "+3" in the colour for the
			// item's grade.
			if (this.strengthenLvLabel != null && this.data.strengthenGrade != 0)
			{
				this.strengthenLvLabel.text = "+" + this.data.strengthenGrade;
				this.strengthenLvLabel.color = HKItemDefine.getGradeFontColor(this.data.grade);
			}
			if (this.lvLabel != null)
			{
				this.lvLabel.text = "Lv." + this.data.itemModel.grade_limit;
				this.lvLabel.color = HKItemDefine.getGradeFontColor(this.data.grade);
			}
			HKIconManager.SetImage(this.equipIcon, HKAtlasDefine.ITEM_ICON, this.data.itemModel.icon, false);
			this.equipIcon.gameObject.SetActive(true);
			string equipGridGradeImg = HKItemDefine.getEquipGridGradeImg(this.data.grade);
			HKIconManager.SetImage(this.gradeIcon, HKAtlasDefine.COMMON_ICON, equipGridGradeImg, false);
			this.gradeIcon.gameObject.SetActive(true);
			if (this.timeLabel != null)
			{
				// Only model kind 18 shows the time box. live_time_type 1 and 2 pick fixed texts,
				// and every other value falls to the default text.
				if (this.data.itemModel.kind == 18)
				{
					this.timeLabel.transform.parent.gameObject.SetActive(true);
					string text = string.Empty;
					switch (this.data.itemModel.live_time_type)
					{
					case 1:
						text = "7天";
						break;
					case 2:
						text = "30天";
						break;
					default:
						text = "永久";
						break;
					}
					this.timeLabel.text = text;
				}
				else
				{
					this.timeLabel.transform.parent.gameObject.SetActive(false);
				}
			}
		}
	}

	public void ShowTip(bool _isShow)
	{
		if (this.tipSp != null)
		{
			this.tipSp.gameObject.SetActive(_isShow);
		}
	}
}
