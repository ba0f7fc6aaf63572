/*
 * Holds the settings of one tutorial guide step: its target object, window, offsets, dialog text,
 * highlight and mask flags, scene and sequence numbers, and monster or boss ids. It has no
 * behavior beyond the m_guideObject property, which reads and writes the private _gameObject
 * field.
 */
using UnityEngine;

public class HKGuideBaseData  {
    public GameObject m_guideObject
    {
        set { _gameObject = value; }
        get
        {
            return _gameObject;
        }
    }
    /// <summary>
    /// windowName is an int rather than a string, and it starts at -1.
    /// </summary>
    public int windowName = -1;
    public Vector3 offset;
    public bool IsAutoOpenCloseWindow = false;
    public float m_waitingActionTime = 0;
    public Vector3 m_highlightOffeset = Vector3.zero;
    /// <summary>
    /// 引导对话
    ///  先出现的对话
    /// </summary>
    public string talkSomehting_start;
    /// <summary>
    /// 引导对话
    /// 后出现的对话
    /// </summary>
    public string talkSomehting_end;
    public HKGuideCommpant m_guideCommpant = null;
    public bool AddHighLight = false;
    public bool m_canShowHighLight = false;
    public bool m_finishShowDialog = false;

    public int index = 0;
    public int sequence=0;
    public int subSeq=0;
    public string SceneName = null;
    public string hightlight = null;
    public string instanceName = null;
    public string tip_type1 = null;
    public string tip_type2 = null;

    public bool ShowMask = false;
   
    public string EventType = null;
    public string tipFont = null;
    public string Anchor = null;
    public float m_offsetX = 0;

    public bool ShowOrHideJoy = false;


    public Vector3 TipVector3 = Vector3.zero;
    public bool Finish_ShowJoy = false;
    public int MonsterGroupId = 0;
    public int BossId = 0;
    public bool Pause = false;
    public float VpTimer = 0;
    public bool AlwaysMask_GuideStart = false;
    public bool AlwaysMask_Guiding = false;
    /// <summary>
    /// CanCommit is the only flag here that starts true.
    /// </summary>
    public bool CanCommit = true;
    
    
    private GameObject _gameObject = null;
}
