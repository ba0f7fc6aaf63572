/*
 * Renders one day of guild log: the date label plus one text label with a timestamped line per
 * entry, joined by line breaks with none after the last entry.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class HKGuildLogItem : MonoBehaviour
{
    public UILabel label_Date;
    public UILabel label_Log;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetData(string data, List<GuildLogItemModel> list)
    {
        label_Date.text = data;
        StringBuilder sb = new StringBuilder();
        string str;
        int num = list.Count;
        for (int i = 0; i < num; i++)
        {
            GuildLogItemModel item = list[i];

            // Log ids 5 and 6 turn logparam[2] from a place number into its name, and id 10 turns
            // it from a grade byte into a color string; this overwrites the model's own parameter
            // before HKTipsMsg.parseStr fills the template.
            if (item.guildLogModel.id == 5 || item.guildLogModel.id == 6)
            {
                item.logparam[2] = HKSingletonMonoBehaviour<HKGuildNetData>.GetInstance().GetPlaceByType(int.Parse(item.logparam[2]));
            }
            else if (item.guildLogModel.id == 10)
            {
                item.logparam[2] = HKItemDefine.getGradeFontColor_Str(byte.Parse(item.logparam[2]));
            }
            str = HKTipsMsg.parseStr(item.guildLogModel.log_content_i18n, item.logparam);

            sb.AppendFormat("[2fdcd6]{0}[-]  {1}", item.logTime, str);
            if (i < num - 1)
            {
                sb.Append("\n");
            }
        }
        label_Log.text = sb.ToString();
    }
}
