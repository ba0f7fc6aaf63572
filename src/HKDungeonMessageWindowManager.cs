/*
 * Runs the message window shown after a dungeon battle. Opening it lists the label items whose
 * label_type matches the battle result, reusing a pool of toggle objects, and resets the selection
 * to -1. Clicking a toggle stores the label id parsed from its object name. Confirm requires a
 * selection and sends it with the enemy and battle ids. Both buttons then clear the attack flag,
 * revive and refill the hero and load the dungeon scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HKDungeonMessageWindowManager:HKUIWindowBase
{
    #region Private Members
    
    public GameObject m_confirmButton ;
    public GameObject m_cancleButton ;
    public GameObject m_toggleLabel ;
    public UITable m_table ;

    /// <summary>
    /// Holds the selected label id, or -1 while nothing is picked; Confirm refuses to proceed at
    /// -1.
    /// </summary>
    private int m_messageId ;
    
    #endregion Private Members

    public List<GameObject> m_toggleLabelList =new List<GameObject>();

    private void Start()
    {
        // Both buttons share one handler, which tells them apart only by the object name
        // Button_Confirm; any other name acts as cancel.
        UIEventListener.Get(this.m_confirmButton).onClick+= BackMainCity ;
        UIEventListener.Get(this.m_cancleButton).onClick+= BackMainCity ;
        
    }

    public override void OnOpen()
    {
	    base.OnOpen();
	    InitWithToggleLabel() ;
    }

    private void InitWithToggleLabel()
    {
	    this.m_messageId = -1 ;
	    var count = 0 ;
	    var result = 
	    HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_battleResult?1:0 ;
	    foreach (DungeonLabelItem labelItem in HKSingletonMonoBehaviour<HKDungeonLabelDataManager>.GetInstance().DungeonLabelDic.Values
	                                                                                              .Where(dungeonLabel=>dungeonLabel.label_type ==result))
	    {
		    // Existing slots are relabelled in place and extra labels are appended. Slots left
		    // over from a longer earlier list are hidden after the loop.
		    if (count<this.m_toggleLabelList.Count )
		    {
			    var tempLabel = this.m_toggleLabelList[count] ;
			    if (tempLabel!=null)
			    {
				    // Only the name, active state and text are refreshed on a reused slot; the
				    // colour prefix and sprites stay as CreateToggleLabel first set them.
				    tempLabel.name = labelItem.label_id.ToString() ;
				    tempLabel.SetActive(true) ;
				    var tempTableLabel = tempLabel.transform.GetComponentInChildren<UILabel>() ;
				    if (tempTableLabel!=null)
				    {
					    tempTableLabel.text = labelItem.label_name_i18n ;
				    }
			    }
			    else
			    {
				    tempLabel = this.CreateToggleLabel(labelItem)  ;
				    this.m_toggleLabelList[count] = tempLabel;
			    }
		    }
		    else
		    {
			    var messageLabel = CreateToggleLabel(labelItem) ;
			    this.m_toggleLabelList.Add(messageLabel) ;
		    }
		    count++ ;
	    }
       
	    // For example, five labels after an earlier list of eight leaves slots 5 to 7 to be hidden
	    // here.
	    for (var i = count; i < this.m_toggleLabelList.Count; i++)
	    {
		    if (this.m_toggleLabelList[i]!=null)
		    {
			    this.m_toggleLabelList[i].SetActive(false) ;
		    }
	    }
        this.m_table.Reposition() ;
    }

    
    /// <summary>
    /// 创建一个standlabel
    /// </summary>
    /// <param name="_labelItem"></param>
    /// <returns></returns>
    private GameObject CreateToggleLabel(DungeonLabelItem _labelItem)
    {
	    var standLabel = Instantiate(this.m_toggleLabel);
	    standLabel.SetActive(true) ;
	    standLabel.name= _labelItem.label_id.ToString() ;
	    // The object name carries the label id so that SelectMessageLabel can parse it back.
	    UIEventListener.Get(standLabel).onClick += SelectMessageLabel;
	    standLabel.transform.parent = m_table.transform ;
	    standLabel.transform.localScale = Vector3.one ;

	    var standButtonLabel = standLabel.transform.GetComponentInChildren<UILabel>() ;
	    var standButton = standLabel.GetComponent<UIButton>() ;
	    if (standButtonLabel!=null)
	    {
		    // Type 1 gets the first colour tag and the Tabs02 sprites, and type 0 gets the second
		    // tag and Tabs01; any other type gets the second tag and Tabs02.
		    var colorString = _labelItem.label_type == 1 ? "[ff8948]" : "[8fffd1]";
		    standButtonLabel.text = 
		    string.Format("{0}{1}[-]" , colorString,_labelItem.label_name_i18n);
		    // These lookups need child objects named Background and Checkmark, and they run only
		    // when the template has a UILabel child.
		    var background = standLabel.transform.FindChild("Background").GetComponent<UISprite>() ;
		    var downUi = standLabel.transform.FindChild("Checkmark").GetComponent<UISprite>();
		    string normalPic ;
		    string downPic ;
		    if (_labelItem.label_type==0)
		    {
			    normalPic = "Icon_Dungeon_Tabs01" ;
			    downPic = "Icon_Dungeon_Tabs01_Shine" ;
		    }
		    else
		    {
			    normalPic = "Icon_Dungeon_Tabs02" ;
			    downPic = "Icon_Dungeon_Tabs02_Shine" ;
		    }
		    //切换图片
		    standButton.normalSprite = normalPic ;
		    HKIconManager.SetImage(background,HKAtlasDefine.Dungeon_ICON,normalPic) ; 
		    HKIconManager.SetImage(downUi,HKAtlasDefine.Dungeon_ICON,downPic) ;     
	    }

	    return standLabel ;
    }

    /// <summary>
    /// 选择印象标签
    /// </summary>
    /// <param name="_messageLabel"></param>
    private void SelectMessageLabel(GameObject _messageLabel)
    {
	    this.m_messageId = int.Parse(_messageLabel.name) ;
    }


    #region public

    #endregion public

    private void  BackMainCity(GameObject _buttonGameObject)
    {
	    var goButtonName = _buttonGameObject.name ;
	    if (goButtonName =="Button_Confirm")
	    {
		    // Returning here keeps the window open and skips the scene load until a label is
		    // chosen.
		    if (this.m_messageId==-1)
		    {
			    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("需要选择一个印象标签！", false);
			    return ;
		    }

		    var monsterId = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonAttackData.m_enemyId ;
		    var battleId = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_battleId ;
		    
		    HKRequestManager.getInstance().DungeonMessage(monsterId , battleId , this.m_messageId) ;
	    }

	    HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_attackDungeon = false ;
	    HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance()
	                                             .Hero.SpriteRevive() ;
	    // Hit points are set to the maximum after SpriteRevive, so the hero has full hit points
	    // before the scene load.
	    HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance()
	                                             .Hero.Data.hp =
	    HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.hp_max ;

	     HKSingletonMonoBehaviour<HKLoadSceneManager>.GetInstance().LoadSceneByLoadingScene("HKScene_Dungeon") ;
    }
}
