/*
 * Loads the next room into the existing map. It replaces the trigger nodes, resets the manager,
 * sets index 0 and the new room level, reinitialises, switches the camera, highlights trap 7 and
 * loads the trap set for the room.
 */
using UnityEngine;
using HKNetCore;

/// <summary>
/// 101606表示下一个房间
/// </summary>
public class C101606_ApplayNextRoomBack
{
    public static void parseData()
    {
        HKDebug.Log("下一个房间配置服务器返回了","g","HKDEBUG");
        QueRomitMapInfo _map = HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().Map;
        byte _roomLevel = HKNetWorkMessageBack.ReadByte();
        // Nodes are cleared before parsing, so the new room never keeps nodes from the previous
        // one. Parsing follows the same '|' rules as the full map reply.
        _map.Nodes.Clear();
        string _str = HKNetWorkMessageBack.ReadString();
        string[] _triggers = _str.Split('|');
        if (_triggers.Length == 0)
        {
            HKDebug.Error("阿强傻逼，返回的奎罗米特地图节点信息不对." + "信息是：" + _str, "HKDEBUG");
        }
        else
        {
            for (int i = 0; i < _triggers.Length; i++)
            {
                QueRomitTriggerNode _node = new QueRomitTriggerNode();
                _node.Index = i;
                if (!int.TryParse(_triggers[i], out _node.TriggerId))
                {
                    HKDebug.Error("阿强傻逼，返回的奎罗米特地图节点信息不对." + "信息是：" + _str, "HKDEBUG");
                    continue;
                }
                _map.Nodes.Add(_node);
            }
        }
        HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().ReSet();
        // The index and room level are written after ReSet and before Init is called.
        _map.CurrentIndex = 0;
        _map.CurrentRoomLevel = _roomLevel;

        HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().Init();
        HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().ChangeCamera(false);
        HKSingletonMonoBehaviour<HKShaderManager>.GetInstance().ChangeGameobjectShader(HKSingletonMonoBehaviour<QueRomitManager>.GetInstance().Traps[7].gameObject, HKShaderDefine.HKShaderType.Hightlight, -1);
        // The case value is the new level minus one. Level 2 loads trap set 4, levels 3 to 6 load
        // sets 13 to 16, and any other level loads no set.
        switch (_map.CurrentRoomLevel - 1)
        {
            case 1:
                HKGuanQiaPlay.LordTrap(4);
                break;
            case 2:
                HKGuanQiaPlay.LordTrap(13);
                break;
            case 3:
                HKGuanQiaPlay.LordTrap(14);
                break;
            case 4:
                HKGuanQiaPlay.LordTrap(15);
                break;
            case 5:
                HKGuanQiaPlay.LordTrap(16);
                break;
        }
    }
}
