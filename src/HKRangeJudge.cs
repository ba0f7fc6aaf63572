/*
 * Tests whether a target lies inside an area on the ground plane: a four-sided box, a triangle or
 * a circle. The point tests take Vector3 values but read only x and z, so height is ignored. The
 * Transform wrappers build the corner points from the source's position and rotation, draw the
 * outline with Debug.DrawLine for the Scene view, and pass the points to the matching point test.
 * Only the circle check uses full 3D distance.
 */
using UnityEngine;

/// <summary>
/// 范围判定类
/// </summary>
public class HKRangeJudge
{

    // 计算大小
    private static float Multiply(float p1x, float p1y, float p2x, float p2y, float p0x, float p0y)
    {
        // Cross product of (p1 - p0) and (p2 - p0) in the plane. It is positive when p2 lies
        // counter-clockwise from p1 around p0, negative when clockwise, and zero when the three
        // points are in line.
        return (p1x - p0x) * (p2y - p0y) - (p2x - p0x) * (p1y - p0y);
    }
    /// <summary>
    /// 计算目标点是否在设定的多边形内
    ///<para></para>
    /// point 3 _______ 2       3 _______ 2
    ///        |       |  ==>    |       |
    ///       0|_______|1        0|_______|1
    /// </summary>
    public static bool isInRect(Vector3 point, Vector3 v0, Vector3 v1, Vector3 v2, Vector3 v3)
    {
        // Ground-plane copies of the points, with z playing the role of y in the 2D math.
        float pointx = point.x;
        float pointy = point.z;
        float v0x = v0.x;
        float v0y = v0.z;
        float v1x = v1.x;
        float v1y = v1.z;
        float v2x = v2.x;
        float v2y = v2.z;
        float v3x = v3.x;
        float v3y = v3.z;

        // 至少有两分是有交叉的
        if (Multiply(pointx, pointy, v0x, v0y, v1x, v1y) * Multiply(pointx, pointy, v3x, v3y, v2x, v2y) <= 0
            && Multiply(pointx, pointy, v3x, v3y, v0x, v0y) * Multiply(pointx, pointy, v2x, v2y, v1x, v1y) <= 0)
        {
            // Each product pairs the point's side of one edge with its side of the opposite edge:
            // first v1→v0 against v2→v3, then v0→v3 against v1→v2. A product at or below zero puts
            // the point between those two lines, so passing both pairs puts it inside, edges
            // included. This needs the corners listed in order around the box, so that opposite
            // edges run the same way.
            return true;
        }
        return false;
    }

    public static bool IsInRectByTransform(Transform _sourceTransform, Transform _targetTransform, float _width, float _height, float _targetRadius)
    {
        if (null == _sourceTransform || null == _targetTransform)
        {
            return false;
        }

        // A negative height puts the box behind the source, and the flag makes the target radius
        // extend the box further in that same direction.
        bool isForwardAdd = _height >= 0 ? false : true;

        Quaternion sorRotation = _sourceTransform.rotation;
        // Corners 0 and 1 sit to the source's left and right, each widened by the target radius.
        // Corners 2 and 3 are pushed along the source's forward by the height plus or minus that
        // radius. Example: width 4, height 6 and radius 0.5 give a box 5 wide that reaches 6.5
        // ahead, starting at the source itself.
        Vector3 pos0 = _sourceTransform.position + sorRotation * Vector3.left * (_width / 2 + _targetRadius);
        Debug.DrawLine(_sourceTransform.position, pos0, Color.red);
        Vector3 pos1 = _sourceTransform.position + sorRotation * Vector3.right * (_width / 2 + _targetRadius);
        Debug.DrawLine(_sourceTransform.position, pos1, Color.red);
        Vector3 pos2 = pos0 + sorRotation * Vector3.forward * (_height + (isForwardAdd ? -_targetRadius : _targetRadius));
        Debug.DrawLine(pos0, pos2, Color.red);
        Vector3 pos3 = pos1 + sorRotation * Vector3.forward * (_height + (isForwardAdd ? -_targetRadius: _targetRadius));
        Debug.DrawLine(pos1, pos3, Color.red);
        Debug.DrawLine(pos2, pos3, Color.green);
        // Either order lists the corners around the box so that opposite edges run in the same
        // direction, as isInRect expects.
        if (_height >= 0)
        {
            return isInRect(_targetTransform.position, pos2, pos3, pos1, pos0);
        }
        else {
            return isInRect(_targetTransform.position, pos0, pos1, pos3, pos2);
        }
    }



