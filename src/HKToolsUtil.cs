using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using jaldatec.system;

using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;

/// <summary>
/// Collects gameplay helpers behind a singleton MonoBehaviour: layer collision toggling, Animator
/// parameters from a lookup table, deep copies, delayed calls, CharacterController movement, float
/// tweens, monster stat scaling, shield and warning-area effects, hit pauses, camera handoff and
/// ground probing. The movement helpers return an Activity whose callback runs MoveControl every
/// frame until time runs out, then fires an optional finish delegate. Float tweens are closures
/// kept in one static list that only this component's Update advances, so they stall while the
/// singleton is inactive. Instance methods such as DelayExecute and AddEarlyWarring are reached
/// through GetInstance.
/// </summary>
public class HKToolsUtil : HKSingletonMonoBehaviour<HKToolsUtil>
{

    #region param
    private const string heroLayer = "HKHeroLayer";
    private const string spriteLayer = "HKSpriteLayer";
    /// <summary>
    /// Per-frame tween steps added by PlayAnimationFloat. Each step removes itself after writing
    /// its final value.
    /// </summary>
    private static List<Action> AnimationFloatList = new List<Action>();
    #endregion



    #region public method
    /// <summary>
    /// 忽略英雄与怪物碰撞检测
    ///<para></para>
    ///**绍谓用胶囊体进行碰撞检测，raycast射线打不到敌人，致使长直线的子弹攻击时直接忽略的解决方法
    /// </summary>
    public static void IgnoreHeroAndMosterLayer(bool _on)
    {
        // Passing true stops physics contacts between the hero and monster layers; passing false
        // turns them back on.
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer(heroLayer), LayerMask.NameToLayer(spriteLayer), _on);
    }

    /// <summary>
    /// 获取GUID
    /// </summary>
    /// <returns>GUID</returns>
    public static string GetGUID()
    {
        // Formatted as 32 hex digits in hyphen-separated groups.
        return System.Guid.NewGuid().ToString();
    }
    /// <summary>
    /// 通过动作名的hash值设置当前动作参数
    /// </summary>
    /// <param name="_actionNameHash">动作哈希值</param>
    /// <param name="_isPlay">播放或停止动作</param>
    public static void SetAnimatorParamsByName(Animator _hkanimator, int _actionNameHash, bool _isPlay)
    {
        if (null == _hkanimator)
        {
            return;
        }
        // The action's parameters come from a shared table keyed by the name hash. When there is
        // no entry, nothing is changed.
        Dictionary<string, object> _params = HKActionDefine.HKAnimatorStaticList.GetInstance().GetParamsByNameHash(_actionNameHash);
        if (null != _params)
        {
            foreach (var kv in _params)
            {
                if (kv.Value == null) { continue; }
                // Values are handled by their runtime type. A bool is ANDed with _isPlay, so
                // stopping always writes false. An int is written as is when playing and as -1
                // when stopping. Values of other types are ignored.
                if (kv.Value.GetType().Name == "Boolean")
                {
                    _hkanimator.SetBool(kv.Key, (bool)kv.Value && _isPlay);
                }
                else if (kv.Value.GetType().Name == "Int32")
                {
                    _hkanimator.SetInteger(kv.Key, _isPlay ? (int)kv.Value : -1);
                }
                else if (kv.Value.GetType().Name == "String")
                {
                    // A string value names a trigger. It fires when playing; when stopping, the
                    // same name is written as a false bool parameter.
                    string _trigger = (string)kv.Value;
                    if (!string.IsNullOrEmpty(_trigger))
                    {
                        if (_isPlay)
                        {
                            _hkanimator.SetTrigger(_trigger);
                        }
                        else {
                            _hkanimator.SetBool(_trigger, false);
                        }
                    }
                }

            }
        }
    }
    /// <summary>
    /// 对象深拷贝 new一个新对象
    /// </summary>
    /// <typeparam name="T">对象类型</typeparam>
    /// <param name="_obj">原始对象</param>
    /// <returns>新对象</returns>
    public static T DeepCopy<T>(T _obj)
    {
        object retval;
        // The object makes a round trip through an in-memory binary stream. The whole object graph
        // must be marked Serializable, or Serialize throws. The rewind is needed so Deserialize
        // reads from the first byte.
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(ms, _obj);
            ms.Seek(0, SeekOrigin.Begin);
            retval = bf.Deserialize(ms);
            ms.Close();
        }
        return (T)retval;
    }


    /// <summary>
    /// Coroutine form of a delayed call. It waits scaled time and runs only if started with
    /// StartCoroutine.
    /// </summary>
    private IEnumerator DelayExecuteBySecond(float _delayTime, DelayExecuteHandle _handle)
    {
        yield return new WaitForSeconds(_delayTime);
        _handle();
    }


    public void DelayExecute(float _delayTime, DelayExecuteHandle _handle)
    {
        // vp_Timer fires the lambda after _delayTime. A null handle is accepted and simply skipped
        // when the timer fires.
        vp_Timer.In(_delayTime, () =>
        {
            if (_handle != null)
            {
                _handle();
            }
        });
    }

    public delegate void DelayExecuteHandle();

    public delegate void MoveFinishHandle();

    /// <summary>
    /// 使用charactorController进行移动控制
    /// <para />重力
    /// </summary>
    /// <param name="_go">移动对象</param>
    /// <param name="_speed">移动速率</param>
    /// <param name="_direction">移动方向</param>
    /// <param name="_gravity">是否掉落</param>
    /// <returns>判定对象是否能够进行移动控制</returns>
    public static bool MoveControl(GameObject _go, float _speed, Vector3 _direction, bool _gravity = true)
    {
        // _go must not be null. A missing CharacterController returns false, which ends the
        // Activity in MoveByTime.
        var _cc = _go.GetComponent<CharacterController>();
        if (null == _cc)
        {
            return false;
        }
        Vector3 _moveDirection = Vector3.zero;
        // With gravity on, an airborne controller keeps a zero move vector, so this call neither
        // moves it nor makes it fall.
        if (_cc.isGrounded || !_gravity)
        {
            // The default direction is the object's own forward. A non-zero _direction replaces it
            // without being normalized, so its length scales the speed: (0,0,2) at speed 3 moves 6
            // units per second.
            _moveDirection = _go.transform.TransformDirection(Vector3.forward);
            if (Vector3.zero != _direction)
            {
                _moveDirection = _direction;
            }

            _moveDirection *= _speed;
        }

        if (_cc.enabled)
        {
            // Multiplying by deltaTime makes _speed a rate in units per second. A disabled
            // controller is not moved, but the call still returns true.
            _cc.Move(_moveDirection * Time.deltaTime);
        }
        return true;
    }
    /// <summary>
    /// charactorController移动，并在限定时间后运行传入参数function
    ///<para></para>
    ///传入参数function 移动结束时执行传入的function
    /// </summary>
    /// <param name="_go">移动对象</param>
    /// <param name="_time">时间</param>
    /// <param name="_speed">速度</param>
    /// <param name="_direction">方向</param>
    /// <param name="_gravity">是否掉落</param>
    /// <param name="_moveFinishEvent">移动结束时执行方法</param>
    /// <returns>返回启动的Activity 用以控制</returns>
    public static Activity MoveByTime(GameObject _go, float _time,
                            float _speed, Vector3 _direction,
                            bool _gravity = true,
                            MoveFinishHandle _moveFinishEvent = null)
    {
        // Rejected input starts nothing and never calls the finish delegate. A negative speed
        // passes this check and moves the object backwards.
        if (_time <= 0 || _speed == 0)
        {
            return null;
        }
        // Captured by the closure, so each call gets its own elapsed-time counter.
        float timeCount = 0.0f;
        return Activity.Run(delegate(jaldatec.system.Activity a)
        {
            // If the object has been destroyed, the Activity ends without calling the finish
            // delegate.
            if (null == _go)
            {
                return false;
            }
            // Elapsed time uses Time.deltaTime. Example: _time 0.5 at 60 fps moves for about 30
            // frames; the first frame at or past 0.5 calls the finish delegate once and returns
            // false.
            timeCount += Time.deltaTime;
            if (timeCount < _time)
            {
                return MoveControl(_go, _speed, _direction, _gravity);
            }
            else
            {
                // 执行了结束事件
                if (null != _moveFinishEvent)
                {
                    _moveFinishEvent();
                }
            }
            return false;

        }
        );
    }

    /// <summary>
    /// <para></para>
    /// 播放一个从 <paramref name="_from"/> 到 <paramref name="_to"/> 数值变化的浮点数数值动画（在 <paramref name="_time"/> 内操作完成）
    /// </summary>
    /// <param name="_from">开始数值</param>
    /// <param name="_to">结束数值</param>
    /// <param name="_time">数值动画的时间</param>
    /// <param name="_onUpdate">每帧执行的函数</param>
    public void PlayAnimationFloat(float _from, float _to, float _time, Action<float> _onUpdate)
    {
        // Zero or negative time, or equal start and end values, log an error and add nothing, so
        // _onUpdate is never called.
        if (_time <= 0)
        {
            HKDebug.Error("在平缓浮点内传入了错误的时间参数", "HKDEBUG");
            return;
        }
        float timeCount = 0.0f;
        float span = _to - _from;
        if (span == 0)
        {
            HKDebug.Error("在平缓浮点内传入了相等的from与to参数", "HKDEBUG");
            return;
        }
        // Declared before it is assigned so the closure can refer to itself and remove its own
        // entry from the list.
        Action _action = null;
        _action = delegate()
        {
            timeCount += Time.deltaTime;
            if (timeCount < _time)
            {
                // Linear interpolation: going from 0 to 10 over 2 seconds gives 2.5 after 0.5
                // seconds.
                float value = _from + (timeCount / _time) * span;
                _onUpdate(value);
            }
            else
            {
                // The last step writes _to exactly, because the elapsed time usually overshoots
                // _time.
                _onUpdate(_to);
                AnimationFloatList.Remove(_action);
            }
        };
        // 将刷新值添加到 Update刷新列表中
        AnimationFloatList.Add(_action);
    }

    private void Update()
    {
        // Count is read again on each pass because steps remove themselves while the loop runs.
        for (int i = 0; i < AnimationFloatList.Count; i++)
        {
            AnimationFloatList[i]();
        }
    }
    /// <summary>
    /// 根据关卡动态更改怪物属性
    /// </summary>
    /// <param name="_heroLv">关卡等级。</param>
    /// <param name="_spriteData">怪物信息。</param>
    public void SpriteDataDynamicCount(int _heroLv, ref HKMonsterData _spriteData)
    {
        // Growth rates come from a table row keyed by the monster id. Without a row, the error is
        // logged and the data is left unchanged.
        Table_ShilianMonsterUpModel shilianModule = HKSingletonMonoBehaviour<HKShiLianMonsterUpManager>.GetInstance().GetShiLianMonsterById(_spriteData.id);
        if (shilianModule == null)
        {
            HKDebug.Error("没有找到怪物:" + _spriteData.id + "的属性成长数据", "HKDEBUG");
            return;
        }
        // The integer stats are truncated by the casts after scaling.
        _spriteData.attack = (int)GetPropertyByLevel(_spriteData.attack, _heroLv, shilianModule.add_attack);
        _spriteData.defence = (int)GetPropertyByLevel(_spriteData.defence, _heroLv, shilianModule.add_defense);
        _spriteData.move_speed = GetPropertyByLevel(_spriteData.move_speed, _heroLv, shilianModule.add_movespeed);
        // Health is scaled from the base hp_max, which is then overwritten with the result, so the
        // monster starts at full health. hp_max must be read here, before that overwrite.
        _spriteData.hp = (int)GetPropertyByLevel(_spriteData.hp_max, _heroLv, shilianModule.add_maxhp);
        _spriteData.level = _heroLv;
        _spriteData.hp_max = _spriteData.hp;
        _spriteData.critical = (int)GetPropertyByLevel(_spriteData.critical,_heroLv,shilianModule.add_crit);
        _spriteData.critical_break = (int)GetPropertyByLevel(_spriteData.critical_break, _heroLv, shilianModule.add_crit_resistance);
        _spriteData.critical_multiple = GetPropertyByLevel(_spriteData.critical_multiple, _heroLv, shilianModule.add_crit_magnification);
        _spriteData.critical_break_multiple = GetPropertyByLevel(_spriteData.critical_break_multiple, _heroLv, shilianModule.add_crit_magnification_reduction);
    }
    /// <summary>
    /// 根据当前属性和关卡和乘数得到数据。
    /// </summary>
    /// <param name="_f">当前值。</param>
    /// <param name="_level">关卡等级。</param>
    private float GetPropertyByLevel(float _f, int _level, double _add)
    {
        // Growth is (level - 1) times (level / 5) times the rate. level / 5 is integer division,
        // so levels 1 to 4 add nothing. Example: base 100, level 12 and rate 2 give 100 + 11 * 2 *
        // 2 = 144.
        return (float)(_f + (_level - 1) * ((float)(_level / 5) * _add));
    }



    #endregion

    #region transformMethod
    /// <summary>
    /// 冲锋方法
    ///<para></para>
    ///_source 冲锋者 _target 目标 _distance 距离 _speed 速度
    /// </summary>
    public static Activity RushMove(Transform _source, Transform _target, float _distance, float _speed, MoveFinishHandle _finish = null)
    {
        if (_distance <= 0 || _speed <= 0)
        {
            return null;
        }
        // Travel time is distance over speed plus 0.1 seconds of slack. Example: 10 units at speed
        // 5 runs for 2.1 seconds, whether or not the target is reached sooner.
        float time = _distance / _speed;
        time += 0.1f;
        float currentTime = 0;
        return Activity.Run(delegate(jaldatec.system.Activity a)
        {
            // If either transform is destroyed, the rush stops without calling _finish.
            if (null == _source || null == _target)
            {
                return false;
            }
            // Time comes from the Activity's own DeltaTime, not Time.deltaTime.
            currentTime += a.DeltaTime;
            if (currentTime >= time)
            {
                if (_finish != null)
                {
                    _finish();
                }
                return false;
            }
            else
            {
                // Aiming again every frame lets the rush follow a moving target. LookAt also tilts
                // up or down toward it. MoveControl runs with gravity on, so frames spent airborne
                // do not move the source.
                _source.LookAt(_target);
                MoveControl(_source.gameObject, _speed, _source.forward);
            }
            return true;

        }
        );
    }
    #endregion
    #region gameobjectMethod
    /// <summary>
    /// 根据传入的gameobject，创建一个残影，生成 并在随机0.1-0.25秒内停止。
    /// </summary>
    /// <param name="_rawGameObject">残影对象。</param>
    /// <param name="_animName">动作名称。</param>
    /// <returns>残影对象。</returns>
    public static GameObject CreateBlurWithGameobject(GameObject _rawGameObject, string _animName = null)
    {
        if (null == _rawGameObject)
        {
            return null;
        }

        // Without a name (null) the copy is frozen in the pose it has now.
        if (_animName == string.Empty)
        {
            // An empty name is rejected with a warning, and no copy is made.
            HKDebug.Warring("无法获取动作名称", "HKDEBUG");
            return null;
        }
        // Clones the whole hierarchy, components included.
        GameObject _newGameObject = GameObject.Instantiate(_rawGameObject);
        // 去除图层中的影子
        Transform[] children = _newGameObject.GetComponentsInChildren<Transform>();
        foreach (Transform child in children)
        {
            if (null == child)
            {
                continue;
            }
            if (child.gameObject.layer == LayerMask.NameToLayer("HKIgnoreShader"))
            {
                child.gameObject.SetActive(false);
            }
        }
        // Only the root's layer changes; children keep their own layers.
        _newGameObject.layer = LayerMask.NameToLayer("Default");
        MecanimEvents _mecanimEvent = _newGameObject.GetComponent<MecanimEvents>();
        if (null != _mecanimEvent)
        {
            // Disabled so the copy does not raise the original's animation events.
            _mecanimEvent.enabled = false;
        }
        var spriteAnimator = _newGameObject.GetComponent<HKSpriteL>();
        if (null != spriteAnimator)
        {
            if (null == spriteAnimator.HKAnimator)
            {
                // Falls back to the Animator on the copy's root when none is assigned.
                spriteAnimator.HKAnimator = _newGameObject.GetComponent<Animator>();
            }
            if (_animName != null)
            {
                // The third argument is normalized clip time, a fraction of the clip rather than
                // seconds. In a 2-second clip the pose lands between 0.2 and 0.5 seconds. Setting
                // speed to 0 then holds that pose.
                spriteAnimator.HKAnimator.Play(_animName, 0, UnityEngine.Random.Range(0.1f, 0.25f));
            }
            spriteAnimator.HKAnimator.speed = 0;
        }
        return _newGameObject;
    }
    #endregion
    #region 增加护盾
    /// <summary>
    /// 增加护盾
    ///<para></para>
    ///特效管理器中 特效播放时间由特效预制体所编辑。
    /// </summary>
    /// <param name="_go">对象</param>
    /// <param name="_AddEvent">执行方法</param>
    public static void AddShield(GameObject _go, Action _AddEvent)
    {
        if (null == _go)
        {
            return;
        }
        HKEffectDataBase _effectData = new HKEffectDataBase
        {
            path = "FX/CH/COM/FX_CH_Com_HuZhao02_Start",
            effectBindPosType = EffectBindPosType.None,
        };
        // The start effect goes to the effect manager. The callback runs right away, not after the
        // effect finishes.
        HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(_effectData, _go);
        if (null != _AddEvent)
        {
            _AddEvent();
        }

    }
    #endregion
    #region 移除护盾
    /// <summary>
    /// 移除护盾
    ///<para></para>
    ///特效管理器中 特效播放时间由特效预制体所编辑。
    /// </summary>
    /// <param name="_go">对象</param>
    /// <param name="_removeEvent">执行方法</param>
    public static void RemoveShield(GameObject _go, Action _removeEvent)
    {
        if (null == _go)
        {
            return;
        }
        // Only the first HKShieldTag found on the object or its children is destroyed, and the
        // destruction happens at the end of the frame.
        HKShieldTag _shieldTag = _go.GetComponentInChildren<HKShieldTag>();
        if (null != _shieldTag)
        {
            GameObject.Destroy(_shieldTag.gameObject);
        }
        HKEffectDataBase _effectData = new HKEffectDataBase
        {
            path = "FX/CH/COM/FX_CH_Com_HuZhao02_End",
            effectBindPosType = EffectBindPosType.None,
        };
        HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(_effectData, _go);
        if (null != _removeEvent)
        {
            _removeEvent();
        }
    }
    #endregion
    #region 改变预警区域大小
    /// <summary>
    /// 在目标位置添加预警区域，防止其他事物影响坐标
    /// </summary>
    /// <param name="_sourceVector3">坐标</param>
    /// <param name="_scale">预警区域大小</param>
    /// <param name="_stayTime">预警区域停留时间</param>
    /// <param name="_power">表示对玩家（True）还是怪物（false）显示</param>
    public void AddEarlyWarring(Vector3 _sourceVector3, float _scale, float _stayTime, HKSpriteDefine.HKSpritePower _power = HKSpriteDefine.HKSpritePower.Enemy)
    {
        // Lifted 0.2 above the given point. The new holder object gives the effect a parent that
        // nothing else moves.
        _sourceVector3.y += 0.2f;
        GameObject _go = new GameObject("EarlyWarring");
        _go.transform.position = _sourceVector3;
        HKEffectDataBase effectDataBase = null;
        // Enemy selects the standard marker effect; any other power selects the _Bai variant.
        if (_power == HKSpriteDefine.HKSpritePower.Enemy)
        {
            effectDataBase = new HKEffectDataBase
            {
                path = "FX/CH/COM/FX_CH_Com_Target",
                IsRelativelyCoordinate = true,
            };
        }
        else
        {
            effectDataBase = new HKEffectDataBase
            {
                path = "FX/CH/COM/FX_CH_Com_Target_Bai",
                IsRelativelyCoordinate = true,
            };
        }
        GameObject effect = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectDataBase, _go);
        //特效管理器中 特效播放时间由特效预制体所编辑。

        Transform mytransform = effect.transform.FindChild("mubiao");
        // Size is applied as the start size of the particle system on the child named mubiao.
        // Without that child, the effect keeps its prefab size.
        if (mytransform != null)
        {
            ParticleSystem particleSystem = mytransform.GetComponent<ParticleSystem>();
            if (particleSystem != null)
            {
                particleSystem.startSize = _scale;
            }
        }
        // After _stayTime the effect goes back through the effect manager and the holder is
        // destroyed.
        HKToolsUtil.GetInstance().DelayExecute(_stayTime, delegate()
        {
            if (effect != null)
            {
                HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().SafeDespawnEffect(effect);
            }
            GameObject.Destroy(_go);
        });
    }
    /// <summary>
    /// 改变预警区域大小
    /// </summary>
    /// <param name="_sourceVector3">位置</param>
    /// <param name="_scale">区域大小</param>
    /// <param name="_power">表示玩家（True）还是怪物（false）显示</param>
    /// <returns>特效实例。</returns>
    public GameObject AddEarlyWarring(Vector3 _sourceVector3, float _scale, HKSpriteDefine.HKSpritePower _power = HKSpriteDefine.HKSpritePower.Enemy)
    {
        // This overload places the marker 3 units below the point and schedules no removal, so the
        // caller is responsible for the returned effect. The holder object is not returned.
        _sourceVector3.y -= 3.0f;
        GameObject _go = new GameObject("EarlyWarring");
        _go.transform.position = _sourceVector3;
        HKEffectDataBase effectDataBase = null;
        if (_power == HKSpriteDefine.HKSpritePower.Enemy)
        {
            effectDataBase = new HKEffectDataBase
            {
                path = "FX/CH/COM/FX_CH_Com_Target",
                IsRelativelyCoordinate = true,
            };
        }
        else
        {
            effectDataBase = new HKEffectDataBase
            {
                path = "FX/CH/COM/FX_CH_Com_Target_Bai",
                IsRelativelyCoordinate = true,
            };
        }

        GameObject effect = HKSingletonMonoBehaviour<HKEffectManager>.GetInstance().HKExecuteEffect(effectDataBase, _go);
       
        Transform mytransform = effect.transform.FindChild("mubiao");
        if (mytransform != null)
        {
            ParticleSystem particleSystem = mytransform.GetComponent<ParticleSystem>();
            if (particleSystem != null)
            {
                particleSystem.startSize = _scale;
            }
        }
        return effect;
        //特效管理器中 特效播放时间由特效预制体所编辑。
    }
    #endregion
    #region 全包裹数量
    /// <summary>
    /// 统计全包裹中某一物品的数量
    /// </summary>
    /// <param name="_itemID">物品id</param>
    /// <returns>返回几有几个物品</returns>
    public int CountItemNumInPack(int _itemID)
    {
        int _haveNum = 0;
        var _itemData = HKSingletonMonoBehaviour<HKItemDataManager>.GetInstance().GetItemDataById(_itemID);
        // Mercenary items are counted from mercenary data; all other kinds are counted from the
        // role's item store.
        if (_itemData.kind == HKItemDefine.ItemKind.Mercen)
        {
            _haveNum = HKSingletonMonoBehaviour<HKMercenNetData>.GetInstance().GetMercenHunNumForItemId(_itemID);
        }
        else
        {
            _haveNum = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getCountByItemModelId(_itemID);

        }
        return _haveNum;
    }
    #endregion

    #region UI方法
    /// <summary>
    /// 改变按钮上的标签
    /// </summary>
    /// <param name="_button">改变的按钮</param>
    /// <param name="_str">要改变的字符窜</param>
    public void ChangeButtonLabel(UIButton _button, string _str)
    {
        if (_button == null)
        {
            return;
        }
        // The first UILabel found under the button receives the text.
        UILabel label = _button.transform.GetComponentInChildren<UILabel>();
        if (label == null)
        {
            return;
        }
        label.text = (_str);
    }

    #endregion

    #region 动画卡顿方法

    public static void AttackStandStill(Animator _animator, List<ParticleSystem>_particleSystems,  float _stillTime, Action _finishEvent,float _animationSpeed = 0)
    {
        if (null == _animator)
        {
            return;
        }
        // Hit pause: the default speed of 0 freezes the animation, and every listed particle
        // system is paused. _particleSystems must not be null.
        _animator.speed = _animationSpeed;
        if (_particleSystems.Count > 0)
        {
            foreach (var particle in _particleSystems)
            {
                if (null != particle)
                {
                    particle.Pause();
                }
            }
        }

        // When the timer fires, the speed returns to 1.0 rather than its earlier value, and the
        // particles resume along with their children.
        vp_Timer.In(_stillTime, delegate()
        {
            _animator.speed = 1.0f;
            if (_particleSystems.Count > 0)
            {
                foreach (var particle in _particleSystems)
                {
                    if (null != particle)
                    {
                        particle.Play(true);
                    }
                }
            }
            if (null != _finishEvent)
            {
                _finishEvent();
            }
        });
    }
    #endregion
    #region 摄像机

    public static void CameraFllowToTarget(Transform _target, float _time, Action _action = null)
    {
        // A temporary proxy starts at the camera's current follow target and is moved linearly to
        // where _target is at this moment. Movement of _target during the tween is not followed.
        GameObject _fllowObject = new GameObject("CameraFllowtarget (create by HKToolsUtil.cs)");
        TweenPosition _tweenPosition = _fllowObject.AddComponent<TweenPosition>();
        _tweenPosition.duration = _time;
        _tweenPosition.animationCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        _fllowObject.transform.position = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().target.transform.position;
        _tweenPosition.from = _fllowObject.transform.position;
        _tweenPosition.to = _target.transform.position;
        // The camera follows the proxy until the tween ends. Then it goes back to _target if that
        // still exists, the proxy is destroyed and _action runs.
        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().target = _fllowObject.transform;
        EventDelegate.Add(_tweenPosition.onFinished, delegate()
        {
            if (null != _target)
            {
                HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().target = _target.transform;
            }
            GameObject.Destroy(_fllowObject);
            if (_action != null)
            {
                _action();
            }
        }
        );
        _tweenPosition.PlayForward();
    }
    #endregion
    #region 手机震动 用于阿修罗之手
    /// <summary>
    /// 手机震动，目前只支持手机。
    /// </summary>
    public static void Vibrate()
    {
        // On other platforms nothing happens.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Handheld.Vibrate();
        }
    }
    #endregion
    #region 忽略y轴的lookat

    /// <summary>
    /// 忽略y轴的lookat方法
    /// </summary>
    /// <param name="_soruceTransform">源对象。</param>
    /// <param name="_targeTransform">目标对象。</param>
    public static void HKLookAtIgnoreY(Transform _soruceTransform, Transform _targeTransform)
    {
        _soruceTransform.LookAt(_targeTransform);
        // Pitch and roll are cleared, so only the turn around the vertical axis toward the target
        // remains.
        _soruceTransform.eulerAngles = new Vector3(0, _soruceTransform.eulerAngles.y, 0);
    }
    #endregion


    public static string GetCurrentSceneNameByRuntime()
    {
        string _currentLeveName = Application.loadedLevelName;
        if (string.IsNullOrEmpty(_currentLeveName))
        {
            return null;
        }
        // The asset-bundle suffix is removed, so Town_AB becomes Town. Replace removes every _AB
        // in the name, not only the last one. A missing name returns null.
        if (_currentLeveName.EndsWith("_AB"))
        {
            _currentLeveName = _currentLeveName.Replace("_AB", string.Empty);
        }
        return _currentLeveName;
    }

    #region 埋点
    public static void GaeaStageEvent(string _eventName)
    {
        // An empty event name is logged and not sent.
        if (string.IsNullOrEmpty(_eventName))
        {
            HKDebug.Log("sdk 埋点消息事件为空", "g");
            return;
        }
        HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().GaeaDataSDKAutoEvent(_eventName);
    }
    #endregion
    /// <summary>
    /// 查找地图
    /// </summary>
    public static Vector3 FindPlayerPoint(Vector3 _sourcePos)
    {
        //计算触发点
        Vector3 pos1 = new Vector3(_sourcePos.x, _sourcePos.y + 5, _sourcePos.z);
        //计算落点
        RaycastHit _hitInfo;
        // Only colliders on the HKMeshGround layer can be hit.
        LayerMask mask = (LayerMask)(1 << LayerMask.NameToLayer("HKMeshGround"));
        // The ray starts 5 units above the point and runs 10 units down, so it finds ground from 5
        // above to 5 below: for y = 2 it covers 7 down to -3. With no hit, the input point is
        // returned unchanged.
        if (Physics.Raycast(pos1, Vector3.down, out _hitInfo, 10, mask.value))
        {
            return _hitInfo.point;
        }
        return _sourcePos;
    }
}
