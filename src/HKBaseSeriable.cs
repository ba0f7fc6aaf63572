/*
 * A ScriptableObject data asset with sample fields, plus Info, a serializable element type with
 * fixed defaults.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class HKBaseSeriable : ScriptableObject
{
    private float move_speed;

    /// <summary>
    /// move_speed is private and has no SerializeField, so Unity does not save it with the asset.
    /// </summary>
    public float MoveSpeed
    {
        get { return move_speed; }
        set { move_speed = value; }
    }

    public int age;
    public string name;
    public float test;
    public List<int> lists = new List<int>();
    public List<Info> infoList = new List<Info>();


    public string local_Id;
    public string local_Name;
}
[Serializable]
public class Info
{
	public string str_Info = "InfoTest";
	public int int_info = 20;
}
