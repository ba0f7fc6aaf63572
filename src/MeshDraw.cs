/*
 * Draws short-lived flat area markers (rectangles, lines, trapezoids and ring sectors) on the XZ
 * plane of a dedicated mesh. Each Draw call clears the mesh and moves the object to the given
 * point, lifted 0.1 units. It then builds vertices in local space pointing along local +Z, uploads
 * them with their triangles, and starts a coroutine that empties the mesh after lastTime seconds.
 * Start must run before any Draw call, since it creates the mesh and takes the renderer's
 * material.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class MeshDraw : MonoBehaviour
{
    /// <summary>
    /// Semi-transparent presets with alpha 0.2. Green is applied in Start, and SetColor can swap in
    /// red or any other color.
    /// </summary>
    public static Color COLOR_GREEN = new Color(0.0f, 1.0f, 0.0f, 0.2f);
    public static Color COLOR_RED = new Color(1.0f, 0.0f, 0.0f, 0.2f);

    private Mesh mesh;
    private Vector3[] vertices;
    private int[] triangles;

    //材质
    private Material meshMaterial;
    private Material _material;

    private Vector3 point = Vector3.right;
    private int numberOfPoint = 10;

    //残留时间
    private float lastTime = 1.0f;

    // Use this for initialization
    void Start ()
    {
        // Builds a fresh Mesh and assigns it to the filter. Reading MeshRenderer.material gives
        // this renderer its own material instance, so SetColor changes only this object.
        GetComponent<MeshFilter>().mesh = mesh = new Mesh();
        mesh.name = "areaMesh";
        _material = GetComponent<MeshRenderer>().material;
        _material.color = COLOR_GREEN;
    }
    
    /// <summary>
    /// The Vector3 is passed by value, so raising y here leaves the caller's value untouched, and
    /// all shape vertices are local to this new position.
    /// </summary>
    private void AdjustPosition(Vector3 srcPosi)
    {
        srcPosi.y += 0.1f;
        this.transform.position = srcPosi;
    }   


    /// <summary>
    /// 画矩形
    /// </summary>
    /// <param name="srcPosi"></param>
    /// <param name="pRectWidth"></param>
    /// <param name="pRectHeight"></param>
    public void DrawRect(Vector3 srcPosi, float pRectWidth, float pRectHeight)
    {
        mesh.Clear();

        AdjustPosition(srcPosi);

        //顶点
        Vector3[] vertices = new Vector3[4];
        // The near edge is at z=0, centred on x, and the far edge is at z=height. For width 2 and
        // height 3 the corners are (1,0,0), (-1,0,0), (-1,0,3) and (1,0,3).
        vertices[0] = new Vector3(pRectWidth / 2, 0, 0);
        vertices[1] = new Vector3(-pRectWidth / 2, 0, 0);
        vertices[2] = new Vector3(-pRectWidth / 2, 0, pRectHeight);
        vertices[3] = new Vector3(pRectWidth / 2, 0, pRectHeight);

        // Two triangles share the 0-2 diagonal and are wound clockwise as seen from above, which
        // Unity treats as front-facing.
        int[] triangles = new int[] { 0, 1, 2, 0, 2, 3 };

        mesh.vertices = vertices;
        mesh.triangles = triangles;
        mesh.RecalculateBounds();

        // Each call starts its own timer. An earlier timer still clears the mesh when it expires,
        // even if a newer shape was drawn after it.
        StartCoroutine(ClearMeshInfo());
    }

    /// <summary>
    /// 直线
    /// </summary>
    /// <param name="srcPosi"></param>
    /// <param name="pLineLenth"></param>
    public void DrawLine ( Vector3 srcPosi , float pLineLenth )
    {
        // A line is a rectangle 0.1 units wide and pLineLenth long.
        DrawRect(srcPosi, 0.1f, pLineLenth);
    }

    /// <summary>
    /// 梯形
    /// </summary>
    /// <param name="srcPosi"></param>
    /// <param name="pRectWidth"></param>
    /// <param name="pRectHeight"></param>
    public void DrawTrapezoid(Vector3 srcPosi, float pRectWidth, float pRectHeight , float cutLength)
    {
        mesh.Clear();

        AdjustPosition(srcPosi);

        //顶点
        Vector3[] vertices = new Vector3[4];
        // Only the near edge is narrowed, by cutLength on each side. Width 4, cut 1 and height 2
        // give a near edge from x=-1 to 1 and a far edge from x=-2 to 2.
        vertices[0] = new Vector3(pRectWidth / 2 - cutLength, 0, 0);
        vertices[1] = new Vector3(-pRectWidth / 2 + cutLength, 0, 0);
        vertices[2] = new Vector3(-pRectWidth / 2, 0, pRectHeight);
        vertices[3] = new Vector3(pRectWidth / 2, 0, pRectHeight);

        int[] triangles = new int[] { 0, 1, 2, 0, 2, 3 };

        mesh.vertices = vertices;
        mesh.triangles = triangles;
        mesh.RecalculateBounds();

        StartCoroutine(ClearMeshInfo());
    }

    public void SetColor ( Color color )
    {
        _material.color = color;
    }

    /// <summary>
    /// 画扇形
    /// </summary>
    /// <param name="srcPosi"></param>
    /// <param name="radiusLong"></param>
    /// <param name="radiusShort"></param>
    /// <param name="angle"></param>
    public void DrawSector(Vector3 srcPosi, float radiusLong ,float radiusShort, float angle , bool useMiniAngle)
    {
        mesh.Clear();

        AdjustPosition(srcPosi);        

        //设置点
        Matrix4x4 matrx4 = this.GetYAxisMatrix(1f);
        Vector3 firstShortPoint = new Vector3(radiusShort, 0, 0);
        Vector3 firstLongPoint = new Vector3(radiusLong , 0, 0);


        Vector3 secondShortPoint;
        Vector3 secondLongPoint;
        List<Vector3> points = new List<Vector3>();
        points.Add(firstShortPoint);
        points.Add(firstLongPoint);

        // Runs ceil(angle) times, each adding one inner and one outer point. Angle 90 gives 91
        // pairs, or 182 points; angle 45.5 runs 46 times, so the arc ends at 46 degrees.
        for (int i = 0; i < angle / 1f; i++)
        {
            secondShortPoint = matrx4.MultiplyVector(firstShortPoint);
            secondLongPoint = matrx4.MultiplyVector(firstLongPoint);
            points.Add(secondShortPoint);
            points.Add(secondLongPoint);
            firstShortPoint = secondShortPoint;
            firstLongPoint = secondLongPoint;
        }


        List<Vector3> vects = new List<Vector3>();
        List<int> ints = new List<int>();
        // Turns the zigzag of inner and outer points into a plain triangle list. Every run of
        // three consecutive points becomes a triangle with its own three vertex copies, so 182
        // points give 180 triangles and 540 vertices.
        for (int n = 2; n < points.Count; n++)
        {
            vects.Add(points[n - 2]);
            vects.Add(points[n - 1]);
            vects.Add(points[n]);
        }

        int count = vects.Count / 3;
        for (int j = 0; j < count; j++)
        {
            // Every second triangle of a strip comes out in reverse order, so its indices are
            // written backwards to keep all faces wound the same way.
            if (j % 2 == 0)
            {
                ints.Add(j * 3);
                ints.Add(j * 3 + 1);
                ints.Add(j * 3 + 2);
            }
            else
            {
                ints.Add(j * 3 + 2);
                ints.Add(j * 3 + 1);
                ints.Add(j * 3 + 0);
            }
        }

        for (int m = 0; m < vects.Count; m++)
        {
            // The arc spans 0 to angle degrees around Y. Rotating by 270 - angle/2 puts its middle
            // at 270, which maps +X onto local +Z, so an angle of 60 moves the arc to 240..300.
            vects[m] = Quaternion.Euler(0f , 270f - angle / 2f , 0f) * vects[m];
        }
        
        mesh.vertices = vects.ToArray();
        mesh.triangles = ints.ToArray();
        mesh.RecalculateBounds();

        StartCoroutine(ClearMeshInfo());
    }

    /// <summary>  
    /// 绕Y轴反向旋转
    /// </summary>  
    public Matrix4x4 GetYAxisMatrix(float angle)
    {
        
        // Converts degrees to radians. The matrix sends (1,0,0) to (cos a, 0, -sin a), the same
        // direction as a positive Quaternion.Euler rotation about Y.
        Matrix4x4 matr = new Matrix4x4()
        {
            m00 = Mathf.Cos(angle / 180f * Mathf.PI),
            m02 = Mathf.Sin(angle / 180f * Mathf.PI),
            m20 = -Mathf.Sin(angle / 180f * Mathf.PI),
            m22 = Mathf.Cos(angle / 180f * Mathf.PI),
            m11 = 1
        };        
        return matr;
    }

    IEnumerator ClearMeshInfo()
    {
        // Waits lastTime (1 second) and then empties the mesh, so each shape disappears unless it
        // is redrawn.
        yield return new WaitForSeconds(lastTime);
        mesh.Clear();
    }
}
