/*
 * Describes a 3D model shown for a daily task id. For the Player model type, ParseEquip turns
 * model_param into equipment items grouped by part number. equipDict stays empty until ParseEquip
 * is called, and each call clears it first.
 */
using System.Collections.Generic;
public class HKActivity3DModelVo
{
    public int task_dialy_id;
    public string background_img;
    public HKInnerAdDefine.ModelType model_type;
    public string model_param;
    public float local_scale;
    public string offset_value;

    /// <summary>
    /// Keyed by part number; each list keeps the items in the order they appear in model_param.
    /// </summary>
    public Dictionary<int, List<HKItemDataBase>> equipDict = new Dictionary<int, List<HKItemDataBase>>(); 

    public void ParseEquip() {
        equipDict.Clear();
        // Other model types leave equipDict empty.
        if (model_type == HKInnerAdDefine.ModelType.Player)
        {
            if (string.IsNullOrEmpty(model_param))
            {
                return;
            }
            // Entries are separated by ';' and each one is "itemId#part". For example,
            // "1001#2;1002#2" gives equipDict[2] = [item 1001, item 1002] when both ids resolve.
            string[] allInfo = model_param.Split(';');
            for (int i = 0; i < allInfo.Length;i++ )
            {
                if (string.IsNullOrEmpty(allInfo[i])) { 
                    continue;
                }
                //key#value
                string[] detailInfo = allInfo[i].Split('#');
                // Malformed entries, non-numeric fields and ids unknown to HKItemDataManager are
                // skipped silently rather than failing the parse.
                if (detailInfo.Length != 2)
                {
                    continue;
                }
                if (string.IsNullOrEmpty(detailInfo[0]) || string.IsNullOrEmpty(detailInfo[1]))
                { 
                    continue;
                }
                int itemId = -1;
                int part = -1;
                if (int.TryParse(detailInfo[0], out itemId) && int.TryParse(detailInfo[1], out part))
                {
                    HKItemDataBase data = HKItemDataManager.GetInstance().GetItemDataById(itemId);
                    if (data == null)
                    {
                        continue;
                    }
                    if (!equipDict.ContainsKey(part))
                    {
                        equipDict.Add(part,new List<HKItemDataBase>());
                    }
                    equipDict[part].Add(data);
                }
            }
        }
    }
}
