/*
 * Main task table container: keeps Table_TaskModel rows in Datas and returns that list from
 * GetDatas; syncFields names twenty-six task columns such as next_ids, target_conditions and
 * add_goods.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class HKTableTaskModel : HKScriptableObject<Table_TaskModel>
{
    
	public List<Table_TaskModel> Datas = new List<Table_TaskModel>();

	public static string[] syncFields = new string[]{
	"id","task_type","next_ids","instance_id","unlock_instance_ids","level_trigger","instance_config_id","take_task_instance_hidden_state","handin_task_instance_hidden_state","name_i18n","content_desc_i18n","target_desc_i18n","begin_npc_id","end_npc_id","target_type","target_conditions","time_limit","add_gold","add_diamond","add_exp","add_goods","min_level_limit","max_level_limit","open_time_limit","state_trigger_id","plot_config_id"
	};

	/// <summary>
	/// Returns null, naming no assist column for this table.
	/// </summary>
	public override string GetAssistNameByServer(){ return null;}

	protected override List<Table_TaskModel> GetDatas() { return Datas; }

}
