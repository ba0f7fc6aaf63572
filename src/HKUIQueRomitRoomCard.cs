/*
 * Renders one room card of the QueRomit info panel. UpdateInfo rebuilds the card's reward children
 * in its grid. UpdateTitle colours the title and picks a chest texture by comparing the card's
 * room with the map's current room.
 */
using UnityEngine;

public class HKUIQueRomitRoomCard : MonoBehaviour
{
    public UIGrid grid;
    public HKUIQueRomitItem NumPre;
    public HKMaterialItem itemPre;
    public UISprite RoleIcon;
    public UITexture BoxIconUITexture;
    public Texture2D[] BoxIcons;

    public UILabel Title;

    public bool needUpdateQueRomitCardTitle = true;
    public void UpdateTitle(int _roomLv)
    {
        HKDebug.Log("显示密室奖励标题，传入层数：" + _roomLv + "当前层数：" + HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().Map.CurrentRoomLevel, "g", HKDebug.Tag);
        // Rooms at or beyond the current room get the grey title and BoxIcons index 0 (index 2 for
        // room 6). Rooms below it get index 1 (index 3 for room 6). For example, with
        // CurrentRoomLevel 3, rooms 1 and 2 use index 1 and rooms 3 to 5 use index 0.
        if (HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().Map.CurrentRoomLevel <= _roomLv)
        {
            //灰色桌面
            if (Title != null)
                Title.color = new UnityEngine.Color32(79, 79, 79, 255);
            if (BoxIconUITexture != null)
            {
                //宝箱为普通宝箱
                if (_roomLv != 6)
                {
                    BoxIconUITexture.mainTexture = BoxIcons[0];
                }
                else
                {
                    //宝箱为最终奖励
                    BoxIconUITexture.mainTexture = BoxIcons[2];
                }
            }
        }
        else
        {
            //yuanbanyanse
            if (Title != null)
                Title.color = new UnityEngine.Color32(175, 158, 131, 255);
            if (BoxIconUITexture != null)
            {
                //已打开
                if (_roomLv != 6)
                {
                    BoxIconUITexture.mainTexture = BoxIcons[1];
                }
                else
                {
                    //最终奖励
                    BoxIconUITexture.mainTexture = BoxIcons[3];
                }
            }
        }
        
    }
    public void UpdateInfo(HKQueRomitRewardItem _room, int _roomLv)
    {
        // Old children are destroyed first, so repeated calls do not stack rows.
        HKFindTools.DestoryAllChildren(grid.transform);

        // A coin or exp row is added only when its amount is non-zero; item rows follow in list
        // order.
        if (_room.Coin != 0)
        {
            var go = NGUITools.AddChild(grid.gameObject, NumPre.gameObject);
            var ui = go.GetComponent<HKUIQueRomitItem>();
            ui.UpdateInfo(true, _room.Coin);
            go.SetActive(true);
        }
        if (_room.Exp != 0)
        {
            var go = NGUITools.AddChild(grid.gameObject, NumPre.gameObject);
            var ui = go.GetComponent<HKUIQueRomitItem>();
            ui.UpdateInfo(false, _room.Exp);
            go.SetActive(true);
        }
        foreach (var item in _room.Items)
        {
            var go = NGUITools.AddChild(grid.gameObject, itemPre.gameObject);
            var ui = go.GetComponent<HKMaterialItem>();
            ui.SetData(item);
            go.SetActive(true);
        }
        // Repositioning is requested through the grid's repositionNow flag once all children are
        // added.
        grid.repositionNow = true;
    }
}
