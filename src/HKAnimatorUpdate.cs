/*
 * Drives per-frame event checks for animator states on one layer of this GameObject's Animator.
 * Start registers an HKActionStates for each watched state, keyed by the hash of the state's full
 * path. Update looks up the current state's entry and either routes transition events or advances
 * timed events. The OnGUI buttons rearm a state's events and replay it from the start.
 * lastStateNameHash is set when a Start event fires, and it names the state that transitions are
 * reported as leaving.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 播放Animator动画,提供Animator动画的事件回调
/// - 如果Animator的某个State有多个角度的朝向需要考虑浮点数累计的误差问题   
/// </summary>
public class HKAnimatorUpdate : MonoBehaviour
{
    /// <summary>
    /// 动画控制器的状态
    /// </summary>
    public int AnimatorLayer_BaseLayer;

    public bool isPlay = false;

    private Animator animator;

    private readonly Dictionary<int, HKActionStates> animatorActions = new Dictionary<int, HKActionStates>();

    private readonly Dictionary<AnimatorEvent, bool> animatorEvent = new Dictionary<AnimatorEvent, bool>();

    public int lastStateNameHash = -1;

    // Use this for initialization
    private void Start()
    {
        if (null == animator)
        {
            animator = GetComponent<Animator>();
        }
        HKActionStates attack01 = new HKActionStates("Base Layer.Attack_01");
        attack01.AddStateEvent(AnimatorEvent.Start, 0);
        attack01.AddStateEvent(AnimatorEvent.On, 0.2f);
        attack01.AddStateEvent(AnimatorEvent.Transition_Out, -1, true);
        attack01.AddStateEvent(AnimatorEvent.Transition_In, -1, true);
        attack01.AddStateEvent(AnimatorEvent.Transition_In_From, -1, true);
        attack01.AddStateEvent(AnimatorEvent.Transition_Out_TO, -1, true);

        // The key must be the hash of the same full path that Update reads from the state info, or
        // the lookup there never matches.
        animatorActions.Add(Animator.StringToHash("Base Layer.Attack_01"), attack01);

        HKActionStates attack02 = new HKActionStates("Base Layer.Attack_02");
        attack02.AddStateEvent(AnimatorEvent.Start, 0);
        attack02.AddStateEvent(AnimatorEvent.On, 0.3f);
        animatorActions.Add(Animator.StringToHash("Base Layer.Attack_02"), attack02);
    }

    // Update is called once per frame
    private void Update()
    {
        // Reads the layer whose index is held in AnimatorLayer_BaseLayer, while OnGUI always plays
        // on layer 0.
        AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(AnimatorLayer_BaseLayer);

        float _normalizedTime = stateInfo.normalizedTime;

        float _progress = Mathf.Repeat(_normalizedTime, 1f);

        int _hashName = stateInfo.nameHash;
        HKActionStates _actionStates = null;
        animatorActions.TryGetValue(_hashName, out _actionStates);
        if (_actionStates == null)
        {
            // States with no registered entry are ignored entirely, including for transition
            // reporting.
            return;
        }
        bool isInTransition = animator.IsInTransition(AnimatorLayer_BaseLayer);

        if (isInTransition)
        {
            // Reports only when the current state differs from the last one whose Start fired.
            // Transition_Out goes to that remembered state only if it has an entry.
            if (_hashName != lastStateNameHash)
            {
                HKActionStates lastStateInfo;
                if (animatorActions.TryGetValue(lastStateNameHash, out lastStateInfo))
                {
                    lastStateInfo.ReceiverAnimatorTransitionEvent(_normalizedTime, AnimatorEvent.Transition_Out);
                }
                _actionStates.ReceiverAnimatorTransitionEvent(_normalizedTime, AnimatorEvent.Transition_In);
            }
        }
        else
        {
            // Example for Attack_02 with On at 0.3: Start is returned on the first frame above
            // time 0, and On is marked on the first frame above 0.3. Neither fires again until a
            // reset.
            HKAnimatorEvent _animatorEvent = _actionStates.ReceiverAnimatorEvent(_normalizedTime);
            if (_animatorEvent != null)
            {
                if (_animatorEvent.eventType == AnimatorEvent.Start)
                {
                    // The state is remembered only on a Start event, so it is the last one seen
                    // starting outside a transition.
                    lastStateNameHash = stateInfo.nameHash;
                }
            }
        }
    }

    private void OnGUI()
    {
        if (GUILayout.Button("play Attack_01"))
        {
            // The flags are rearmed first because nothing else clears them, so without this Start
            // and On would not fire on a replay.
            animatorActions[Animator.StringToHash("Base Layer.Attack_01")].ResetAllState();
            animator.Play("Attack_01", 0, 0);
        }

        if (GUILayout.Button("Attack_02"))
        {
            animatorActions[Animator.StringToHash("Base Layer.Attack_02")].ResetAllState();
            animator.Play("Attack_02", 0, 0);
        }
    }
}
