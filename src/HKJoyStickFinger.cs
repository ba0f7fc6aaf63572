using UnityEngine;

/// <summary>
/// 跟引导有关的摇杆指引箭头
/// </summary>
public class HKJoyStickFinger : MonoBehaviour
{
    //摇杆指引箭头贴图
    public Texture m_joyStickFinger;
    //箭头中心位置
    public Vector2 m_fingerCenter = Vector2.zero;
    //X轴缓冲距离
    private float m_moveX = 200.0f;
    //未缩放的X轴缓冲距离
    private float m_baseMoveX = 200.0f;
    // X轴移动速度
    private float m_moveSpeedX = 100.0f;
    private float m_positionX = 0.0f;
    //屏幕高度缩放比例
    private float m_scaleY = 0;

    void OnEnable()
    {
        m_scaleY = Screen.height / 1080f;
        // Scales the sway width from its unscaled base on every enable.
        m_moveX = m_baseMoveX * m_scaleY;
    }

    void OnGUI()
    {
        GUI.depth = -1;
        //限制来回移动的范围
        if (m_positionX > m_moveX || (m_positionX < 0))
        {
            m_moveSpeedX = -m_moveSpeedX;
        }
        m_positionX += m_moveSpeedX * Time.deltaTime * m_scaleY;
        // Centre and size are scaled by screen height / 1080, but the sway offset is added after
        // scaling.
        GUI.DrawTexture(new Rect(m_fingerCenter.x * m_scaleY + m_positionX, m_fingerCenter.y * m_scaleY, m_joyStickFinger.width * m_scaleY, m_joyStickFinger.height * m_scaleY), m_joyStickFinger);
    }
}
