/*
 * Shows one team as a row of up to three member slots and passes the row's button and head clicks
 * to its owner through public delegates. SetData reads a TeamItem, fills each slot, records
 * whether the local hero is in this team and who the captain is, then calls SetButtonState.
 * SetButtonState uses that state together with the team singleton's myTeamID and teamType to
 * decide which buttons are visible. Start registers the click handlers. SetData must run before
 * any click, because the handlers rely on teamID, isInTeam and teamCaptionId.
 */
using UnityEngine;

public class HKTeamItem : MonoBehaviour {
	
	/// <summary>
	/// The slot arrays run in parallel by slot index 0 to 2. SetData writes up to index 2, so each
	/// array needs at least three entries.
	/// </summary>
	public GameObject[] haveHeroObj;
	public GameObject[] noHeroObj;
	public UISprite[] spriteHead;
	public UISprite[] spriteJiaHao;
	public UILabel[] labelName;
	public UILabel[] labelLv;
	public UILabel[] labelPower;
	public UISprite spriteManage;
    public UIButton btnExit;
	public UIButton btnGoFight;
	public UIButton btnJoin;
    public UILabel labelFighting;

    [HideInInspector]
    public TeamItem currTeamItem;

    [HideInInspector]
    public string teamID;

    /// <summary>
    /// True when the local hero's id matches one of the members shown in this row.
    /// </summary>
    private bool isInTeam;

    /// <summary>
    /// Stays 0 when no shown member has isManager set.
    /// </summary>
    private int teamCaptionId;

    public delegate void OnExitClickDelegate();

    public delegate void OnJoinClickDelegate(string _teamID);

    public delegate void OnGoFightClickDelegate(string _teamID);

    public delegate void OnHeadClickDelegate(Transform transform,int heroId);

    public delegate void OnJiaHaoClickDelegate();

    /// <summary>
    /// The handlers call these without a null check, so the owner must assign each one before the
    /// matching click can happen.
    /// </summary>
    public OnExitClickDelegate OnExitClick;
    public OnJoinClickDelegate OnJoinClick;
    public OnGoFightClickDelegate OnGoFightClick;
    public OnHeadClickDelegate OnHeadClick;
    public OnJiaHaoClickDelegate OnJiaHaoClick;

	void Start () {
        EventDelegate.Add(btnExit.onClick, OnBtnClick);
		EventDelegate.Add(btnGoFight.onClick,OnBtnClick);
		EventDelegate.Add(btnJoin.onClick,OnBtnClick);
	
		foreach(UISprite _sprite in spriteHead)
		{
			UIEventListener.Get(_sprite.gameObject).onClick += OnObjClick;
		}

		foreach(UISprite _sprite in spriteJiaHao)
		{
			UIEventListener.Get(_sprite.gameObject).onClick += OnJiaObjClick;
		}
	
	}
	
	void Update () {
	
	}

    void OnBtnClick()
    {
        // All three buttons share this handler, so UIButton.current is compared against each of
        // them to tell which one fired.
        UIButton _btn = UIButton.current;

        if (btnExit == _btn)
        {
			OnExitClick();
        }
        else if (btnGoFight == _btn)
        {
			OnGoFightClick(teamID);
        }
		else if (btnJoin == _btn)
		{
			OnJoinClick(teamID);
		}
    }

	void OnObjClick(GameObject go)
	{
        
        // Head clicks work only for the captain of a team the local hero belongs to.
        if (!isInTeam || HKSpriteManager.heroId != teamCaptionId)
        {
			return ;
        }

		// SetData sets each head's name to that member's heroId. A click on one's own head is
		// ignored, and any other head name is parsed back into the id.
		if(go.name == HKSpriteManager.heroId.ToString())
		{
			return ;
		}

		OnHeadClick(go.transform,int.Parse(go.name));
	}

	void OnJiaObjClick(GameObject go)
	{
		// With no team, this slot acts as a join request for the team in this row.
		if(!HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().IsHaveTeam())
		{
			//加入一个队伍
			OnJoinClick(teamID);
			return ;
		}

        if (!isInTeam)
        {
            return;
        }

		OnJiaHaoClick();
	}

    public void SetData(TeamItem teamItem)
    {
		currTeamItem = teamItem;

        isInTeam = false;
        teamID = teamItem.teamID;
        teamCaptionId = 0;

        // Fills slots until teamHeroNum is reached. For example, with teamHeroNum 2, slots 0 and 1
        // are filled and slot 2 is later shown as empty. teamHeroItemList must hold at least that
        // many items.
        for (int i = 0; i < 3; i++)
        {
            if (i + 1 > teamItem.teamHeroNum)
            {
                break;
            }
			
            TeamHeroItem _item = teamItem.teamHeroItemList[i];

            if (_item.heroId == HKSpriteManager.heroId)
            {
                isInTeam = true;
            }

			if(_item.isManager)
			{
				teamCaptionId = _item.heroId;
				// Moves the shared manager marker under the captain's head at a fixed offset.
				spriteManage.transform.parent = spriteHead[i].transform;
                spriteManage.transform.localPosition = new Vector3(-51,60,0);
			}

            string occIcon = HKIconDefine.getHeadIconByOcc(_item.job);

            HKIconManager.SetImage(spriteHead[i], HKAtlasDefine.COMMON_ICON, occIcon, false);
            spriteHead[i].name = _item.heroId.ToString();
			// Offline members get their red channel zeroed.
			spriteHead[i].color = _item.isOnline ? new Color(1,1,1) : new Color(0,1,1);
            labelName[i].text = _item.heroName;
            labelLv[i].text = _item.grade.ToString();
            labelPower[i].text = _item.power.ToString();
			haveHeroObj[i].SetActive(true);
			noHeroObj[i].SetActive(false);
        }

        if (teamItem.teamHeroNum < 3)
        {
			for(int i = teamItem.teamHeroNum;i < 3;++i)
			{
                haveHeroObj[i].SetActive(false);
                noHeroObj[i].SetActive(true);
			}

			
        }

		SetButtonState();
    }

	public void SetButtonState()
	{
		bool isHaveTeam = HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().myTeamID.Length > 0;

        // teamState 1 shows the fighting label and hides every button.
        labelFighting.gameObject.SetActive(currTeamItem.teamState == 1);

        if (currTeamItem.teamState == 1)
        {
            //战斗中
            btnJoin.gameObject.SetActive(false);
            btnExit.gameObject.SetActive(false);
            btnGoFight.gameObject.SetActive(false);
            return;
        }
        
        btnExit.gameObject.SetActive(isInTeam);
        btnJoin.gameObject.SetActive(!isInTeam);

        if (!isInTeam)
        {
            // The join button is only enabled while the player has no team of their own.
            CommonTools.SetBtnState(btnJoin,!isHaveTeam);
        }
		
		// The go-fight button is shown only to the captain, and never when teamType is 3.
		bool isShow = HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().teamType != 3 && teamCaptionId == HKSpriteManager.heroId;

        btnGoFight.gameObject.SetActive(isShow);

        if (btnExit.gameObject.activeInHierarchy)
        {
            // With teamType 3, the exit button takes the hidden go-fight button's position;
            // otherwise it uses a fixed position.
            btnExit.transform.localPosition = HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().teamType == 3 ? btnGoFight.transform.localPosition : new Vector3(1135, -25, 0);
        }
    }
}
