/*
 * Plain data holder with no behaviour: ids, positions paired with event indices, a count, and a
 * point list.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKInstancePosition
{
    public int ID;

    public Vector3 InstancePos;

    public int TaskEventIndex_1;

    public Vector3 TaskPosition_1;

    public int TaskEventIndex_2;

    public Vector3 TaskPosition_2;

    public int Chapter_id;

    public int PointCount;

    public List<Vector3> PointVector3List = new List<Vector3>();
}