    // 计算三角形面积
    private static float triangleArea(float v0x, float v0y, float v1x, float v1y, float v2x, float v2y)
    {
        // Shoelace formula for triangle area. The absolute value makes the result independent of
        // vertex order.
        return Mathf.Abs((v0x * v1y + v1x * v2y + v2x * v0y - v1x * v0y - v2x * v1y - v0x * v2y) / 2.0f);
    }

    /// <summary>
    /// 计算目标点是否在两个向量间某一范围内
    /// </summary>
    /// <param name="point">目标点</param>
    /// <param name="v0">0号顶点</param>
    /// <param name="v1">1号顶点</param>
    /// <param name="v2">2号顶点</param>
    public static bool isInTriangle(Vector3 point, Vector3 v0, Vector3 v1, Vector3 v2)
    {

        float pointx = point.x;
        float pointy = point.z;
        float v0x = v0.x;
        float v0y = v0.z;
        float v1x = v1.x;
        float v1y = v1.z;
        float v2x = v2.x;
        float v2y = v2.z;

        // The point is inside when the three triangles it forms with the edges add up to the whole
        // triangle; outside, their sum is larger. Example: corners (0,0), (4,0), (0,4) give area
        // 8, and point (1,1) gives 2 + 2 + 4 = 8, so it is inside. The 0.01 tolerance is absolute,
        // the same for every triangle size.
        float areaABC = triangleArea(v0x, v0y, v1x, v1y, v2x, v2y);
        float areaPBC = triangleArea(v0x, v0y, v1x, v1y, pointx, pointy) + triangleArea(v0x, v0y, pointx, pointy, v2x, v2y) + triangleArea(pointx, pointy, v1x, v1y, v2x, v2y);
        if (Mathf.Abs(areaABC - areaPBC) <= 0.01f)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 使用两向量之间的角度 判定目标点是否在扇形中
    /// </summary>
    /// <param name="_sourceTransform">起始transform</param>
    /// <param name="_targetTransform">目标transform</param>
    /// <param name="_distance">距离</param>
    /// <param name="_angle">角度</param>
    public static bool isInTriangleByTransform(Transform _sourceTransform, Transform _targetTransform, float _distance, float _angle)
    {
        if (null == _sourceTransform || null == _targetTransform)
        {
            return false;
        }

        // 产生最远顶点的Transform
        Quaternion sorRotation = _sourceTransform.rotation;
        // Used only for the debug line along the facing direction.
        Vector3 tmpPos = _sourceTransform.position + sorRotation * Vector3.forward * _distance;
        Debug.DrawLine(_sourceTransform.position, tmpPos, Color.red);
        // 产生两边的顶点Transform
        Quaternion leftRotation = Quaternion.Euler(_sourceTransform.rotation.eulerAngles.x, (_sourceTransform.rotation.eulerAngles.y - _angle), _sourceTransform.rotation.eulerAngles.z);
        Quaternion rightRotation = Quaternion.Euler(_sourceTransform.rotation.eulerAngles.x, (_sourceTransform.rotation.eulerAngles.y + _angle), _sourceTransform.rotation.eulerAngles.z);

        Vector3 pos0 = _sourceTransform.position + leftRotation * Vector3.forward * _distance;
        Vector3 pos1 = _sourceTransform.position + rightRotation * Vector3.forward * _distance;
        Debug.DrawLine(_sourceTransform.position, pos0, Color.red);
        Debug.DrawLine(_sourceTransform.position, pos1, Color.red);
        Debug.DrawLine(pos0, pos1, Color.red);
        // The test uses the straight chord between the two edge ends, not an arc. With distance 5
        // and angle 30 the chord lies about 4.33 ahead, so a target 4.5 straight ahead is outside.
        return isInTriangle(_targetTransform.position, _sourceTransform.position, pos0, pos1);
    }
    /// <summary>
    /// 判定目标点是否在目标是范围内
    /// </summary>
    /// <param name="_sourceTransform">起始Transform</param>
    /// <param name="_targetTransform">判定Transform</param>
    /// <param name="_distance">范围</param>
    public static bool isInRoundByTransform(Transform _sourceTransform, Transform _targetTransform, float _distance)
    {
        if (null == _sourceTransform || null == _targetTransform)
        {
            return false;
        }

        // This measures full 3D distance, so a height difference counts. A target exactly at
        // _distance is inside.
        return Vector3.Distance(_sourceTransform.position, _targetTransform.position) <= _distance;
    }


}
