/*
 * Builds the buff tip text by joining the name of each listed buff, tinted with an NGUI colour
 * tag, one per line, and writes it to buffLabel.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// 按住buff栏时显示的提示：列出角色身上的buff
/// </summary>
public class HKBuffTip : MonoBehaviour
{
    public UILabel buffLabel;

    public void UpdateBuff(List<ServerBackBaseBuff> _buffList)
    {
        if (buffLabel == null)
        {
            return;
        }
        StringBuilder sb = new StringBuilder();
        if (_buffList != null)
        {
            foreach (ServerBackBaseBuff buff in _buffList)
            {
                if (buff == null || buff.data == null)
                {
                    continue;
                }
                // The separator goes before every name except the first, so there is no trailing
                // newline; a null or empty list leaves the label blank.
                if (sb.Length > 0)
                {
                    sb.Append("\n");
                }
                sb.AppendFormat("[c7e8ef]{0}[-]", buff.data.name_i18n);
            }
        }
        buffLabel.text = sb.ToString();
    }
}
