/*
 * Plain data for one record date tab: id keys the record dictionary and dateStr is the shown text.
 */
using UnityEngine;
using System;

public class HKHuntKillRecordDateItemModel
{
    public int id;
    public DateTime dt;
    public string dateStr;
}
