/*
 * Fills one mercenary row from the base data looked up by id in the mercen net data: icon, quality
 * and grade sprites, name, element icon, an output figure and star sprites. The output comes from
 * the output model manager keyed by the mercenary's power value. Each call overwrites every
 * widget, so a pooled row can be refilled for another mercenary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HKDungeonMercenItemListInfo: MonoBehaviour
{
  #region Private Members

  public UISprite m_mercenIcon ;
  public UISprite m_qualitySprite ;
  public UISprite m_mercenGradeSprite ;
  public UISprite m_mercenElementSprite ;
  public UILabel m_mercenNameLabel ;
  public UILabel m_outputPerLabel ;
  public List<UISprite> m_startSprites = new List<UISprite>() ;

  #endregion Private Members
  
  #region Public Members
  



  public  void  SetMercenInfo(int _mercenId)
  {
    var mercenData = 
      HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance()
      .GetMercenBaseDataById(_mercenId) ;
    var mercenModel = mercenData.model ;
    HKIconManager.SetImage(m_mercenIcon,
                           HKAtlasDefine.MERCEN_ICON,
                           mercenModel.icon) ;
    //品质
    m_qualitySprite.spriteName =
      HKItemDefine.getGradeImg((byte)mercenData.model.grade) ;
    //名称
    m_mercenNameLabel.text = mercenModel.m_name_i18n ;

    this.m_mercenGradeSprite.spriteName =
      HKItemDefine.GetMercenGradeIcon((byte)mercenModel.grade) ;
    //元素
    var elementSpirte =
      HKSingletonMonoBehaviour<HKMercenNetData>
      .GetInstance().GetIconNameByElement(mercenModel.element) ;
    HKIconManager.SetImage(m_mercenElementSprite,
                           HKAtlasDefine.COMMON_ICON,
                           elementSpirte) ;
    //输出
     var outPer=HKSingletonMonoBehaviour<HKDungeonMercenOutputModelManager>
       .GetInstance().GetOutput(mercenData.PowerValue) ;
    // Shows output1 multiplied by 4 in NGUI colour tags, followed by a separator and a unit, so an
    // output1 of 5 shows as 20.
    m_outputPerLabel.text =
      string.Format("[C7E8EF]{0}[2FDCD6]{1}[-]{2}[-]",outPer.output1*4," / ","小时") ;
    foreach (var item in this.m_startSprites)
    {
      // Stars fill from the front: a star value of 3 with five sprites enables indices 0 to 2 and
      // hides 3 and 4.
      if (mercenModel.star>this.m_startSprites.IndexOf(item))
      {
        item.gameObject.SetActive(true);

      }
      else
      {
        item.gameObject.SetActive(false);
      }
    }
    
    
  }
  
  
  #endregion Public Members
  
}
