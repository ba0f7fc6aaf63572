/*
 * Shows newly unlocked skills one at a time from a queue. SetOpenSkillData appends an item to
 * skillList. ShowSkill runs on open and again from each fade's finish callback; it moves the head
 * of skillList into currSkill, fills the name, description and icon, and fades the panel out. When
 * the queue is empty it broadcasts an event, closes the SkillOpenWin window and hides itself.
 * While in the main city, adding an item also passes a list of windows to closeAllWindow and then
 * reopens four of them.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKSkillOpenUI : HKUIWindowBase
{
	public UIWidget tweenWidget;
	public UILabel skillLaebl;
	public UILabel skillDescLabel;
	public UISprite skillIcon;

	public OpenSkillItem currSkill;

	public OnTweenFinishedDelegate OnTweenFinished;

	public List<OpenSkillItem> skillList = new List<OpenSkillItem>();

	public delegate void OnTweenFinishedDelegate();

	public override void OnOpen ()
	{
		base.OnOpen ();
		ShowSkill();
	}

	public void SetOpenSkillData(OpenSkillItem _item)
	{
		if(_item != null)
		{
			skillList.Add(_item);
		}
		if(CommonTools.IsInMainCity())
		{
			List<HKUIDefine.WindowType> tempList = new List<HKUIDefine.WindowType>();
			tempList.Add(HKUIDefine.WindowType.PlayerLevelUpgrade);
			tempList.Add(HKUIDefine.WindowType.MainHeroInfo);
			tempList.Add(HKUIDefine.WindowType.TaskProgressWindow);
			tempList.Add(HKUIDefine.WindowType.MenuWindow);
			tempList.Add(HKUIDefine.WindowType.MainCity);
            tempList.Add(HKUIDefine.WindowType.TaskAwardWindow);
            tempList.Add(HKUIDefine.WindowType.BathHolyLightWindow);

			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().closeAllWindow(tempList);
			
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MainHeroInfo, false);
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MainCity, false);

			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.TaskProgressWindow, false);
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.MenuWindow, false);
		}
    }
	public void ShowSkill()
	{
		// A skill is already on screen, so later items stay queued until OnTweenComplete clears
		// currSkill.
		if(currSkill != null)
		{
			return;
		}

		if(skillList.Count == 0)
		{
			HKEventSystem.getInstance().broadcastEvent(1082, null);
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.SkillOpenWin);
			gameObject.SetActive(false);
			return;
		}

		gameObject.SetActive(true);
		// Items are taken from the front, so skills appear in the order they were added.
		currSkill = skillList[0];
		skillList.RemoveAt(0);

		// Text is wrapped in NGUI color tags; the trailing [-] ends the color.
		skillLaebl.text = "[f5e8d4]" + currSkill.skillName + "[-]";
		skillDescLabel.text = "[00e7a3]" + currSkill.skillDesc + "[-]";
		HKIconManager.SetImage(skillIcon,HKAtlasDefine.SKILL_ICON,currSkill.skillIcon);

		// The panel is reset to fully visible first. The fade then waits 2 seconds and runs for 1
		// second from alpha 1 down to 1/255.
		tweenWidget.alpha = 1.0f;
		TweenAlpha alpha = TweenAlpha.Begin(tweenWidget.gameObject, 1.0f, 1.0f/255);
		alpha.from = 1.0f;
		alpha.delay = 2.0f;
		EventDelegate.Add(alpha.onFinished, OnTweenComplete);
	}

	private void OnTweenComplete()
	{
		// UITweener.current is the tweener whose onFinished list is running. It is null when this
		// method is called outside a tween callback, and then nothing happens.
		UITweener finishedComponent = UITweener.current;
		if(finishedComponent != null)
		{
			currSkill = null;
			// The handler is unsubscribed before ShowSkill adds it again for the next skill's
			// fade.
			EventDelegate.Remove(finishedComponent.onFinished, OnTweenComplete);
			ShowSkill();
		}
	}
}

public class OpenSkillItem
{
	public string skillName;
	public string skillDesc;
	public string skillIcon;
}
