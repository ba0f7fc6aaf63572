/*
 * Drives a room's mercenary panel. For a given room it copies the type-0 models from the player's
 * own dungeon data into the pool of row widgets in m_mercenItemList, hides the unused rows, and
 * picks one of two background and grid layouts by how many rows were filled. With the pool empty,
 * nothing is shown and the four-slot layout is used.
 */
using System.Collections.Generic;
using UnityEngine;



public class HKDungeonMercenListInfo : MonoBehaviour
{
#region Private Members

public List<HKDungeonMercenItemListInfo> m_mercenItemList ;
public UIGrid m_grid ;
public UIButton m_closeLayerButton ;

#endregion Private Members

public UILabel m_roomIdLabel ;

public GameObject m_mercenNum4BackGround ;
public GameObject m_mercenNum8BacKGround ;

/// <summary>
/// Maps room ids 1 to 8 to translated room titles; InitWithList indexes it directly, so a room that
/// has model data must use one of these keys.
/// </summary>
private Dictionary<int, string> m_numDic;

public HKDungeonMercenListInfo()
{
	m_mercenItemList = new List<HKDungeonMercenItemListInfo>();
	
	var dictionary = new Dictionary<int, string>();
	dictionary.Add(1, HKI18NDefine.Translate_9);
	dictionary.Add(2, HKI18NDefine.Translate_9_1);
	dictionary.Add(3, HKI18NDefine.Translate_10);
	dictionary.Add(4, HKI18NDefine.Translate_10_1);
	dictionary.Add(5, HKI18NDefine.Translate_11);
	dictionary.Add(6, HKI18NDefine.Translate_11_1);
	dictionary.Add(7, HKI18NDefine.Translate_12);
	dictionary.Add(8, HKI18NDefine.Translate_12_1);
	this.m_numDic = dictionary;
}

void Start()
{
  EventDelegate.Add(this.m_closeLayerButton.onClick,CloseLayer) ;
}

private void  CloseLayer()
{
  gameObject.SetActive(false) ;
}

public void  InitWithList(int _roomd)
{
  var roomId = _roomd ;
 var shownCount = 0 ;
var mercenListCount=this.m_mercenItemList.Count ;
Dictionary<KeyValuePair<int, int>, HKDungeonModelBaseData> modelDic = null ;

 if (
   HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonDataMyself.m_HKDungeonModelData.m_dungeonModeDic.TryGetValue(roomId , out modelDic) )
 {
   this.m_roomIdLabel.text = this.m_numDic[_roomd] ;
   foreach (var item in modelDic.Values)
   {
     // Models of other types are skipped, and once every pooled row is used any further models are
     // dropped: six type-0 models with eight rows fill rows 0 to 5.
     if (item.m_modelType==0&&mercenListCount>shownCount)
     {
       var mercenListInfo = this.m_mercenItemList[shownCount] ;
       mercenListInfo.gameObject.SetActive(true) ;
       mercenListInfo.SetMercenInfo(item.m_modelId) ;
       mercenListInfo.transform.parent = this.m_grid.transform ;
       mercenListInfo.transform.localScale = Vector3.one ;
       shownCount++ ;
     }
   }
 }

 for (var i = shownCount; i < mercenListCount; i++)
 {
   var item = this.m_mercenItemList[i] ;
   item.gameObject.SetActive(false) ;
   // Unused rows are moved out of the grid so that Reposition lays out only the filled ones.
   item.transform.parent = m_grid.transform.parent;
 }
 // A room missing from the data shows no rows and falls into this four-slot layout, with the title
 // label left as it was.
 if (shownCount<=4)
 {
   this.m_mercenNum4BackGround.SetActive(true) ;
   this.m_mercenNum8BacKGround.SetActive(false) ;
   this.m_grid.transform.localPosition = new Vector3(-35.4f,83.1f,0) ;
   this.m_roomIdLabel.transform.localPosition = new Vector3(-1f, 231.8f);
   
   m_grid.pivot = UIWidget.Pivot.Center;
   m_grid.cellWidth = 275.7f;
   m_grid.cellHeight = 377.7f;   

 }
 else
 {
   this.m_mercenNum4BackGround.SetActive(false) ;
   this.m_mercenNum8BacKGround.SetActive(true) ;

   this.m_roomIdLabel.transform.localPosition = new Vector3(-1.0f, 432.3f,0) ;
    m_grid.pivot = UIWidget.Pivot.TopLeft;
     Vector3 pos = m_grid.transform.localPosition;
     pos.x = -2.5f;
     pos.y = 490.0f;
    m_grid.transform.localPosition = pos;
   this.m_grid.cellHeight = 377.7f;
   this.m_grid.cellWidth = 367.4f ;
 }
   

  m_grid.Reposition() ;
}





}
