/// <summary>
/// Room ids numbered 1 to 4 and a three-step match state.
/// </summary>
public class HKHuntKillDefine
{
    public enum HuntKillRoom
    {
        A = 1,
        B = 2,
        C = 3,
        D = 4
    }
    public enum HuntKillMatchState
    {
        None,
        Matching,
        MatchSuccess
    }
}
