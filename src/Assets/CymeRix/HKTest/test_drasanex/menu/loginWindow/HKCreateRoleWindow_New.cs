/*
 * Runs the character-creation screen, which shows a live 3D hero for the chosen class on a stage
 * with a rotating sky, plays its show animation, sound and effects, and on confirm either sends a
 * create-role request or loads a scene; a small singleton also opens and destroys a login window
 * prefab under UIRoot. OnOpen tags the window camera as main, builds the role scene once, fits the
 * field of view to the screen and hides the login scene, and OpenWindow then selects the first
 * class. Each class change goes through AddRole, which respawns the sprite, dresses it through
 * ChangeModel and restarts the show through ShowAnimatorNew. Delayed demo callbacks check
 * currHKPlayerState at each step, so they stop once another class is picked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using HKPlayerState = HKSpriteDefine.HKPlayerState;
namespace Assets.CymeRix.HKTest.test_drasanex.menu.loginWindow
{
	public class HKLoginWindowManager : HKSingletonMonoBehaviour<HKLoginWindowManager>
	{
		/// <summary>
		/// Instance created by Open; Close destroys it.
		/// </summary>
		public GameObject window;

		/// <summary>
		/// Guards Close against destroying the same window twice; Open clears it again.
		/// </summary>
		public bool isDestroy;

		public void Open()
		{
			HKDebug.Log("打开窗口", "g", "HKDEBUG");
			// Nothing is created when the prefab fails to load, and isDestroy keeps its old value.
			UnityEngine.Object @object = Resources.Load("DrasanexTest/loginwindow");
			if (@object != null)
			{
				this.window = NGUITools.AddChild(GameObject.Find("UIRoot"), @object as GameObject);
				this.isDestroy = false;
			}
		}

		public void Close()
		{
			HKDebug.Log("销毁.........", "g", "HKDEBUG");

            if (this.isDestroy)
            {
                return;
            }
			HKDebug.Log("销毁11111111111.........", "g", "HKDEBUG");
            // DestroyImmediate removes the object at once instead of at the end of the frame; the
            // true argument also allows destroying asset objects.
            UnityEngine.Object.DestroyImmediate(window.gameObject, true);
            this.isDestroy = true;
        }
	}
}
public class HKCreateRoleWindow_New : HKUIWindowBase
{
	[SerializeField]
	private int arrowSpriteMaxWidth = 233;

	/// <summary>
	/// One row per class, indexed 0 = liehun/Human, 1 = anying/Assassin, 2 = mowu/MoWu; each row
	/// holds one fraction per attribute arrow sprite.
	/// </summary>
	private List<float[]> attrSilderValueList = new List<float[]>();

	public GameObject[] createHeroButton;

	public GameObject currSelectButton;

	public UIButton closeBtn;

	public Camera camera;

    private float CameraFOV;

	public GameObject createBtn;

	public GameObject currSelectModel;

	public GameObject selectObj;

	public UILabel labelAttrTitle;

	public List<UISprite> arrowsSpriteList;

	public List<GameObject> skillEffectList = new List<GameObject>();

	public List<AudioObject> skillAudioList = new List<AudioObject>();

	/// <summary>
	/// Id of the demo skill in progress; 0 means none, which StopAduioBySkillId treats as nothing
	/// to stop.
	/// </summary>
	private int currPlaySkill;

	public Transform role3DView;

	public GameObject liehunModel;

	public GameObject anyingModel;

	public GameObject mowuModel;

	public GameObject ModelGameObject;

	public HKRoleScene sceneObj;

	public GameObject[] DiZuo;

	public Transform[] skyBoxTransform;

	/// <summary>
	/// Wait between show replays in SetVIPAnimator, set to 7 for Human and 6 for Assassin on a
	/// left-button click; other classes keep the previous value.
	/// </summary>
	private float delayedTime = 0f;

	private HKPlayerL currentShowSpriteL;

	private float clickCreateBtnTime;

	/// <summary>
	/// Resolves the sprite through HKUIManager's CreateHeroWindow entry rather than through this
	/// instance, so it yields null while that window is not registered or has no
	/// HKCreateRoleWindow_New component.
	/// </summary>
	public static HKPlayerL CurrentShowSpriteL
	{
		get
		{
			GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.CreateHeroWindow, false);
			if (window == null)
			{
				return null;
			}

            if (window.GetComponent<HKCreateRoleWindow_New>() == null)
            {
                return null;
            }
			return window.GetComponent<HKCreateRoleWindow_New>().currentShowSpriteL;
		}
	}

	private void Awake()
	{
		this.attrSilderValueList.Add(new float[]
		{
			0.58f,
			0.66f,
			0.82f,
			0.94f,
			0.88f,
			0.52f
		});
		this.attrSilderValueList.Add(new float[]
		{
			0.79f,
			0.8f,
			0.7f,
			0.75f,
			0.65f,
			0.84f
		});
		this.attrSilderValueList.Add(new float[]
		{
			0.85f,
			0.92f,
			0.98f,
			0.56f,
			0.47f,
			0.89f
		});
        // Caches the designer FOV once, before OnOpen overwrites camera.fieldOfView; scaling from
        // the live value would compound on every reopening.
        this.CameraFOV = this.camera.fieldOfView;
	}

	public override void OnOpen()
	{
		this.ChangeCameraTag(true);
		UIEventListener.Get(this.createBtn).onClick = new UIEventListener.VoidDelegate(this.createRole);
		this.AddRoleScene();

		// 1.777777778 is 16/9. Example: 1920x1080 gives offset 0 and the FOV stays unchanged;
		// 1024x768 gives 1.7778 - 1.3333 = 0.4444, so a 60° FOV becomes 86.67°; 2340x1080 gives
		// -0.3889, so 60° becomes 36.67°.
		var offset = 1.777777778f - (float)Screen.width / (float)Screen.height;

        var fov = CameraFOV * offset + CameraFOV;
        camera.fieldOfView = fov;

        // Hides the login scene objects so they do not show behind the role stage.
        this.SetLoginSencen(false);
		RenderSettings.ambientLight = new Color(0.39215687f, 0.39215687f, 0.39215687f);
		RenderSettings.fog = false;
		this.camera.enabled = true;
	}

	private void AddRoleScene()
	{
		// The role scene is built only once per window; later opens reuse it, so the rotation
		// component below is added only once.
		if (this.sceneObj != null)
		{
			return;
		}
		GameObject roleSceneObject = HKResLoad.GetInstance().Load("Role3Dview", true, AssetBundleType.Prefab, "HKUI/Prefab/RoleScene", false) as GameObject;
		if (roleSceneObject == null)
		{
			HKDebug.Error("角色场景文件找不到了", "HKDEBUG");
			return;
		}
		// Parenting under role3DView with zero position and unit scale places the stage exactly at
		// that anchor.
		roleSceneObject.transform.parent = this.role3DView;
		roleSceneObject.transform.localPosition = Vector3.zero;
		roleSceneObject.transform.localScale = Vector3.one;
		this.sceneObj = roleSceneObject.GetComponent<HKRoleScene>();
		// These references come from the loaded HKRoleScene, so any values assigned in the
		// inspector are replaced here.
		this.DiZuo = this.sceneObj.diZuo;
		this.skyBoxTransform = this.sceneObj.skyBoxTransform;
		this.liehunModel = this.sceneObj.liehunModel;
		this.anyingModel = this.sceneObj.anyingModel;
		this.mowuModel = this.sceneObj.mowuModel;
		this.ModelGameObject = this.sceneObj.modelGameObject;

		for (int i = 0; i < skyBoxTransform.Length; i++)
		{
			// Each sky box gets a rotation component with 2 on its y axis; ChangeModel resets the
			// rotation of the active sky box on each class change.
			skyBoxTransform[i].gameObject.AddComponent<HKRotateThis>().rotateVect3.y = 2f;
		}
	}

    private List<GameObject> loginSence;

	/// <summary>
	/// Caches the login scene objects and rebuilds the cache when it is empty or when any cached
	/// entry has been destroyed, since Unity compares destroyed objects equal to null.
	/// </summary>
	public void SetLoginSencen(bool b)
	{
        bool indat = true;
        if (loginSence == null || loginSence.Count == 0)
        {
            indat = false;
        }

        if (indat)
        {
            for (int i = 0; i < this.loginSence.Count; i++)
            {
                if (this.loginSence[i] == null)
                {
                    indat = false;
                    break;
                }
            }
        }
        if (!indat)
        {
            this.loginSence = new List<GameObject>();
            GameObject sceneObject = GameObject.Find("Login_Scene");
            // Objects missing from the scene are skipped, so the list can end up empty, and the
            // next call then searches again.
            if(sceneObject != null)
                this.loginSence.Add(sceneObject);
            GameObject fxObject = GameObject.Find("Login_FX");
            if (fxObject != null)
                this.loginSence.Add(fxObject);
        }
        for (int i = 0; i < this.loginSence.Count; i++)
		{
			loginSence[i].SetActive(b);
		}
	}

	private void ChangeCameraTag(bool _showWin)
	{
		// While the window is shown its camera carries the MainCamera tag, so Camera.main resolves
		// to it; on close the tag is removed and HKCameraManager restores its own main camera.
		this.camera.tag = ((!_showWin) ? "Untagged" : "MainCamera");
		if (!_showWin)
		{
			HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().ResetMainCamera();
		}
	}

	/// <summary>
	/// Resets the screen to the first button and the liehun model as Human; SetAttr with true snaps
	/// the bars to their widths without animation.
	/// </summary>
	public void OpenWindow(bool closeBtnShow = true)
	{
		this.closeBtn.gameObject.SetActive(closeBtnShow);
		if (this.currSelectButton != null)
		{
			// Clears the title and background state of the previously selected button before the
			// selection moves.
			this.SelectButtonToNormal();
		}
		this.currSelectButton = this.createHeroButton[0];
		this.currSelectModel = this.liehunModel;
		this.liehunModel.gameObject.SetActive(false);
		this.anyingModel.gameObject.SetActive(false);
		this.mowuModel.gameObject.SetActive(false);
		this.AddRole(HKSpriteDefine.HKPlayerState.Human);
		this.SetAttr(0, true);
		GameObject[] array = this.createHeroButton;
		// Moves the selection marker under the selected button and centres it there.
		for (int i = 0; i < array.Length; i++)
		{
			GameObject button = array[i];
			if (this.currSelectButton == button)
			{
				this.selectObj.transform.parent = button.transform;
				this.selectObj.transform.localPosition = Vector3.zero;
			}
		}
		this.SelectButtonToSelected();
	}

	/// <summary>
	/// Synchronized locks this instance for the whole call, so AddRole, click_create_btn and
	/// createRole never overlap with each other on one window.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	private void AddRole(HKPlayerState _occ)
	{
		// Stops demo sounds and effects only when the class actually changes; repeating the same
		// class leaves them playing.
		if (this.currHKPlayerState != _occ)
		{
			this.StopAduioBySkillId();
		}
		this.currHKPlayerState = _occ;
		HKSpriteData hKSpriteData = new HKSpriteData();
		hKSpriteData.occupation = (int)_occ;
		hKSpriteData.id = -100002;
		HKDebug.LogOrange("不是哥哥不爱你呀", "HKDEBUG");

		// Only one preview sprite exists at a time; the old one is destroyed before the new one is
		// spawned.
		if (this.currentShowSpriteL != null) {
			UnityEngine.Object.Destroy (this.currentShowSpriteL.gameObject);
		}
		this.currentShowSpriteL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddPlayerEnterMap(hKSpriteData, this.currSelectModel.transform.position, false, false);
		// On spawn failure the static placeholder model for the class is shown instead, and the
		// dressing and show steps are skipped.
		if (this.currentShowSpriteL == null)
		{
			HKDebug.Error("添加角色失败，显示假角色.", "HKDEBUG");
			this.currSelectModel.gameObject.SetActive(true);
			return;
		}
		RuntimeAnimatorController runtimeAnimatorController = (RuntimeAnimatorController)HKSingletonMonoBehaviour<HKAniControllerManager>.GetInstance().GetLoginControllerByOcc((int)_occ);
		this.currentShowSpriteL.GetComponent<Animator>().runtimeAnimatorController = runtimeAnimatorController;
		HKSpriteManager.bindShowEffect(currentShowSpriteL.playerState, currentShowSpriteL.gameObject);
		HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().BindCompoentWithMonster(hKSpriteData, currentShowSpriteL.gameObject, hKSpriteData.avatarid);
		// The spawned sprite is detached from gameplay behaviour: gravity, character controller
		// and root motion are turned off, and it copies the placeholder's position, scale and
		// rotation so it stands where the placeholder stood.
		this.currentShowSpriteL.transform.parent = this.ModelGameObject.transform;
		this.liehunModel.gameObject.SetActive(false);
		this.anyingModel.gameObject.SetActive(false);
		this.mowuModel.gameObject.SetActive(false);
		this.currentShowSpriteL.isGravity = false;
		this.currentShowSpriteL.gameObject.GetComponent<CharacterController>().enabled = false;
		this.currentShowSpriteL.transform.position = this.currSelectModel.transform.position;
		this.currentShowSpriteL.transform.localScale = this.currSelectModel.transform.localScale;
		this.currentShowSpriteL.transform.localEulerAngles = this.currSelectModel.transform.localEulerAngles;
		this.currentShowSpriteL.SetSpriteRootMotion(false);

        // Called with the sprite's local id and false, after the sprite has been placed on the
        // stage.
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().RemoveSpriteById(currentShowSpriteL.LocalId, false);
		this.sceneObj.transform.localRotation = Quaternion.Euler(Vector3.zero);
		// Must follow the assignment of currentShowSpriteL, because ChangeModel and
		// ShowAnimatorNew reach the sprite through the static CurrentShowSpriteL.
		this.ChangeModel(_occ);
		this.ShowAnimatorNew();
	}

	private void ShowAnimatorNew()
	{
		// Despawns the effects and stops the sounds of the previous show before restarting it, so
		// they do not stack.
		this.ClearAudio();
		CurrentShowSpriteL.ActionPlayAction.PlayActionByName("STATE_SHOW.Show", 0f);
		this.PlaySkillEffect(this.currHKPlayerState);
	}

	/// <summary>
	/// Returns the demo skill ids for a class, computed once and cached in dicSpellOcc;
	/// GetRandomNoRepeat reorders the returned array in place, so the cached order changes between
	/// calls.
	/// </summary>
	private int[] GetSpellByOcc(HKSpriteDefine.HKPlayerState _occ)
	{
		if (this.dicSpellOcc.ContainsKey(_occ))
		{
			return this.dicSpellOcc[_occ];
		}
		Dictionary<int, HKSpellDataBase> spellDatas = HKSingletonMonoBehaviour<HKSpellDataManager>.GetInstance().spellDatas;
        // The excluded ids include 1002, 1003, 1005 and 2002 to 2004, which PlaySkillAnimator
        // inserts itself after skills 1001 and 2001, so they never come up as random picks.
        List<int> listDel = new List<int>();
        listDel.Add(1002);
        listDel.Add(1003);
        listDel.Add(1005);

        listDel.Add(2002);
        listDel.Add(2003);
        listDel.Add(2004);
        listDel.Add(2005);
        listDel.Add(2008);
        listDel.Add(2009);
		listDel.Add(2015);
		listDel.Add(2018);
		listDel.Add(2019);

		listDel.Add(2007);

		// Keeps spells whose occupation_id matches the class and that are not in the exclusion
		// list, in the dictionary's enumeration order.
		int[] spellIds = (from l in spellDatas
		where l.Value.occupation_id == (int)_occ && !listDel.Contains(l.Key)
		select l.Key).ToArray<int>();
		this.dicSpellOcc.Add(_occ, spellIds);
		return spellIds;
	}

	private Dictionary<HKPlayerState, int[]> dicSpellOcc = new Dictionary<HKPlayerState, int[]>();

	/// <summary>
	/// Returns the sprite to idle, then after 3 s (0.5 s when clickLeftButton is set) draws three
	/// distinct skill ids and starts a chain; the class check at the start ends the loop once the
	/// player has switched class.
	/// </summary>
	private void SetSkillAnimator(HKPlayerState _occ, bool clickLeftButton = false)
	{
		if (this.currHKPlayerState != _occ)
		{
			return;
		}
		if (this.currentShowSpriteL.gameObject.GetComponent<Animator>() != null)
		{
			this.currentShowSpriteL.gameObject.GetComponent<Animator>().Play("idle");
		}
		vp_Timer.In((!clickLeftButton) ? 3f : 0.5f, delegate
		{
			List<int> list = HKCreateRoleWindow_New.GetRandomNoRepeat(this.GetSpellByOcc(_occ), 3);
			this.PlaySkillAnimator(list, _occ);
		}, null);
	}

	/// <summary>
	/// Plays the first id of the list, and its completion callback removes that id and calls this
	/// method again with the rest; an empty list clears cooldowns and hands back to
	/// SetSkillAnimator, which forms a repeating demo.
	/// </summary>
	private void PlaySkillAnimator(List<int> _skillIds, HKPlayerState _occ)
	{
		if (this.currHKPlayerState != _occ)
		{
			return;
		}
		if (CurrentShowSpriteL == null)
		{
			return;
		}
		if (_skillIds.Count == 0)
		{
			this.currPlaySkill = 0;
			CurrentShowSpriteL.ClearAllSpellCD();
			this.SetSkillAnimator(_occ, false);
			return;
		}
		int skillId = _skillIds[0];
		this.currPlaySkill = skillId;
		CurrentShowSpriteL.SpellByIdWithFunction(skillId, new HKSpellActionStage(null, null, delegate(int _id)
		{
			// Inserting at index 0 in reverse order makes the follow-ups run as 1002, 1003, 1005
			// (or 2002, 2003, 2004) right after the skill that triggered them.
			_skillIds.RemoveAt(0);
			if (skillId == 1001)
			{
				_skillIds.Insert(0, 1005);
				_skillIds.Insert(0, 1003);
				_skillIds.Insert(0, 1002);
			}
            else if (skillId == 2001)
            {
                _skillIds.Insert(0, 2004);
                _skillIds.Insert(0, 2003);
                _skillIds.Insert(0, 2002);
            }
            this.PlaySkillAnimator(_skillIds, _occ);
		}, null));
	}

	/// <summary>
	/// Partial Fisher-Yates draw: each picked element is swapped to the end of the unpicked range,
	/// which then shrinks. Example: [a,b,c,d], count 2, pick index 1 gives b and the array becomes
	/// [a,d,c,b]; then pick index 2 among three gives c, which is already last, so no swap is made.
	/// Result [b,c]; the input array is reordered.
	/// </summary>
	public static List<int> GetRandomNoRepeat(int[] _array, int catchCount)
	{
		int length = _array.Length;
		if (catchCount > length)
		{
			HKDebug.LogBlue("取出来的数比实际数组打，怎么搞？", "HKDEBUG");
			return null;
		}
		List<int> list = new List<int>();
		int pickIndex = 0;
		int remaining = length;
		for (int i = 0; i < catchCount; i++)
		{
			// Range with int arguments excludes the upper bound, so the pick lies in
			// 0..remaining-1.
			pickIndex = UnityEngine.Random.Range(0, remaining);
			list.Add(_array[pickIndex]);
			if (pickIndex != remaining - 1)
			{
				int swapped = _array[pickIndex];
				_array[pickIndex] = _array[remaining - 1];
				_array[remaining - 1] = swapped;
			}
			remaining--;
		}
		return list;
	}

	private void StopAduioBySkillId()
	{
		if (this.currPlaySkill == 0)
		{
			return;
		}
		HKSpellDataL spellDataById = CurrentShowSpriteL.GetSpellDataById(this.currPlaySkill);
		if (spellDataById != null)
		{
			spellDataById.StopAllAduio();
			spellDataById.StopAllFX();
		}
	}

	/// <summary>
	/// Repeats the show animation and effects on a timer: a left-button click plays the idle show,
	/// clears audio and fires at once, while other calls wait delayedTime; each callback
	/// reschedules itself until the class or the i value changes.
	/// </summary>
	private void SetVIPAnimator(HKPlayerState _occ, int _i, bool clickLeftButton = false)
	{
		if (this.currHKPlayerState != _occ)
		{
			return;
		}
		if (CurrentShowSpriteL == null)
		{
			return;
		}
		if (clickLeftButton)
		{
			if (this.currHKPlayerState == HKPlayerState.Human)
			{
				this.delayedTime = 7f;
			}
			else if (this.currHKPlayerState == HKPlayerState.Assassin)
			{
				this.delayedTime = 6f;
			}
			CurrentShowSpriteL.ActionPlayAction.PlayActionByName("STATE_SHOW.ShowIdle", 0f);
			this.ClearAudio();
		}
		vp_Timer.In((!clickLeftButton) ? this.delayedTime : 0f, delegate
		{
			if (this.currHKPlayerState != _occ || this.i != _i)
			{
				return;
			}
			if (CurrentShowSpriteL == null)
			{
				return;
			}
			CurrentShowSpriteL.ActionPlayAction.PlayActionByName("STATE_SHOW.Show", 0f);
			this.PlaySkillEffect(_occ);
			this.SetVIPAnimator(_occ, this.i, false);
		}, null);
	}

	/// <summary>
	/// Rebuilds the lists of playing effects and sounds for the current class; the lists are only
	/// cleared here, so ClearAudio must run first to stop what they held. Assassin gets the same
	/// start effect on two bones plus an end effect, and MoWu gets sound only.
	/// </summary>
	private void PlaySkillEffect(HKPlayerState _occ)
	{
		this.skillEffectList.Clear();
		this.skillAudioList.Clear();
		if (this.currHKPlayerState == HKPlayerState.Human)
		{
			this.skillAudioList.Add(HKAudio.Play("Sound_Choose_Man", 1f));
			HKEffectDataBase manShowEffect = new HKEffectDataBase
			{
				path = "FX/CH/CH_H001_Man_FX/FX_CH_H001_Man_Show",
				effectBindPosType = EffectBindPosType.None
			};
			this.skillEffectList.Add(HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(manShowEffect, currentShowSpriteL.gameObject));
		}
		else if (this.currHKPlayerState == HKPlayerState.Assassin)
		{
			this.skillAudioList.Add(HKAudio.Play("Sound_Choose_Woman", 1f));
			HKEffectDataBase startEffectProp1 = new HKEffectDataBase
			{
				path = "FX/CH/CH_H002_Woman/CH_H002_Woman_Show_Start",
				effectBindPosType = EffectBindPosType.BindName,
				bindName = "Bip01 Prop1"
			};
			this.skillEffectList.Add(HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(startEffectProp1, currentShowSpriteL.gameObject));
			HKEffectDataBase startEffectProp3 = new HKEffectDataBase
			{
				path = "FX/CH/CH_H002_Woman/CH_H002_Woman_Show_Start",
				effectBindPosType = EffectBindPosType.BindName,
				bindName = "Bip01 Prop3"
			};
			this.skillEffectList.Add(HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(startEffectProp3, currentShowSpriteL.gameObject));
			HKEffectDataBase endEffect = new HKEffectDataBase
			{
				path = "FX/CH/CH_H002_Woman/CH_H002_Woman_Show_End",
				effectBindPosType = EffectBindPosType.None
			};
			this.skillEffectList.Add(HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(endEffect, currentShowSpriteL.gameObject));
		}
		else if (this.currHKPlayerState == HKPlayerState.MoWu)
		{
			this.skillAudioList.Add(HKAudio.Play("Sound_Choose_Mowu", 1f));
		}
	}

	/// <summary>
	/// Despawns every tracked effect and stops each sound that still has a sub item; the lists
	/// themselves are left for PlaySkillEffect to clear.
	/// </summary>
	private void ClearAudio()
	{
		for (int i = 0; i < this.skillEffectList.Count; i++)
		{
			HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(this.skillEffectList[i]);
		}
		for (int j = 0; j < this.skillAudioList.Count; j++)
		{
			if (this.skillAudioList[j] != null && this.skillAudioList[j].subItem != null)
			{
				this.skillAudioList[j].Stop();
			}
		}
	}

	/// <summary>
	/// Activates the model, then dresses it with the items whose ids are given as a comma-separated
	/// string; an empty string or a literal pair of quotes leaves it undressed.
	/// </summary>
	public void changeHeroModelAvatar(string avatarids, GameObject model, HKSpriteDefine.HKPlayerState occupation)
	{
		if (!model.activeSelf)
		{
			model.SetActive(true);
		}
		if (string.IsNullOrEmpty(avatarids) || avatarids.Equals("\"\""))
		{
			return;
		}
		List<HKItemDataBase> list = new List<HKItemDataBase>();
		string[] idTexts = avatarids.Split(new char[]
		{
			','
		});
		for (int i = 0; i < idTexts.Length; i++)
		{
			string idText = idTexts[i];
			// Convert.ToInt32 throws FormatException on a non-numeric part; "90001,90002" gives
			// two item lookups.
			int itemId = Convert.ToInt32(idText);
			list.Add(HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(itemId));
		}
		HKClothManager.ChangeCloth(model, list.ToArray(), occupation);
        if (model.GetComponent<Animator>() != null)
        {
            model.GetComponent<Animator>().Play("STATE_OTHER.Siut");
        }
	}


	private HKPlayerState currHKPlayerState;


	[MethodImpl(MethodImplOptions.Synchronized)]

	public void click_create_btn(GameObject obj)
	{
		// The selection sound plays even when the click returns early on the already selected
		// button.
		HKAudioCommon.playSelected();
		GameObject clickedButton = null;
		if (obj == this.currSelectButton)
		{
			return;
		}
		GameObject[] array = this.createHeroButton;
		for (int i = 0; i < array.Length; i++)
		{
			GameObject button = array[i];
			if (button == obj)
			{
				clickedButton = button;
			}
		}
		if (this.currSelectButton != null)
		{
			this.SelectButtonToNormal();
		}
		this.currSelectButton = clickedButton;
		this.SelectButtonToSelected();
		HKPlayerState occ = HKPlayerState.Human;
		// The button name picks the placeholder model, the class and the attribute row index, in
		// the same 0/1/2 order as attrSilderValueList.
		if (this.currSelectButton.name.Equals("liehun"))
		{
			this.currSelectModel = this.liehunModel;
			occ = HKPlayerState.Human;
			this.SetAttr(0, false);
		}
		else if (this.currSelectButton.name.Equals("anying"))
		{
			this.currSelectModel = this.anyingModel;
			occ = HKPlayerState.Assassin;
			this.SetAttr(1, false);
		}
		else if (this.currSelectButton.name.Equals("mowu"))
		{
			this.currSelectModel = this.mowuModel;
			occ = HKPlayerState.MoWu;
			this.SetAttr(2, false);
		}
		this.AddRole(occ);
	}

	/// <summary>
	/// The selected button shows its "0 Title" child, hides its background sprite and gets unit
	/// scale; SelectButtonToNormal reverses the title and sprite but does not touch the scale.
	/// </summary>
	private void SelectButtonToSelected()
	{
		if (this.currSelectButton != null)
		{
			Transform title = this.currSelectButton.transform.FindChild("0 Title");
			if (title != null)
			{
				title.gameObject.SetActive(true);
			}
			UISprite buttonSprite = this.currSelectButton.transform.GetComponent<UISprite>();
			if (buttonSprite != null)
			{
				buttonSprite.enabled = false;
			}
			this.currSelectButton.transform.localScale = Vector3.one;
		}
	}

	private void SelectButtonToNormal()
	{
		Transform title = this.currSelectButton.transform.FindChild("0 Title");
		if (title != null)
		{
			title.gameObject.SetActive(false);
		}
		UISprite buttonSprite = this.currSelectButton.transform.GetComponent<UISprite>();
		if (buttonSprite != null)
		{
			buttonSprite.enabled = true;
		}
	}

	/// <summary>
	/// Label text depends only on whether the row index is 2. Each row holds six values, so
	/// arrowsSpriteList must not have more than six entries.
	/// </summary>
	private void SetAttr(int _index, bool firstOpenWin = false)
	{

        this.labelAttrTitle.text = ((_index != 2) ? "近战" : "远程");
        for (int i = 0; i < this.arrowsSpriteList.Count; i++)
        {
            UISprite arrowSprite = this.arrowsSpriteList[i];
            TweenWidth widthTween = arrowSprite.GetComponent<TweenWidth>();
            if (firstOpenWin)
            {
                // On first open the tween is disabled and the width is set directly. Example: row
                // 0, first arrow: 0.58 * 233 = 135.14, cast to 135.
                widthTween.enabled = false;
                widthTween.from = (widthTween.to = this.arrowSpriteMaxWidth);
                arrowSprite.width = (int)(this.attrSilderValueList[_index][i] * this.arrowSpriteMaxWidth);
            }
            else
            {
                // On later switches the bar tweens from its current width to the new target, for
                // example from 135 to (int)(0.79 * 233) = 184 when switching to row 1.
                widthTween.from = arrowSprite.width;
                widthTween.to = (int)(this.attrSilderValueList[_index][i] * this.arrowSpriteMaxWidth);
                widthTween.enabled = true;
                widthTween.ResetToBeginning();
            }
        }
    }

	private void ChangeModel(HKPlayerState _state)
	{
		List<HKItemDataBase> list = new List<HKItemDataBase>();
		GameObject[] diZuo = this.DiZuo;
		// All pedestals are hidden first; for a state outside the three cases none is shown again
		// and no clothes are applied.
		for (int i = 0; i < diZuo.Length; i++)
		{
			GameObject pedestal = diZuo[i];
			pedestal.SetActive(false);
		}
		switch (_state)
		{
		case HKPlayerState.Human:
			this.DiZuo[0].SetActive(true);
			this.skyBoxTransform[0].localRotation = Quaternion.Euler(Vector3.zero);
			list.Add(HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(90001));
			list.Add(HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(90002));
			list.Add(HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(90003));
            list.Add(HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(90004));
            list.Add(HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(90005));
            list.Add(HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(90006));
            
            // Dresses the sprite with the six fixed items of the class, using the resource path
            // given as the last argument.
            HKClothManager.ChangeCloth(CurrentShowSpriteL.gameObject, list.ToArray(), "HKSprite/HKHero/UI");
            HKDebug.Log("Current show sprite l  =" + HKCreateRoleWindow_New.CurrentShowSpriteL.EquipmentFxDictionary.Count, "g", "HKDEBUG");
            break;
		case HKPlayerState.Assassin:
			this.DiZuo[1].SetActive(true);
			this.skyBoxTransform[1].localRotation = Quaternion.Euler(Vector3.zero);
			list.Add(HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(91001));
			list.Add(HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(91002));
			list.Add(HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(91003));
			list.Add(HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(91004));
			list.Add(HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(91005));
            list.Add(HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(91006));
            
            HKClothManager.ChangeCloth(CurrentShowSpriteL.gameObject, list.ToArray(), "HKSprite/HKHero/UI");
            break;
		case HKPlayerState.MoWu:
			this.DiZuo[2].SetActive(true);
			this.skyBoxTransform[2].localRotation = Quaternion.Euler(Vector3.zero);
			list.Add(HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(92001));
			list.Add(HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(92002));
			list.Add(HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(92003));
			list.Add(HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(92004));
			list.Add(HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(92005));
            list.Add(HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(92006));
			
            HKClothManager.ChangeCloth(CurrentShowSpriteL.gameObject, list.ToArray(), "HKSprite/HKHero/UI");
            break;
		}
	}

	/// <summary>
	/// Activates the equipment effects stored under three fixed keys and skips null entries; with a
	/// null sprite nothing happens.
	/// </summary>
	private void ShowTopUnqipmentEffect(HKPlayerL _currentShowPlayerL)
	{
		if (null == _currentShowPlayerL)
		{
			return;
		}
		foreach (KeyValuePair<string, List<GameObject>> fxEntry in _currentShowPlayerL.EquipmentFxDictionary)
		{
			if (fxEntry.Key == "50_1" || fxEntry.Key == "50_2" || fxEntry.Key == "50_5")
			{
				for (int i = 0; i < fxEntry.Value.Count; i++)
				{
					GameObject fx = fxEntry.Value[i];
					if (null != fx)
					{
						fx.SetActive(true);
					}
				}
			}
		}
	}

    private int i;


	[MethodImpl(MethodImplOptions.Synchronized)]
	public void createRole(GameObject obj)
	{
		HKAudio.Play("Sound_UI_Fx_EnterGameButton", 1f);
		// If the button name matches none of the three, createState keeps its previous value.
		if (this.currSelectButton.name.Equals("liehun"))
		{
			HKApplicationEvent.createState = HKPlayerState.Human;
		}
		else if (this.currSelectButton.name.Equals("anying"))
		{
			HKApplicationEvent.createState = HKPlayerState.Assassin;
		}
		else if (this.currSelectButton.name.Equals("mowu"))
		{
			HKApplicationEvent.createState = HKPlayerState.MoWu;
		}
		// Resets the global hero id and records the chosen class before either path continues.
		HKSpriteManager.heroId = 0;
		HKSpriteManager.selectedHeroOcc = HKApplicationEvent.createState;
		HKSingletonMonoBehaviour<HKSignInDataManager>.GetInstance().firstBuild = true;
		// The quick path sends the create request directly; otherwise the named scene is loaded
		// through the loading screen.
		if (HKApplicationDefine.QuickCreateRole)
		{
			this.QuickCreateRole();
			return;
		}
		HKSingletonMonoBehaviour<HKLoadSceneManager>.GetInstance().LoadSceneByLoadingScene("HKScene_Experience", null);
	}

	private void QuickCreateRole()
	{
		// The name comes from the random name generator by class, with Human and MoWu drawing from
		// the same source.
		HKPlayerState createState = HKApplicationEvent.createState;
		string roleName = string.Empty;
		switch (createState)
		{
		case HKPlayerState.Human:
			roleName = HKSingletonMonoBehaviour<RandomHeroNameManager>.GetInstance().getBoyName();
			break;
		case HKPlayerState.Assassin:
			roleName = HKSingletonMonoBehaviour<RandomHeroNameManager>.GetInstance().getGrilName();
			break;
		case HKPlayerState.MoWu:
			roleName = HKSingletonMonoBehaviour<RandomHeroNameManager>.GetInstance().getBoyName();
			break;
		}
		// Sex is 0 only for Assassin and 1 otherwise; the class goes into the request as the byte
		// value of the enum.
		byte sex = 1;
		if (HKApplicationEvent.createState == HKPlayerState.Assassin)
		{
			sex = 0;
		}
		HKRequestManager.getInstance().reqCreateRole(roleName, (byte)HKApplicationEvent.createState, sex);
	}

	public override void OnClose()
	{
		// Gives the main camera tag back through ChangeCameraTag(false).
		this.ChangeCameraTag(false);
	}

	public void closeWindow()
	{
		// Stops the show sounds and effects before the window closes, then opens the role
		// selection window in its place.
		this.ClearAudio();
		HKAudioCommon.playSelected();
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.CreateHeroWindow, true);
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.SelectRole, false);
	}
}
