/*
 * Queues on-screen notices for a single HKMsgTipsWindow, which Awake creates under the dialog
 * root. System messages show at once when no system view is up. Otherwise they are queued, and the
 * window is given sendWaitSysMsg as its completion callback to chain the next one. Role messages
 * are queued with a cap of 5, and a throttled Update drains them one at a time. Scene changes
 * clear them, and they are dropped during network reconnection. Power-change messages are queued
 * and drained only through sendWaitPowerMsg.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HKMsgTipsTools : HKSingletonMonoBehaviour<HKMsgTipsTools>
{
	HKMsgTipsWindow msgTips;
	float lastUpdateTime;
	Color defaultColor = new Color(1, 3.0357144f, 0, 1);
	Color writeColor = new Color(1, 1, 1, 1);

	List<MsgObj> sysMsglist = new List<MsgObj>();
	List<MsgObj> roleMsglist = new List<MsgObj>();
	List<MsgPowerObj> powerMsgList = new List<MsgPowerObj>();
	
	string lastSceneName = string.Empty;
	
	void Awake ()
	{	
		GameObject msgMsgObj = NGUITools.AddChild(GameObject.Find("HKDialogUI Root(2D)") , Resources.Load<GameObject>("HKUI/Prefab/MsgTips/MsgTipsWindow") );
		msgTips = msgMsgObj.GetComponent<HKMsgTipsWindow> ();
	}
	
	void Update() {
		// Throttles polling to at most once every 0.1 s.
		if (Time.time - lastUpdateTime < 0.1f) {
			return;
		}
		lastUpdateTime = Time.time;
		
		// Pending role messages are discarded whenever the runtime scene name changes.
		if (!lastSceneName.Equals(HKToolsUtil.GetCurrentSceneNameByRuntime())) {
			roleMsglist.Clear();
			lastSceneName = HKToolsUtil.GetCurrentSceneNameByRuntime();
		}
		
		if (roleMsglist.Count != 0 && !msgTips.hasRoleMsgView()) {
			sendWaitRoleMsg();
		}
	}
	
	public void sendSystemMsg(string msg, int loopCount) {			
		if (!msgTips.hasSysMsgView()) {
			msgTips.setSystemMsg("[7eadb8]" + msg + "[-]", loopCount, sendWaitSysMsg);
		} else {
			MsgObj obj = new MsgObj();
			obj.loopCount = loopCount;
			obj.msg = msg;
			sysMsglist.Add(obj);
		}		
	}
	
	public void sendWaitSysMsg() {
		if (sysMsglist.Count != 0) {
			MsgObj obj = sysMsglist[0];
			sysMsglist.RemoveAt(0);
			
			msgTips.setSystemMsg("[7eadb8]" + obj.msg + "[-]", obj.loopCount, sendWaitSysMsg);
		}
	}
	
	public bool isWaitSysMsg() {
		if (sysMsglist.Count > 0) {
			return true;
		}
		return false;
	}
	
	public void sendRoleMsg(string msg, bool isNowSend = false) {
		// While reconnecting, role messages are dropped outright, not queued.
		if (HKSingletonMonoBehaviour<HKNetReconnection>.GetInstance ().state != HKApplicationDefine.NetReconnectionType.NONE)
			return;
		if (!msgTips.hasRoleMsgView()) {
			msgTips.setRoleMsg("[f5e4c8]【" + msg + "】[-]");
		} else {
			MsgObj obj = new MsgObj();
			obj.loopCount = 0;
			obj.msg = msg;
			obj.sceneName = HKToolsUtil.GetCurrentSceneNameByRuntime();
			
			if (isNowSend) {
				// Priority messages skip the size cap, so the queue can grow past 5.
				roleMsglist.Insert(0, obj);
			} else {
				// Drops the oldest message to keep at most 5. For example, with 5 waiting, a new
				// message removes the first and the count stays at 5.
				if (roleMsglist.Count >= 5) {
					roleMsglist.RemoveAt(0);
				}
				roleMsglist.Add(obj);
			}
		}
	}
	
	public void clearMsg(){	
		roleMsglist.Clear();
		HidePowerMsg ();
	}
	
	public void sendWaitRoleMsg() {
		if (roleMsglist.Count != 0) {
			MsgObj obj = roleMsglist[0];
			roleMsglist.RemoveAt(0);			
			msgTips.setRoleMsg("[f5e4c8]【" + obj.msg + "】[-]");	
		}
	}

	public void sendPowerChangeMsg(int currPower , int addPower , bool isAdd)
	{
		// The message shows directly only when nothing is queued, which keeps power messages in
		// order.
		if ( powerMsgList.Count == 0 && msgTips.IsPlayPowerMsg(isAdd)) {
			msgTips.setPowerChangeMsg (currPower, addPower, isAdd);
		} else {
			MsgPowerObj obj = new MsgPowerObj ();
			obj.currPower = currPower;
			obj.addPower = addPower;
			obj.isAdd = isAdd;
			powerMsgList.Add (obj);
		}
	}
	
	public void sendWaitPowerMsg() {
		if (powerMsgList.Count != 0) {
			MsgPowerObj _obj = powerMsgList[0];
			powerMsgList.RemoveAt(0);
			
			msgTips.setPowerChangeMsg (_obj.currPower , _obj.addPower , _obj.isAdd);
		}
	}

	/// <summary>
	/// Empties the power queue and resets the window's power display. clearMsg also calls it.
	/// </summary>
	public void HidePowerMsg()
	{
		powerMsgList.Clear ();
		msgTips.ResutPowerMsg ();
	}
}

class MsgObj
{
	public string msg;
	public int loopCount;
	public int itemId;
	public Color lableColor;
	public string sceneName;
}

class MsgPowerObj
{
	public int currPower ;
	public int addPower ;
	public bool isAdd ;
}
