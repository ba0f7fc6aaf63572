/*
 * Base component for scene traps. Init stores the audio and effect callbacks that PlayUnit and its
 * audio and effect helpers use. PlayAnimation works directly on Animators, and the two-argument
 * PlayEffect goes straight to the effect manager, each step waiting for its unit's delay. Trigger
 * events arrive through the virtual OnHKTriggerEnter and OnHKTriggerExit hooks, and Play is the
 * start hook that subclasses override.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;

public class HKSceneTrapBase : MonoBehaviour
{
    public SceneTrapDefine.TrapTypes myType;
    /// <summary>
    /// 机关当前配置是否开启
    /// </summary>
    public bool Enable = false;
    /// <summary>
    /// 机关表中的机关id
    /// </summary>
    public int id;

    public string localID;

    public SceneTrapDefine.TargetType mTargetType;
    public List<SceneTrapParamUnit> MSceneTrapParamUnits;

    public string OtherParam;

    /// <summary>
    /// Per-trap action that takes a target object and a further action;
    /// HKDynamicTrapManager.TrapInit sets it to a damage call.
    /// </summary>
    public Action<GameObject, Action> mAction;
    Action<string, float, float> playAudio;
    Action<string, float, Vector3> playAudioByVector3;
    Action<GameObject, EffectUnit> playEffect;

    List<Animator> Animators;
    /// <summary>
    /// When an HKGearConfig sits on the same object, its gear id replaces any id set before Start
    /// runs.
    /// </summary>
    void Start()
    {
        var gear = GetComponent<HKGearConfig>();
        if (gear != null)
        {
            id = gear.gearId;
        }
        HKDebug.Log("脚本被初始化", "g", "HKDEBUG");
    }

    /// <summary>
    /// 触发器初始化
    /// </summary>
    public virtual void Init(Action<string, float, float> _playAudio, Action<GameObject, EffectUnit> _playEffect, Action<string, float, Vector3> _playAudioByVector3)
    {
        this.playAudioByVector3 = _playAudioByVector3;
        this.playAudio = _playAudio;
        this.playEffect = _playEffect;
    }
    /// <summary>
    /// This list is static and shared by every trap. SetAnimatorContoller clears it at both ends,
    /// so it only holds controllers already applied during one call.
    /// </summary>
    static List<RuntimeAnimatorController> hasInit = new List<RuntimeAnimatorController>();
    /// <summary>
    /// 设置动画参数和状态机
    /// </summary>
    public virtual void SetAnimatorContoller()
    {
        hasInit.Clear();
        if (MSceneTrapParamUnits.Count > 0)
        {
            for (int i = 0; i < MSceneTrapParamUnits.Count; i++)
            {
                AnimationUnit _unit = MSceneTrapParamUnits[i].mAnimationUnit;
                if (_unit.Controller == null)
                {
                    continue;
                }
                // A unit whose controller was already applied earlier in this pass is skipped,
                // even if it names a different node.
                if (hasInit.Contains(_unit.Controller))
                {
                    continue;
                }
                else
                {
                    hasInit.Add(_unit.Controller);
                }
                // An empty AnimationName ends the whole method, so the units after it are not
                // processed.
                if (string.IsNullOrEmpty(_unit.AnimationName))
                {
                    return;
                }
                // Every child Animator whose object name equals NodeName gets the controller; a
                // name that matches nothing assigns nothing.
                List<Animator> _animators = HKFindTools.GetCompomentsInChildren<Animator>(transform);
                foreach (var animator in _animators)
                {
                    if(animator!=null&& animator.gameObject.name == _unit.NodeName)
                    {
                        animator.runtimeAnimatorController = _unit.Controller;
                    }
                }
            }
            hasInit.Clear();
        }
    }

    /// <summary>
    /// 触发器开始运行
    /// </summary>
    public virtual void Play()
    {

    }

    public GameObject GetGameObject(Collider collider)
    {
        return (collider != null) ? collider.gameObject : null;
    }

    public virtual void OnHKTriggerEnter(GameObject from, Collider _collider = null)
    {

    }
    public virtual void OnHKTriggerExit(GameObject from, Collider _collider = null)
    {

    }

    public void PlayUnit(SceneTrapParamUnit _unit)
    {
        // Audio, animation and effect start in this order, and each then waits on its own unit
        // delay.
        PlayAudio(_unit.mAudioUnit);
        PlayAnimation(_unit.mAnimationUnit);
        PlayEffect(_unit.mEffectUnit);
    }
    /// <summary>
    /// 播放音乐
    /// </summary>
    /// <param name="_unit"></param>
    public void PlayAudio(AudioUnit _unit)
    {
        if (playAudio != null)
        {
            if (string.IsNullOrEmpty(_unit.name) || _unit.name.Length == 0)
                return;
            HKHeroL _hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
            if (_hero != null)
            {
                if (_hero.HKTransform != null)
                {
                    float dis = Vector3.Distance(this.transform.position, _hero.HKTransform.position);
                    // Audio is dropped unless the hero exists and is under 30 units away: at 25 it
                    // plays, at exactly 30 it does not.
                    if (dis < 30)
                    {
                        // Positional audio is delayed here by a coroutine and played at the trap
                        // position captured now. The non-positional callback instead receives the
                        // delay as its third argument.
                        if (_unit.PlayWithVector3)
                        {
                            PlayAudio(_unit, this.transform.position);
                        }
                        else
                        {
                            playAudio(_unit.name, _unit.vol, _unit.delay);
                        }
                    }
                }
            }
        }
    }
    private void PlayAudio(AudioUnit _unit, Vector3 pos)
    {
        Delay(delegate()
        {
            playAudioByVector3(_unit.name, _unit.vol,pos);

        }, _unit.delay);
    }
    /// <summary>
    /// 播放特效
    /// </summary>
    /// <param name="_unit"></param>
    public void PlayEffect(EffectUnit _unit)
    {
        // Without Init this overload plays nothing; with Init, an empty effect name is skipped.
        if (playEffect != null)
        {
            if (_unit.name.Length == 0)
                return;
            playEffect(this.gameObject, _unit);
        }
    }
    /// <summary>
    /// 播放特效
    /// </summary>
    /// <param name="unit"></param>
    public void PlayEffect(EffectUnit unit,Action<GameObject> _action)
    {
        if (unit == null)
        {
            throw new ArgumentNullException("unit");
        }
        // This overload bypasses the Init callbacks and needs no prior Init. The effect binds by
        // node name when Node is set and is otherwise placed with the unit's offset; its scale is
        // overwritten with localSize before _action receives it.
        HKSingletonMonoBehaviour<HKToolsUtil>.GetInstance().DelayExecute(unit.delay, delegate()
        {
            HKEffectDataBase effect = new HKEffectDataBase() {
                 path=unit.name,
                  effectBindPosType= EffectBindPosType.None,
                   bindOffset= unit.OffsetVector3
            };
            if (!string.IsNullOrEmpty(unit.Node))
            {
                effect.effectBindPosType = EffectBindPosType.BindName;
                effect.bindName = unit.Node;
            }
            
            GameObject effectGO = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effect, this.gameObject);
            // A null result means the manager produced no effect, and _action is then not called.
            if (effectGO == null)
            {
                HKDebug.Error("找不到特效" + unit.name, "HKDEBUG");
                return;
            }
            effectGO.transform.localScale = unit.localSize;
            if (_action != null)
            {
                _action(effectGO);
            }
        });
    }
    /// <summary>
    /// 播放动画
    /// </summary>
    /// <param name="_unit"></param> 
    public void PlayAnimation(AnimationUnit _unit)
    { 
        if (_unit != null)
        {
            // The null check runs now, while the name checks and the Animator lookup run only
            // after Delay seconds.
            Delay(delegate()
            {
                if (string.IsNullOrEmpty(_unit.AnimationName))
                {
                    return;
                }
                if (string.IsNullOrEmpty(_unit.NodeName))
                {
                    // With no NodeName, the Animator on this object gets the controller and plays
                    // the state.
                    Animator _animator = GetComponent<Animator>();
                    if (_animator != null)
                    {
                        _animator.runtimeAnimatorController = _unit.Controller;
                        _animator.Play(_unit.AnimationName);
                    }
                    else
                    {
                        Debug.LogError("没有找到机关的动画文件.请检查配置");
                        return;
                    }
                }
                else
                {
                    // Child Animators are collected once on first use and reused, so Animators
                    // added under the trap later are not found.
                    if (Animators == null)
                    {
                        Animator[] animators = transform.GetComponentsInChildren<Animator>();
                        Animators = new List<Animator>();
                        Animators.AddRange(animators);
                    }
                    bool hasFind=false;
                    for (int i = 0; i < Animators.Count; i++)
                    {
                        Animator animator = Animators[i];
                        // Every matching animator is played, not just the first.
                        if (animator!=null&&animator.gameObject.name== _unit.NodeName)
                        {
                            animator.runtimeAnimatorController = _unit.Controller;
                            animator.Play(_unit.AnimationName);
                            hasFind = true;
                        }
                    } 
                    if (!hasFind)
                    {
                        Debug.LogError("没有找到机关的动画文件.请检查配置");
                        return;
                    }
                }
                

            }, _unit.Delay);
        }
    }


    /// <summary>
    /// 延迟播放 
    /// </summary>
    /// <param name="action"></param>
    /// <param name="delaySeconds"></param>
    public void Delay(Action action, float delaySeconds)
    {
        // Coroutines stop when this object is deactivated or destroyed, so a pending delayed
        // action then never runs; starting one on an inactive object fails.
        StartCoroutine(DelayToDo(action, delaySeconds));
    }
    IEnumerator DelayToDo(Action action, float delaySeconds)
    {
        yield return new WaitForSeconds(delaySeconds);
        action();
    }



    public static Vector3 StringToVector3(string str)
    {
        // Strips the parentheses and splits on commas, so "(1, 2, 3)" gives (1, 2, 3); any count
        // other than three gives Vector3.zero. Parsing uses the current culture, unlike
        // HKTranslateTools.StringToVector3.
        string[] parts = str.Replace(")", string.Empty).Replace("(", string.Empty).Split(new char[] { ',' });
        if (parts.Length == 3)
        {
            return new Vector3(float.Parse(parts[0]), float.Parse(parts[1]), float.Parse(parts[2]));
        }
        else
        {
            return Vector3.zero;
        }
    }


    /// <summary>
    /// Destroys the whole trap object, not just this component.
    /// </summary>
    void key_destory()
    {
        GameObject.Destroy(gameObject);
    }

    void OnDestroy()
    {
        if (MSceneTrapParamUnits != null)
        {
            MSceneTrapParamUnits.Clear();
        }
    }
}
