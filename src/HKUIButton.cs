/*
 * Handles NGUI events on a button. OnClick plays the sound for ButtonType (skipped for the mute
 * value), sets the static current, and executes HKClickEvent. When PressSpan is not -1, holding
 * the button for 1 s makes Update repeat HKClickEvent every PressSpan seconds. isWork gates clicks
 * and presses and is changed by SetWorkState. Start removes UIButton's state sprites and colours
 * and makes sure a UIButtonScale component is present.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class HKUIButton : MonoBehaviour {
    /// <summary>
    /// Every SoundType except 静音 has an entry, and OnClick never looks up 静音, so the dictionary
    /// lookup cannot miss.
    /// </summary>
    public static Dictionary<SoundType, String> ButtonSoundDic = new Dictionary<SoundType, String>() 
    {
        { SoundType.确定按钮, "Sound_UI_Button_Confirm" }, 
        { SoundType.取消按钮, "Sound_UI_Button_Cancel" },   
        { SoundType.常规按钮, "Sound_UI_Button_Commond" },
        { SoundType.选中物品装备技能, "Sound_UI_Item_Selected" },
        { SoundType.勾选框, "Sound_UI_Toggle_Click" },
        { SoundType.点击出现Tips, "Sound_UI_Window_FlyIn"},
        { SoundType.返回按键 , "Sound_UI_Window_Open"}
    };
	public enum SoundType
	{
		取消按钮,			
		确定按钮,			
		常规按钮,		
		勾选框 ,
		选中物品装备技能,
		点击出现Tips,
		静音,
        返回按键
    }
	
	public EventDelegate HKClickEvent;
	public UISprite spriteTips;
	public SoundType ButtonType = SoundType.常规按钮;
	/// <summary>
	/// Static and shared by all buttons; it is set just before HKClickEvent runs, so handlers can
	/// tell which button fired.
	/// </summary>
	public static HKUIButton current;
	public object id;
	private bool isWork = true;

    //设置按钮是否可点击
    public void SetWorkState(bool _iswork)
    {
        isWork = _iswork;
        // Passing true includes inactive child sprites.
        UISprite[] SpArray = this.transform.GetComponentsInChildren<UISprite>(true);
        for (int i = 0; i < SpArray.Length; i++)
        {
            if (isWork)
            {
                SpArray[i].color = Color.white;
            }
            else
            {
                SpArray[i].color = new Color(0, 255, 255);
            }
        }
    }

	public void SetId(object _id){
		id = _id;
	}
	//按下多长时间才算执行onclick 默认 = -1 ，仅计时器类按钮设置，默认点击即响应。
	public float PressSpan = -1;
	private bool isPress;
	private float lastClickTime;
	private float pressTime;

    void Start() {

		UISprite tweenSprite = null;

		//no more tween  on press
		UIButton uiButton = gameObject.GetComponent<UIButton>();
		
		if(uiButton!=null)
		{
			// Clears the pressed, hover and disabled sprites and sets hover and pressed to the
			// default colour, so press feedback comes only from the scale tween.
			uiButton.pressedSprite = null;
			uiButton.disabledSprite = null;
			uiButton.hoverSprite = null;
			uiButton.hover = uiButton.defaultColor;
			uiButton.pressed = uiButton.defaultColor;
			uiButton.disabledColor = uiButton.disabledColor;
			
			UIButtonScale scaleTween = gameObject.GetComponent<UIButtonScale>();
			
			if(scaleTween == null)
			{
				scaleTween = gameObject.AddComponent<UIButtonScale>();
			}
			//hard code
			if(uiButton.normalSprite == "Return_icon" && uiButton.tweenTarget !=null)
				tweenSprite = uiButton.tweenTarget.GetComponent<UISprite>();
		}
		
		if(tweenSprite !=null){
			tweenSprite.type = UIBasicSprite.Type.Simple;
			tweenSprite.width = 180;
			tweenSprite.height = 84;
			
			BoxCollider2D boxCollider = gameObject.GetComponent<BoxCollider2D>();
			if(boxCollider!=null)
			{
				// The collider is 1.2 times the sprite size, which is 216 x 100.8 for 180 x 84.
				boxCollider.size = new Vector2(tweenSprite.width * 1.2f, tweenSprite.height * 1.2f);
			}			
		}
	}
    void OnPress( bool _isPress  ){
		if (!isWork ) return;
		// Releasing clears isPress, which stops the repeat in Update. While isWork is false, press
		// state is not recorded at all.
		isPress = _isPress;
		if(_isPress){
			pressTime = Time.time;
		}	
	}

	void  Update(){
		if (HKClickEvent == null)		
			return;
		
		if (PressSpan == -1)		
			return;
		
		if (!isPress)		
			return;
		
		if (!isWork )	
			return;		

		// With PressSpan 0.2, the first repeat fires at about 1.0 s, then every 0.2 s while held.
		if (Time.time - pressTime < 1) {
			return;
		}
		
		if (Time.time - lastClickTime >= PressSpan) {
			current = this;
			HKClickEvent.Execute();
			lastClickTime = Time.time;
		}
		
	}

	void  OnClick(){
		if (!isWork ) 
			return;
 
		if(ButtonType != SoundType.静音)
		{
			HKAudio.Play(ButtonSoundDic[ButtonType],1);
		}
		if(HKClickEvent!=null){
			current = this;
			HKClickEvent.Execute();
		}
	}

	/// <summary>
	/// Setter only. The first true lazily creates the tip sprite, and later calls just toggle it.
	/// Creation requires a UIButton with a non-null tweenTarget on this object.
	/// </summary>
	public bool IsShowTips { 
		set{
			if(value && spriteTips == null){
				spriteTips = NGUITools.AddSprite(gameObject,HKAtlasManager.GetAtlas(HKAtlasDefine.COMMON_ICON[0]) , "UI_Task_Renew" );
				HKIconManager.SetImage(spriteTips,HKAtlasDefine.COMMON_ICON,"UI_Task_Renew");
				spriteTips.pivot = UIWidget.Pivot.Right;
				spriteTips.width = spriteTips.height = 24 ;
				UISprite t = GetComponent<UIButton>().tweenTarget.GetComponent<UISprite>();
				if(t!=null)
					t.transform.localScale = Vector3.one;
				if(t!=null){
					spriteTips.depth = t.depth + 1;
                    // Places the tip at the target's right edge, for example x = 90 for a width of
                    // 180.
                    spriteTips.transform.localPosition = new Vector3(t.width / 2, 0,0);
				}else{
					spriteTips.depth = 10;
					spriteTips.transform.localPosition = new Vector3(93,0,0);
				}
			}
			if(null!=spriteTips)
				spriteTips.gameObject.SetActive(value);
		}
	}

	public UILabel TitleUiLabel;
	/// <summary>
	/// If no label is assigned, falls back to the first UILabel among the children and caches it.
	/// With no label, the call does nothing.
	/// </summary>
	public void SetTitle(string _titleStr)
	{
		if (TitleUiLabel == null) {
			TitleUiLabel = transform.GetComponentInChildren<UILabel>();
		}
		if(TitleUiLabel == null)return;
		
		TitleUiLabel.text = _titleStr;
	}
}
