/*
 * Reads a fight result byte, the player's score and a name, then passes them to the arena instance
 * window; when that window is absent nothing is shown.
 */
using UnityEngine;

public class C101324_FightResult_Back
{
    public static void parseData()
    {
        // All three reads happen before the window check, so the message is fully consumed even
        // when no window is found.
        byte result = HKNetCore.HKNetWorkMessageBack.ReadByte();
        int myscore = HKNetCore.HKNetWorkMessageBack.ReadInt();
        string name = HKNetCore.HKNetWorkMessageBack.ReadString();
        GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.LeiTaiSaiFunBenWindow, false);
        if (window == null)
        {
            return;
        }
        HKLeiTaiSaiFuBenWindow fuBenWindow = window.GetComponent<HKLeiTaiSaiFuBenWindow>();

        // Results 0 and 1 both go to Failure with the code passed on; every other value goes to
        // Win, which takes no result code.
        if (result == 0)// 战平
        {
            fuBenWindow.Failure(0, myscore, name, result);
        }
        else if (result == 1)
        {
            fuBenWindow.Failure(0, myscore, name, result);
        }
        else//我赢了
        {
            fuBenWindow.Win(0, myscore, name);
        }
    }
}
