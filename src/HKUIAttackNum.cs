/*
 * Spawns a floating damage number that tweens from a target's local position to a point BloodHight
 * units along the target's up axis, shifted sideways at random by up to BloodWight units; Start
 * picks the UI root the numbers are parented to, falling back to HeroUI when MonsterUIList is
 * absent.
 */
using System;
using UnityEngine;

public class HKUIAttackNum : MonoBehaviour
{
	[HideInInspector]
	public Transform Father;
	
	public int BloodWight;
	
	public float BloodHight = 200f;
	
	private void Start()
	{
		GameObject monsterUIList = GameObject.Find("MonsterUIList");
		this.Father = (monsterUIList != null) ? monsterUIList.transform : GameObject.Find("HeroUI").transform;
	}
	
	public void ShowAttackNum(int num, Transform trans)
	{
		GameObject numObject = HKResLoad.GetInstance().Load(string.Empty, true, AssetBundleType.Prefab, string.Empty, false) as GameObject;
		numObject.transform.parent = this.Father;
		numObject.GetComponent<UILabel>().text = num.ToString();
		numObject.GetComponent<TweenPosition>().from = trans.localPosition;
		Vector3 localPosition = trans.localPosition;
		localPosition += this.BloodHight * trans.up;
		// Integer Random.Range excludes its upper bound: with BloodWight 50 the offset falls in
		// -50..49, and with 0 it is always 0.
		int sideOffset = UnityEngine.Random.Range(-this.BloodWight, this.BloodWight);
		localPosition += sideOffset * trans.right;
		numObject.GetComponent<TweenPosition>().to = localPosition;
		numObject.transform.rotation = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCameraGameObject().transform.rotation;
		numObject.SetActive(true);
	}
}
