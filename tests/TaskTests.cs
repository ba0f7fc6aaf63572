using System;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// A task against the server stand-in: the pushed main-line task is accepted, done and handed in through
/// HKRequestManager, HKTaskManager follows the server's answers, and the next task, a level task, is refused
/// below its level.
/// </summary>
public class TaskTests : TestGame
{
    public override void Dispose()
    {
        HKTaskManager.GetInstance().ClearData();
        base.Dispose();
    }

    private static HKTaskDefine.HKTaskState? State(int id)
    {
        HKTaskObjective task;
        return HKTaskManager.GetInstance().m_taskDic.TryGetValue(id, out task) ? task.m_taskState : (HKTaskDefine.HKTaskState?)null;
    }

    [Fact]
    public void APushedTaskIsAcceptedDoneAndHandedInForTheNext()
    {
        var handlers = EventHandlers();
        HKHeroData created = null;
        handlers[(int)HkEvents.ReceiveRoleList] = roles => { };
        handlers[(int)HkEvents.CreatRoleSucess] = role => created = (HKHeroData)role;
        HKTaskDataManager.GetInstance().LoadAllTaskData(null);
        HKSpriteManager.GetInstance().HeroEnterMap(Vector3.zero);
        Assert.Equal(0, HKNetManager.GetInstance().ConnectServer("127.0.0.1", server.Port));
        HKRequestManager.getInstance().reqLoginAccount("tasker", "secret");
        HKRequestManager.getInstance().reqCreateRole("行者", 0, 0);
        PumpUntil(() => created != null);
        HKRequestManager.getInstance().reqJoinGame(created.id);
        PumpUntil(() => State(1001) != null);
        Assert.Equal(HKTaskDefine.HKTaskState.CanAccept, State(1001));

        HKRequestManager.getInstance().TaskAccept(1001);
        PumpUntil(() => State(1001) == HKTaskDefine.HKTaskState.UNFINISHED);
        HKRequestManager.getInstance().TaskProgressSubmit(1001);
        PumpUntil(() => State(1001) == HKTaskDefine.HKTaskState.NoSubmit);
        Assert.Equal(HKTaskDefine.HKTaskState.NoSubmit, State(1001));
        HKRequestManager.getInstance().TaskFinishSubmit(1001);
        PumpUntil(() => State(1002) != null);
        Assert.Null(State(1001));
        Assert.Equal(HKTaskDefine.HKTaskState.CanAccept, State(1002));

        // Task 1002 asks for level 3: at level 1 its progress is sent back unchanged.
        HKRequestManager.getInstance().TaskAccept(1002);
        PumpUntil(() => State(1002) == HKTaskDefine.HKTaskState.UNFINISHED);
        HKRequestManager.getInstance().TaskProgressSubmit(1002);
        HKRequestManager.getInstance().TaskFinishSubmit(1002);
        PumpUntil(() => false, 500);
        Assert.Equal(HKTaskDefine.HKTaskState.UNFINISHED, State(1002));
    }
}
