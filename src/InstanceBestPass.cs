/// <summary>
/// Holds one best-pass record. GetPassTimeStr formats a count of seconds into zero-padded minutes
/// and seconds in m_passTimeStr, for example 125 gives "02:05" and 6000 gives "100:00". ShowStr
/// wraps the player name, the league name in brackets when present, and that time in bracketed
/// colour codes, so GetPassTimeStr must run first.
/// </summary>
public class InstanceBestPass
{
    public string m_leagueName;

    public string m_playerName;

    public string m_passTimeStr;

    public int m_leagueId;

    public int m_instanceId;

    public void GetPassTimeStr(int _passTime)
    {
        int minutes = _passTime / 60;
        int seconds = _passTime % 60;
        string minutesText = ((minutes < 10) ? ("0" + minutes) : minutes.ToString());
        string secondsText = ((seconds < 10) ? ("0" + seconds) : seconds.ToString());
        this.m_passTimeStr = minutesText + ":" + secondsText;
    }

    public string ShowStr()
    {
        string result;
        if (string.IsNullOrEmpty(this.m_leagueName))
        {
            result = string.Format("[C7E8EF]{0}  [2FDCD6]{1}[-][-]", this.m_playerName, this.m_passTimeStr);
        }
        else
        {
            result = string.Format("[C7E8EF]{0}【{1}】 [2FDCD6]{2}[-][-]", this.m_playerName, this.m_leagueName, this.m_passTimeStr);
        }
        return result;
    }
}
