/*
 * Keeps a pooled row of buff icons under a UIGrid and a tip that is shown while an icon is
 * pressed. Both UpdateBuff overloads reuse existing sprites, create new ones from the buffIcon
 * prefab when the pool is short, and hide the surplus. Only the ServerBackBaseBuff overload caps
 * the row at six and records the buffs that the tip and the press handler read.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class HKUIBuffGrid : MonoBehaviour {


	[SerializeField]
	private UIGrid uiGrid;
	public GameObject buffIcon;
    public HKBuffTip buffTip;

    public List<ServerBackBaseBuff> buffList;
	/// <summary>
	/// Pool of icon sprites, separate from buffList; it only grows, and unused icons are
	/// deactivated rather than destroyed.
	/// </summary>
	private List<UISprite> bufflist = new List<UISprite>();

	void Awake () {
	
	
	}

	/// <summary>
	/// Shows every entry with no cap and leaves buffList untouched, so the press handler's empty
	/// check still reflects the last server-buff update.
	/// </summary>
	public void UpdateBuff(List<HKBuffL> _buffls){
		for(int i = 0; i < _buffls.Count; i++){
			UISprite icon;
			if (bufflist.Count > i) {
				icon = bufflist[i];
                icon.gameObject.SetActive(true);
			}else{
				// New icons are created under this object, then moved into the grid with position
				// and scale reset so the grid can lay them out.
				GameObject buff = NGUITools.AddChild(gameObject , buffIcon);
				icon = buff.GetComponent<UISprite>();
				icon.transform.parent = uiGrid.transform;
				icon.transform.localPosition = Vector3.zero;
				icon.transform.localScale = Vector3.one;
			
				bufflist.Add(icon);
			}
			icon.name = i.ToString();
			
			HKBuffL buffl = _buffls[i];
			icon.spriteName = buffl.data.head_icon;
            // Removing before adding keeps exactly one press subscription on an icon reused across
            // updates.
            UIEventListener.Get(icon.gameObject).onPress -= OnPressClick;
            UIEventListener.Get(icon.gameObject).onPress += OnPressClick;
		}
		
		if (bufflist.Count > _buffls.Count) {
			for(int i = _buffls.Count; i < bufflist.Count; i++){

				bufflist[i].gameObject.SetActive(false);
			
			}
		}
		// Asks the UIGrid to lay out the visible icons again.
		uiGrid.repositionNow = true;
	}

    /// <summary>
    /// With ten buffs and eight pooled icons, six are shown, and icons 6 and 7 are hidden by the
    /// loop below.
    /// </summary>
    public void UpdateBuff(List<ServerBackBaseBuff> _buffls)
    {
        if (buffList != null)
            buffList.Clear();
        else 
            buffList = new List<ServerBackBaseBuff>();
        for (int i = 0; i < _buffls.Count; i++)
        {
			//所有主界面的buff,提示最多显示6个.
			if(i == 6){
				break;
			}
            UISprite icon;
            if (bufflist.Count > i)
            {
                icon = bufflist[i];
                icon.gameObject.SetActive(true);
                UIEventListener.Get(icon.gameObject).onPress -= OnPressClick;

            }
            else
            {
                //添加item
                GameObject buffObj = NGUITools.AddChild(gameObject, buffIcon);
                icon = buffObj.GetComponent<UISprite>();
                icon.transform.parent = uiGrid.transform;
                icon.transform.localPosition = Vector3.zero;
                icon.transform.localScale = Vector3.one;

                bufflist.Add(icon);
            }
            icon.name = i.ToString();

            ServerBackBaseBuff buff = _buffls[i];
            buffList.Add(buff);

            // An empty icon name leaves the sprite unchanged, so a reused icon keeps whatever it
            // showed before.
            if (buff.data.head_icon != string.Empty)
            {
                icon.spriteName = buff.data.head_icon;
			}
			// Reused icons had this handler removed above and new ones have none yet, so each ends
			// with one subscription.
			UIEventListener.Get(icon.gameObject).onPress += new UIEventListener.BoolDelegate(OnPressClick);
            
        }

        // Because of the six-icon cap, icons from index 6 onward are hidden when the input
        // has more than six entries.
        if (bufflist.Count > buffList.Count)
        {
            for (int i = buffList.Count; i < bufflist.Count; i++)
            {
                
				bufflist[i].gameObject.SetActive(false);
            }
        }
        uiGrid.repositionNow = true;

		// The tip is hidden, then refreshed with the new list, so no stale tip stays open.
		if (buffTip != null) {
			OnPressClick(null,false);
			buffTip.UpdateBuff(buffList);
		}
    }

	//鼠标按下事件
	private void OnPressClick(GameObject go,bool isPress){

		if (buffTip == null) {
			return;
		}
		// A press shows the tip only when buffList holds entries; any release hides it.
		if (isPress) {
			if(buffList == null || buffList.Count == 0){
				return;
			}
			buffTip.gameObject.SetActive(true);
		} else {
			buffTip.gameObject.SetActive(false);
		}

	}


}
