/*
 * Shows the detail popup for one rift. SetData stores the model, asks the server for its detail
 * through RiftCheckDetail, fills the embedded list item and clears both player columns. The
 * columns stay empty until SetPlayers is called with a reply for the same rift id. The defense and
 * dekaron buttons share OnBtnClick, which tells them apart by UIButton.current and passes the rift
 * model to HKRiftNetData. Closing through the background stops the embedded item's countdown
 * before hiding the popup.
 */
using UnityEngine;

public class HKRiftDetailsTips : MonoBehaviour {

	public GameObject closeBGObj;
    public HKRiftListItem riftItem;
	public HKPlayerItem[] defensePlayers;
	public HKPlayerItem[] dekaronPlayers;
	public UIButton btnDefense;
	public UIButton btnDekaron; 
	
	[HideInInspector]
	public RiftListItemModel currModel;
	
	void Start () {
		UIEventListener.Get(closeBGObj).onClick += OnCloseClick;		
		EventDelegate.Add(btnDefense.onClick, OnBtnClick);
		EventDelegate.Add(btnDekaron.onClick, OnBtnClick);
	}

	void OnCloseClick(GameObject go) {
        riftItem.StopTime();
		gameObject.SetActive(false);
	}
	
	void OnBtnClick() {		
		UIButton currBtn = UIButton.current;
		if(currBtn == btnDefense) {
			// Uses the model held by the embedded item, which SetData filled with this same model.
			HKSingletonMonoBehaviour<HKRiftNetData>.GetInstance().RiftEnterForDefense(riftItem.currModel);
		} else if(currBtn == btnDekaron) {
			HKSingletonMonoBehaviour<HKRiftNetData>.GetInstance().RiftEnterForDekaron(riftItem.currModel);
		}
	}
	
	public void SetData(RiftListItemModel _model) {
		currModel = _model;
		HKRequestManager.getInstance().RiftCheckDetail(_model.id);
        riftItem.SetData(_model);
		// Passing null lists hides every slot, so players from a previously shown rift do not
		// appear while the detail request is pending.
		SetPlayers(currModel.id, null, null);
		gameObject.SetActive(true);
	}
	
	//右侧玩家信息刷新
	public void SetPlayers(int _riftId, System.Collections.Generic.List<PlayerItemModel> _defensePlayers, System.Collections.Generic.List<PlayerItemModel> _dekaronPlayers) {
		// Replies for any rift other than the one now shown are dropped.
		if(currModel.id != _riftId) return;
		int len = 0;
		if(_defensePlayers != null && _defensePlayers.Count > 0) {
			len = _defensePlayers.Count;
		}
		// Every slot in the array is visited. With 2 incoming players and 4 slots, slots 0 and 1
		// are filled and slots 2 and 3 are hidden.
		for(int i=0, len1=defensePlayers.Length; i<len1; i++ ) {
			if(_defensePlayers != null && _defensePlayers.Count > i) {
				defensePlayers[i].SetData(_defensePlayers[i]);
				defensePlayers[i].gameObject.SetActive(true);
			} else {
				defensePlayers[i].gameObject.SetActive(false);
			}
		}
		for(int i=0, len1=dekaronPlayers.Length; i<len1; i++ ) {
			if(len > 0 && _dekaronPlayers != null && _dekaronPlayers.Count > i) {
				dekaronPlayers[i].SetData(_dekaronPlayers[i]);
				dekaronPlayers[i].gameObject.SetActive(true);
			} else {				
				dekaronPlayers[i].gameObject.SetActive(false);
			}
		}
	}
}
