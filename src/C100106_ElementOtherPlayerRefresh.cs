/// <summary>
/// Applies a server-sent element byte to a player and refreshes that player's element UI. The
/// player is the local hero when the id matches, otherwise an entry in the other-players map keyed
/// by the id string; an unknown id is only logged. When the id is the local hero's, an open element
/// property window is refreshed as well.
/// </summary>
public class C100106_ElementOtherPlayerRefresh
{
    // Methods
    public static void parseData()
    {
        int id = HKNetCore.HKNetWorkMessageBack.ReadInt();
        byte element = HKNetCore.HKNetWorkMessageBack.ReadByte();
        HKPlayerL hero = null;
        if (id == HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.id)
        {
            hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        }
        else if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().otherPlayers.ContainsKey(id.ToString()))
        {
            hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().otherPlayers[id.ToString()];
        }
        if (hero != null)
        {
            hero.Data.m_element = element;
            // The byte is stored before InitElement is called, so the UI is rebuilt from the new
            // value.
            hero.ui.InitElement();
        }
        else
        {
            HKDebug.Log("刷新了玩家:" + id + "的元素", new object[] { "g", "HKDEBUG" });
        }
        if (id == HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.id)
        {
            HKElementPropertyWindow window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow<HKElementPropertyWindow>(HKUIDefine.WindowType.ElementPropertyWindow, false);
            if (window != null)
            {
                window.RefreshData();
            }
        }
    }
}
