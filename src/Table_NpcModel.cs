/*
 * Defines the NPC table. HKTableNpcModel keeps its rows in Datas, and each Table_NpcModel row is
 * an HKSpriteData with NPC placement, voice and text fields added. Each row therefore inherits id
 * as PRIMARY_KEY and LUID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class HKTableNpcModel: HKScriptableObject<Table_NpcModel>{
	public List<Table_NpcModel> Datas = new List<Table_NpcModel>();
    /// <summary>
    /// The first entry, id, is the inherited HKSpriteData field; the local_ fields below are not
    /// listed.
    /// </summary>
    public static string[] syncFields = new string[] { "id", "name_i18n", "speak_voices", "icon", "postion", "rotation", "scale", "avatar", "jobs", "txt_body", "txt_body_i18n", "camera_postion", "camera_rotation", "scene_id" ,"add_collider", "around_point"};
    protected override List<Table_NpcModel> GetDatas()
    {
        return Datas;
    }
    public HKTableNpcModel(){
	}
}
[Serializable]
public class Table_NpcModel :HKSpriteData{
	public string name_i18n ;
	public string speak_voices ;
	public string icon ;
	public string postion ;
	public string rotation ;
	public string scale ;
	public string avatar ;
	public string jobs ;
	public string txt_body ;
	public string txt_body_i18n ;
	public string camera_postion ;
	public string camera_rotation ;
	public int scene_id ;
	public int add_collider ;
    public string around_point;

    /// <summary>
    /// Array and Vector3 forms that sit beside the string fields postion, rotation, scale and the
    /// others; nothing in this class fills them.
    /// </summary>
    public string[] local_npc_voices;
    public int[] local_jobs;
    public Vector3 local_camera_pos;
	public Vector3 local_camera_rotation;
	public Vector3 local_postion;
	public Vector3 local_rotation;
	public Vector3 local_scale;
    public Vector3 local_around_point;
    public Table_NpcModel(){
	}
}
