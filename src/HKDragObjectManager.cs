/*
 * Runs the dungeon layout screen in two modes, switched by m_enterRoom. Outside a room it shows
 * per-room icon, gather and deploy-progress buttons plus diamond-surprise effects. Clicking a room
 * icon enters room mode: a mercenary from the list or a trap from the grid spawns as an unplaced
 * preview model, is dragged across cells through the shared HKDragCellitemManager, and is
 * deployed, moved, removed or inspected through HKRequestManager requests. Update reads the first
 * touch each frame and uses touch duration to tell a tap that selects from a press whose release
 * asks for a move. DeployModelBack, RemoveModelInDungeonBack and the Play*GatherEffect methods
 * apply results to local data and visuals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HKDragObjectManager : MonoBehaviour
{
	/// <summary>
	/// Panel that ShowOperationState shows in the CheckInfo state; it is also hidden whenever a new
	/// preview is spawned or the room is left.
	/// </summary>
	public GameObject m_checkObject;
	/// <summary>
	/// Panel that ShowOperationState shows in the ChangePosition state, that is, while an unplaced
	/// preview is selected; the deploy and remove buttons hide it again.
	/// </summary>
	public GameObject m_deployObject;
	
	/// <summary>
	/// These three objects are handed to the drag manager singleton in OnEnable; m_dragFlagObject
	/// is also hidden directly by SelectInvertModel and ExitRoom.
	/// </summary>
	public GameObject m_dragFlagObject;
	public GameObject m_dragPathParent;
	public GameObject m_dragPathFlag;
	
	public GameObject m_employeeItemPrefab;
	
	/// <summary>
	/// Activated 0.35 s after a mercenary deployment is applied in DeployModelBack, and only if
	/// this object is still active then.
	/// </summary>
	public HKDungeonDeployMercenOutputLayer m_deployMercenOutputLayer;
	
	/// <summary>
	/// Lists the mercenaries not yet placed in any room; its onItemClick is wired to AddMercenModel
	/// in Start.
	/// </summary>
	public AdvenceListContent m_advenceListContent;

	public UIButton m_removeModeInDungeonButton;
	
	public UIButton m_checkInfoButton;

	public UIButton m_removeModeButton;

	public UIButton m_deployButton;
	
	public UIButton m_backCityButton;
	
	/// <summary>
	/// Prefabs cloned once per open room by RefreshRoomIconButton and kept in the per-room
	/// dictionaries below.
	/// </summary>
	public GameObject m_roomIconButton;
	public GameObject m_deployNumProButton;
	public GameObject m_outputEffectObject;
	public GameObject m_gatherEffectObject;
	
	public GameObject m_roomIconButtonParent;
	/// <summary>
	/// Holds the per-model gather buttons; RefreshGatherOfModelButtons keeps it active only while
	/// inside a room.
	/// </summary>
	public GameObject m_modelGatherButtonParent;
	
	public UIGrid m_trapButtonGrid;
	
	public GameObject m_trapButton;
	
	public GameObject m_gatherButton;

	/// <summary>
	/// Shows undeployed/total mercenaries; its text is rebuilt by RefreshMercenList.
	/// </summary>
	public UILabel m_mercenNumLabel;
	
	public GameObject m_diamondSurpriseObjects;
	public GameObject m_diamondSurpriseEffect;
	public GameObject m_getDiamondSurpriseEffect;
	
	/// <summary>
	/// True on frames with at least one touch that is not over the UI; frames over the UI leave it
	/// at its previous value because Update returns early.
	/// </summary>
	public bool m_touching = false;
	
	/// <summary>
	/// Guards the release branch in Update so a touch's end is handled once; it is reset to false
	/// on every touching frame.
	/// </summary>
	public bool m_touchEnd = false;
	
	public bool dragging = false;
	
	/// <summary>
	/// A touch held for at most this many seconds counts as a tap; a longer one takes the
	/// long-press selection and move-request paths in Update.
	/// </summary>
	private float m_clickTime = 0.2f;
	
	/// <summary>
	/// Seconds the current touch has lasted; it is reset to 0 after the release is handled.
	/// </summary>
	private float m_touchingTime;
	
	private int m_selectedModelId;
	
	/// <summary>
	/// Cached in OnEnable; nearly every method reads or writes its selected object, drag model and
	/// hit objects.
	/// </summary>
	[HideInInspector]
	public HKDragCellitemManager m_dragCellItemManager;

	/// <summary>
	/// Pending preview state: at most one of a mercenary item or a trap type is pending, with
	/// m_wantAddModelObject as the spawned preview. CreateDungeonTrapModel and AddMercenModel
	/// replace it, while RemoveModel, DeployModelBack and ExitRoom clear it.
	/// </summary>
	public HKEmployeeItem m_wantAddEmployeeItem;

	/// <summary>
	/// None means the pending preview, if any, is a mercenary; DeployModel returns without a
	/// request when this is None and no mercenary branch applies.
	/// </summary>
	public HKDungeonNetData.TrapType m_wantAddTrapType = HKDungeonNetData.TrapType.None;
	
	/// <summary>
	/// Non-null means an unplaced preview exists; Update, ShowOperationState, IsSelectedObject and
	/// RequestMoveModel all change behaviour on this.
	/// </summary>
	public GameObject m_wantAddModelObject = null;

	/// <summary>
	/// 0 means no room is entered; EnterRoomById sets it from the clicked icon's name and ExitRoom
	/// puts it back to 0.
	/// </summary>
	private int m_RoomId = 0;
	
	private Ray m_ray;
	private RaycastHit m_raycastHit;
	/// <summary>
	/// Built in Start so the raycast only hits colliders on the HKSpriteLayer layer.
	/// </summary>
	private LayerMask m_hitLayerMask;

	/// <summary>
	/// Shared mode flag: true inside a room. It gates Update and selects which buttons and effects
	/// the refresh methods show.
	/// </summary>
	private bool m_enterRoom = false;

	/// <summary>
	/// Looked up by m_RoomId in EnterRoomById and passed to HKGuanQiaPlay.LordTrap; a room id
	/// outside these keys would make that lookup throw KeyNotFoundException.
	/// </summary>
	private Dictionary<int,int> m_roomIdKeyAndTrapIdValue = new Dictionary<int, int> 
	{
		{1,34},{2,35},{3,36},{4,37},{5,38}
	};

	/// <summary>
	/// Keyed by room id 1..open_room_count; entries are created lazily and reused on later
	/// refreshes.
	/// </summary>
	public Dictionary<int,GameObject> m_roomIconButtonDic = new Dictionary<int, GameObject>();
	/// <summary>
	/// Keyed by the trap model manager's dictionary key. Each button is named after its trap type
	/// so CreateDungeonTrapModel can parse the type back from the name.
	/// </summary>
	private Dictionary<int,GameObject> m_trapButtonDic = new Dictionary<int, GameObject>();

	/// <summary>
	/// Room output effects are keyed by room id. Model output effects are indexed by the position
	/// of each gold-holding model in RefreshGatherOfModelButtons, not by model id.
	/// </summary>
	public Dictionary<int,ParticleSystem> m_outputOfRoomEffectDic = new Dictionary<int, ParticleSystem>();
	public List<ParticleSystem> m_outputOfModelEffectList = new List<ParticleSystem>();

	/// <summary>
	/// Pool of gather burst effects; slot i serves the i-th room of a PlayRoomGatherEffect call,
	/// and slot 0 also serves PlayModelGatherEffect.
	/// </summary>
	public List<ParticleSystem> m_gatherEffectList = new List<ParticleSystem>();

	public Dictionary<int,GameObject> m_m_deployNumProButtonDic = new Dictionary<int, GameObject>();

	public Dictionary<int,GameObject> m_gatherButtonOfRoomDic = new Dictionary<int, GameObject>();
	public List<GameObject> m_gatherButtonsOfModel = new List<GameObject>();

	/// <summary>
	/// The two diamond lists are index-aligned: button i is placed at effect i, and the index
	/// doubles as the button name sent back through GetDiamondSurprise.
	/// </summary>
	public List<ParticleSystem> m_diamondSurpriseEffectList = new List<ParticleSystem>();
	public List<GameObject> m_getDiamondSurpriseButtons = new List<GameObject>();

	/// <summary>
	/// Runs on every enable, before Start on the first enable. It pushes this screen's drag flag
	/// and path objects into the singleton drag manager, then builds the outside-room view.
	/// </summary>
	private void OnEnable()
	{
		m_dragCellItemManager = HKSingletonMonoBehaviour<HKDragCellitemManager>.GetInstance();
		m_dragCellItemManager.m_dragFlagObject = m_dragFlagObject;
		m_dragCellItemManager.m_dragPathParent = m_dragPathParent;
		m_dragCellItemManager.m_dragPathFlag = m_dragPathFlag;

		InitWithLayer();
	}

	private void Start()
	{
		// Turns the layer index into a one-bit mask; for example, a layer index of 8 gives 1 << 8
		// = 256.
		m_hitLayerMask =1 << LayerMask.NameToLayer("HKSpriteLayer");
		
		// Button listeners are added once in Start, so re-enabling the object does not stack
		// duplicate handlers.
		EventDelegate.Add(m_removeModeInDungeonButton.onClick,RemoveModelInDungeon);
		EventDelegate.Add(m_checkInfoButton.onClick, CheckInfo);
		EventDelegate.Add(m_removeModeButton.onClick, RemoveModel);
		EventDelegate.Add(m_deployButton.onClick, DeployModel);
		EventDelegate.Add(m_backCityButton.onClick, BackButton);

		m_advenceListContent.onItemClick+=AddMercenModel;
	}

	/// <summary>
	/// Ensures a button exists for every non-coin trap model and shows or hides the grid. When
	/// showing, it greys out and disables a button whose trap type already sits in m_RoomId or when
	/// the room's trap cap is reached. With false, the buttons are still created but their state is
	/// left untouched.
	/// </summary>
	public void InitTrapButtons(bool _showOrHide)
	{
		m_trapButtonGrid.gameObject.SetActive(_showOrHide);
		
		GameObject _trapButton;
		foreach (var kvp in HKSingletonMonoBehaviour<HKDungeonTrapModelManager>.GetInstance().m_dungeonTrapModels) 
		{
			int key = kvp.Key;
			// Coin traps never get a button, so they cannot be added from this grid.
			if(kvp.Value.m_trapType == HKDungeonNetData.TrapType.Coin)
			{
				continue;
			}
			if (!m_trapButtonDic.TryGetValue (key, out _trapButton))
			{
				_trapButton = Instantiate (m_trapButton) as GameObject;
				_trapButton.SetActive (true);
				_trapButton.transform.parent = m_trapButtonGrid.transform;
				_trapButton.transform.localPosition = Vector3.zero;
				_trapButton.transform.localScale = Vector3.one;

				Table_DungeonTrapModel _dungeonTrapModel = HKSingletonMonoBehaviour<HKDungeonTrapModelManager> .GetInstance () .GetDungeonTrapData (kvp.Value.m_trapType);
				_trapButton.transform.Find ("Sprite_TrapIcon").GetComponent<UISprite> ().spriteName = _dungeonTrapModel.icon;
				// The name must stay equal to the enum member name, because CreateDungeonTrapModel
				// turns it back into a TrapType with Enum.Parse.
				_trapButton.name = _dungeonTrapModel.m_trapType.ToString ();

				m_trapButtonDic.Add (key, _trapButton);

				// The click handler is attached only when the button is created, so repeated calls
				// do not stack handlers.
				UIEventListener.Get (_trapButton).onClick += CreateDungeonTrapModel;
			}
			
			// Availability depends on m_RoomId, so callers set the room before passing true, as
			// EnterRoomById does.
			if(_showOrHide)
			{
				HKDungeonModelData _dungeonModelData = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonDataMyself.m_HKDungeonModelData;
				HKDungeonModelBaseData _modelBaseData = _dungeonModelData.GetModelBaseDataByTrapType(m_RoomId,kvp.Value.m_trapType);
				
				UISprite _trapSprite = _trapButton.transform.Find ("Sprite_TrapIcon").GetComponent<UISprite>();
				
				// An existing record of this trap type in the room blocks a second one of the same
				// type.
				if(_modelBaseData!=null)
				{
					_trapSprite.color = Color.gray;
					_trapButton.GetComponent<BoxCollider2D>().enabled = false;
				}
				else
				{
					// When the room has no existing trap of this type, the room-wide trap cap
					// decides instead.
					if(_dungeonModelData.ModelMaxNum(HKDungeonNetData.SelectType.Trap,m_RoomId))
					{
						_trapSprite.color = Color.gray;
						_trapButton.GetComponent<BoxCollider2D>().enabled = false;
					}
					else
					{
						_trapSprite.color = Color.white;
						_trapButton.GetComponent<BoxCollider2D>().enabled = true;
					}
				}
			}
		}

		// Reposition runs after any buttons have been added so the grid lays them out again.
		m_trapButtonGrid.Reposition();
	}

	/// <summary>
	/// Click handler for a trap button. It parses the trap type from the button name, drops any
	/// earlier preview or mercenary selection, takes a free cell, spawns the trap model there, and
	/// hands it to the drag manager as the draggable preview.
	/// </summary>
	private void CreateDungeonTrapModel(GameObject _gameObject)
	{
		string _trapName = _gameObject.name;
		// Enum.Parse throws if the button name is not a TrapType member.
		HKDungeonNetData.TrapType _trapType=(HKDungeonNetData.TrapType)Enum.Parse(typeof(HKDungeonNetData.TrapType),_trapName);

		Table_DungeonTrapModel _dungeonTrapModel = HKSingletonMonoBehaviour<HKDungeonTrapModelManager>.GetInstance().GetDungeonTrapData(_trapType);
		
		if(_dungeonTrapModel==null)
		{
			return;
		}

		// Only one preview may exist, so the previous preview object is destroyed and the selected
		// list item is deselected before spawning.
		if(m_wantAddModelObject!=null)
		{
			DestroyImmediate(m_wantAddModelObject);
			m_wantAddModelObject = null;
		}

		if(m_wantAddEmployeeItem!=null)
		{
			m_wantAddEmployeeItem.SetSelectState(false);
			m_wantAddEmployeeItem = null;
		}

		m_checkObject.SetActive(false);
		m_deployObject.SetActive(false);

		// A free cell is fetched before the model is created; a full room has none and adds nothing.
		HKDragObjectItem _dragCellItem = m_dragCellItemManager.GetCellItemUnoccupiedObject(m_RoomId,HKDungeonNetData.SelectType.Trap,_trapType);
		if(_dragCellItem==null)
		{
			return;
		}
		
		// The cell is already known here; if model creation fails, the method returns with the old
		// preview gone and nothing pending.
		GameObject _gameObject1=HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().CreateTrapModelObject(_trapType);

		if (_gameObject1 == null)
		{
			HKDebug.Log("添加机关到到地牢失败 trapType =  "+ _trapType, "g", "HKDEBUG");
			
			return;
		}
		
		_gameObject1.transform.position = _dragCellItem.transform.position;
		
		m_wantAddModelObject = _gameObject1;

		// Setting both the drag model and its cell as selected, then AddCanDragFlag, lets Update
		// drag the new model on the next touch.
		m_dragCellItemManager.m_dragModelObject = m_wantAddModelObject;
		m_dragCellItemManager.m_selectedObject = _dragCellItem.gameObject;
		
		m_dragCellItemManager.AddCanDragFlag();

		// Recorded so DeployModel takes the trap branch and DragMoveModel receives the type.
		m_wantAddTrapType = _trapType;

		// ShowOperationState only toggles panels when the stored state differs from the one it
		// computes, so resetting it here makes the next call show the right panel.
		HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_operationState = HKDungeonNetData.OperationState.NoOperation;
		

		HKEffectDataBase _useableEffectData = new HKEffectDataBase ();
		_useableEffectData.path = "FX/CH/COM/FX_CH_Com_Birth";
		_useableEffectData.IsRelativelyCoordinate = true;
		HKSingletonMonoBehaviour<HKEffectManager>.GetInstance ().HKExecuteEffect (_useableEffectData, _gameObject1);

		HKAudio.Play ("Sound_UI_Mercen_SetFight");
	}

	/// <summary>
	/// Outside a room, this schedules the room icon and diamond refresh 1.0 s later and creates the
	/// trap buttons immediately but hidden. Inside a room it does nothing.
	/// </summary>
	private void InitWithLayer()
	{
		if(!m_enterRoom)
		{
			HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1.0f, delegate {
				RefreshRoomIconButton(true);

				RefreshDiamondSurpriseData();
			});

			InitTrapButtons(false);
		}
	}

	/// <summary>
	/// Shows the outside-room overlay. For each open room id from 1 to open_room_count it lazily
	/// creates an icon, a gather button, a deploy-progress button and a hidden output effect, then
	/// refreshes progress and gather visibility. For example, open_room_count = 3 yields
	/// RoomButton_1..RoomButton_3. Inside a room, or with false, it only hides the parent.
	/// </summary>
	public void RefreshRoomIconButton(bool _showOrHide)
	{
		if (m_enterRoom)
		{
			m_roomIconButtonParent.SetActive(false);
			return;
		}

		if (!_showOrHide)
		{
			m_roomIconButtonParent.SetActive(false);
			return;
		}

		HKDungeonBaseData _dungeonBaseData = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonDataMyself.m_HKDungeonBaseData;
		Table_DungeonModel _dungeonModelData = HKSingletonMonoBehaviour<HKDungeonModelManager>.GetInstance() .GetDungeOnModelByLevel (_dungeonBaseData.m_dungeonLevel);
		GameObject _roomIconButton;
		GameObject _gatherButton;
		GameObject _deployNumProButton;
		ParticleSystem _particleSystem;

		for(int i=1;i<=_dungeonModelData.open_room_count;i++)
		{
			if (!m_roomIconButtonDic.TryGetValue (i, out _roomIconButton))
			{
				_roomIconButton = Instantiate (m_roomIconButton) as GameObject;
				_roomIconButton.SetActive (true);
				_roomIconButton.transform.parent = m_roomIconButtonParent.transform;
				_roomIconButton.transform.localScale = Vector3.one;
				// EnterRoomById splits this name on '_' and parses the second part as the room id.
				_roomIconButton.name = "RoomButton_"+i;

				UIEventListener.Get (_roomIconButton).onClick += EnterRoomById;

				// The icon sits at the room's center cell, projected from the main camera into UI
				// space.
				HKDragObjectItem _dragObjectItem = m_dragCellItemManager.GetRoomCenterByRoomId (i);
				Vector3 _roomButtonPositiom = GetGatherButtonPosition (_dragObjectItem.gameObject);
				_roomIconButton.transform.position = new Vector3 (_roomButtonPositiom.x, _roomButtonPositiom.y, 0);

				m_roomIconButtonDic.Add (i, _roomIconButton);
			}

			// The gather button is created 120 local units above the icon; its name is the bare
			// room id, which GatherButtonByRoomId parses.
			if(!m_gatherButtonOfRoomDic.TryGetValue(i,out _gatherButton))
			{
				Vector3 _offsetVector3 = new Vector3 (0, 120, 0);
				_gatherButton = SetGameObjectData (m_gatherButton, _roomIconButton, _offsetVector3);
				_gatherButton.name = i.ToString ();
				UIEventListener.Get (_gatherButton).onClick += GatherButtonByRoomId;
				
				m_gatherButtonOfRoomDic.Add (i, _gatherButton);
			}

			// The progress button sits 70 local units below the icon and is also named by room id,
			// for ShowDeployMerceninfoByRoomId.
			if(!m_m_deployNumProButtonDic.TryGetValue(i,out _deployNumProButton))
			{
				Vector3 _offsetVector3 = new Vector3 (0, -70, 0);
				_deployNumProButton = SetGameObjectData (m_deployNumProButton, _roomIconButton, _offsetVector3);
				_deployNumProButton.name = i.ToString ();
				UIEventListener.Get (_deployNumProButton).onClick += ShowDeployMerceninfoByRoomId;

				m_m_deployNumProButtonDic.Add (i, _deployNumProButton);
			}

			// Refreshes every progress button created so far, not just room i.
			RefreshMercenDeployPro();

			if(!m_outputOfRoomEffectDic.TryGetValue(i,out _particleSystem))
			{
				Vector3 _offsetVector3 = new Vector3 (0, 120, 0);
				// Created inactive; RefreshGatherOfRoomButtons later moves it onto the gather
				// button and starts or stops it.
				GameObject _outputOfRoomEffectObject=SetGameObjectData(m_outputEffectObject.gameObject,_roomIconButton,_offsetVector3,false);
				_particleSystem = _outputOfRoomEffectObject.GetComponent<ParticleSystem>();
				_particleSystem.name = i.ToString();
				m_outputOfRoomEffectDic.Add(i,_particleSystem);
			}
		}

		m_roomIconButtonParent.SetActive (true);
		
		// Runs after the parent is active, because RefreshGatherOfRoomButtons returns early when
		// this object is not active in the hierarchy.
		RefreshGatherOfRoomButtons();
	}

	/// <summary>
	/// Clones a prefab under m_roomIconButtonParent at the reference object's world position, then
	/// shifts it by the offset in the parent's local units. For example, an offset of (0,120,0)
	/// places the clone 120 local units above the reference.
	/// </summary>
	private GameObject SetGameObjectData(GameObject _gameObject,GameObject _positionObject,Vector3 _offsetVector3,bool _active = true)
	{
		GameObject _setGameObject = Instantiate (_gameObject) as GameObject;
		
		_setGameObject.SetActive (_active);
		_setGameObject.transform.parent = m_roomIconButtonParent.transform;
		_setGameObject.transform.localScale = Vector3.one;
		
		_setGameObject.transform.position = _positionObject.transform.position;
		_setGameObject.transform.localPosition += _offsetVector3;
		
		return _setGameObject;
	}

	/// <summary>
	/// Click handler for a room icon. It switches to room mode for the id in the icon's name: it
	/// sets the mode flag and room first, because RefreshRoomIconButton and InitTrapButtons read
	/// them. It then shows the room's cells and models, the mercenary list, the diamond state and,
	/// after 1.0 s, the per-model gather buttons.
	/// </summary>
	private void EnterRoomById(GameObject _roomIconButton)
	{
		string[] _buttonNameArray = _roomIconButton.name.Split('_');

		// A name such as RoomButton_2 splits into two parts and gives room 2; any other shape is
		// ignored.
		if(_buttonNameArray.Length!=2)
		{
			return;
		}

		m_enterRoom = true;

		int _enterRoomId = int.Parse(_buttonNameArray[1]);

		m_RoomId = _enterRoomId;
		
		m_advenceListContent.gameObject.SetActive(true);
		m_mercenNumLabel.gameObject.SetActive(true);
		
		// With m_enterRoom already true, this hides the room icon overlay.
		RefreshRoomIconButton(false);
		InitTrapButtons (true);

		m_dragCellItemManager.ShowOrHideCellObjectByRoomId(m_RoomId,true);

		HKGuanQiaPlay.LordTrap (m_roomIdKeyAndTrapIdValue [m_RoomId]);
		
		// Places the room's models before the delayed RefreshGatherOfModelButtons, which needs
		// each gold-holding model's object.
		m_dragCellItemManager.AddModelInDungeon(m_RoomId);
		
		RefreshMercenList ();

		RefreshDiamondSurpriseData();

		HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(1.0f, delegate {
			RefreshGatherOfModelButtons();
		});
		
		HKEventSystem.getInstance().broadcastEvent(HKGlobleEventDefine.DUNGEON_OPEN_LAYER,"ModelDeploy");
	}
	
	/// <summary>
	/// Rebuilds the mercenary list from all mercenaries, leaving out those with m_roomId &gt; 0. It
	/// counts those as deployed for the label.
	/// </summary>
	public void RefreshMercenList()
	{
		List<HKEmployeeVo> employees = new List<HKEmployeeVo>();



		List<HKMercenBaseData> _allMercenList = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().m_mercenNetData;
		
		// OrderByDescending is a stable sort, so the second call orders by starServer while ties
		// keep the level order. For example, (star 3, lv 10), (star 3, lv 20), (star 5, lv 1)
		// becomes (5,1), (3,20), (3,10).
		_allMercenList = _allMercenList.OrderByDescending(l => l.level).OrderByDescending(l => l.starServer).ToList();
		
		for(int i=0;i<_allMercenList.Count;i++)
		{
			var employee = new HKEmployeeVo();
			employee.type = EmployeeType.Mercen;
			employee.mercenData = _allMercenList[i];
			employees.Add(employee);
		}

		int _mercenInDungeonNum = 0;

		List<object> _mercenlist = new List<object>();

		for(int i=0;i<employees.Count;i++)
		{
			var _mercenVo = employees[i];

			if(_mercenVo.mercenData.m_roomId>0)
			{
				_mercenInDungeonNum++;
			}
			else
			{
				_mercenlist.Add(_mercenVo);
			}

		}

		
		m_advenceListContent.setData(_mercenlist);
		
		// Only the first list item gets a fixed name, Mercen_0; the other items keep the names the
		// list gives them.
		BaseListItem _baseItem = m_advenceListContent.GetItem (0);
		if(_baseItem!=null)
		{
			_baseItem.name = "Mercen_"+0;
		}

		// The label is hidden only when there are no mercenaries at all, not when all of them are
		// deployed.
		if(_allMercenList.Count==0)
		{
			m_mercenNumLabel.gameObject.SetActive(false);
		}
		else
		{
			m_mercenNumLabel.gameObject.SetActive(true);
		}
		
		// Shows undeployed over total; for example, 10 mercenaries with 3 in rooms gives 7/10
		// between NGUI color tags.
		m_mercenNumLabel.text = string.Format("[7eadb8]{0}[2FDCD6]{1}[-]{2}[-]",_allMercenList.Count-_mercenInDungeonNum,"/",_allMercenList.Count);
	}
	
	/// <summary>
	/// List click handler. It refuses when the room's mercenary cap is reached and ignores a click
	/// on the item already pending. Otherwise it swaps the pending selection to this item and
	/// spawns the mercenary's model on a free cell as the draggable preview. If no free cell
	/// exists, the item stays marked selected but no preview is spawned.
	/// </summary>
	private void AddMercenModel(BaseListItem _baseItem)
	{
		HKEmployeeItem _employeeItem = _baseItem as HKEmployeeItem;
		
		HKDungeonModelData _dungeonModelData = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonDataMyself.m_HKDungeonModelData;
		if(_dungeonModelData.ModelMaxNum(HKDungeonNetData.SelectType.Mercen,m_RoomId))
		{
			HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openoOneButtonDialogWindow(null, "佣兵配置已达最大数量，升级地牢等级，可布置更多佣兵！",null);
			
			return;
		}
		
		// Compared before anything is destroyed, so clicking the pending item again keeps its
		// preview.
		if(m_wantAddEmployeeItem==_employeeItem)
		{
			return;
		}


		if(m_wantAddModelObject!=null)
		{
			DestroyImmediate(m_wantAddModelObject);
			m_wantAddModelObject = null;
		}

		if(m_wantAddEmployeeItem!=null)
		{
			m_wantAddEmployeeItem.SetSelectState(false);
		}

		m_wantAddEmployeeItem = _employeeItem;
		
		m_wantAddEmployeeItem.SetSelectState(true);



		
		m_checkObject.SetActive(false);
		m_deployObject.SetActive(false);
		
		
		HKDragObjectItem _dragCellItem = m_dragCellItemManager.GetCellItemUnoccupiedObject(m_RoomId,HKDungeonNetData.SelectType.Mercen, HKDungeonNetData.TrapType.None);
		if(_dragCellItem==null)
		{
			return;
		}
		
		// The preview is created from the mercenary's configId, while DeployModel later sends
		// mercenData.id.
		GameObject _gameObject=HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().CreateMercenModelObject(_employeeItem.data.mercenData.configId);
		
		if (_gameObject == null)
		{
			HKDebug.Log("添加佣兵到地牢失败 mercenId =  "+ m_wantAddEmployeeItem.data.mercenData.configId, "g", "HKDEBUG");
			
			return;
		}
		
		_gameObject.GetComponent<CharacterController>().enabled = false;

		// The preview is shown at 1.5 times its normal scale.
		_gameObject.transform.localScale = Vector3.one * 1.5f;
		
		_gameObject.transform.position = _dragCellItem.transform.position;
		
		m_wantAddModelObject = _gameObject;

		m_dragCellItemManager.m_dragModelObject = m_wantAddModelObject;
		m_dragCellItemManager.m_selectedObject = _dragCellItem.gameObject;
		
		m_dragCellItemManager.AddCanDragFlag();

		// None routes DeployModel to the mercenary branch, which also needs an HKSpriteAR on the
		// preview and a pending item.
		m_wantAddTrapType = HKDungeonNetData.TrapType.None;

		HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_operationState = HKDungeonNetData.OperationState.NoOperation;
		

		HKEffectDataBase _useableEffectData = new HKEffectDataBase ();
		_useableEffectData.path = "FX/CH/COM/FX_CH_Com_Birth";
		_useableEffectData.IsRelativelyCoordinate = true;
		HKSingletonMonoBehaviour<HKEffectManager>.GetInstance ().HKExecuteEffect (_useableEffectData, _gameObject);

		HKAudio.Play ("Sound_UI_Mercen_SetFight");
	}
	
	/// <summary>
	/// Casts m_ray with unlimited distance against the sprite layer mask only; it returns null when
	/// nothing is hit.
	/// </summary>
	private GameObject RaycastHitGameObject()
	{
		GameObject _gameObject = null;

		if (Physics.Raycast(m_ray, out m_raycastHit, Mathf.Infinity, m_hitLayerMask)) 
		{
			_gameObject = m_raycastHit.transform.gameObject;

		}
		
		return _gameObject;
	}

	private bool HaveUILayer()
	{
		return UICamera.isOverUI;
	}

	/// <summary>
	/// Per-frame touch handling, active only inside a room. Over the UI it only refreshes the
	/// panels. Otherwise, while a touch lasts, it feeds the hit object to the drag manager and
	/// either drags the selected model or, after m_clickTime, tries a long-press selection. On
	/// release it handles a tap or a move request once, then clears the touch data.
	/// </summary>
	private void Update()
	{
		if(!m_enterRoom)
		{
			return;
		}

		bool _haveUILayer = HaveUILayer ();

		// Returning here skips touch handling, so taps on NGUI buttons do not also select or drag
		// models.
		if(_haveUILayer)
		{
			ShowOperationState();

			return;
		}

		// Only the first touch is read; mouse input is not consulted here.
		if(Input.touchCount>0)
		{
			m_ray = Camera.main.ScreenPointToRay (Input.GetTouch(0).position);

			m_touching = true;
		}
		else
		{
			m_touching = false;
		}


		
		if(m_touching)
		{
			m_touchingTime+=Time.deltaTime;

			m_touchEnd = false;
			
			GameObject _gameObject = this.RaycastHitGameObject();
			
			m_dragCellItemManager.Touching(_gameObject);


			
			if(m_dragCellItemManager.HaveSelectedObject())
			{
				bool _canDragObject = m_dragCellItemManager.CanDragObject();

				if(_canDragObject)
				{
					// The trap type is passed along; for a mercenary preview or an already placed
					// model it is None.
					m_dragCellItemManager.DragMoveModel(m_wantAddTrapType);
				}
			}
			else
			{
				// With nothing selected, a touch held past 0.2 s tries to select the cell where
				// the touch started and currently is.
				if(m_touchingTime>m_clickTime)
				{
					bool _isSelectedObject = IsSelectedObject();
					
					if(_isSelectedObject)
					{
						HKDebug.Log("长按选中目标", "g", "HKDEBUG");
					}
				}
			}
			
			// Reset on each touching frame so the ShowOperationState call at the end of the frame
			// recomputes which panel to show.
			HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_operationState = HKDungeonNetData.OperationState.NoOperation;
		}
		else
		{
			if(!m_touchEnd)
			{
				m_touchEnd = true;

				// Tap or press is decided by duration. For example, a release after 0.15 s takes
				// the tap branch, while one after 0.5 s goes to RequestMoveModel.
				if(m_clickTime>=m_touchingTime)
				{
					// A tap with a selection keeps a pending preview selected but deselects an
					// already placed model.
					if(m_dragCellItemManager.HaveSelectedObject())
					{
						if(m_wantAddModelObject!=null)
						{
							HKDebug.Log("选中想要添加到地牢中的模型，不作处理", "g", "HKDEBUG");
						}
						else
						{
							HKDebug.Log("反选布置到地牢中的物体", "g", "HKDEBUG");

							SelectInvertModel();
						}
					}
					else
					{
						bool _isSelectedObject = IsSelectedObject();
						
						if(_isSelectedObject)
						{
							HKDebug.Log("选中模型", "g", "HKDEBUG");
						}
						else
						{
							HKDebug.Log("开始点击模型跟结束点击模型不一致，无法选中模型", "g", "HKDEBUG");
						}
					}
				}
				else
				{
					HKDebug.Log("超过选中模型时间", "g", "HKDEBUG");
					
					RequestMoveModel();
				}
				
				HKDebug.Log("点击结束。。。。", "g", "HKDEBUG");
				
				// Clearing the touch objects and the timer prepares for the next touch.
				m_dragCellItemManager.ClearTouchObject();
				
				m_touchingTime = 0;
			}
		}

		ShowOperationState ();
	}
	
	/// <summary>
	/// Returns true when the touch started and ended on the same object carrying an
	/// HKDragObjectItem, and selects that cell. If no preview is pending and the cell holds a
	/// placed model with an object, it selects the model's own recorded cell and makes the model
	/// draggable. It also requests a gather when the model holds gold. On false it clears the
	/// selection.
	/// </summary>
	public bool IsSelectedObject()
	{
		if(m_dragCellItemManager.m_startHitObject!=null && m_dragCellItemManager.m_endHitObject!=null && m_dragCellItemManager.m_startHitObject==m_dragCellItemManager.m_endHitObject)
		{
			HKDragObjectItem _objectItem = m_dragCellItemManager.m_endHitObject.GetComponent<HKDragObjectItem>();
			
			if(_objectItem!=null)
			{
				m_dragCellItemManager.m_selectedObject = m_dragCellItemManager.m_endHitObject;

				if(m_wantAddModelObject==null)
				{
					int _roomId = _objectItem.m_RoomId;
					int _indexH = _objectItem.m_cellItemIndex_H;
					int _indexV = _objectItem.m_cellItemIndex_V;

					HKDungeonModelBaseData _dungeonModelBase = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonDataMyself.m_HKDungeonModelData.IsSelectModelObject(_roomId,_indexH,_indexV);
					
					if(_dungeonModelBase!=null && _dungeonModelBase.m_modelObject)
					{
						// The cell from the model record is used rather than the touched cell, so
						// later moves start from the model's stored position.
						m_dragCellItemManager.m_selectedObject = m_dragCellItemManager.GetCellItem(_dungeonModelBase.m_roomId,_dungeonModelBase.m_indexH,_dungeonModelBase.m_indexV).gameObject;
						
						m_dragCellItemManager.m_dragModelObject = _dungeonModelBase.m_modelObject;
						m_dragCellItemManager.AddCanDragFlag();

						if(_dungeonModelBase.m_gold>0)
						{
							HKRequestManager.getInstance().DungeonGatherByModel((int)_dungeonModelBase.m_modelType,_dungeonModelBase.m_modelId);
						}
					}
				}

				// The matched start/end pair is cleared so the same pair cannot select again.
				m_dragCellItemManager.m_startHitObject = m_dragCellItemManager.m_endHitObject = null;
				
				return true;
			}
		}


		m_dragCellItemManager.m_selectedObject = null;
		
		return false;
	}


	/// <summary>
	/// Derives the panel state: NoOperation without a selection or while a draggable selection is
	/// being touched; otherwise ChangePosition if a preview is pending, else CheckInfo. Panels
	/// change only when the state changes, but NoOperation re-hides both panels on every call.
	/// </summary>
	private void ShowOperationState()
	{
		HKDungeonNetData.OperationState _changeOperationState = HKDungeonNetData.OperationState.NoOperation;
		
		bool _haveSelectedObject = m_dragCellItemManager.HaveSelectedObject();
		if(_haveSelectedObject)
		{
			bool _canDragObject = m_dragCellItemManager.CanDragObject();
			
			if(_canDragObject)
			{
				if(!m_touching)
				{
					if(m_wantAddModelObject!=null)
					{
						_changeOperationState = HKDungeonNetData.OperationState.ChangePosition;
					}
					else
					{
						_changeOperationState = HKDungeonNetData.OperationState.CheckInfo;
					}
				}
			}
			else
			{
				if(m_wantAddModelObject!=null)
				{
					_changeOperationState = HKDungeonNetData.OperationState.ChangePosition;
				}
				else
				{
					_changeOperationState = HKDungeonNetData.OperationState.CheckInfo;
				}
			}
		}

		
		if(HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_operationState!=_changeOperationState)
		{
			HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_operationState = _changeOperationState;
			
			switch(HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_operationState)
			{
			case HKDungeonNetData.OperationState.NoOperation:
				m_checkObject.SetActive(false);
				m_deployObject.SetActive(false);				
				break;
			case HKDungeonNetData.OperationState.CheckInfo:
				m_checkObject.SetActive(true);
				// m_selectedObject is read without a null check; the CheckInfo state is reached
				// only with a selection.
				HKDragObjectItem _objectItem = m_dragCellItemManager.m_selectedObject.GetComponent<HKDragObjectItem>();

				
				if(_objectItem!=null)
				{
					HKDungeonModelBaseData _dungeonModelBase = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonDataMyself.m_HKDungeonModelData.GetModelBaseData(_objectItem.m_RoomId,_objectItem.m_cellItemIndex_H,_objectItem.m_cellItemIndex_V);
					
					if(_dungeonModelBase!=null)
					{
						// The remove button is hidden for the coin trap, so it cannot be removed
						// from this panel.
						if(_dungeonModelBase.m_modelType == HKDungeonNetData.SelectType.Trap && _dungeonModelBase.m_trapType==HKDungeonNetData.TrapType.Coin)
						{
							m_removeModeInDungeonButton.gameObject.SetActive(false);
						}
						else
						{
							m_removeModeInDungeonButton.gameObject.SetActive(true);
						}
					}
				}
				break;
			case HKDungeonNetData.OperationState.ChangePosition:
				m_checkObject.SetActive(false);
				m_deployObject.SetActive(true);				
				break;
			}
			
		}
		else
		{
			if(HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_operationState == HKDungeonNetData.OperationState.NoOperation)
			{
				m_checkObject.SetActive(false);
				m_deployObject.SetActive(false);				
			}
		}
	}
	
	/// <summary>
	/// Sends the removal request for the model on the selected cell and hides the info panel; local
	/// data is changed in RemoveModelInDungeonBack.
	/// </summary>
	private void RemoveModelInDungeon()
	{	
		HKDragObjectItem _objectItem = m_dragCellItemManager.m_selectedObject.GetComponent<HKDragObjectItem>();

		int _roomId = _objectItem.m_RoomId;
		int _indexH = _objectItem.m_cellItemIndex_H;
		int _indexV = _objectItem.m_cellItemIndex_V;

		HKDungeonModelBaseData _dungeonModelBase = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonDataMyself.m_HKDungeonModelData.GetModelBaseData(_roomId,_indexH,_indexV);

		if(_dungeonModelBase==null)
		{
			return;
		}

		HKRequestManager.getInstance().DungeonRemoveModel(_dungeonModelBase.m_modelType,_dungeonModelBase.m_modelId);

		m_checkObject.SetActive(false);
	}

	/// <summary>
	/// Broadcasts event 1027 with the model record of the selected cell; if that cell holds no
	/// model, the record is null and is broadcast as is.
	/// </summary>
	private void CheckInfo()
	{
		HKDebug.Log("查看信息", "g", "HKDEBUG");
		HKDragObjectItem _objectItem = m_dragCellItemManager.m_selectedObject.GetComponent<HKDragObjectItem>();

		if(_objectItem==null)
		{
			HKDebug.Log("选中对象为空", "g", "HKDEBUG");
			return;
		}

		int _indexH = _objectItem.m_cellItemIndex_H;
		int _indexV = _objectItem.m_cellItemIndex_V;
		int _roomId = _objectItem.m_RoomId;

		HKDungeonModelBaseData _dungeonModelBase = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonDataMyself.m_HKDungeonModelData.GetModelBaseData(_roomId,_indexH,_indexV);
		
		HKEventSystem.getInstance().broadcastEvent(1027,_dungeonModelBase);
	}
	
	/// <summary>
	/// 直接移除新添加的模型
	/// </summary>
	private void RemoveModel()
	{
		// Clears the employee selection, trap type and both drag-manager fields as well, so no
		// state from the discarded preview remains for the next touch.
		m_deployObject.SetActive(false);
		
		Destroy(m_wantAddModelObject);
		m_wantAddModelObject = null;

		if(m_wantAddEmployeeItem!=null)
		{
			m_wantAddEmployeeItem.SetSelectState(false);
		}
		
		m_wantAddTrapType = HKDungeonNetData.TrapType.None;
		
		m_wantAddEmployeeItem = null;
		
		m_dragCellItemManager.m_selectedObject = null;
		m_dragCellItemManager.m_dragModelObject = null;
		m_dragCellItemManager.m_dragFlagObject.SetActive(false);
	}

	/// <summary>
	/// Applies a confirmed removal. A mercenary's room id goes back to 0 so RefreshMercenList lists
	/// it again. The local record is looked up by type and id and updated with false. The object
	/// the drag manager currently holds as its drag model is destroyed. Then the list, the model
	/// gather buttons and the trap button availability are refreshed.
	/// </summary>
	public void RemoveModelInDungeonBack(HKDungeonModelBaseData _modelBaseData)
	{
		HKDungeonModelBaseData _dungeonModelBase = _modelBaseData;
		
		if(_dungeonModelBase.m_modelType == HKDungeonNetData.SelectType.Mercen)
		{
			HKMercenBaseData _mercenBaseData = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetMercenBaseDataById(_dungeonModelBase.m_modelId);
			
			_mercenBaseData.m_roomId = 0;
		}

		HKDungeonModelData _dungeonModelData = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonDataMyself.m_HKDungeonModelData;

		HKDungeonModelBaseData _dungeonModelBaseTemp = _dungeonModelData.GetModelBaseData(_modelBaseData.m_modelType,_modelBaseData.m_modelId);
		
		_dungeonModelData.UpdateHKDungeonModelBaseData(_dungeonModelBaseTemp,false);
		
		m_dragCellItemManager.m_selectedObject = null;
		
		Destroy(m_dragCellItemManager.m_dragModelObject);
		
		m_dragCellItemManager.m_dragModelObject = null;

		m_dragCellItemManager.m_dragFlagObject.SetActive(false);
		
		RefreshMercenList();
		
		RefreshGatherOfModelButtons();
		
		InitTrapButtons(true);
	}
	
	/// <summary>
	/// Deselects a placed model on a tap: hides the drag flag and clears the selected cell and drag
	/// model.
	/// </summary>
	public void SelectInvertModel()
	{
		m_dragFlagObject.SetActive(false);

		m_dragCellItemManager.m_selectedObject = null;
		m_dragCellItemManager.m_dragModelObject = null;
	}

	/// <summary>
	/// Deploys the pending preview on the selected cell. The mercenary branch needs an HKSpriteAR
	/// on the preview and a pending item; otherwise a trap type must be pending. Both branches
	/// refuse a cell that already holds a model in m_RoomId, and both send DungeonDeploy with the
	/// cell indices.
	/// </summary>
	private void DeployModel()
	{
		HKDebug.Log("改变位置", "g", "HKDEBUG");
		
		m_deployObject.SetActive(false);

		// The cell indices are read before the preview check, so m_selectedObject must be set when
		// the deploy button is pressed.
		HKDragObjectItem _objectItem = m_dragCellItemManager.m_selectedObject.GetComponent<HKDragObjectItem>();
		int _indexH = _objectItem.m_cellItemIndex_H;
		int _indexV = _objectItem.m_cellItemIndex_V;
		
		if(m_wantAddModelObject==null)
		{
			return;
		}
		
		HKSpriteAR _spriteAR = m_wantAddModelObject.GetComponent<HKSpriteAR>();

		
		if(_spriteAR!=null && m_wantAddEmployeeItem!=null)
		{

			HKAudio.Play ("Sound_UI_Dungeon_SetMercen");

			HKDungeonModelBaseData _dungeonModelBase = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonDataMyself.m_HKDungeonModelData.GetModelBaseData(m_RoomId,_indexH,_indexV);
			
			if(_dungeonModelBase!=null)
			{
				HKDebug.Log("同一个位置已经布置过一个模型 房间id"+_dungeonModelBase.m_roomId+" 坐标 "+_indexH+"_"+_indexV, "g", "HKDEBUG");

				return;
			}
			
			// The mercenary's instance id is sent here, not the configId used to spawn the
			// preview.
			HKRequestManager.getInstance().DungeonDeploy(m_RoomId,HKDungeonNetData.SelectType.Mercen,m_wantAddEmployeeItem.data.mercenData.id,_indexH,_indexV);
		}
		else
		{
			if(m_wantAddTrapType==HKDungeonNetData.TrapType.None)
			{
				return;
			}

			//机关
			int _useTrrapType = (int)m_wantAddTrapType;

			HKAudio.Play("Sound_UI_Dungeon_SetMercen");

			//随便布置是否可用，只要同一个坐标不能重复布置两个模型。
			HKDungeonModelBaseData _dungeonModelBase = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonDataMyself.m_HKDungeonModelData.GetModelBaseData(m_RoomId,_indexH,_indexV);
			
			if(_dungeonModelBase!=null)
			{
				HKDebug.Log("同一个位置已经布置过一个模型 房间id"+_dungeonModelBase.m_roomId+" 坐标 "+_indexH+"_"+_indexV, "g", "HKDEBUG");

				return;
			}
			
			// The trap is sent by its enum value cast to int.
			HKRequestManager.getInstance().DungeonDeploy(m_RoomId,HKDungeonNetData.SelectType.Trap,_useTrrapType,_indexH,_indexV);
		}
	}
	
	/// <summary>
	/// Called on the release of a long press. It does nothing if the drag started and ended on the
	/// same object or a preview is pending. Otherwise it finds the placed model at the start cell,
	/// refuses if the selected target cell in m_RoomId is occupied, and requests a move to the
	/// target indices.
	/// </summary>
	private void RequestMoveModel()
	{
		if(m_dragCellItemManager.m_startHitObject==m_dragCellItemManager.m_endHitObject)
		{
			return;
		}

		if(m_wantAddModelObject==null && m_dragCellItemManager.m_selectedObject!=null && m_dragCellItemManager.m_dragModelObject!=null)
		{
			HKDragObjectItem _objectItem = m_dragCellItemManager.m_startHitObject.GetComponent<HKDragObjectItem>();
			int _roomId = _objectItem.m_RoomId;
			int _oldIndexH = _objectItem.m_cellItemIndex_H;
			int _oldIndexV = _objectItem.m_cellItemIndex_V;

			HKDungeonModelBaseData _dungeonModelBase = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonDataMyself.m_HKDungeonModelData.GetModelBaseData(_roomId,_oldIndexH,_oldIndexV);
			
			HKDragObjectItem _objectItem2 = m_dragCellItemManager.m_selectedObject.GetComponent<HKDragObjectItem>();
			int _newIndexH = _objectItem2.m_cellItemIndex_H;
			int _newIndexV = _objectItem2.m_cellItemIndex_V;
		
			if(_dungeonModelBase!=null)
			{
				HKDungeonModelBaseData _op_dungeonModelBase = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonDataMyself.m_HKDungeonModelData.GetModelBaseData(m_RoomId,_newIndexH,_newIndexV);
				
				if(_op_dungeonModelBase!=null)
				{
					HKDebug.Log("同一个位置已经布置过一个模型 房间id"+_dungeonModelBase.m_roomId+" 坐标 "+_newIndexH+"_"+_newIndexV, "g", "HKDEBUG");
					
					return;
				}

				HKRequestManager.getInstance().DungeonMoveModel(_dungeonModelBase.m_modelType,_dungeonModelBase.m_modelId,_newIndexH,_newIndexV);
			}
		}
	}
	
	/// <summary>
	/// Applies a confirmed deployment. A mercenary gets its room id set so RefreshMercenList leaves
	/// it out, and 0.35 s later the output layer opens if this object is still active. The preview
	/// object then becomes the record's model object, and the pending state is cleared so the
	/// object is no longer treated as a preview.
	/// </summary>
	public void DeployModelBack(HKDungeonModelBaseData _dungeonModelBase)
	{
		if(_dungeonModelBase.m_modelType == HKDungeonNetData.SelectType.Mercen)
		{
			HKMercenBaseData _mercenBaseData = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetMercenBaseDataById(_dungeonModelBase.m_modelId);				

			_mercenBaseData.m_roomId = _dungeonModelBase.m_roomId;
			
			HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(0.35f, delegate {
				// The check runs when the delay fires, since the screen may have been disabled in
				// the meantime.
				if (this.gameObject.activeSelf)
				{
					m_deployMercenOutputLayer.gameObject.SetActive(true);
					m_deployMercenOutputLayer.InitWithLayer(_dungeonModelBase);
				}
			});

		}
		
		_dungeonModelBase.m_modelObject = m_wantAddModelObject;
		
		m_wantAddModelObject = null;
		m_wantAddEmployeeItem = null;
		m_wantAddTrapType = HKDungeonNetData.TrapType.None;
	}

	/// <summary>
	/// The button name is the room id set in RefreshRoomIconButton; int.Parse throws on any other
	/// name.
	/// </summary>
	private void GatherButtonByRoomId(GameObject _gameObject)
	{
		int _roomId = int.Parse(_gameObject.name);

		HKRequestManager.getInstance().DungeonGatherByRoomId(_roomId);
	}

	/// <summary>
	/// Broadcasts event 1050 with the room id taken from the progress button's name.
	/// </summary>
	private void ShowDeployMerceninfoByRoomId(GameObject _ganGameObject)
	{
		int _roomId = int.Parse(_ganGameObject.name);
		
		HKEventSystem.getInstance().broadcastEvent(1050, _roomId);
	}

	/// <summary>
	/// Splits the name on '|' and continues only with exactly two parts, each parsed with
	/// int.Parse.
	/// </summary>
	private void GatherButtonByModel(GameObject _gameObject)
	{
		string _name = _gameObject.name;
		string[] _nameArry = _name.Split ('|');

		if(_nameArry.Length==2)
		{
			int _modelType = int.Parse(_nameArry[0]);
			int _modelId= int.Parse(_nameArry[1]);

			HKRequestManager.getInstance().DungeonGatherByModel(_modelType,_modelId);
		}
	}
	
	/// <summary>
	/// Plays the drop animation on the coin trap of the current room; it returns if the room has no
	/// coin trap record.
	/// </summary>
	public void ShowGatherAnimation()
	{
		HKDungeonModelBaseData _dungeonModelBaseData = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonDataMyself.m_HKDungeonModelData.GetModelBaseDataByTrapType(m_RoomId,HKDungeonNetData.TrapType.Coin);
		
		if(_dungeonModelBaseData==null)
		{
			return;
		}
		
		HKMonster_CoinBox _coinBox = _dungeonModelBaseData.m_modelObject.GetComponent<HKMonster_CoinBox>();
		
		_coinBox.PlayDrop();
	}

	/// <summary>
	/// Each progress button's HKDungeonModelDeployPro redraws itself for the room id it is keyed
	/// by.
	/// </summary>
	private void RefreshMercenDeployPro()
	{
		foreach (KeyValuePair<int,GameObject> kvp in m_m_deployNumProButtonDic) 
		{
			int _roomId = kvp.Key;
			GameObject _deployNumProButton = kvp.Value;
			
			HKDungeonModelDeployPro _deployPro = _deployNumProButton.GetComponent<HKDungeonModelDeployPro>();
			
			_deployPro.RefreshProgress(_roomId);
		}
	}

	/// <summary>
	/// Stops all room output effects first. Outside a room, and unless a scene change is under way
	/// or this object is inactive, it then shows each room's gather button and output effect when
	/// WetherShowGatherButton allows it. Rooms in the model data without a gather button are
	/// skipped.
	/// </summary>
	public void RefreshGatherOfRoomButtons()
	{
		foreach(ParticleSystem _roomEffect in m_outputOfRoomEffectDic.Values)
		{
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(_roomEffect,false,false);
		}

		if(m_enterRoom || HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_changeingScene)
		{
			return;
		}
		
		if (!this.gameObject.activeInHierarchy)
		{
			return;
		}
		
		GameObject _gatherButton=null;
		ParticleSystem _gatherEffect=null;

		// ToArray takes a snapshot of the room keys before iterating.
		foreach(int _roomId in HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonDataMyself.m_HKDungeonModelData.m_dungeonModeDic.Keys.ToArray())
		{
			bool _couldGather = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().WetherShowGatherButton(_roomId);
			
			if(m_gatherButtonOfRoomDic.TryGetValue(_roomId,out _gatherButton))
			{
				_gatherButton.SetActive (_couldGather);

				if(m_outputOfRoomEffectDic.TryGetValue(_roomId,out _gatherEffect))
				{
					_gatherEffect.transform.position = _gatherButton.transform.position;

					if(_couldGather)
					{
						HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(_gatherEffect,true,false);
					}
					else
					{
						HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(_gatherEffect,false,false);
					}
				}
			}
		}

	}

	/// <summary>
	/// Projects a world object into UI space: the main camera gives screen coordinates, the UI
	/// camera turns them back into world coordinates, and z is zeroed so the result lies on the UI
	/// plane.
	/// </summary>
	private Vector3 GetGatherButtonPosition(GameObject _modelGameObject)
	{
		//把世界坐标转换为屏幕坐标
		Vector3 _screenPoint = Camera.main.WorldToScreenPoint(_modelGameObject.transform.position);
		
		Vector3 _gatherPositon = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetCameraByLayer("UI").ScreenToWorldPoint(_screenPoint);
		
		_gatherPositon = new Vector3(_gatherPositon.x,_gatherPositon.y,0);
		
		return _gatherPositon;
	}

	/// <summary>
	/// Rebuilds the per-model gather buttons of the current room. It stops all model effects and
	/// hides all pooled buttons, then assigns pooled button and effect slot k to the k-th model
	/// with gold &gt; 0. For example, gold values 5, 0, 2 use slots 0 and 1, and extra pooled
	/// buttons stay hidden. Outside a room it only hides and stops them.
	/// </summary>
	public void RefreshGatherOfModelButtons()
	{
		m_modelGatherButtonParent.SetActive (m_enterRoom);
		
		for(int i=0;i<m_outputOfModelEffectList.Count;i++)
		{
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance ().PlayUIEffect (m_outputOfModelEffectList[i], false,false);
		}
		
		if(!m_enterRoom)
		{
			return;
		}

		for (int i = 0; i < m_gatherButtonsOfModel.Count; i++) 
		{
			m_gatherButtonsOfModel [i].SetActive (false);
		}

		int _modelIndex = 0;
		
		Vector3 _gatherPosition;

		GameObject _modelGatherButton=null;
		ParticleSystem _modelGatherEffect=null;

		HKDungeonModelData _dungeonModelData = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonDataMyself.m_HKDungeonModelData;

		Dictionary<KeyValuePair<int,int>,HKDungeonModelBaseData> _roomDic = null; 

		if(_dungeonModelData.m_dungeonModeDic.TryGetValue(m_RoomId,out _roomDic))
		{
			foreach(HKDungeonModelBaseData _dungeonModelBase in _roomDic.Values)
			{
				if(_dungeonModelBase.m_gold>0)
				{
					if(_dungeonModelBase.m_modelObject==null)
					{
						HKDebug.Log("模型类型 modelType= "+_dungeonModelBase.m_modelType+" "+_dungeonModelBase.m_trapType, "g", "HKDEBUG");
						// A gold-holding model without an object ends the whole refresh, so models
						// after it get no button.
						return;
					}

					_gatherPosition = GetGatherButtonPosition(_dungeonModelBase.m_modelObject);
					
					if(m_gatherButtonsOfModel.Count>_modelIndex)
					{
						_modelGatherButton = m_gatherButtonsOfModel[_modelIndex];
					}
					else
					{
						_modelGatherButton = Instantiate (m_gatherButton) as GameObject;
						_modelGatherButton.transform.parent = m_modelGatherButtonParent.transform;
						_modelGatherButton.transform.localScale = Vector3.one;
						
						m_gatherButtonsOfModel.Add(_modelGatherButton);
						
						UIEventListener.Get (_modelGatherButton).onClick += GatherButtonByModel;
					}

					// The name carries the model type and id for GatherButtonByModel to split on
					// '|'.
					_modelGatherButton.name = _dungeonModelBase.m_modelType+"|"+_dungeonModelBase.m_modelId;

					_modelGatherButton.transform.position = _gatherPosition;
					// The button is placed 120 local units above the projected model position,
					// like the room gather buttons.
					_modelGatherButton.transform.localPosition+=new Vector3(0,120,0);
					_modelGatherButton.SetActive(true);
					
					if(m_outputOfModelEffectList.Count>_modelIndex)
					{
						_modelGatherEffect = m_outputOfModelEffectList[_modelIndex];
						
						// A pool entry that became null is replaced by a fresh instance in the
						// same slot.
						if(_modelGatherEffect==null)
						{
							GameObject _gatherEffectObject = Instantiate (m_outputEffectObject) as GameObject;
							_gatherEffectObject.transform.position = _modelGatherButton.transform.position;
							_modelGatherEffect=_gatherEffectObject.GetComponent<ParticleSystem>();
							m_outputOfModelEffectList[_modelIndex] = _modelGatherEffect;
						}

						_modelGatherEffect.transform.position = _modelGatherButton.transform.position;
					}
					else
					{
						GameObject _gatherEffectObject = Instantiate (m_outputEffectObject) as GameObject;
						_gatherEffectObject.transform.position = _modelGatherButton.transform.position;
						_modelGatherEffect=_gatherEffectObject.GetComponent<ParticleSystem>();
						
						m_outputOfModelEffectList.Add(_modelGatherEffect);
					}

					HKSingletonMonoBehaviour<HKUIManager>.GetInstance ().PlayUIEffect (_modelGatherEffect, true,false);

					_modelIndex++;
				}
			}
		}
	}
	
	/// <summary>
	/// Clears local gold for each listed room. Outside a room, each listed room with a gather
	/// button plays a pooled burst effect and a coin sound at that button. Pool slots follow the
	/// list position, not the room id; for example, rooms [2,4] use slots 0 and 1.
	/// </summary>
	public void PlayRoomGatherEffect(List<int> _roomList)
	{
		GameObject _gatherObject=null;
		ParticleSystem _particleSystem=null;

		for(int i=0;i<_roomList.Count;i++)
		{
			HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonDataMyself.m_HKDungeonModelData.ClearGoldByRoomId(_roomList[i]);

			if(!m_enterRoom && m_gatherButtonOfRoomDic.ContainsKey(_roomList[i]))
			{
				if(m_gatherEffectList.Count>i)
				{
					_particleSystem = m_gatherEffectList[i];
					
					if(_particleSystem==null)
					{
						_gatherObject = Instantiate (m_gatherEffectObject) as GameObject;
						_particleSystem = _gatherObject.GetComponent<ParticleSystem>();
						m_gatherEffectList[i] = _particleSystem;
					}
				}
				else
				{
					_gatherObject = Instantiate (m_gatherEffectObject) as GameObject;
					_particleSystem = _gatherObject.GetComponent<ParticleSystem>();
					m_gatherEffectList.Add(_particleSystem);
				}

				_particleSystem.transform.position = m_gatherButtonOfRoomDic[_roomList[i]].transform.position;
				HKSingletonMonoBehaviour<HKUIManager>.GetInstance ().PlayUIEffect (_particleSystem, true,false);
				
				HKAudio.Play ("Sound_UI_Dungeon_GetCoin");
			}
		}
	}

	/// <summary>
	/// Zeroes the model's local gold, then, inside a room, plays pool slot 0 at the model's
	/// projected position with a coin sound.
	/// </summary>
	public void PlayModelGatherEffect(int _modelType,int _modelId)
	{
		HKDungeonModelBaseData _dungeonModelBaseData = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonDataMyself.m_HKDungeonModelData.GetModelBaseData(_modelType,_modelId);
		
		_dungeonModelBaseData.m_gold = 0;
		
		if(m_enterRoom)
		{
			GameObject _gatherObject=null;
			ParticleSystem _particleSystem=null;
			
			if(m_gatherEffectList.Count>0)
			{
				_particleSystem = m_gatherEffectList[0];

				if(_particleSystem==null)
				{
					_gatherObject = Instantiate (m_gatherEffectObject) as GameObject;
					_particleSystem = _gatherObject.GetComponent<ParticleSystem>();
					m_gatherEffectList[0] = _particleSystem;
				}
			}
			else
			{
				_gatherObject = Instantiate (m_gatherEffectObject) as GameObject;
				_particleSystem = _gatherObject.GetComponent<ParticleSystem>();
				m_gatherEffectList.Add(_particleSystem);
			}
			
			_particleSystem.transform.position = GetGatherButtonPosition(_dungeonModelBaseData.m_modelObject);
			HKSingletonMonoBehaviour<HKUIManager>.GetInstance ().PlayUIEffect (_particleSystem, true,false);
			
			HKAudio.Play ("Sound_UI_Dungeon_GetCoin");
		}
	}
	
	/// <summary>
	/// Inside a room it clears the collected index and stops every diamond effect. Outside, it
	/// grows the pool to at least m_dungeonDiamondSurpriseCount and loops over max(count, pool
	/// size). Collected indices are stopped, and the one just collected gets a sound and a collect
	/// effect. Every other slot is stopped and replayed; for example, count 3 with 5 pooled effects
	/// still replays slots 3 and 4.
	/// </summary>
	private void RefreshDiamondSurpriseEffect()
	{
		if(m_enterRoom)
		{
			HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_getDiamondSurpriseIndex = -1;
			
			for(int i=0;i<m_diamondSurpriseEffectList.Count;i++)
			{
				HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_diamondSurpriseEffectList[i],false,false);
			}

			return;
		}

		int _diamondSurpriseCount = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonDiamondSurpriseCount;

		List<int> _getDiamondSurpriseIndexList = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_getDiamondSurpriseIndexList; 

		ParticleSystem _diamondSurpriseEffectItem;

		int _maxCount = _diamondSurpriseCount > m_diamondSurpriseEffectList.Count ? _diamondSurpriseCount : m_diamondSurpriseEffectList.Count;

		for(int i=0;i<_maxCount;i++)
		{
			if(i<m_diamondSurpriseEffectList.Count)
			{
				_diamondSurpriseEffectItem = m_diamondSurpriseEffectList[i];
				
				if(_diamondSurpriseEffectItem==null)
				{
					_diamondSurpriseEffectItem=CreateEffect();
					m_diamondSurpriseEffectList[i]=_diamondSurpriseEffectItem;
				}			
			}
			else
			{
				_diamondSurpriseEffectItem=CreateEffect();
				m_diamondSurpriseEffectList.Add(_diamondSurpriseEffectItem);
			}

			if(_getDiamondSurpriseIndexList.Contains(i))
			{
				_diamondSurpriseEffectItem = m_diamondSurpriseEffectList[i];

				HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(_diamondSurpriseEffectItem,false,false);

				int _getDiamondSurpriseIndex = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_getDiamondSurpriseIndex;

				if(_getDiamondSurpriseIndex ==i)
				{
					HKAudio.Play ("Sound_at_SceneItem_1046");
					
					// After the collect effect starts at the slot's position, the index is reset
					// to -1 so it plays once.
					m_getDiamondSurpriseEffect.transform.localPosition = _diamondSurpriseEffectItem.transform.localPosition;
					HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(m_getDiamondSurpriseEffect.GetComponent<ParticleSystem>(),true,false);
					HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_getDiamondSurpriseIndex = -1;
				}
			}
			else
			{
				HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(_diamondSurpriseEffectItem,false,false);
				HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(_diamondSurpriseEffectItem,true,false);
			}
		}
	}

	/// <summary>
	/// Same slot loop as the effects: creates missing buttons named by index, hides those whose
	/// index was collected and shows the rest. Inside a room it hides them all.
	/// </summary>
	private void RefreshDiamondSurpriseButtons()
	{
		if(m_enterRoom)
		{
			for(int i=0;i<m_getDiamondSurpriseButtons.Count;i++)
			{
				m_getDiamondSurpriseButtons[i].SetActive(false);
			}

			return;
		}

		List<int> _getDiamondSurpriseIndexList = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_getDiamondSurpriseIndexList; 

		int _diamondSurpriseCount = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonDiamondSurpriseCount;

		GameObject _diamondSurpriseButton;
		
		int _maxCount = _diamondSurpriseCount > m_getDiamondSurpriseButtons.Count ? _diamondSurpriseCount : m_getDiamondSurpriseButtons.Count;

		for(int i=0;i<_maxCount;i++)
		{

			if(i<m_getDiamondSurpriseButtons.Count)
			{
				_diamondSurpriseButton = m_getDiamondSurpriseButtons[i];
			}
			else
			{
				_diamondSurpriseButton = Instantiate (m_gatherButton) as GameObject;
				_diamondSurpriseButton.name = i.ToString();
				_diamondSurpriseButton.transform.parent = m_roomIconButtonParent.transform;
				_diamondSurpriseButton.transform.localScale = Vector3.one;
				// A new button is placed on the effect with the same index, so the effect list
				// must already hold that slot.
				_diamondSurpriseButton.transform.position = m_diamondSurpriseEffectList[i].transform.position;
				
				m_getDiamondSurpriseButtons.Add(_diamondSurpriseButton);
				
				UIEventListener.Get (_diamondSurpriseButton).onClick += GetDiamondSurprise;
			}

			if(_getDiamondSurpriseIndexList.Contains(i))
			{
				_diamondSurpriseButton.SetActive(false);
			}
			else
			{
				_diamondSurpriseButton.SetActive(true);
			}
		}
	}

	public void RefreshDiamondSurpriseData()
	{
		// The effects run first because RefreshDiamondSurpriseButtons positions new buttons on the
		// effect entries this call creates.
		RefreshDiamondSurpriseEffect();
		RefreshDiamondSurpriseButtons();
	}

	/// <summary>
	/// The button name is its slot index; the index is stored before the request so
	/// RefreshDiamondSurpriseEffect can play the collect effect on that slot.
	/// </summary>
	private void GetDiamondSurprise(GameObject _gameObject)
	{
		int _index;
		
		if(!int.TryParse(_gameObject.name,out _index))
		{
			return;
		}

		HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_getDiamondSurpriseIndex = _index;
		
		HKRequestManager.getInstance().DungeonDiamondSurprise();		
	}
	
	/// <summary>
	/// Random.Range is called with int arguments, so the position is an integer with an exclusive
	/// maximum: x in -750..429 and y in -300..299 local units.
	/// </summary>
	private ParticleSystem CreateEffect()
	{
		GameObject _diamondSurpriseItem = Instantiate (m_diamondSurpriseEffect) as GameObject;

		_diamondSurpriseItem.transform.parent = m_diamondSurpriseObjects.transform;
		_diamondSurpriseItem.transform.localScale = Vector3.one;

		float _xPosition = UnityEngine.Random.Range(-750,430);
		float _yPostion = UnityEngine.Random.Range(-300,300);

		_diamondSurpriseItem.transform.localPosition = new Vector3(_xPosition,_yPostion,0);

		ParticleSystem _particleSystem = _diamondSurpriseItem.GetComponent<ParticleSystem>();

		return _particleSystem;
	}

	/// <summary>
	/// Leaves room mode. m_enterRoom is cleared first, so RefreshGatherOfModelButtons hides the
	/// model buttons and RefreshRoomIconButton shows the icons. Any pending preview is discarded,
	/// and the room's cells and models are hidden using m_RoomId before it is zeroed.
	/// </summary>
	private void ExitRoom(int _roomId)
	{		
		m_enterRoom = false;

		RefreshGatherOfModelButtons();

		m_checkObject.SetActive(false);
		m_deployObject.SetActive(false);	
		m_dragFlagObject.SetActive(false);

		if(m_wantAddEmployeeItem!=null)
		{
			m_wantAddEmployeeItem.SetSelectState(false);
			m_wantAddEmployeeItem = null;
		}
		
		m_wantAddTrapType = HKDungeonNetData.TrapType.None;
		
		Destroy(m_wantAddModelObject);
		m_wantAddModelObject = null;
		
		InitTrapButtons(false);
		
		m_dragCellItemManager.ShowOrHideCellObjectByRoomId(m_RoomId,false);
		HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_dungeonDataMyself.m_HKDungeonModelData.ShowOrHideModelObjectByRoomId(m_RoomId,false);
		
		m_advenceListContent.gameObject.SetActive(false);
		m_mercenNumLabel.gameObject.SetActive(false);

		m_dragCellItemManager.ShowOrHideDragPathByRoomId(_roomId,false);
		
		m_RoomId = 0;
		
		RefreshRoomIconButton(true);
		RefreshDiamondSurpriseData();

		HKGuanQiaPlay.LordTrap (33);

		HKEventSystem.getInstance().broadcastEvent(HKGlobleEventDefine.DUNGEON_OPEN_LAYER,"Menu");
	}
	
	/// <summary>
	/// Inside a room it exits the room; otherwise it opens a confirmation dialog whose answer goes
	/// to ReturnMainCity.
	/// </summary>
	private void BackButton()
	{
		if(m_RoomId>0)
		{
			ExitRoom(m_RoomId);
		}
		else
		{
			string message = "是否要返回主城？";
			
			HKSingletonMonoBehaviour<HKDialogTools>.GetInstance().openCommonDialogWindow(new Action<bool,object>(ReturnMainCity), message, null, "取消", "确定", NGUIText.Alignment.Center);
		}
	}
	
	/// <summary>
	/// On confirmation it stops the room and diamond effects, sets m_changeingScene so
	/// RefreshGatherOfRoomButtons returns early, and broadcasts event 1123 with no payload.
	/// </summary>
	private void ReturnMainCity(bool _isYes, object param)
	{
		if (_isYes)
		{
			foreach(ParticleSystem _gatherEffect in m_outputOfRoomEffectDic.Values)
			{
				HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(_gatherEffect,false,false);
			}

			foreach(ParticleSystem _diamondSurprise in m_diamondSurpriseEffectList)
			{
				HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(_diamondSurprise,false,false);
			}

			HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance().m_changeingScene = true;
			HKEventSystem.getInstance().broadcastEvent(1123, null);			
		}
	}

}
