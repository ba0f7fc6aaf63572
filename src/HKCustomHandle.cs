using UnityEngine;
using UnityT4M.Attribute;


/// <summary>
/// 用于自定义范围大小
/// </summary>
public class HKCustomHandle : MonoBehaviour {

    /// <summary>
    /// 扇形区域的范围值
    /// </summary>
    [Handle(shape = EditorDrawShape.ArcCone)]
    public float area = 5.0f;
    /// <summary>
    /// 扇形区域的角度
    /// </summary>
    [Handle(shape = EditorDrawShape.ArcCone)]
    public float angle = 30.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
