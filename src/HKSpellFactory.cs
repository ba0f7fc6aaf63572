/*
 * Turns a spell id and the sprite casting it into a spell logic object. On first use,
 * CreateSepllDataL runs init, which marks the factory ready and builds an HKHotFixItem from a
 * fixed name, this type and this instance. It then fetches the spell's base data from one of two
 * singleton managers, chosen by whether the sprite is an HKMercenL. That data and the sprite go to
 * a subclass picked by id, or to plain HKSpellDataL when no case matches. Each successful call
 * builds a new object.
 */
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
	/// Null until init runs; each call to init replaces it with a new HKHotFixItem.
	/// </summary>
	public HKHotFixItem hotFixItem = null;

	/// <summary>
	/// Can be called directly, and CreateSepllDataL calls it on its first use, so the hot-fix item
	/// exists before any spell object is built.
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
		// The first call runs init before any argument check, even when the id or sprite is then
		// rejected.
		if (!isInitScript)
		{
			init();
		}
		
        // An id of -1 is rejected before any lookup, so no manager is touched and null is
        // returned.
        if (_spellId == -1)
        {
            return null;
        }
        // A null sprite also yields null, so callers must check the result before using it.
        if (null == _spriteL)
        {
            return null;
        }
        HKSpellDataL spellDataL = null;
        HKSpellDataBase spellDataBase = null;

        // The as cast gives null for any sprite that is not an HKMercenL or a subtype of it, so
        // only those sprites take the level-aware path.
        if (null != _spriteL as HKMercenL)
        {
            // Mercenary data is looked up by both id and level: id 1004 at level 3 asks for that
            // spell's level-3 model.
            spellDataBase = HKSingletonMonoBehaviour<HKMercenSpellManager>.GetInstance().GetMercenSpellModel(_spellId, _level);
        }
        else
        {
            // Every other sprite is looked up by id alone, and _level is not used on this path, so
            // a level of 3 gives the same data as a level of 1.
            spellDataBase = HKSingletonMonoBehaviour<HKSpellDataManager>.GetInstance().GetSpellDataById(_spellId);
        }

        // Without base data no spell object is built, even for ids that have a case below.
        if (spellDataBase == null)
        {
            return null;
        }
        // Each case differs only in the subclass it constructs, and every one gets the same base
        // data and sprite. Cases match by exact value, not by order, so the list is unsorted. A
        // new spell class needs its own case here, and a repeated case label stops the build.
        switch (_spellId)
        {
            // Example: a hero casting 1004 gets base data from HKSpellDataManager and, if that
            // data is found, an HKSpell_1004 wrapping it.
            case 1004:
                spellDataL = new HKSpell_1004(spellDataBase, _spriteL);
                break;
            case 1703:
                spellDataL = new HKSpell_1703(spellDataBase, _spriteL);
                break;
            case 5009:
                spellDataL = new HKSpell_5009(spellDataBase, _spriteL);
                break;
            case 5011:
                spellDataL = new HKSpell_5011(spellDataBase, _spriteL);
                break;
            case 5012:
                spellDataL = new HKSpell_5012(spellDataBase, _spriteL);
                break;
            case 5020:
                spellDataL = new HKSpell_5020(spellDataBase, _spriteL);
                break;
            case 1201:
                spellDataL = new HKSpell_1201(spellDataBase, _spriteL);
                break;
            case 5025:
                spellDataL = new HKSpell_5025(spellDataBase, _spriteL);
                break;
            case 5026:
                spellDataL = new HKSpell_5026(spellDataBase, _spriteL);
                break;
            case 1601:
                spellDataL = new HKSpell_1601(spellDataBase, _spriteL);
                break;
            case 5010:
                spellDataL = new HKSpell_5010(spellDataBase, _spriteL);
                break;
            case 5032:
                spellDataL = new HKSpell_5032(spellDataBase, _spriteL);
                break;
            case 5036:
                spellDataL = new HKSpell_5036(spellDataBase, _spriteL);
                break;
            case 5037:
                spellDataL = new HKSpell_5037(spellDataBase, _spriteL);
                break;
            case 5048:
                spellDataL = new HKSpell_5048(spellDataBase, _spriteL);
                break;
            case 5050:
                spellDataL = new HKSpell_5050(spellDataBase, _spriteL);
                break;
            case 5049:
                spellDataL = new HKSpell_5049(spellDataBase, _spriteL);
                break;
            case 5053:
                spellDataL = new HKSpell_5053(spellDataBase, _spriteL);
                break;
            case 5054:
                spellDataL = new HKSpell_5054(spellDataBase, _spriteL);
                break;
            case 5060:
                spellDataL = new HKSpell_5060(spellDataBase, _spriteL);
                break;
            case 5071:
                spellDataL = new HKSpell_5071(spellDataBase, _spriteL);
                break;
            case 5074:
                spellDataL = new HKSpell_5074(spellDataBase, _spriteL);
                break;
            case 5055:
                spellDataL = new HKSpell_5055(spellDataBase, _spriteL);
                break;
            case 5070:
                spellDataL = new HKSpell_5070(spellDataBase, _spriteL);
                break;
            case 5041:
                spellDataL = new HKSpell_5041(spellDataBase, _spriteL);
                break;
            case 5045:
                spellDataL = new HKSpell_5045(spellDataBase, _spriteL);
                break;
            case 5059:
                spellDataL = new HKSpell_5059(spellDataBase, _spriteL);
                break;
            case 5075:
                spellDataL = new HKSpell_5075(spellDataBase, _spriteL);
                break;
            case 5077:
                spellDataL = new HKSpell_5077(spellDataBase, _spriteL);
                break;
            case 5078:
                spellDataL = new HKSpell_5078(spellDataBase, _spriteL);
                break;
            case 1015:
                spellDataL = new HKSpell_1015(spellDataBase, _spriteL);
                break;
            case 1502:
                spellDataL = new HKSpell_1502(spellDataBase, _spriteL);
                break;
            case 5044:
                spellDataL = new HKSpell_5044(spellDataBase, _spriteL);
                break;
            case 5083:
                spellDataL = new HKSpell_5083(spellDataBase, _spriteL);
                break;
            case 5087:
                spellDataL = new HKSpell_5087(spellDataBase, _spriteL);
                break;
            case 5090:
                spellDataL = new HKSpell_5090(spellDataBase, _spriteL);
                break;
            case 5093:
                spellDataL = new HKSpell_5093(spellDataBase, _spriteL);
                break;
            case 5096:
                spellDataL = new HKSpell_5096(spellDataBase, _spriteL);
                break;
            case 5098:
                spellDataL = new HKSpell_5098(spellDataBase, _spriteL);
                break;
            case 5100:
                spellDataL = new HKSpell_5100(spellDataBase, _spriteL);
                break;
            case 5101:
                spellDataL = new HKSpell_5101(spellDataBase, _spriteL);
                break;
            case 5102:
                spellDataL = new HKSpell_5102(spellDataBase, _spriteL);
                break;
            case 5104:
                spellDataL = new HKSpell_5104(spellDataBase, _spriteL);
                break;
            case 5106:
                spellDataL = new HKSpell_5106(spellDataBase, _spriteL);
                break;
            case 5109:
                spellDataL = new HKSpell_5109(spellDataBase, _spriteL);
                break;
            case 5110:
                spellDataL = new HKSpell_5110(spellDataBase, _spriteL);
                break;
            case 5111:
                spellDataL = new HKSpell_5111(spellDataBase, _spriteL);
                break;
            case 5115:
                spellDataL = new HKSpell_5115(spellDataBase, _spriteL);
                break;
            case 5117:
                spellDataL = new HKSpell_5117(spellDataBase, _spriteL);
                break;
            case 5118:
                spellDataL = new HKSpell_5118(spellDataBase, _spriteL);
                break;
            case 1101:
                spellDataL = new HKSpell_1101(spellDataBase, _spriteL);
                break;
            case 1104:
                spellDataL = new HKSpell_1104(spellDataBase, _spriteL);
                break;
            case 1504:
                spellDataL = new HKSpell_1504(spellDataBase, _spriteL);
                break;
            case 1303:
                spellDataL = new HKSpell_1303(spellDataBase, _spriteL);
                break;
            case 1103:
                spellDataL = new HKSpell_1103(spellDataBase, _spriteL);
                break;
            case 1503:
                spellDataL = new HKSpell_1503(spellDataBase, _spriteL);
                break;
            case 1102:
                spellDataL = new HKSpell_1102(spellDataBase, _spriteL);
                break;
            case 1302:
                spellDataL = new HKSpell_1302(spellDataBase, _spriteL);
                break;
            case 1202:
                spellDataL = new HKSpell_1202(spellDataBase, _spriteL);
                break;
            case 1203:
                spellDataL = new HKSpell_1203(spellDataBase, _spriteL);
                break;
            case 2008:
                spellDataL = new HKSpell_2008(spellDataBase, _spriteL);
                break;
            case 2010:
                spellDataL = new HKSpell_2010(spellDataBase, _spriteL);
                break;
            case 2011:
                spellDataL = new HKSpell_2011(spellDataBase, _spriteL);
                break;
            case 2006:
                spellDataL = new HKSpell_2006(spellDataBase, _spriteL);
                break;
            case 2017:
                spellDataL = new HKSpell_2017(spellDataBase, _spriteL);
                break;
            case 2009:
                spellDataL = new HKSpell_2009(spellDataBase, _spriteL);
                break;
            case 2005:
                spellDataL = new HKSpell_2005(spellDataBase, _spriteL);
                break;
            case 2019:
                spellDataL = new HKSpell_2019(spellDataBase, _spriteL);
                break;
            case 2014:
                spellDataL = new HKSpell_2014(spellDataBase, _spriteL);
                break;
            case 2016:
                spellDataL = new HKSpell_2016(spellDataBase, _spriteL);
                break;
            case 2013:
                spellDataL = new HKSpell_2013(spellDataBase, _spriteL);
                break;
            case 5902:
                spellDataL = new HKSpell_5902(spellDataBase, _spriteL);
                break;
            case 5901:
                spellDataL = new HKSpell_5901(spellDataBase, _spriteL);
                break;
            case 2015:
                spellDataL = new HKSpell_2015(spellDataBase, _spriteL);
                break;
            case 2007:
                spellDataL = new HKSpell_2007(spellDataBase, _spriteL);
                break;
            case 5123:
                spellDataL = new HKSpell_5123(spellDataBase, _spriteL);
                break;
            case 5127:
                spellDataL = new HKSpell_5127(spellDataBase, _spriteL);
                break;
            case 5128:
                spellDataL = new HKSpell_5128(spellDataBase, _spriteL);
                break;
            case 5129:
                spellDataL = new HKSpell_5129(spellDataBase, _spriteL);
                break;
            case 5130:
                spellDataL = new HKSpell_5130(spellDataBase, _spriteL);
                break;
            case 5132:
                spellDataL = new HKSpell_5132(spellDataBase, _spriteL);
                break;
            case 5135:
                spellDataL = new HKSpell_5135(spellDataBase, _spriteL);
                break;
            case 5088:
                spellDataL = new HKSpell_5088(spellDataBase, _spriteL);
                break;
            case 5136:
                spellDataL = new HKSpell_5136(spellDataBase, _spriteL);
                break;
            case 5138:
                spellDataL = new HKSpell_5138(spellDataBase, _spriteL);
                break;
            case 5139:
                spellDataL = new HKSpell_5139(spellDataBase, _spriteL);
                break;
            case 5140:
                spellDataL = new HKSpell_5140(spellDataBase, _spriteL);
                break;
            case 5144:
                spellDataL = new HKSpell_5144(spellDataBase, _spriteL);
                break;
            case 2020:
                spellDataL = new HKSpell_2020(spellDataBase, _spriteL);
                break;
            case 1014:
                spellDataL = new HKSpell_1014(spellDataBase, _spriteL);
                break;
            case 1018:
                spellDataL = new HKSpell_1018(spellDataBase, _spriteL);
                break;
            case 1005:
                spellDataL = new HKSpell_1005(spellDataBase, _spriteL);
                break;
            case 5141:
                spellDataL = new HKSpell_5141(spellDataBase, _spriteL);
                break;
            case 5015:
                spellDataL = new HKSpell_5015(spellDataBase, _spriteL);
                break;
            // Ids 5201 to 5208 each get their own class; 5209 is listed further down, and the
            // position of a case has no effect on which one is chosen.
            case 5201:
                spellDataL = new HKSpell_5201(spellDataBase, _spriteL);
                break;
            case 5202:
                spellDataL = new HKSpell_5202(spellDataBase, _spriteL);
                break;
            case 5203:
                spellDataL = new HKSpell_5203(spellDataBase, _spriteL);
                break;
            case 5204:
                spellDataL = new HKSpell_5204(spellDataBase, _spriteL);
                break;
            case 5205:
                spellDataL = new HKSpell_5205(spellDataBase, _spriteL);
                break;
            case 5206:
                spellDataL = new HKSpell_5206(spellDataBase, _spriteL);
                break;
            case 5207:
                spellDataL = new HKSpell_5207(spellDataBase, _spriteL);
                break;
            case 5208:
                spellDataL = new HKSpell_5208(spellDataBase, _spriteL);
                break;
            // The class for 5158 is spelled HkSpell_5158, with a lowercase k, so searches for this
            // type must use that spelling.
            case 5158:
                spellDataL = new HkSpell_5158(spellDataBase, _spriteL);
                break;
            case 1027:
                spellDataL = new HKSpell_1027(spellDataBase, _spriteL);
                break;
            case 1024:
                spellDataL = new HKSpell_1024(spellDataBase, _spriteL);
                break;
            case 5162:
                spellDataL = new HKSpell_5162(spellDataBase, _spriteL);
                break;
            // HkSpell_5168 also uses the lowercase-k spelling.
            case 5168:
                spellDataL = new HkSpell_5168(spellDataBase, _spriteL);
                break;
            case 1026:
                spellDataL = new HKSpell_1026(spellDataBase, _spriteL);
                break;
            case 1031:
                spellDataL = new HKSpell_1031(spellDataBase, _spriteL);
                break;
            case 1032:
                spellDataL = new HKSpell_1032(spellDataBase, _spriteL);
                break;
            case 1033:
                spellDataL = new HKSpell_1033(spellDataBase, _spriteL);
                break;
            case 1034:
                spellDataL = new HKSpell_1034(spellDataBase, _spriteL);
                break;
            case 1047:
                spellDataL = new HKSpell_1047(spellDataBase, _spriteL);
                break;
            case 1049:
                spellDataL = new HKSpell_1049(spellDataBase, _spriteL);
                break;
            case 1050:
                spellDataL = new HKSpell_1050(spellDataBase, _spriteL);
                break;
            case 5068:
                spellDataL = new HKSpell_5068(spellDataBase, _spriteL);
                break;
            case 5147:
                spellDataL = new HKSpell_5147(spellDataBase, _spriteL);
                break;
            case 5156:
                spellDataL = new HKSpell_5156(spellDataBase, _spriteL);
                break;
            case 5157:
                spellDataL = new HKSpell_5157(spellDataBase, _spriteL);
                break;
            case 5169:
                spellDataL = new HKSpell_5169(spellDataBase, _spriteL);
                break;
            // Ids 3001 to 3015 are listed one by one except 3014, which has no case and so takes
            // the default type.
            case 3001:
                spellDataL = new HKSpell_3001(spellDataBase, _spriteL);
                break;
            case 3002:
                spellDataL = new HKSpell_3002(spellDataBase, _spriteL);
                break;
            case 3003:
                spellDataL = new HKSpell_3003(spellDataBase, _spriteL);
                break;
            case 3004:
                spellDataL = new HKSpell_3004(spellDataBase, _spriteL);
                break;
            case 3005:
                spellDataL = new HKSpell_3005(spellDataBase, _spriteL);
                break;
            case 3006:
                spellDataL = new HKSpell_3006(spellDataBase, _spriteL);
                break;
            case 3007:
                spellDataL = new HKSpell_3007(spellDataBase, _spriteL);
                break;
            case 3008:
                spellDataL = new HKSpell_3008(spellDataBase, _spriteL);
                break;
            case 3009:
                spellDataL = new HKSpell_3009(spellDataBase, _spriteL);
                break;
            case 3010:
                spellDataL = new HKSpell_3010(spellDataBase, _spriteL);
                break;
            case 3011:
                spellDataL = new HKSpell_3011(spellDataBase, _spriteL);
                break;
            case 3012:
                spellDataL = new HKSpell_3012(spellDataBase, _spriteL);
                break;
            case 3013:
                spellDataL = new HKSpell_3013(spellDataBase, _spriteL);
                break;
            case 3015:
                spellDataL = new HKSpell_3015(spellDataBase, _spriteL);
                break;
            case 5171:
                spellDataL = new HKSpell_5171(spellDataBase, _spriteL);
                break;
            case 5174:
                spellDataL = new HKSpell_5174(spellDataBase, _spriteL);
                break;
            case 5175:
                spellDataL = new HKSpell_5175(spellDataBase, _spriteL);
                break;
            case 5176:
                spellDataL = new HKSpell_5176(spellDataBase, _spriteL);
                break;
            case 5184:
                spellDataL = new HKSpell_5184(spellDataBase, _spriteL);
                break;
            case 5186:
                spellDataL = new HKSpell_5186(spellDataBase, _spriteL);
                break;
            case 5188:
                spellDataL = new HKSpell_5188(spellDataBase, _spriteL);
                break;
            case 5192:
                spellDataL = new HKSpell_5192(spellDataBase, _spriteL);
                break;
            case 5195:
                spellDataL = new HKSpell_5195(spellDataBase, _spriteL);
                break;
            case 5196:
                spellDataL = new HKSpell_5196(spellDataBase, _spriteL);
                break;
            case 5198:
                spellDataL = new HKSpell_5198(spellDataBase, _spriteL);
                break;
            case 5199:
                spellDataL = new HKSpell_5199(spellDataBase, _spriteL);
                break;
            case 5200:
                spellDataL = new HKSpell_5200(spellDataBase, _spriteL);
                break;
            case 5209:
                spellDataL = new HKSpell_5209(spellDataBase, _spriteL);
                break;
            case 1039:
                spellDataL = new HKSpell_1039(spellDataBase, _spriteL);
                break;
            case 1040:
                spellDataL = new HKSpell_1040(spellDataBase, _spriteL);
                break;
            case 1041:
                spellDataL = new HKSpell_1041(spellDataBase, _spriteL);
                break;
            case 1042:
                spellDataL = new HKSpell_1042(spellDataBase, _spriteL);
                break;
            case 5211:
                spellDataL = new HKSpell_5211(spellDataBase, _spriteL);
                break;
            case 5212:
                spellDataL = new HKSpell_5212(spellDataBase, _spriteL);
                break;
            case 5214:
                spellDataL = new HKSpell_5214(spellDataBase, _spriteL);
                break;
            case 5151:
                spellDataL = new HKSpell_5151(spellDataBase, _spriteL);
                break;
            case 5153:
                spellDataL = new HKSpell_5153(spellDataBase, _spriteL);
                break;
            case 5217:
                spellDataL = new HKSpell_5217(spellDataBase, _spriteL);
                break;
            case 5218:
                spellDataL = new HKSpell_5218(spellDataBase, _spriteL);
                break;
            case 5220:
                spellDataL = new HKSpell_5220(spellDataBase, _spriteL);
                break;
            case 5905:
                spellDataL = new HKSpell_5905(spellDataBase, _spriteL);
                break;
            case 5906:
                spellDataL = new HKSpell_5906(spellDataBase, _spriteL);
                break;
            case 5907:
                spellDataL = new HKSpell_5907(spellDataBase, _spriteL);
                break;
            case 5908:
                spellDataL = new HKSpell_5908(spellDataBase, _spriteL);
                break;
            case 6003:
                spellDataL = new HKSpell_6003(spellDataBase, _spriteL);
                break;
            case 6004:
                spellDataL = new HKSpell_6004(spellDataBase, _spriteL);
                break;
            case 6005:
                spellDataL = new HKSpell_6005(spellDataBase, _spriteL);
                break;
            case 6015:
                spellDataL = new HKSpell_6015(spellDataBase, _spriteL);
                break;
            case 6016:
                spellDataL = new HKSpell_6016(spellDataBase, _spriteL);
                break;
            case 6017:
                spellDataL = new HKSpell_6017(spellDataBase, _spriteL);
                break;
            case 6018:
                spellDataL = new HKSpell_6018(spellDataBase, _spriteL);
                break;
            case 6020:
                spellDataL = new HKSpell_6020(spellDataBase, _spriteL);
                break;
            case 6022:
                spellDataL = new HKSpell_6022(spellDataBase, _spriteL);
                break;
            // Ids 7002 to 7008 all have cases, with 7013 placed among them and 7012 and 7019
            // further down; ids 7009 to 7011 take the default.
            case 7002:
                spellDataL = new HKSpell_7002(spellDataBase, _spriteL);
                break;
            case 7003:
                spellDataL = new HKSpell_7003(spellDataBase, _spriteL);
                break;
            case 7004:
                spellDataL = new HKSpell_7004(spellDataBase, _spriteL);
                break;
            case 7013:
                spellDataL = new HKSpell_7013(spellDataBase, _spriteL);
                break;
            case 7005:
                spellDataL = new HKSpell_7005(spellDataBase, _spriteL);
                break;
            case 7006:
                spellDataL = new HKSpell_7006(spellDataBase, _spriteL);
                break;
            case 7007:
                spellDataL = new HKSpell_7007(spellDataBase, _spriteL);
                break;
            case 7008:
                spellDataL = new HKSpell_7008(spellDataBase, _spriteL);
                break;
            case 6007:
                spellDataL = new HKSpell_6007(spellDataBase, _spriteL);
                break;
            case 6008:
                spellDataL = new HKSpell_6008(spellDataBase, _spriteL);
                break;
            case 6009:
                spellDataL = new HKSpell_6009(spellDataBase, _spriteL);
                break;
            case 6010:
                spellDataL = new HKSpell_6010(spellDataBase, _spriteL);
                break;
            case 6012:
                spellDataL = new HKSpell_6012(spellDataBase, _spriteL);
                break;
            case 6013:
                spellDataL = new HKSpell_6013(spellDataBase, _spriteL);
                break;
            case 6024:
                spellDataL = new HKSpell_6024(spellDataBase, _spriteL);
                break;
            case 6025:
                spellDataL = new HKSpell_6025(spellDataBase, _spriteL);
                break;
            case 6028:
                spellDataL = new HKSpell_6028(spellDataBase, _spriteL);
                break;
            case 6029:
                spellDataL = new HKSpell_6029(spellDataBase, _spriteL);
                break;
            case 7012:
                spellDataL = new HKSpell_7012(spellDataBase, _spriteL);
                break;
            case 7019:
                spellDataL = new HKSpell_7019(spellDataBase, _spriteL);
                break;
            case 5233:
                spellDataL = new HKSpell_5233(spellDataBase, _spriteL);
                break;
            case 5229:
                spellDataL = new HKSpell_5229(spellDataBase, _spriteL);
                break;
            case 5225:
                spellDataL = new HKSpell_5225(spellDataBase, _spriteL);
                break;
            case 5226:
                spellDataL = new HKSpell_5226(spellDataBase, _spriteL);
                break;
            // Any id that has base data but no case here, such as 3014, gets the generic
            // HKSpellDataL built from the same data and sprite.
            default:
                spellDataL = new HKSpellDataL(spellDataBase, _spriteL);
                break;
        }
        // This line is reached only after base data was found, and every branch assigns a new
        // object, so the result here is never null.
        return spellDataL;
    }

    
}
