/*
 * A three-level selector (low, medium, high) repaints four sprites from a shared name table, then
 * runs that level's delegate list in order. All three handlers pass through ChangeSpriteName,
 * which needs Sprites and SpriteNames to hold at least four entries each.
 */
using System.Collections.Generic;
using UnityEngine;


public class HKUILv3ProcessBar : MonoBehaviour
{

	public UILabel TitleLabel;
	public UISprite[] Sprites;
	public string[] SpriteNames;
	public List<EventDelegate> LowDelegate = new List<EventDelegate>();
	public List<EventDelegate> MediumDelegate = new List<EventDelegate>();
	public List<EventDelegate> HightDelegate = new List<EventDelegate>();

	public void LowButton(){
		// Low gives the first pair name 2 and the second pair name 0; medium swaps sprites 0 and 2
		// to names 3 and 1; high moves all four.
		ChangeSpriteName(Sprites[0],SpriteNames[2]);
		ChangeSpriteName(Sprites[1],SpriteNames[2]);
		ChangeSpriteName(Sprites[2],SpriteNames[0]);
		ChangeSpriteName(Sprites[3],SpriteNames[0]);

		foreach(EventDelegate vea in LowDelegate){
			vea.Execute();
		}
		
	}

	public void MediumButton(){
		ChangeSpriteName(Sprites[0],SpriteNames[3]);
		ChangeSpriteName(Sprites[1],SpriteNames[2]);
		ChangeSpriteName(Sprites[2],SpriteNames[1]);
		ChangeSpriteName(Sprites[3],SpriteNames[0]);

		foreach(EventDelegate vea in MediumDelegate){
			vea.Execute();
		}
	}

	public void HightButton(){
		ChangeSpriteName(Sprites[0],SpriteNames[3]);
		ChangeSpriteName(Sprites[1],SpriteNames[3]);
		ChangeSpriteName(Sprites[2],SpriteNames[1]);
		ChangeSpriteName(Sprites[3],SpriteNames[1]);

		foreach(EventDelegate vea in HightDelegate){
			vea.Execute();
		}
	}

	public void ChangeSpriteName(UISprite _sprite, string _name){
		_sprite.spriteName = _name;

		// Copying the name into the button's normal, hover and pressed sprites makes its state
		// changes show the new image too.
		UIButton _button = _sprite.gameObject.GetComponent<UIButton>();
		if(_button != null){
			_button.normalSprite = _name;
			_button.hoverSprite = _name;
			_button.pressedSprite = _name;
		}
	}

}
