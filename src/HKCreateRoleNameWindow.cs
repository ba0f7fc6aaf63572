/// <summary>
/// Shows a role name for character creation: opening the window fills the label with a random name
/// picked by the current creation state, and the random button regenerates it. The create button
/// checks every character of the label text, shows a tip and stops if any fails, and otherwise
/// opens a waiting window and sends a create-role request with the name, the state as a byte and a
/// model id.
/// </summary>
public class HKCreateRoleNameWindow  : HKUIWindowBase {
	#region private

	public UIButton m_randomButton;

	public UIButton m_createRoleButton;

	public UILabel m_randomName;
	#endregion

	#region Mono回调

	void Start()
	{
		EventDelegate.Add(m_randomButton.onClick, new EventDelegate.Callback(this.RandomName));
		EventDelegate.Add(m_createRoleButton.onClick, new EventDelegate.Callback(this.CreateRole));
	}

	#endregion

	#region 继承方法或接口实现
	public override void OnOpen()
	{
        this.RandomName();
    }

    private void RandomName() {
        HKSpriteDefine.HKPlayerState state = HKApplicationEvent.createState;
        string randomName = string.Empty;
        // States other than these three leave the name empty, which clears the label.
        switch (state) {
            case HKSpriteDefine.HKPlayerState.Human:
                randomName = HKSingletonMonoBehaviour<RandomHeroNameManager>.GetInstance().getBoyName();
                break;
            case HKSpriteDefine.HKPlayerState.Assassin:
                randomName = HKSingletonMonoBehaviour<RandomHeroNameManager>.GetInstance().getGrilName();
                break;
            case HKSpriteDefine.HKPlayerState.MoWu:
                randomName = HKSingletonMonoBehaviour<RandomHeroNameManager>.GetInstance().getBoyName();
                break;
        }
        this.m_randomName.text = randomName;
    }

    private bool IsRightChar() {
        string roleName = this.m_randomName.text;
        foreach(var chi in roleName) {
            // Each character is tested on its own: it passes if it matches this range or its code
            // is from 20 to 126 inclusive, so 'A' (65) passes.
            var isChinese = System.Text.RegularExpressions.Regex.IsMatch(chi.ToString(), "[\u4e00-\u9fbb]+$");
            var isOtherLan = false;
            int c = chi;
            if (!isChinese) {
                if (20 <= c && c <= 126) {
                    isOtherLan = true;
                }
            }
            if (!isChinese && !isOtherLan) {
                // One failing character rejects the whole name; an empty name passes.
                return false;
            }
        }
        return true;
    }

	public override void OnClose()
	{
	}

    private void CreateRole() {
        var isCorrectChar = IsRightChar();
        if (isCorrectChar == false) {
            HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance().sendRoleMsg("角色名称包含不合法的符号", false);
            return;
        }
        // Model id is 0 for Assassin and 1 for every other state.
        byte modelId = 1;
        if (HKApplicationEvent.createState == HKSpriteDefine.HKPlayerState.Assassin) {
            modelId = 0;
        }
        HKSingletonMonoBehaviour<HKWaittingWindowTools>.GetInstance().openWaittingWindow(string.Empty);
        HKRequestManager.getInstance().reqCreateRole(this.m_randomName.text, (byte)HKApplicationEvent.createState, modelId);
    }
	#endregion

}
