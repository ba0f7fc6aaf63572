/*
 * A UITweener whose per-frame update does nothing; ClearUICd only sets the shade's fill to zero.
 */
using UnityEngine;

//用于显示技能CdShader 。
public class HKUICdshade : UITweener {
	public UISprite cdShader;
	HKButtonTweenScale tweenControler;
	bool isSet;
	
	public void ClearUICd(){
		if(cdShader != null)
			cdShader.fillAmount = 0;
	}

	protected override void OnUpdate (float factor, bool isFinished)
	{
	}
}
