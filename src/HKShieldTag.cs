using UnityEngine;

/// <summary>
/// 用来标记盾的挂载点，用于移除盾时用到。
/// </summary>
public class HKShieldTag : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
