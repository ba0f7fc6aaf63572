/*
 * Refreshes a room's deployment display. It enables one item per type-0 model counted in the room.
 * It places background slots, up to the maximum mercenary count for the player's current dungeon
 * level, under the grid before repositioning it.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKDungeonModelDeployPro : MonoBehaviour
{
    #region Private Members

	public UIGrid m_grid ;
    
    #endregion Private Members
  	
    #region Public Members


  public List<GameObject> m_itemObject =new List<GameObject>();

  public List<GameObject> m_backGroundItemObject =new List<GameObject>();

    #endregion Public Members

  /// <summary>
  /// 刷新视图
  /// </summary>
  /// <param name="_roomId"></param>
  public void  RefreshProgress(int _roomId)
  {
    var _armyNum = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonDataMyself.m_HKDungeonModelData.GetModelNum(0 , _roomId) ;
    for (var i = 0; i < this.m_itemObject.Count; i++)
    {
      // With 3 models and eight items, items 0 to 2 show and the rest are hidden.
      if (_armyNum>i)
      {
        this.m_itemObject[i].SetActive(true);
      }
      else
      {
        this.m_itemObject[i].SetActive(false);
      }
    }

    //父物体的刷新
    var dungeonLevel = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonDataMyself.m_HKDungeonBaseData.m_dungeonLevel ;
    var dungeonModel =  HKSingletonMonoBehaviour<HKDungeonModelManager>.GetInstance()
                        .GetDungeOnModelByLevel(dungeonLevel);
    
    var maxMercenNum = dungeonModel.set_max_mercen_num ;

    for (var i = 0; i < this.m_backGroundItemObject.Count; i++)
    {
      if (maxMercenNum>i)
      {
        m_backGroundItemObject[i].transform.parent =m_grid.transform ;
        m_backGroundItemObject[i].transform.localScale = Vector3.one;

        this.m_backGroundItemObject[i].SetActive(true);
      }
      else
      {
        // Slots past the maximum go back under this object so the grid lays out only the allowed
        // ones; a maximum of 4 keeps slots 0 to 3.
        m_backGroundItemObject[i].transform.parent = transform;
        this.m_backGroundItemObject[i].SetActive(false);
      }
    }
    m_grid.Reposition() ;
  }
}
