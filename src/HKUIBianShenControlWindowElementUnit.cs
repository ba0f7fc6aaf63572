/*
 * Element button in the transformation selector. Each time it is enabled, it sets its icon from
 * ElementType and checks whether the hero's matching turned item IsOpen. If so, it hides the
 * Shader overlay and enables the BoxCollider2D; otherwise it does the reverse, so only unlocked
 * elements can be clicked. Without an Icon nothing is refreshed.
 */
using UnityEngine;

public class HKUIBianShenControlWindowElementUnit : MonoBehaviour
{
	public HKSpriteDefine.HKElementDefine ElementType;
	
	public UISprite Icon;
	
	public UISprite Shader;
	
	public BoxCollider2D box;
	
	public void OnEnable()
	{
		if (this.Icon == null)
		{
			return;
		}
		string iconNameByElement = HKIconDefine.GetIconNameByElement(this.ElementType);
		this.Icon.spriteName = iconNameByElement;
		HKSpriteDefine.HKPlayerState playerStatebyElment = HKSpriteDefine.GetPlayerStatebyElment(this.ElementType);
		if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.TurnedData.turnedItems[playerStatebyElment].IsOpen)
		{
			if (this.Shader != null)
			{
				this.Shader.enabled = false;
			}
			if (this.box != null)
			{
				this.box.enabled = true;
			}
		}
		else
		{
			if (this.Shader != null)
			{
				this.Shader.enabled = true;
			}
			if (this.box != null)
			{
				this.box.enabled = false;
			}
		}
	}
}
