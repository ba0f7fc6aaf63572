/*
 * Adds a NavMeshObstacle in Start, sized like the agent wrapper's defaults (radius 0.5, height 2),
 * sets carving with a move threshold of 1, and leaves it disabled.
 */
using UnityEngine;



public class HKNavObstacleOfSprite : MonoBehaviour
{
    public GameObject m_gameObject;
    public NavMeshObstacle m_navObstacle;  
    void Start()
    {
        m_gameObject = this.gameObject;
        AddObjstacle();

    }
    
    /// <summary>
    /// 添加挡块
    /// </summary>
    void AddObjstacle()
    {
        m_navObstacle = m_gameObject.AddComponent<NavMeshObstacle>();
        m_navObstacle.radius = 0.5f;
        m_navObstacle.height = 2f;
        m_navObstacle.carving = true;
        m_navObstacle.carvingMoveThreshold = 1;
        m_navObstacle.enabled = false;
    }

}
