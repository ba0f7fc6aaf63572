using UnityEngine;

/// <summary>
/// One slot in the ten-pull result grid: shows a recruited mercenary or item and plays its entry
/// and top-grade effects.
/// </summary>
public class HKMercenRecruitTenItem : MonoBehaviour {
	
	public HKMercenAndItemShow itemShow ;
	
	public ParticleSystem intoParticle;			//进入的特效
	
	public ParticleSystem sParticle;			//S级的特效

	[HideInInspector]
	public HKMercenAndItemModel currData;
	
	public void ShowDefault(bool b = true){
		itemShow.ShowDefault(b);
		sParticle.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// 设置数据
	/// </summary>
	/// <param name="_data">data.</param>
	public void SetData(HKMercenAndItemModel _data)
	{
		// The first call with false flags stops the entry effect before it is played again, so it
		// restarts when the slot is reused.
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(intoParticle , false , false);
		HKSingletonMonoBehaviour<HKUIManager>.GetInstance().PlayUIEffect(intoParticle);
		HKAudio.Play("Sound_UI_MercenSLC_02");
		currData = _data;
		itemShow.SetData( currData );
		ShowItemParticle(true);
	}
	
	/// <summary>
	/// 显示特效
	/// </summary>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
	public void ShowItemParticle(bool isShow = true){
		if(currData.type != HKMercenAndItemModel.recruityType.mercen){
			sParticle.gameObject.SetActive(false);
			return;
		}
		// The grade effect only shows for mercenaries of grade 5; items hide it and return early above.
		sParticle.gameObject.SetActive(isShow && currData.mercenBaseData.model.grade == 5);
	}
	
}
