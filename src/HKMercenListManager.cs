/*
 * Holds the list window's shared state: the mode it was opened from (comeFrome) and the
 * mercenaries currently selected. It also decides whether a mercenary should show a tip, which
 * only happens in DETAIL_INFO mode.
 */
using System.Collections.Generic;





public class HKMercenListManager : HKSingletonMonoBehaviour<HKMercenListManager>
{
	public int comeFrome = (int)HKMercenEnum.ComeFrom.DETAIL_INFO;
	public List<HKMercenBaseData> selectedItemList = new List<HKMercenBaseData>();

	public bool IsSingleMercenItemTips(HKMercenBaseData _baseData)
	{
		if (comeFrome != (int)HKMercenEnum.ComeFrom.DETAIL_INFO)
		{
			return false;
		}
		List<HKMercenBaseData> _list = HKMercenNetData.GetInstance().GetTunShiMercenList();
		return IsMercenShowTips(_baseData, comeFrome, _list);
	}
	/// <summary>
	/// Checks run in a fixed order and stop at the first one that passes: the unread flag, then
	/// each HKCityMainManager check, then each of the first spellCount entries of spellData as a
	/// (key, value) pair. False means no check passed.
	/// </summary>
	public bool IsMercenShowTips(HKMercenBaseData _currData, int _comeFrome, List<HKMercenBaseData> _list)
	{
		if (_comeFrome != (int)HKMercenEnum.ComeFrom.DETAIL_INFO)
		{
			return false;
		}
		if (_currData.unread)
		{
			return true;
		}
		if (HKCityMainManager.GetInstance().MercenTunshiTips(_list, _currData, false))
		{
			return true;
		}
		if (HKCityMainManager.GetInstance().MercenResonanceTips(_currData, false))
		{
			return true;
		}
		if (HKCityMainManager.GetInstance().MercenGoFigthTips(_currData))
		{
			return true;
		}
		if (HKCityMainManager.GetInstance().VerifyMercenHalo(_currData, false))
		{
			return true;
		}
		if (HKCityMainManager.GetInstance().VerifyMercenGetHalo(_currData, false))
		{
			return true;
		}
		if (HKCityMainManager.GetInstance().MercenJinjieTips(_currData, false))
		{
			return true;
		}
		int _len = _currData.spellCount;
		KeyValuePair<int, int> _data;
		for (int i = 0; i < _len; i++)
		{
			_data = _currData.spellData[i];
			if (HKCityMainManager.GetInstance().VerifyMercenSkill(_currData, _data.Key, _data.Value))
			{
				return true;
			}
		}
		return false;
	}
}
