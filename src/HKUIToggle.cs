using UnityEngine;
/// <summary>
/// HKUIToggle 
/// function: 控制youtitle的toggle，用来显示按钮的两种状态
/// 
/// </summary>
public class HKUIToggle : MonoBehaviour {
    //默认时的状态
    public UISprite spriteDefault;
    //选择时的状态
    public UISprite spriteSelected;

    private bool isSelected = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// 重设toggle的状态
    /// </summary>
    public void SetData(bool _isSelected)
    {
        // Both sprites must be assigned; exactly one of their objects stays active.
        isSelected = _isSelected;
        spriteDefault.gameObject.SetActive(!_isSelected);
        spriteSelected.gameObject.SetActive(_isSelected);
    }


    /// <summary>
    /// Setting value goes through SetData, so the sprites always follow the stored flag.
    /// </summary>
    public bool value
    {
        get
        {
            return isSelected;
        }
        set
        {
            SetData(value);
        }
    }
}
