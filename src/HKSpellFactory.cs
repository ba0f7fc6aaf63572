using UnityEngine;

/// <summary>
/// 技能工厂类
/// </summary>
public class HKSpellFactory : HKSingletonMonoBehaviour<HKSpellFactory>
{
	/// <summary>
	/// 脚本是否已经初始化
	/// </summary>
	private bool isInitScript = false;

	/// <summary>
	/// Created on the first CreateSepllDataL call through init, so it stays null until a skill has
	/// been built once.
	/// </summary>
	public HKHotFixItem hotFixItem = null;

	/// <summary>
	/// Marks the factory initialised before building the hot-fix item, so a re-entrant call does
	/// not run init again.
	/// </summary>
	public void init()
	{
		isInitScript = true;
        hotFixItem = new HKHotFixItem("L_HKSpellFactory", typeof(HKSpellFactory), this);
	}
	
    /// <summary>
    /// 根据技能id生成对应技能类
    /// 每次切换角色后先调用这个函数
    /// </summary>
    /// <param name="_spellId"></param>
    /// <param name="_spriteL"></param>
    /// <returns></returns>
    public HKSpellDataL CreateSepllDataL(int _spellId, HKSpriteL _spriteL, int _level = 1)
    {
		// Lazy initialisation: the factory may be used before anyone calls init explicitly.
		if (!isInitScript)
		{
			init();
		}
		
        // -1 marks an empty skill slot; no lookup is attempted and the caller receives null.
        if (_spellId == -1)
        {
            return null;
        }
        // Without an owner no skill object can be built, so null is returned rather than an
        // unbound skill.
        if (null == _spriteL)
        {
            return null;
        }
        HKSpellDataL hKSpellDataL = null;
        HKSpellDataBase hKSpellDataBase = null;

        // Mercenaries read their skill data per level from the mercenary manager, so _level
        // matters only here. Every other sprite uses the shared table by id and ignores _level.
        if (null != _spriteL as HKMercenL)
        {
            hKSpellDataBase = HKSingletonMonoBehaviour<HKMercenSpellManager>.GetInstance().GetMercenSpellModel(_spellId, _level);
        }
        else
        {
            hKSpellDataBase = HKSingletonMonoBehaviour<HKSpellDataManager>.GetInstance().GetSpellDataById(_spellId);
        }

        // Ids with no configuration produce no skill object, even if a subclass exists for them in
        // the switch below.
        if (hKSpellDataBase == null)
        {
            return null;
        }
        // Ids listed here get a subclass with their own behaviour. Any id not listed falls to the
        // default case and gets the plain HKSpellDataL. A new subclass therefore has no effect
        // until its id is added here, and a duplicate case label fails to compile.
        switch (_spellId)
        {
            case 1004:
                hKSpellDataL = new HKSpell_1004(hKSpellDataBase, _spriteL);
                break;
            case 1703:
                hKSpellDataL = new HKSpell_1703(hKSpellDataBase, _spriteL);
                break;
            case 5009:
                hKSpellDataL = new HKSpell_5009(hKSpellDataBase, _spriteL);
                break;
            case 5011:
                hKSpellDataL = new HKSpell_5011(hKSpellDataBase, _spriteL);
                break;
            case 5012:
                hKSpellDataL = new HKSpell_5012(hKSpellDataBase, _spriteL);
                break;
            case 5020:
                hKSpellDataL = new HKSpell_5020(hKSpellDataBase, _spriteL);
                break;
            case 1201:
                hKSpellDataL = new HKSpell_1201(hKSpellDataBase, _spriteL);
                break;
            case 5025:
                hKSpellDataL = new HKSpell_5025(hKSpellDataBase, _spriteL);
                break;
            case 5026:
                hKSpellDataL = new HKSpell_5026(hKSpellDataBase, _spriteL);
                break;
            case 1601:
                hKSpellDataL = new HKSpell_1601(hKSpellDataBase, _spriteL);
                break;
            case 5010:
                hKSpellDataL = new HKSpell_5010(hKSpellDataBase, _spriteL);
                break;
            case 5032:
                hKSpellDataL = new HKSpell_5032(hKSpellDataBase, _spriteL);
                break;
            case 5036:
                hKSpellDataL = new HKSpell_5036(hKSpellDataBase, _spriteL);
                break;
            case 5037:
                hKSpellDataL = new HKSpell_5037(hKSpellDataBase, _spriteL);
                break;
            case 5048:
                hKSpellDataL = new HKSpell_5048(hKSpellDataBase, _spriteL);
                break;
            case 5050:
                hKSpellDataL = new HKSpell_5050(hKSpellDataBase, _spriteL);
                break;
            case 5049:
                hKSpellDataL = new HKSpell_5049(hKSpellDataBase, _spriteL);
                break;
            case 5053:
                hKSpellDataL = new HKSpell_5053(hKSpellDataBase, _spriteL);
                break;
            case 5054:
                hKSpellDataL = new HKSpell_5054(hKSpellDataBase, _spriteL);
                break;
            case 5060:
                hKSpellDataL = new HKSpell_5060(hKSpellDataBase, _spriteL);
                break;
            case 5071:
                hKSpellDataL = new HKSpell_5071(hKSpellDataBase, _spriteL);
                break;
            case 5074:
                hKSpellDataL = new HKSpell_5074(hKSpellDataBase, _spriteL);
                break;
            case 5055:
                hKSpellDataL = new HKSpell_5055(hKSpellDataBase, _spriteL);
                break;
            case 5070:
                hKSpellDataL = new HKSpell_5070(hKSpellDataBase, _spriteL);
                break;
            case 5041:
                hKSpellDataL = new HKSpell_5041(hKSpellDataBase, _spriteL);
                break;
            case 5045:
                hKSpellDataL = new HKSpell_5045(hKSpellDataBase, _spriteL);
                break;
            case 5059:
                hKSpellDataL = new HKSpell_5059(hKSpellDataBase, _spriteL);
                break;
            case 5075:
                hKSpellDataL = new HKSpell_5075(hKSpellDataBase, _spriteL);
                break;
            case 5077:
                hKSpellDataL = new HKSpell_5077(hKSpellDataBase, _spriteL);
                break;
            case 5078:
                hKSpellDataL = new HKSpell_5078(hKSpellDataBase, _spriteL);
                break;
            case 1015:
                hKSpellDataL = new HKSpell_1015(hKSpellDataBase, _spriteL);
                break;
            case 1502:
                hKSpellDataL = new HKSpell_1502(hKSpellDataBase, _spriteL);
                break;
            case 5044:
                hKSpellDataL = new HKSpell_5044(hKSpellDataBase, _spriteL);
                break;
            case 5083:
                hKSpellDataL = new HKSpell_5083(hKSpellDataBase, _spriteL);
                break;
            case 5087:
                hKSpellDataL = new HKSpell_5087(hKSpellDataBase, _spriteL);
                break;
            case 5090:
                hKSpellDataL = new HKSpell_5090(hKSpellDataBase, _spriteL);
                break;
            case 5093:
                hKSpellDataL = new HKSpell_5093(hKSpellDataBase, _spriteL);
                break;
            case 5096:
                hKSpellDataL = new HKSpell_5096(hKSpellDataBase, _spriteL);
                break;
            case 5098:
                hKSpellDataL = new HKSpell_5098(hKSpellDataBase, _spriteL);
                break;
            case 5100:
                hKSpellDataL = new HKSpell_5100(hKSpellDataBase, _spriteL);
                break;
            case 5101:
                hKSpellDataL = new HKSpell_5101(hKSpellDataBase, _spriteL);
                break;
            case 5102:
                hKSpellDataL = new HKSpell_5102(hKSpellDataBase, _spriteL);
                break;
            case 5104:
                hKSpellDataL = new HKSpell_5104(hKSpellDataBase, _spriteL);
                break;
            case 5106:
                hKSpellDataL = new HKSpell_5106(hKSpellDataBase, _spriteL);
                break;
            case 5109:
                hKSpellDataL = new HKSpell_5109(hKSpellDataBase, _spriteL);
                break;
            case 5110:
                hKSpellDataL = new HKSpell_5110(hKSpellDataBase, _spriteL);
                break;
            case 5111:
                hKSpellDataL = new HKSpell_5111(hKSpellDataBase, _spriteL);
                break;
            case 5115:
                hKSpellDataL = new HKSpell_5115(hKSpellDataBase, _spriteL);
                break;
            case 5117:
                hKSpellDataL = new HKSpell_5117(hKSpellDataBase, _spriteL);
                break;
            case 5118:
                hKSpellDataL = new HKSpell_5118(hKSpellDataBase, _spriteL);
                break;
            case 1101:
                hKSpellDataL = new HKSpell_1101(hKSpellDataBase, _spriteL);
                break;
            case 1104:
                hKSpellDataL = new HKSpell_1104(hKSpellDataBase, _spriteL);
                break;
            case 1504:
                hKSpellDataL = new HKSpell_1504(hKSpellDataBase, _spriteL);
                break;
            case 1303:
                hKSpellDataL = new HKSpell_1303(hKSpellDataBase, _spriteL);
                break;
            case 1103:
                hKSpellDataL = new HKSpell_1103(hKSpellDataBase, _spriteL);
                break;
            case 1503:
                hKSpellDataL = new HKSpell_1503(hKSpellDataBase, _spriteL);
                break;
            case 1102:
                hKSpellDataL = new HKSpell_1102(hKSpellDataBase, _spriteL);
                break;
            case 1302:
                hKSpellDataL = new HKSpell_1302(hKSpellDataBase, _spriteL);
                break;
            case 1202:
                hKSpellDataL = new HKSpell_1202(hKSpellDataBase, _spriteL);
                break;
            case 1203:
                hKSpellDataL = new HKSpell_1203(hKSpellDataBase, _spriteL);
                break;
            case 2008:
                hKSpellDataL = new HKSpell_2008(hKSpellDataBase, _spriteL);
                break;
            case 2010:
                hKSpellDataL = new HKSpell_2010(hKSpellDataBase, _spriteL);
                break;
            case 2011:
                hKSpellDataL = new HKSpell_2011(hKSpellDataBase, _spriteL);
                break;
            case 2006:
                hKSpellDataL = new HKSpell_2006(hKSpellDataBase, _spriteL);
                break;
            case 2017:
                hKSpellDataL = new HKSpell_2017(hKSpellDataBase, _spriteL);
                break;
            case 2009:
                hKSpellDataL = new HKSpell_2009(hKSpellDataBase, _spriteL);
                break;
            case 2005:
                hKSpellDataL = new HKSpell_2005(hKSpellDataBase, _spriteL);
                break;
            case 2019:
                hKSpellDataL = new HKSpell_2019(hKSpellDataBase, _spriteL);
                break;
            case 2014:
                hKSpellDataL = new HKSpell_2014(hKSpellDataBase, _spriteL);
                break;
            case 2016:
                hKSpellDataL = new HKSpell_2016(hKSpellDataBase, _spriteL);
                break;
            case 2013:
                hKSpellDataL = new HKSpell_2013(hKSpellDataBase, _spriteL);
                break;
            case 5902:
                hKSpellDataL = new HKSpell_5902(hKSpellDataBase, _spriteL);
                break;
            case 5901:
                hKSpellDataL = new HKSpell_5901(hKSpellDataBase, _spriteL);
                break;
            case 2015:
                hKSpellDataL = new HKSpell_2015(hKSpellDataBase, _spriteL);
                break;
            case 2007:
                hKSpellDataL = new HKSpell_2007(hKSpellDataBase, _spriteL);
                break;
            case 5123:
                hKSpellDataL = new HKSpell_5123(hKSpellDataBase, _spriteL);
                break;
            case 5127:
                hKSpellDataL = new HKSpell_5127(hKSpellDataBase, _spriteL);
                break;
            case 5128:
                hKSpellDataL = new HKSpell_5128(hKSpellDataBase, _spriteL);
                break;
            case 5129:
                hKSpellDataL = new HKSpell_5129(hKSpellDataBase, _spriteL);
                break;
            case 5130:
                hKSpellDataL = new HKSpell_5130(hKSpellDataBase, _spriteL);
                break;
            case 5132:
                hKSpellDataL = new HKSpell_5132(hKSpellDataBase, _spriteL);
                break;
            case 5135:
                hKSpellDataL = new HKSpell_5135(hKSpellDataBase, _spriteL);
                break;
            case 5088:
                hKSpellDataL = new HKSpell_5088(hKSpellDataBase, _spriteL);
                break;
            case 5136:
                hKSpellDataL = new HKSpell_5136(hKSpellDataBase, _spriteL);
                break;
            case 5138:
                hKSpellDataL = new HKSpell_5138(hKSpellDataBase, _spriteL);
                break;
            case 5139:
                hKSpellDataL = new HKSpell_5139(hKSpellDataBase, _spriteL);
                break;
            case 5140:
                hKSpellDataL = new HKSpell_5140(hKSpellDataBase, _spriteL);
                break;
            case 5144:
                hKSpellDataL = new HKSpell_5144(hKSpellDataBase, _spriteL);
                break;
            case 2020:
                hKSpellDataL = new HKSpell_2020(hKSpellDataBase, _spriteL);
                break;
            case 1014:
                hKSpellDataL = new HKSpell_1014(hKSpellDataBase, _spriteL);
                break;
            case 1018:
                hKSpellDataL = new HKSpell_1018(hKSpellDataBase, _spriteL);
                break;
            case 1005:
                hKSpellDataL = new HKSpell_1005(hKSpellDataBase, _spriteL);
                break;
            case 5141:
                hKSpellDataL = new HKSpell_5141(hKSpellDataBase, _spriteL);
                break;
            case 5015:
                hKSpellDataL = new HKSpell_5015(hKSpellDataBase, _spriteL);
                break;
            case 5201:
                hKSpellDataL = new HKSpell_5201(hKSpellDataBase, _spriteL);
                break;
            case 5202:
                hKSpellDataL = new HKSpell_5202(hKSpellDataBase, _spriteL);
                break;
            case 5203:
                hKSpellDataL = new HKSpell_5203(hKSpellDataBase, _spriteL);
                break;
            case 5204:
                hKSpellDataL = new HKSpell_5204(hKSpellDataBase, _spriteL);
                break;
            case 5205:
                hKSpellDataL = new HKSpell_5205(hKSpellDataBase, _spriteL);
                break;
            case 5206:
                hKSpellDataL = new HKSpell_5206(hKSpellDataBase, _spriteL);
                break;
            case 5207:
                hKSpellDataL = new HKSpell_5207(hKSpellDataBase, _spriteL);
                break;
            case 5208:
                hKSpellDataL = new HKSpell_5208(hKSpellDataBase, _spriteL);
                break;
            case 5158:
                // The class name for this id is spelled HkSpell rather than HKSpell, and must be
                // written this way.
                hKSpellDataL = new HkSpell_5158(hKSpellDataBase, _spriteL);
                break;
            case 1027:
                hKSpellDataL = new HKSpell_1027(hKSpellDataBase, _spriteL);
                break;
            case 1024:
                hKSpellDataL = new HKSpell_1024(hKSpellDataBase, _spriteL);
                break;
            case 5162:
                hKSpellDataL = new HKSpell_5162(hKSpellDataBase, _spriteL);
                break;
            case 5168:
                // Same HkSpell spelling as the 5158 case above.
                hKSpellDataL = new HkSpell_5168(hKSpellDataBase, _spriteL);
                break;
            case 1026:
                hKSpellDataL = new HKSpell_1026(hKSpellDataBase, _spriteL);
                break;
            case 1031:
                hKSpellDataL = new HKSpell_1031(hKSpellDataBase, _spriteL);
                break;
            case 1032:
                hKSpellDataL = new HKSpell_1032(hKSpellDataBase, _spriteL);
                break;
            case 1033:
                hKSpellDataL = new HKSpell_1033(hKSpellDataBase, _spriteL);
                break;
            case 1034:
                hKSpellDataL = new HKSpell_1034(hKSpellDataBase, _spriteL);
                break;
            case 1047:
                hKSpellDataL = new HKSpell_1047(hKSpellDataBase, _spriteL);
                break;
            case 1049:
                hKSpellDataL = new HKSpell_1049(hKSpellDataBase, _spriteL);
                break;
            case 1050:
                hKSpellDataL = new HKSpell_1050(hKSpellDataBase, _spriteL);
                break;
            case 5068:
                hKSpellDataL = new HKSpell_5068(hKSpellDataBase, _spriteL);
                break;
            case 5147:
                hKSpellDataL = new HKSpell_5147(hKSpellDataBase, _spriteL);
                break;
            case 5156:
                hKSpellDataL = new HKSpell_5156(hKSpellDataBase, _spriteL);
                break;
            case 5157:
                hKSpellDataL = new HKSpell_5157(hKSpellDataBase, _spriteL);
                break;
            case 5169:
                hKSpellDataL = new HKSpell_5169(hKSpellDataBase, _spriteL);
                break;
            case 3001:
                hKSpellDataL = new HKSpell_3001(hKSpellDataBase, _spriteL);
                break;
            case 3002:
                hKSpellDataL = new HKSpell_3002(hKSpellDataBase, _spriteL);
                break;
            case 3003:
                hKSpellDataL = new HKSpell_3003(hKSpellDataBase, _spriteL);
                break;
            case 3004:
                hKSpellDataL = new HKSpell_3004(hKSpellDataBase, _spriteL);
                break;
            case 3005:
                hKSpellDataL = new HKSpell_3005(hKSpellDataBase, _spriteL);
                break;
            case 3006:
                hKSpellDataL = new HKSpell_3006(hKSpellDataBase, _spriteL);
                break;
            case 3007:
                hKSpellDataL = new HKSpell_3007(hKSpellDataBase, _spriteL);
                break;
            case 3008:
                hKSpellDataL = new HKSpell_3008(hKSpellDataBase, _spriteL);
                break;
            case 3009:
                hKSpellDataL = new HKSpell_3009(hKSpellDataBase, _spriteL);
                break;
            case 3010:
                hKSpellDataL = new HKSpell_3010(hKSpellDataBase, _spriteL);
                break;
            case 3011:
                hKSpellDataL = new HKSpell_3011(hKSpellDataBase, _spriteL);
                break;
            case 3012:
                hKSpellDataL = new HKSpell_3012(hKSpellDataBase, _spriteL);
                break;
            case 3013:
                hKSpellDataL = new HKSpell_3013(hKSpellDataBase, _spriteL);
                break;
            case 3015:
                hKSpellDataL = new HKSpell_3015(hKSpellDataBase, _spriteL);
                break;
            case 5171:
                hKSpellDataL = new HKSpell_5171(hKSpellDataBase, _spriteL);
                break;
            case 5174:
                hKSpellDataL = new HKSpell_5174(hKSpellDataBase, _spriteL);
                break;
            case 5175:
                hKSpellDataL = new HKSpell_5175(hKSpellDataBase, _spriteL);
                break;
            case 5176:
                hKSpellDataL = new HKSpell_5176(hKSpellDataBase, _spriteL);
                break;
            case 5184:
                hKSpellDataL = new HKSpell_5184(hKSpellDataBase, _spriteL);
                break;
            case 5186:
                hKSpellDataL = new HKSpell_5186(hKSpellDataBase, _spriteL);
                break;
            case 5188:
                hKSpellDataL = new HKSpell_5188(hKSpellDataBase, _spriteL);
                break;
            case 5192:
                hKSpellDataL = new HKSpell_5192(hKSpellDataBase, _spriteL);
                break;
            case 5195:
                hKSpellDataL = new HKSpell_5195(hKSpellDataBase, _spriteL);
                break;
            case 5196:
                hKSpellDataL = new HKSpell_5196(hKSpellDataBase, _spriteL);
                break;
            case 5198:
                hKSpellDataL = new HKSpell_5198(hKSpellDataBase, _spriteL);
                break;
            case 5199:
                hKSpellDataL = new HKSpell_5199(hKSpellDataBase, _spriteL);
                break;
            case 5200:
                hKSpellDataL = new HKSpell_5200(hKSpellDataBase, _spriteL);
                break;
            case 5209:
                hKSpellDataL = new HKSpell_5209(hKSpellDataBase, _spriteL);
                break;
            case 1039:
                hKSpellDataL = new HKSpell_1039(hKSpellDataBase, _spriteL);
                break;
            case 1040:
                hKSpellDataL = new HKSpell_1040(hKSpellDataBase, _spriteL);
                break;
            case 1041:
                hKSpellDataL = new HKSpell_1041(hKSpellDataBase, _spriteL);
                break;
            case 1042:
                hKSpellDataL = new HKSpell_1042(hKSpellDataBase, _spriteL);
                break;
            case 5211:
                hKSpellDataL = new HKSpell_5211(hKSpellDataBase, _spriteL);
                break;
            case 5212:
                hKSpellDataL = new HKSpell_5212(hKSpellDataBase, _spriteL);
                break;
            case 5214:
                hKSpellDataL = new HKSpell_5214(hKSpellDataBase, _spriteL);
                break;
            case 5151:
                hKSpellDataL = new HKSpell_5151(hKSpellDataBase, _spriteL);
                break;
            case 5153:
                hKSpellDataL = new HKSpell_5153(hKSpellDataBase, _spriteL);
                break;
            case 5217:
                hKSpellDataL = new HKSpell_5217(hKSpellDataBase, _spriteL);
                break;
            case 5218:
                hKSpellDataL = new HKSpell_5218(hKSpellDataBase, _spriteL);
                break;
            case 5220:
                hKSpellDataL = new HKSpell_5220(hKSpellDataBase, _spriteL);
                break;
            case 5905:
                hKSpellDataL = new HKSpell_5905(hKSpellDataBase, _spriteL);
                break;
            case 5906:
                hKSpellDataL = new HKSpell_5906(hKSpellDataBase, _spriteL);
                break;
            case 5907:
                hKSpellDataL = new HKSpell_5907(hKSpellDataBase, _spriteL);
                break;
            case 5908:
                hKSpellDataL = new HKSpell_5908(hKSpellDataBase, _spriteL);
                break;
            case 6003:
                hKSpellDataL = new HKSpell_6003(hKSpellDataBase, _spriteL);
                break;
            case 6004:
                hKSpellDataL = new HKSpell_6004(hKSpellDataBase, _spriteL);
                break;
            case 6005:
                hKSpellDataL = new HKSpell_6005(hKSpellDataBase, _spriteL);
                break;
            case 6015:
                hKSpellDataL = new HKSpell_6015(hKSpellDataBase, _spriteL);
                break;
            case 6016:
                hKSpellDataL = new HKSpell_6016(hKSpellDataBase, _spriteL);
                break;
            case 6017:
                hKSpellDataL = new HKSpell_6017(hKSpellDataBase, _spriteL);
                break;
            case 6018:
                hKSpellDataL = new HKSpell_6018(hKSpellDataBase, _spriteL);
                break;
            case 6020:
                hKSpellDataL = new HKSpell_6020(hKSpellDataBase, _spriteL);
                break;
            case 6022:
                hKSpellDataL = new HKSpell_6022(hKSpellDataBase, _spriteL);
                break;
            case 7002:
                hKSpellDataL = new HKSpell_7002(hKSpellDataBase, _spriteL);
                break;
            case 7003:
                hKSpellDataL = new HKSpell_7003(hKSpellDataBase, _spriteL);
                break;
            case 7004:
                hKSpellDataL = new HKSpell_7004(hKSpellDataBase, _spriteL);
                break;
            case 7013:
                hKSpellDataL = new HKSpell_7013(hKSpellDataBase, _spriteL);
                break;
            case 7005:
                hKSpellDataL = new HKSpell_7005(hKSpellDataBase, _spriteL);
                break;
            case 7006:
                hKSpellDataL = new HKSpell_7006(hKSpellDataBase, _spriteL);
                break;
            case 7007:
                hKSpellDataL = new HKSpell_7007(hKSpellDataBase, _spriteL);
                break;
            case 7008:
                hKSpellDataL = new HKSpell_7008(hKSpellDataBase, _spriteL);
                break;
            case 6007:
                hKSpellDataL = new HKSpell_6007(hKSpellDataBase, _spriteL);
                break;
            case 6008:
                hKSpellDataL = new HKSpell_6008(hKSpellDataBase, _spriteL);
                break;
            case 6009:
                hKSpellDataL = new HKSpell_6009(hKSpellDataBase, _spriteL);
                break;
            case 6010:
                hKSpellDataL = new HKSpell_6010(hKSpellDataBase, _spriteL);
                break;
            case 6012:
                hKSpellDataL = new HKSpell_6012(hKSpellDataBase, _spriteL);
                break;
            case 6013:
                hKSpellDataL = new HKSpell_6013(hKSpellDataBase, _spriteL);
                break;
            case 6024:
                hKSpellDataL = new HKSpell_6024(hKSpellDataBase, _spriteL);
                break;
            case 6025:
                hKSpellDataL = new HKSpell_6025(hKSpellDataBase, _spriteL);
                break;
            case 6028:
                hKSpellDataL = new HKSpell_6028(hKSpellDataBase, _spriteL);
                break;
            case 6029:
                hKSpellDataL = new HKSpell_6029(hKSpellDataBase, _spriteL);
                break;
            case 7012:
                hKSpellDataL = new HKSpell_7012(hKSpellDataBase, _spriteL);
                break;
            case 7019:
                hKSpellDataL = new HKSpell_7019(hKSpellDataBase, _spriteL);
                break;
            case 5233:
                hKSpellDataL = new HKSpell_5233(hKSpellDataBase, _spriteL);
                break;
            case 5229:
                hKSpellDataL = new HKSpell_5229(hKSpellDataBase, _spriteL);
                break;
            case 5225:
                hKSpellDataL = new HKSpell_5225(hKSpellDataBase, _spriteL);
                break;
            case 5226:
                hKSpellDataL = new HKSpell_5226(hKSpellDataBase, _spriteL);
                break;
            // Default case: skills with no special behaviour still get a working base skill object
            // built from the same data.
            default:
                hKSpellDataL = new HKSpellDataL(hKSpellDataBase, _spriteL);
                break;
        }
        return hKSpellDataL;
    }

    
}
