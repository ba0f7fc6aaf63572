/*
 * Maps a logic trigger type to a new trigger instance, so each event gets its own state. The base
 * constructor records the start time when the instance is created, so the time limit counts from
 * this call.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class QueRomitFactory
{
    public static QueRomitTriggerBase GetQrTrigger(QueRomitDefine.QRLogicTriggerType _type)
    {
        switch (_type)
        {
            case QueRomitDefine.QRLogicTriggerType.ClearMonster:
                return new QRTrigger_ClearMonster();
            // The None type maps to the do-nothing trigger.
            case QueRomitDefine.QRLogicTriggerType.None:
                return new QRTrigger_Empty();
            case QueRomitDefine.QRLogicTriggerType.DropCoin:
                return new QRTrigger_DropCoin();
            case QueRomitDefine.QRLogicTriggerType.EndBox:
                return new QRTrigger_EndCoinBox();
            case QueRomitDefine.QRLogicTriggerType.PieceBack:
                return new QRTrigger_PieceBack();
            case QueRomitDefine.QRLogicTriggerType.PieceForword:
                return new QRTrigger_PieceForword();
            case QueRomitDefine.QRLogicTriggerType.AddDiceNum:
                return new QRTrigger_AddDiceNum();
            case QueRomitDefine.QRLogicTriggerType.SaveInWizard:
                return new QRTrigger_SaveInWizard();
            case QueRomitDefine.QRLogicTriggerType.Goblin:
                return new QRTrigger_GoblinRunaway();
            case QueRomitDefine.QRLogicTriggerType.HeroImage:
                return new QRTrigger_HeroCopy();
            // Unmapped types return null, so callers must check the result before use.
            default:
                return null;
        }
    }
}
