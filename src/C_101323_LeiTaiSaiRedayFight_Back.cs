/*
 * Prepares the arena fight screen with both fighters. A first byte of 1 marks the opponent as a
 * robot: its name, stats, guild, position, avatar and occupation follow, and a local enemy sprite
 * is created. Any other value marks a real player whose id follows and who is looked up among
 * loaded players. Either way the opponent goes into HKScene_LaiTaiSai.targetSprite, both fighters'
 * name, level, max HP and occupation are shown, and the start countdown begins.
 */
using UnityEngine;

public class C_101323_LeiTaiSaiRedayFight_Back
{
	public static void parseData()
	{
		GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.LeiTaiSaiFunBenWindow, false);
		HKLeiTaiSaiFuBenWindow  fuBenWindow = window.GetComponent<HKLeiTaiSaiFuBenWindow>();
		byte robot = HKNetCore.HKNetWorkMessageBack.ReadByte();
        HKScene_LaiTaiSai.isRobot = robot == 1 ? true : false;
        if(robot == 1)
        {
            // Fields are read in exact wire order, so moving any read shifts every later value.
            // The robot starts at full HP because hp is set to hp_max.
            HKSpriteData data = new HKSpriteData();
            data.m_name_i18n = HKNetCore.HKNetWorkMessageBack.ReadString();
            data.level = HKNetCore.HKNetWorkMessageBack.ReadInt();
            data.hp_max = HKNetCore.HKNetWorkMessageBack.ReadInt();
            data.hp = data.hp_max;
            string guildName = HKNetCore.HKNetWorkMessageBack.ReadString();
			data.move_speed = HKNetCore.HKNetWorkMessageBack.ReadFloat();
            data.attack = HKNetCore.HKNetWorkMessageBack.ReadInt();
            data.defence = HKNetCore.HKNetWorkMessageBack.ReadInt();
            data.critical = HKNetCore.HKNetWorkMessageBack.ReadInt();
            data.critical_break = HKNetCore.HKNetWorkMessageBack.ReadInt();
            data.critical_multiple = HKNetCore.HKNetWorkMessageBack.ReadInt();
            data.critical_break_multiple = HKNetCore.HKNetWorkMessageBack.ReadInt();
            // The position arrives as three ints and is passed to AddPVPRobot as the spawn point.
            Vector3 realPos = Vector3.zero;
            realPos.x = HKNetCore.HKNetWorkMessageBack.ReadInt();
            realPos.y = HKNetCore.HKNetWorkMessageBack.ReadInt();
            realPos.z = HKNetCore.HKNetWorkMessageBack.ReadInt();
			data.avatarid = HKNetCore.HKNetWorkMessageBack.ReadString();
			data.occupation = HKNetCore.HKNetWorkMessageBack.ReadByte();

            HKPlayerL robotHero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddPVPRobot(data, realPos, data.avatarid, guildName);
            HKScene_LaiTaiSai.targetSprite = robotHero;
			robotHero.power = HKSpriteDefine.HKSpritePower.Enemy;
			// The robot gets its PVP AI only after 4 seconds and stays idle until then. The
			// behavior is entered and its sub-nodes are cleared, so HKAi_HeroPVP is its only
			// sub-node.
			vp_Timer.In(4, ()=>{
				robotHero.Behavior = new HKAi_Behavior(robotHero);
				robotHero.Behavior.Enter();
				robotHero.Behavior.RemoveAllSubNodes();
				robotHero.Behavior.AddSubNode(new HKAi_HeroPVP(robotHero));
			});
		}
        else
        {
            int targetId = HKNetCore.HKNetWorkMessageBack.ReadInt();

            // Only looked up; if the player is not found, targetSprite is null and setRole2Data
            // below is skipped.
            HKSpriteL targetSprite = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindPlayrById(targetId + "");
			HKScene_LaiTaiSai.targetSprite = targetSprite;
        }
		// Role 1 is always the local hero, taken from its current data rather than from this
		// message.
		HKHeroL heroInfo = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
		fuBenWindow.setRole1Data(heroInfo.Data.m_name_i18n, heroInfo.Data.level, heroInfo.Data.hp_max, heroInfo.Data.occupation);
		if (HKScene_LaiTaiSai.targetSprite != null)
			fuBenWindow.setRole2Data(HKScene_LaiTaiSai.targetSprite.Data.m_name_i18n, HKScene_LaiTaiSai.targetSprite.Data.level, HKScene_LaiTaiSai.targetSprite.Data.hp_max, HKScene_LaiTaiSai.targetSprite.Data.occupation);
		fuBenWindow.countDownStartFight();

	}
}
