/*
 * Expression button that shows an expression and its name from a ChatExpressionModel and passes
 * itself to onItemClick when clicked.
 */
using UnityEngine;

public class HKChatSmileItem : MonoBehaviour
{
	public delegate void OnItemClickDelegate(HKChatSmileItem _item);

	public UILabel smileLabel;
	public UILabel nameLabel;

	public OnItemClickDelegate onItemClick;

	private void OnClick()
	{
		if (onItemClick != null)
		{
			onItemClick(this);
		}
	}

	public void SetData(ChatExpressionModel model)
	{
		smileLabel.text = model.expression;
		nameLabel.text = model.expression_name_i18n;
	}
}
