/// <summary>
/// 任务数据下发
/// </summary>
public class C100801_TaskData_Back
{
    public C100801_TaskData_Back()
    { }

    /// <summary>
    /// 解析数据
    /// </summary>
    public static void parseData()
    {
        int num = HKNetCore.HKNetWorkMessageBack.ReadByte();
        // Each of the num entries starts with a short task id and a kind byte. Only kind 5 carries
        // a full task definition inline. Every entry, whatever its kind, then ends with a state
        // byte and an int progress, so the reads below must stay in this order or every later
        // entry is misread.
        for (int i = 0; i < num; i++)
        {
            int state = 0;
            int tempId = HKNetCore.HKNetWorkMessageBack.ReadShort();
            int taskKind = HKNetCore.HKNetWorkMessageBack.ReadByte();
            if (taskKind == 5)
            {
                // A kind-5 block has the same field order and widths that C100806__Movement_Back
                // parses. The id read here becomes the model id, while tempId is what the state
                // update below is keyed by.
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
                data.local_target_type = (HKTaskDefine.HKTargetType)local_target_type;
                data.target_conditions = target_conditions;
                data.timeLimit = timeLimit;
                data.add_gold = add_gold;
                data.add_diamond = add_diamond;
                data.add_exp = add_exp;
                data.add_goods = add_goods;
                data.local_task_type = (HKTaskDefine.HKTaskType)local_task_type;
                data.open_time_limit = open_time_limit;
                // SetLocalData is called only after every field has been assigned and before
                // AddTaskData, so the registered model already carries its local data.
                data.SetLocalData();//设置本地服务器读取完毕的一些显示数据
                HKSingletonMonoBehaviour<HKTaskDataManager>.GetInstance().AddTaskData(data);
                HKDebug.LogBlue("100801 开启活动任务 " + tempId);
            }
            // The state and progress reads happen for every entry, including kind-5 ones, after
            // the definition block.
            int s = HKNetCore.HKNetWorkMessageBack.ReadByte();
            state = s;
            int progress = HKNetCore.HKNetWorkMessageBack.ReadInt();
            HKDebug.LogBlue("100801 任务id= " + tempId + " 状态 " + s);
            // The state byte is cast directly to HKTaskState, so the server's values must match
            // that enum.
            HKSingletonMonoBehaviour<HKTaskManager>.GetInstance().UpdateTaskObjective(tempId, (HKTaskDefine.HKTaskState)state, progress);
            // The refresh event is broadcast inside the loop, once per entry, so a message with 3
            // entries triggers 3 main-list refreshes. With num 0 nothing is updated or broadcast.
            HKEventSystem.getInstance().broadcastEvent(HKEvent.EVENT_ID.TASK_REFRESH_MAIN_LIST_DATA, null);
        }
    }
}
