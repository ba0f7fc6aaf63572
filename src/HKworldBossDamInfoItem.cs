/*
 * Writes the given name and damage strings into the row's two labels as they are, with no
 * formatting of their own.
 */
using UnityEngine;

/// <summary>
/// 世界BOSS伤害排行的一行：玩家名与伤害(占比)
/// </summary>
public class HKworldBossDamInfoItem : MonoBehaviour
{
    public UILabel nameLabel;
    public UILabel damLabel;

    public void SetData(string _name, string _damInfo)
    {
        nameLabel.text = _name;
        damLabel.text = _damInfo;
    }
}
