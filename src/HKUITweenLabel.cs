/*
 * NGUI tweener that changes the font size of the UILabel on the same object, interpolating
 * linearly between from and to by the factor UITweener supplies.
 */
using UnityEngine;

/// <summary>
/// Tweens a label's font size.
/// </summary>

public class HKUITweenLabel : UITweener {
	public int from;
	public int to = 1;
	
	UILabel mlabel;
	
	/// <summary>
	/// Looked up once and cached after the first access.
	/// </summary>
	public UILabel cachedUiLabel { get { if (mlabel == null) mlabel = transform.GetComponent<UILabel>(); return mlabel; } }
	
	protected override void OnUpdate (float factor, bool isFinished)
	{
		// Without a label the tweener disables itself instead of failing every frame.
		if(cachedUiLabel == null){
			this.enabled = false;
			return;
		}
		if (cachedUiLabel != null)
		{
			// The cast truncates. For example, from 20 to 30 at factor 0.55 gives 9 + 16.5 = 25.5,
			// which becomes 25.
			cachedUiLabel.fontSize = (int)(from * (1f - factor) + to * factor);
		}
	}
	
	/// <summary>
	/// Editor context-menu commands that copy between the label's font size and the from/to fields.
	/// </summary>
	[ContextMenu("Set 'From' to current value")]
	public override void SetStartToCurrentValue () { from = cachedUiLabel.fontSize;}
	[ContextMenu("Set 'To' to current value")]
	public override void SetEndToCurrentValue () { to = cachedUiLabel.fontSize; }
	
	[ContextMenu("Assume value of 'From'")]
	void SetCurrentValueToStart () { cachedUiLabel.fontSize = from; }
	[ContextMenu("Assume value of 'To'")]
	void SetCurrentValueToEnd () { cachedUiLabel.fontSize = to; }
}
