/*
 * Shows one participant's head in a room and swaps it for a dead sprite on death. SetData must run
 * before SetRoleDead, because SetRoleDead writes through the stored model.
 */
using UnityEngine;

public class HKHuntKillRoomItem : MonoBehaviour
{
    public HKHuntKillDefine.HuntKillRoom huntKillRoom;
    public UISprite spriteHeadIco;
    public UISprite spriteDead;
    
    public HKHuntKillRoleModel currRoomItemModel;

    public void SetData(HKHuntKillRoleModel _model)
    {
        this.currRoomItemModel = _model;
        HKIconManager.SetImage(this.spriteHeadIco, HKAtlasDefine.COMMON_ICON, HKIconDefine.getHeadIconByOcc(_model.job));
        this.SetRoleDead(_model.isDead);
    }
    
    public void SetRoleDead(bool isDead)
    {
        // The shared model is updated as well, so other readers of the same object see the death.
        this.currRoomItemModel.isDead = isDead;
        this.spriteHeadIco.gameObject.SetActive(!isDead);
        this.spriteDead.gameObject.SetActive(isDead);
    }
}
