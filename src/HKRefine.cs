using UnityEngine;


/// <summary>
/// This type only stores its parent window; Refresh does nothing.
/// </summary>
public class HKRefine : MonoBehaviour {

	/// <summary> 游戏窗口 /// </summary>
	HKForgeWindow baseParent;

	bool isInit =false;


	/// <summary> 初始化
	/// 
	///</summary>
	public void Init(HKForgeWindow _baseParent)
	{
		// Guard so repeated Init calls keep the first parent.
		if(isInit)return;
		isInit = true;
		baseParent =_baseParent;
	}

	/// <summary> 刷新装备
	/// 
	///</summary>
	public void Refresh(HKItemDataL _itemData)
	{
	}
}
