/*
 * Reads the in-game ad settings into a new InnerAdData, stores it on HKUIInnerAdWndow.data, and
 * marks the inner ad as open on HKActivityDataManager.
 */
using HKNetCore;

public class C_103901_InnerAdInfo_Back

{
    public static void parseData()
    {
        // The reads must follow the message order: two strings, two byte enums, a float scale,
        // then two strings.
        HKInnerAdDefine.InnerAdData data = HKUIInnerAdWndow.data = new HKInnerAdDefine.InnerAdData();
        data.title = HKNetWorkMessageBack.ReadString();
        data.backgroundName = HKNetWorkMessageBack.ReadString();
        data.modelType = (HKInnerAdDefine.ModelType)HKNetWorkMessageBack.ReadByte();
        data.modelPosion = (HKInnerAdDefine.ModelPoston)HKNetWorkMessageBack.ReadByte();
        data.modelScale = HKNetWorkMessageBack.ReadFloat();
        data.modelParams = HKNetWorkMessageBack.ReadString();
        data.modelOffset = HKNetWorkMessageBack.ReadString();

        // The open flag is set only after every field has been read.
        HKSingletonMonoBehaviour<HKActivityDataManager>.GetInstance().innerAD_isOpen = true;
    }
}
