/// <summary>
/// 活动任务开启
/// </summary>
public class C100806__Movement_Back
{
    public C100806__Movement_Back()
    {
    }
    public static void parseData()
    {
        // Reads a single task definition with the same field order and widths as the kind-5 block
        // in C100801_TaskData_Back. There is no leading count, id or kind, and no trailing state
        // or progress.
        int id = HKNetCore.HKNetWorkMessageBack.ReadShort();
        int instanceId = HKNetCore.HKNetWorkMessageBack.ReadShort();
        int instanceConfigID = HKNetCore.HKNetWorkMessageBack.ReadShort();
        string name_i18n = HKNetCore.HKNetWorkMessageBack.ReadString();
        string content_desc_i18n = HKNetCore.HKNetWorkMessageBack.ReadString();
        string target_desc_i18n = HKNetCore.HKNetWorkMessageBack.ReadString();
        int begin_npc_id = HKNetCore.HKNetWorkMessageBack.ReadShort();
        int end_npc_id = HKNetCore.HKNetWorkMessageBack.ReadShort();
        int local_target_type = HKNetCore.HKNetWorkMessageBack.ReadByte();
        string target_conditions = HKNetCore.HKNetWorkMessageBack.ReadString();
        int timeLimit = HKNetCore.HKNetWorkMessageBack.ReadShort();
        int add_gold = HKNetCore.HKNetWorkMessageBack.ReadInt();
        int add_diamond = HKNetCore.HKNetWorkMessageBack.ReadInt();
        int add_exp = HKNetCore.HKNetWorkMessageBack.ReadInt();
        string add_goods = HKNetCore.HKNetWorkMessageBack.ReadString();
        int local_task_type = HKNetCore.HKNetWorkMessageBack.ReadByte();
        string open_time_limit = HKNetCore.HKNetWorkMessageBack.ReadString();

        Table_TaskModel data = new Table_TaskModel();
        data.id = id;
        data.instance_id = instanceId;
        data.instance_config_id = instanceConfigID;
        data.name_i18n = name_i18n;
        data.content_desc_i18n = content_desc_i18n;
        data.target_desc_i18n = target_desc_i18n;
        data.begin_npc_id = begin_npc_id;
        data.end_npc_id = end_npc_id;
        // Enum fields arrive as bytes and are cast directly, so the byte values must match
        // HKTargetType and HKTaskType.
        data.local_target_type = (HKTaskDefine.HKTargetType)local_target_type;
        data.target_conditions = target_conditions;
        data.timeLimit = timeLimit;
        data.add_gold = add_gold;
        data.add_diamond = add_diamond;
        data.add_exp = add_exp;
        data.add_goods = add_goods;
        data.local_task_type = (HKTaskDefine.HKTaskType)local_task_type;
        data.open_time_limit = open_time_limit;

        // Local data is set after all fields are assigned and before the model is handed to
        // HKTaskDataManager.
        data.SetLocalData();//设置本地服务器读取完毕的一些显示数据

        HKSingletonMonoBehaviour<HKTaskDataManager>.GetInstance().AddTaskData(data);
        HKDebug.LogBlue("100806 开启任务活动 id = " + id);
        // Unlike C100801_TaskData_Back, the state is not read from the message. The new task is
        // marked CanAccept with progress 0, keyed by the definition id, and no main-list refresh
        // event is broadcast here.
        HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().UpdateTaskObjective(id, HKTaskDefine.HKTaskState.CanAccept, 0);
    }
}
