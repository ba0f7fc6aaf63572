/*
 * Applies a batch of title progress updates from the server to the title manager's units, then
 * asks the UI to refresh the title settings window.
 */
using UnityEngine;

public class C103503_TitleProcInfoBack : MonoBehaviour
{
    /// <summary>
    /// 解析
    /// </summary>
    public static void parseData()
    {
        int count = HKNetCore.HKNetWorkMessageBack.ReadInt();
		
		HKDebug.Log("称号进度信息同步，此次共同步："+ count + "个", "g");
        // Each entry is an id followed by a current progress int and a max progress int.
        for (int i = 0; i < count; i ++)
        {
            int id = HKNetCore.HKNetWorkMessageBack.ReadInt();
            HKTitleSystemDefine.TitleUnit unit = HKSingletonMonoBehaviour<HKTitleManager>.GetInstance().data.getUnit(id);
            if(null != unit){
				unit.CurrentProc = HKNetCore.HKNetWorkMessageBack.ReadInt();
	            unit.MaxProc = HKNetCore.HKNetWorkMessageBack.ReadInt();
			}else{
				HKDebug.Error("称号数据里没有找到："+id);
				HKNetCore.HKNetWorkMessageBack.ReadInt();
				HKNetCore.HKNetWorkMessageBack.ReadInt();
			}
            
            
        }

        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().UpdateWindow(HKUIDefine.WindowType.TitleSettingWindow);
    }
}
