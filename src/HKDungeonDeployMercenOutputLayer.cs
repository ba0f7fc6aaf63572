/*
 * Shows how much coin output per hour a newly deployed mercenary adds. The mercenary's share is
 * four times the output1 of the table row chosen by its power value. The previous rate is the
 * current coin-box and mercenary rates minus that share. After a short delay the added amount
 * slides into place and fades in.
 */
using UnityEngine;

public class HKDungeonDeployMercenOutputLayer : MonoBehaviour
{

	public UIButton m_closeLayerButton;
	public UILabel m_titleLabel1;
	public UILabel m_titleLabel2;
	public UILabel m_oldOutoutCoutLabel;
	public UILabel m_addOutputLabel;

	
	
	void Start ()
	{
		
		EventDelegate.Add (m_closeLayerButton.onClick, CloseLayer);
	}
	//关闭变化层
	void CloseLayer ()
	{
		// Closing is ignored while the added-output label is disabled.
		if (!m_addOutputLabel.enabled) {
		
			return;
		}
		gameObject.SetActive (false);
	
	}
	//初始化变化层
	public void InitWithLayer (HKDungeonModelBaseData _modelBaseData)
	{
		int[] coinOutPer = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance ().GetCoinBoxOutputPer ();
		int[] mercenOutPer = HKSingletonMonoBehaviour<HKDungeonNetData>.GetInstance ().GetMercenOutputPer ();
		int tij = 0;
		HKMercenBaseData data = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance ().GetMercenBaseDataById (_modelBaseData.m_modelId);
		if (data != null) {
		
			m_titleLabel1.text = string.Format ("[C7E8EF][2FDCD6]{0}[-]佣兵上阵,金币产出速度大幅提升[-]", data.model.m_name_i18n);
			m_titleLabel2.text = "[C7E8EF]金币产出效率：[-]";
			Table_DungeonMercenOutput output = HKSingletonMonoBehaviour<HKDungeonMercenOutputModelManager>.GetInstance ().GetOutput (data.PowerValue);
			if (output != null) {
				// For example, output1 of 250 gives a shown gain of 1000 per hour; with no
				// mercenary or no table row the gain stays 0.
				tij = output.output1 * 4;
			}
		
		}
		
	
		// With coin-box rate 3000, mercenary rate 2000 and gain 1000, the old rate shows 4000 per
		// hour, followed by +1000.
		int oldOutput = coinOutPer [0] + mercenOutPer [0] - tij;
		m_oldOutoutCoutLabel.text = string.Format ("[C7E8EF]{0}[-]", HKNumberUtil.ItemValueFormat (oldOutput) + "/小时   +");
		m_addOutputLabel.text = string.Format ("[2FDCD6]{0}[-]", HKNumberUtil.ItemValueFormat (tij) + "/小时");
		// The label is reset off to the side and fully transparent on every call, so the animation
		// replays each time the layer opens.
		m_addOutputLabel.transform.localPosition = new Vector3 (350f, -100f, 0f);
		m_addOutputLabel.GetComponent<UIWidget> ().alpha = 0f;
		// After 0.2 s the label moves to x 151 and fades to full opacity, both over 0.1 s.
		HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance ().DelayExecute (0.2f, () => {
			TweenPosition.Begin (m_addOutputLabel.gameObject, 0.1f, new Vector3 (151f, -100f, 0f));
			TweenAlpha.Begin (m_addOutputLabel.gameObject, 0.1f, 1);
		});
		
	}
	
	
	
}
