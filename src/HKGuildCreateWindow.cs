/*
 * Guild creation form: the player picks a name and an icon and pays a diamond cost, and the
 * request is sent once the level and diamond requirements are met. Start wires the create button
 * and the icon choices, and colours the level requirement red when the hero is below the limit.
 * Result resets the form from the shared icon names and colours the cost red when diamonds fall
 * short. CreateGuild stops at the first failing check and shows a message for it. The chosen icon
 * is kept only as spriteIcon's sprite name and turned back into an index by GetIconIndex.
 */
using UnityEngine;

public class HKGuildCreateWindow : MonoBehaviour
{
    public UIInput inputName;
	public UISprite spriteIcon;
	public GameObject[] icons;
	public UILabel labelGrade;
	public UILabel labebGold;
    public UIButton btnCreate;

	void Start()
	{
        EventDelegate.Add(btnCreate.onClick, BtnClick);
		for(int i = 0,len = icons.Length;i<len;i++)
		{
			UIEventListener.Get(icons[i]).onClick += OnIconClick;
		}
		// Red is used when the hero's level is below the creation limit.
		bool useGradeRed = HKGameParam.guild_create_level_limit > (int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level;
		labelGrade.text = string.Format("[c7e8ef]角色达到[{0}]{1}[-]级",useGradeRed?"aa1236":"2fdcd6",HKGameParam.guild_create_level_limit);
	}

	void Update()
	{

	}

	public void Result()
	{
		inputName.value = string.Empty;
		string[] iconNames = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().icons;
		// The default choice is the icon name at index 2.
		spriteIcon.spriteName = iconNames[2];
		for(int i = 0,len = iconNames.Length;i<len;i++)
		{
			icons[i].GetComponent<UISprite>().spriteName = iconNames[i];
		}
		labelGrade.text = string.Format("[7eadb8]角色达到 Lv.[c7e8ef]{0}",HKGameParam.guild_create_level_limit);
		// The cost shows in red when GetAllDiamond is below the creation cost.
		bool useGoldRed = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.GetAllDiamond() < HKGameParam.guild_create_diamond;
		labebGold.text = string.Format("[{0}]{1}",useGoldRed?"aa1236":"c7e8ef",HKGameParam.guild_create_diamond);
	}

	void BtnClick()
	{
		UIButton curBtn = UIButton.current;
		if(curBtn == btnCreate)
		{
			CreateGuild();
		}
	}
	void OnIconClick(GameObject go)
	{
		// Picking an icon only copies its sprite name; CreateGuild maps it back to an index.
		spriteIcon.spriteName = go.GetComponent<UISprite>().spriteName;
	}

	void CreateGuild()
	{
		string value = inputName.value.Trim();
		// The trimmed value is written back, so the field shows the exact name that is checked and
		// sent.
		inputName.value = value;
		if(value.Length == 0)
		{
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("公会名称不能为空", false);
			return;
		}
		// Length counts characters after trimming: "  Abc  " becomes "Abc", length 3, and passes.
		if(value.Length > 6)
		{
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("公会名称最多[77e8ef]6[-]字", false);
			return;
		}
		int levelLimit = HKGameParam.guild_create_level_limit;
		if ((int)HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.level < levelLimit)
		{
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("创建公会需要角色达到{0}级", levelLimit), false);
			return;
		}
		if(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.GetAllDiamond() < HKGameParam.guild_create_diamond)
		{
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg(string.Format("创建公会需要[77e8ef]{0}[-]钻石",HKGameParam.guild_create_diamond), false);
			return;
		}
		HKRequestManager.getInstance().GuildCreate(value,GetIconIndex(spriteIcon.spriteName));
	}
	private int GetIconIndex(string iconStr)
	{
		string[] iconNames = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().icons;
		for(int i = 0,len = iconNames.Length; i < len;i++)
		{
			if(iconNames[ i] == iconStr)
			{
				return i;
			}
		}
		// A name not found among the icon names falls back to index 0.
		return 0;
	}
}
