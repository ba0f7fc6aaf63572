/*
 * NPC sprite that reacts to the hero entering or leaving its trigger area, driven by
 * HKNpcTriggerEnter calling TriggerEnter and TriggerExit. Entering broadcasts event 1016 and,
 * after a 0.2 second delay, may play one of the NPC's voice clips along with a speak animation,
 * throttled by lastSpeakTime and the shared minIntervalTime. One guide step opens the dialogue
 * window instead. Leaving tweens the NPC back to the rotation captured in Awake and broadcasts
 * event 1017.
 */
using System;
using UnityEngine;

/// <summary>
/// NPC 精灵类
/// </summary>
public class HKNpcL : HKSpriteL
{
    /// <summary>
    /// 高度参数
    /// </summary>
    public static int SmoothFollow_Height;

    /// <summary>
    /// 每个角色同一时间默认允许播放的角度
    /// </summary>
    public static int MainCameraFieldOfView = 30;

    /// <summary>
    /// 对白
    /// </summary>
    public string dialog_TalkMsg;

    /// <summary>
    /// 最后喊话时间
    /// </summary>
    private float lastSpeakTime = 0;

    /// <summary>
    /// 喊话冷却时间
    /// </summary>
    public static float minIntervalTime = 5.0f;

    /// <summary>
    /// 是否进入npc的触发区域
    /// </summary>
    private bool isEnter = false;

    /// <summary>
    /// rotation
    /// </summary>
    private Vector3 angle;

    private void Awake()
    {
        // Captures the starting local rotation once, so TriggerExit can turn the NPC back to it.
        angle = this.gameObject.transform.localEulerAngles;
    }

    public override void Init(HKSpriteData _spriteData, string _localId)
    {
        base.Init(_spriteData, _localId);
        // Runs after base.Init, so the hub icon is set up only once the base initialisation has
        // finished.
        ui.HubIcon.Init(this);
    }

    /// <summary>
    /// 英雄进入碰撞体响应
    /// </summary>
    public  void TriggerEnter()
    {
        HKDebug.Log("已经进入碰撞，返回");
        {
            // Guide case: only for the NPC whose id equals HKNpcDataManager.JunXuShang while the
            // guide is at sequence 46, sub-step 3. It opens the dialogue and returns, so no hub
            // broadcast, no isEnter and no voice.
            if (data != null 
                && data.id == HKNpcDataManager.JunXuShang
                && HKGuideManager.GetInstance().m_nextSeq == 46 
                && HKGuideManager.GetInstance().m_currentSubSeq == 3)
            {
                ShowDialogWindow_Guide();
                return;
            }


            EnterNpc();  //hub 按钮显示
            isEnter = true;

            // A zero lastSpeakTime means this NPC has not spoken yet, so the first entry is never
            // throttled. E.g. after speaking at 12.0s with a 5s interval, entering again at 15.0s
            // returns here, while entering at 17.5s goes on.
            if (lastSpeakTime != 0)
            {
                if (Time.time - lastSpeakTime < minIntervalTime)
                {
                    return;
                }
            }
            
            // Only Table_NpcModel data carries the voice list, so other data types stop here,
            // after the hub broadcast.
            Table_NpcModel npcdata = data as Table_NpcModel;
            if (npcdata == null)
            {
                return;
            }

            // The lambda runs 0.2s after this method returns and uses the npcdata captured here.
            HKToolsUtil.GetInstance().DelayExecute(0.2f, () =>
            {
                bool isVoicePlaying = false;
                {
                    //喊话
                    if (npcdata.local_npc_voices != null && npcdata.local_npc_voices.Length != 0)
                    {
                        //是否有语音正在播放
                        for (int i = 0; i < npcdata.local_npc_voices.Length; i++)
                        {
                            // If any one of this NPC's own clips is still playing, no new clip
                            // starts, so repeated entries do not stack voices.
                            if (HKAudio.IsPlaying(npcdata.local_npc_voices[i]))
                            {
                                isVoicePlaying = true;
                            }
                        }

                        if (!isVoicePlaying)
                        {
                            // Random.Range with int arguments excludes the upper bound, so the
                            // index stays between 0 and Length-1.
                            int index = UnityEngine.Random.Range(0, npcdata.local_npc_voices.Length);
                            HKAudio.Play(npcdata.local_npc_voices[index], 1.0f);  //播放音效
                            // The cooldown timestamp is set only when a clip actually starts, so
                            // an entry blocked by a playing clip does not restart the cooldown;
                            // the speak animation below plays either way.
                            lastSpeakTime = Time.time;
                        }
                    }

                    //播放动作
                    this.ActionPlayAction.PlayActionByName("STATE_IDLE.speak", 0);

                }
            });



        }
    }

    /// <summary>
    /// 引导关卡 强制与Npc通信
    /// </summary>
    public void ShowDialogWindow_Guide()
    {
        var dialogueWindow = HKUIManager.GetInstance().GetWindow(HKUIDefine.WindowType.NpcDialogueWindow, true);

        // Opens the window only if it exists and is inactive, so repeated entries do not reopen
        // it; the hero's navigation is stopped first.
        if (dialogueWindow != null && !dialogueWindow.activeSelf)
        {
            HKSpriteManager.GetInstance().Hero.StopNavTarget();

            var ui = HKUIManager.GetInstance().OpenWindow(HKUIDefine.WindowType.NpcDialogueWindow, false);

            var dialogComponent = ui.GetComponent<HKNpcDialogueWindow>();
            // setNpcData runs before showDialogue so that the dialogue shown belongs to this NPC.
            dialogComponent.setNpcData(this);
            HKAudioCommon.playSelected();
            dialogComponent.showDialogue();
        }
    }

    /// <summary>
    /// 控制大厅按钮显示
    /// </summary>
    public void EnterNpc ()
    {
        HKEventSystem.getInstance ().broadcastEvent (1016, this);
    }

    /// <summary>
    /// 英雄脱离碰撞体响应
    /// </summary>
    public void TriggerExit ()
    {
        HKDebug.Log("退出碰撞，返回");
        // The NPC turns back over one second instead of snapping to its rotation.
        iTween.RotateTo(this.gameObject, angle, 1.0f);
        isEnter = false;
        HKEventSystem.getInstance().broadcastEvent(1017, this);

        // Event 1086 is broadcast only while the hero is not navigating toward a target.
        if (!HKSpriteManager.GetInstance().Hero.m_navToTarget)
        {
            HKEventSystem.getInstance().broadcastEvent (1086, null);
        }
    }

    /// <summary>
    /// 重置角色进入状态 
    /// </summary>
    public void ResetEnterState()
    {
        isEnter = false;
    }

    /// <summary>
    /// Auto移除boxcollider
    /// </summary>
    public void RemoveBoxCollider()
    {
        Table_NpcModel npcdata = data as Table_NpcModel;
        SphereCollider _sc = this.GetComponentInChildren<SphereCollider>();
        // The first SphereCollider found in the children is destroyed only when the table's
        // add_collider is 0.
        if (_sc != null && npcdata.add_collider == 0)
        {
            UnityEngine.Object.Destroy(_sc);
        }
    }
}
