/*
 * Applies a batch of property changes to one sprite. It reads a type byte, the sprite id and an
 * entry count, then for each entry reads a property id and a value whose width depends on that id,
 * storing it through HKSpritePropertyDefine.SetValue. The ids of applied entries are collected in
 * types, and after the loop that list drives follow-up refreshes: level-up events, the team HP bar
 * in multi-PVE scenes, battle attributes for the hero, the VIP title and the element display. An
 * unknown sprite ends the handler before any entry is read.
 */
using System.Collections.Generic;
using HKNetCore;
using CodeStage.AntiCheat.ObscuredTypes;
/// <summary>
/// 100401 精灵属性变化推送
/// </summary>
public class C100401_SpriteProperty
{

    public static void parseData()
    {

        byte type = HKNetWorkMessageBack.ReadByte();
        int id = HKNetWorkMessageBack.ReadInt();
        HKDebug.Log("100401 接口下发" + id);
        short number = HKNetWorkMessageBack.ReadShort();

        HKSpriteL sprite = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByLocalId(id + string.Empty);

        if (sprite == null)
        {
            HKDebug.Log("C100401_SpriteProperty 找不到 精灵id" + id);
            return;
        }
        HKDebug.Log("sprite name = " + sprite.name);
        bool changeLv = false;
        
        HKDebug.Log(sprite.HKTransform.name + "     number = " + number);




        // types keeps each applied property id in arrival order. Ids that GetPropertyType does not
        // recognise are left out, so they trigger none of the refreshes below.
        List<int> types = new List<int>();

        for (int i = 0; i < number; i++)
        {
            //属性枚举值
            int propertyId = HKNetWorkMessageBack.ReadInt();
            HKPropertyType property = HKSpritePropertyDefine.GetPropertyType(propertyId);

            // An unrecognised id still has a value in the message, so an int is read and discarded
            // to let the next entry start at the right place.
            if (property == null)
            {
                HKDebug.Log("没有对应的属性key" + propertyId);
                HKNetWorkMessageBack.ReadInt();
            }
            else
            {
                //属性值
                
                if (propertyId == (int)HKSpriteDefine.PropertyKeys.Coin || propertyId == (int)HKSpriteDefine.PropertyKeys.PropGold)//硬币,绑定硬币
                {
                    //特殊情况， 硬币和 绑定硬币超过十亿 服务器是传的long. 下面的方法解析的无效，客户端会变成0，暂时处理方法
                    long num = HKNetWorkMessageBack.ReadLong();
                    HKSpritePropertyDefine.SetValue(propertyId, num, sprite);
                    HKDebug.Log(property.toString() + ":" + num);
                }
                else if(propertyId == (int)HKSpriteDefine.PropertyKeys.Criticalchance || propertyId ==(int)HKSpriteDefine.PropertyKeys.MoveSpeed)//暴击，移速。万分比传过来的是float类型
                {
                    float num = HKNetWorkMessageBack.ReadFloat();
                    HKSpritePropertyDefine.SetValue(propertyId, num, sprite);
                }
                else
                {
                    // Every other recognised property is read as an int.
                    int num = HKNetWorkMessageBack.ReadInt();
                    HKSpritePropertyDefine.SetValue(propertyId, num, sprite);
                    HKDebug.Log(property.toString() + "=:=" + num);
                }

                // A level entry sets changeLv, so the level-up work below runs once per message,
                // after all entries are applied.
                if (propertyId == (int)HKSpriteDefine.PropertyKeys.Lv)
                {
                    changeLv = true;
                    
                }
                types.Add(propertyId);

            }
        }

        // The level-up refresh runs only while UpgradeLevel_Watting_1004011 is true. Clearing it
        // here stops later messages with level entries from repeating the work until the flag is
        // true again.
        if (changeLv && HKApplicationDefine.UpgradeLevel_Watting_1004011)
        {
            HKApplicationDefine.UpgradeLevel_Watting_1004011 = false;
            //刷新隐藏的主界面按钮
            HKEventSystem.getInstance().broadcastEvent(HKApplicationDefine.EventKey.E_RefreshOpenFunction_CityMainWindow, null);
            //刷新日常任务列表
            HKSingletonMonoBehaviour<HKTaskDailyDataManager>.GetInstance().Init();
            HKEventSystem.getInstance().broadcastEvent(HKEventSystem.HKEventID.UPGRADELEVELINBATTLE, null);
            
        }

        //不直接修改属性值的可能性比较多 这里直接刷新血条，如果出现刷新的调用很多 事件推送改为100411
        if (HKApplicationEvent.IsInMultiPVEScene()&&sprite is HKPlayerL)
        {
            // The team HP bar is refreshed for any player sprite in a multi-PVE scene, whatever
            // properties changed.
            HKSingletonMonoBehaviour<HKTeamListNetData>.GetInstance().ChangeHeroHP(sprite);
        }
        // A change to any of these properties refreshes the battle attributes, but only for the
        // hero.
        if (types.Contains(HKSpritePropertyDefine.CURR_GOLD) || types.Contains(HKSpritePropertyDefine.CURR_DIAMOND) || types.Contains(HKSpritePropertyDefine.CURR_BIND_DIAMOND) ||
            types.Contains(HKSpritePropertyDefine.CURR_SP) || types.Contains(HKSpritePropertyDefine.CURR_PVPVIGOR) || types.Contains(HKSpritePropertyDefine.CURR_TITLEINTEGRAL) || types.Contains(HKSpritePropertyDefine.CURR_HONOR)
            || types.Contains(HKSpritePropertyDefine.GUILD_DONATION) || types.Contains(HKSpritePropertyDefine.QUEROMIT_DICE_TIMES) || types.Contains(HKSpritePropertyDefine.CURR_TITLEINTEGRAL))
        {
            if (sprite == HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero)
            {
                HKEventSystem.getInstance().broadcastEvent(HKApplicationDefine.EventKey.E_RefreshBattleAttrs, null);
            }
        }

        if (types.Contains((int)HKSpriteDefine.PropertyKeys.VipLevel))
        {
            //vip 改变 则刷新精灵头顶字体
            if (sprite.ui != null)
                sprite.ui.InitVipTitle();
        }

        // A change to any of the six elemental attack properties rebuilds the element display, but
        // only on a sprite that has a UI.
        if (types.Contains((int)HKSpriteDefine.PropertyKeys.Attack_Iron) || types.Contains((int)HKSpriteDefine.PropertyKeys.Attack_Grass) ||
            types.Contains((int)HKSpriteDefine.PropertyKeys.Attack_Water) || types.Contains((int)HKSpriteDefine.PropertyKeys.Attack_Fire) ||
            types.Contains((int)HKSpriteDefine.PropertyKeys.Attack_Electricity) || types.Contains((int)HKSpriteDefine.PropertyKeys.Attack_Earth))
        {
            if (sprite.ui != null)
                sprite.ui.InitElement();
        }



    }
}
