/*
 * Static helpers that walk Unity transform hierarchies and pick standing positions around a point
 * in the scene. The hierarchy helpers recurse depth-first, visiting a node before its children.
 * The position finders test candidates with physics raycasts against named layers: ground on
 * HKMeshGround must lie under a point, and the wall layers must not lie between the point and the
 * source or the hero. The GetPosInRangeBySpriteMove overloads either hand the job to an
 * HKFindPosRobot with a callback, or walk a temporary CharacterController within the call. The
 * GetPosInRange overloads either grow a grid ring by ring or sample random points.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Object = UnityEngine.Object;
using DG.Tweening;

public class HKFindTools
{
    /// <summary>
    /// 根据AvatarId 获得Avatar
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public static Avatar GetAvatarByAvatarId(string _id)
    {
        // Loads an Animator prefab from Resources under "HKSprite/HKMonster/" plus the id and
        // returns its avatar. Returns null when nothing loads at that path.
        Animator _animation = Resources.Load<Animator>("HKSprite/HKMonster/" + _id);
        if (_animation !=null)
        {
            return _animation.avatar;
        }else{
            return null;
        }
    }
    /// <summary>
    /// 在子物体中寻找物体
    /// </summary>
    /// <param name="_transform"></param>
    /// <param name="_controlName"></param>
    /// <returns></returns>
    public static Transform GetControlInChildren(Transform _trans, string _controlName)
    {
        // Pre-order search: the node itself is checked first, then each child subtree in index
        // order. The first name match wins. A null root throws, and recursive calls only ever pass
        // existing children.
        if (_trans == null)
            throw new ArgumentNullException("_trans");
        if (_trans.name == _controlName)
            return _trans;
        for (int i = 0; i < _trans.childCount; i++)
        {
            // A match anywhere in an earlier child's subtree is returned before later siblings are
            // looked at.
            Transform _ttld = GetControlInChildren(_trans.GetChild(i), _controlName);
            if (_ttld != null)
                return _ttld;
        }
        return null;
    }

    /// <summary>
    /// 在子物体中获取所有的物体
    /// </summary>
    /// <param name="_transform"></param>
    /// <returns></returns>
    public static List<Transform> GetAllChildren(Transform _transform)
    {

        // The result starts with the given transform itself, followed by each subtree in
        // pre-order. For example, root A with children B (holding C) and D gives [A, B, C, D].
        List<Transform> _transformList = new List<Transform>();
        _transformList.Add(_transform);
        if (_transform.childCount > 0)
        {
            foreach(Transform _ttld in _transform)
            {
                _transformList.AddRange(GetAllChildren(_ttld));
            }
        }
        return _transformList;
    }
   /// <summary>
   /// Walks the transforms directly, so inactive children are visited too. Each node adds at most
   /// one T, the one GetComponent returns, in the same pre-order as GetAllChildren.
   /// </summary>
   public static List<T> GetCompomentsInChildren<T>(Transform _transform)
    where T:Component
    {

       List<T> _list = new List<T>();
       T _com = _transform.GetComponent<T>();
       if (_com !=null)
       {
           _list.Add(_com);
       }

       if (_transform.childCount > 0)
       {
           foreach (Transform _ttld in _transform)
           {
               _list.AddRange(GetCompomentsInChildren<T>(_ttld));
           }
       }
       return _list;
   }

   public static void DestoryAllChildren(Transform _transform)
   {
       List<Transform> _list = GetAllChildren(_transform);
       // GetAllChildren always puts the root first, so removing it leaves only descendants and the
       // root survives.
       if (_list.Contains(_transform))
       {
           _list.Remove(_transform);
       }

       for (int i = 0; i < _list.Count; ++i)
       {
           // Object.Destroy is deferred to the end of the frame, so the children still count in
           // childCount until then.
           Object.Destroy(_list[i].gameObject);
       }
   }

    /// <summary>
    /// 获取某个物体所有的父物体
    /// </summary>
    /// <param name="_transform"></param>
    /// <returns></returns>
   public static List<Transform> GetAllFather(Transform _transform)
   {
       // Starts with the transform itself and climbs to the scene root. For example, C under B
       // under A gives [C, B, A].
       List<Transform> _transformList = new List<Transform>();
       _transformList.Add(_transform);
       if (_transform.parent != null)
       {
           _transformList.AddRange(GetAllFather(_transform.parent));
       }
       return _transformList;
   }
    /// <summary>
    /// 获取Resource路径
    /// </summary>
    /// <param name="_allPath"></param>
    /// <returns></returns>
   public static string GetResoucerPath(string _allPath)
   {
       // Replace removes every occurrence, not just a prefix or suffix.
       // "Assets/Resources/UI/Panel.prefab" becomes "UI/Panel", the form Resources.Load expects.
       _allPath = _allPath.Replace(".prefab", string.Empty);
       return _allPath.Replace("Assets/Resources/", string.Empty);
   }


    #region 外部工具
    /// <summary>
    /// Callback form: parameters go to a new HKFindPosRobot component, and results reach the caller
    /// through _action rather than a return value.
    /// </summary>
    public static void GetPosInRangeBySpriteMove(Vector3 _soucePos,float _range,float _span,int _num,Action<List<Vector3>> _action)
    {
        GameObject _go = new GameObject("找点机器人 create by HKFindTools");
        HKFindPosRobot _click = _go.AddComponent<HKFindPosRobot>();
        _click.Init(_soucePos,_range,_span,_num,_action);
    }

    /// <summary>
    /// Same as the overload above, but also passes the character height on to the robot's Init.
    /// </summary>
    public static void GetPosInRangeBySpriteMove(Vector3 _soucePos, float _range, float _span, int _num,float _charactorHeight, Action<List<Vector3>> _action)
    {
        GameObject _go = new GameObject("找点机器人 create by HKFindTools");
        HKFindPosRobot _click = _go.AddComponent<HKFindPosRobot>();
        _click.Init(_soucePos, _range, _span, _num, _charactorHeight, _action);
    }

    /// <summary>
    /// Synchronous walker. A temporary object starts at the source facing a random yaw and steps
    /// forward half a span per failed test. The first legal spot ends the round, and each new round
    /// restarts from the source with a fresh heading.
    /// </summary>
    public static List<Vector3> GetPosInRangeBySpriteMove(Vector3 _soucePos, float _range, float _span, int _num = 1)
    {

        GameObject _go = new GameObject("找点机器人 create by HKFindTools");
        List<Vector3> _rtnPosList = new List<Vector3>();


        _go.AddComponent<Rigidbody>();
        CharacterController _cc = _go.AddComponent<CharacterController>();
        _cc.height = 2;
        // The capsule radius equals the required spacing, and center (0,1,0) with height 2 puts
        // its base at the object's pivot.
        _cc.radius = _span;
        _cc.center = new Vector3(0,1,0);
        _go.rigidbody.useGravity = true;

        _go.transform.position = _soucePos;
        _go.transform.Rotate(new Vector3(0, 1, 0), UnityEngine.Random.Range(0f, 1) * 360);
        // Movement collisions follow the physics matrix for HKHeroLayer.
        _go.layer = LayerMask.NameToLayer("HKHeroLayer");
        DateTime _nowDateTime = System.DateTime.Now;
        bool _firstIntoWhile = false;
        bool _isWhile = true;
        int _circleNumber = 0;
        while (_isWhile)
        {
            // Checked at the top of every round, so a round that adds the last point returns on
            // the next pass. With _num 0, an empty list returns at once.
            if (_rtnPosList.Count == _num)
            {
                HKDebug.Log("找点机器人工作任务完成,总共用时:" + (System.DateTime.Now - _nowDateTime).TotalSeconds.ToString("F04") + ".欢迎下次使用,再见！");
                Object.Destroy(_go);
                return _rtnPosList;
            }
            // Give-up rule: with _num 3, rounds 0 to 30 run, then the call returns three copies of
            // the source. Points already found are dropped.
            if (_circleNumber > _num * 10)
            {
                List<Vector3> _returnList = new List<Vector3>();
                for (int i = 0; i < _num; ++i)
                {
                    _returnList.Add(_soucePos);
                        
                }
                Object.Destroy(_go);
                HKDebug.Log("找点机器人寿命终结，未完成任务。");
                return _returnList;
            }

            // Allows at most ceil(_range/_span) tests per round. For example, range 10 and span 2
            // give five tests with 1-unit moves between them.
            for (int i = 0; i < _range / _span; ++i)
            {
                Vector3 _nowPos = _go.transform.position;
                bool _posLegal = true;

                //判断与英雄是否太近
                if (Vector3.Distance(_nowPos, _soucePos) < _span)
                {
                    _posLegal = false;
                }
                else
                {
                    // 判断与已找到的点是否太近
                    foreach (var item in _rtnPosList)
                    {
                        if (Vector3.Distance(_nowPos, item) < _span)
                        {
                            _posLegal = false;
                            break;
                        }
                    }
                }

                //判断隔壁山上的是否可站立
                if (_posLegal && _nowPos.y - _soucePos.y > 0.2)
                {
                    // Only climbing is limited. A spot 0.3 above the source fails, while one below
                    // it passes this check.
                    _posLegal = false;
                }

                //判断高度限制
                if (_posLegal)
                {
                    Vector3 _startPos =_nowPos;
                    _startPos.y +=1;
                    // The ray starts 1 unit above the walker and runs 2 units down, hitting only
                    // HKMeshGround. Ground must therefore lie within 1 unit above or below the
                    // pivot.
                    if (!Physics.Raycast(_startPos, Vector3.down, 2, 1 << LayerMask.NameToLayer("HKMeshGround")))
                    {
                        _posLegal = false;
                    }
                }

                //判断墙
                if (_posLegal)
                {
                    //判断当前点位与英雄之间墙的限制
                    Vector3 _startPos = _nowPos;
                    _startPos.y += 1;
                    // The wall test aims at the hero's current position, not at _soucePos. It
                    // needs the sprite manager's Hero set whenever a candidate gets this far.
                    HKHeroL _hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
                    Vector3 _targetPos = _hero.transform.position;
                    _targetPos.y += 1;
                    float _distance = Vector3.Distance(_startPos, _targetPos);
                    Vector3 _direction = _targetPos - _startPos;
                    // A hit on HKWall, HKAirWall or HKFxWall anywhere on the segment rejects the
                    // spot.
                    if (Physics.Raycast(_startPos, _direction.normalized, _distance, (1 << LayerMask.NameToLayer("HKWall")|1<<LayerMask.NameToLayer("HKAirWall")|1<<LayerMask.NameToLayer("HKFxWall"))))
                    {
                        _posLegal = false;
                    }
                }
                

                if (_posLegal)
                {
                    // Stores a new vector and breaks out, ending this round with one more point.
                    _rtnPosList.Add(new Vector3(_nowPos.x,_nowPos.y,_nowPos.z));
                    _firstIntoWhile = false;
                    break;
                }
                else
                {
                    // Once the walker is more than half the range from the source, the round ends
                    // without a point.
                    if (Vector3.Distance(_go.transform.position, _soucePos) > _range / 2)
                    {
                        _firstIntoWhile = false;
                        break;
                    }
                    else
                    {
                        // The heading only has yaw, so forward is horizontal. Move stops or slides
                        // the capsule against colliders instead of passing through them.
                        _cc.Move(_go.transform.forward * _span *0.5f);
                        continue;
                    }
                }
            }

            // Teleports back to the source and picks a new random heading before the next round.
            _go.transform.position = _soucePos;
            _go.transform.Rotate(new Vector3(0, 1, 0), UnityEngine.Random.Range(0f, 1) * 360);
            _firstIntoWhile = true;
            _circleNumber++;
        }

        return new List<Vector3>();

    }

    /// <summary>
    /// Fills up to _num points on a square grid with spacing _range around the source, ring by
    /// ring. Results stay in _hasPos, keyed by ring, starting at _index+1. _num is shared by ref
    /// and counts down across all recursive calls.
    /// </summary>
    public static void GetPosInRange(Vector3 _sourcePos, float _range, ref int _num, int _index,
    ref Dictionary<int, List<Vector3>> _hasPos)
    {
        bool _firstInto = false;
        if (_num == 0)
            return;
        // Only the outermost call starts with an empty dictionary, so only it runs the expanding
        // loop below; nested calls just add their neighbours. The source is kept under key 0
        // while they compare against it, and taken out before the outer call returns.
        if (_hasPos.Count == 0)
        {
            _firstInto = true;
            _hasPos.Add(0, new List<Vector3>() { _sourcePos });
        }

        // Nested calls receive the ring index of their source point, so whatever they find lands
        // in the next ring.
        _index++;
        if (!_hasPos.ContainsKey(_index))
            _hasPos.Add(_index, new List<Vector3>());


        // Eight neighbours at ±_range on x and z, all kept at the source's height. Every ring
        // therefore stays on one horizontal plane.
        List<Vector3> _marPos = new List<Vector3>();
        _marPos.Add(new Vector3(_sourcePos.x + _range, _sourcePos.y, _sourcePos.z));
        _marPos.Add(new Vector3(_sourcePos.x - _range, _sourcePos.y, _sourcePos.z));
        _marPos.Add(new Vector3(_sourcePos.x + _range, _sourcePos.y, _sourcePos.z + _range));
        _marPos.Add(new Vector3(_sourcePos.x + _range, _sourcePos.y, _sourcePos.z - _range));
        _marPos.Add(new Vector3(_sourcePos.x - _range, _sourcePos.y, _sourcePos.z - _range));
        _marPos.Add(new Vector3(_sourcePos.x - _range, _sourcePos.y, _sourcePos.z + _range));
        _marPos.Add(new Vector3(_sourcePos.x, _sourcePos.y, _sourcePos.z + _range));
        _marPos.Add(new Vector3(_sourcePos.x, _sourcePos.y, _sourcePos.z - _range));
        // Snapshot of every point known so far, including the source under key 0 and points
        // already added to this ring by earlier nested calls.
        List<Vector3> _hasPosDelete = new List<Vector3>();
        foreach (var item in _hasPos)
        {
            _hasPosDelete.AddRange(item.Value);
        }
        int _nonormal = 0;
        for (int i = 0; i < _marPos.Count; i++)
        {
            if (_num == 0)
            {
                break;
            }

            Vector3 _nowPos = _marPos[i];
            // Ring 1 needs no check because its eight offsets are distinct. Later candidates
            // closer than _range - 0.1 to a known point are skipped. With range 2, a grid
            // neighbour at distance 2 passes, while the same cell reached from a second neighbour
            // (distance 0) fails.
            if (_index != 1)
            {
                bool _closetouch = false;
                for (int j = 0; j < _hasPosDelete.Count; j++)
                {
                    if (Vector3.Distance(_hasPosDelete[j], _nowPos) < _range - 0.1f)
                    {
                        _nonormal++;
                        _closetouch = true;
                        break;
                    }
                }
                if (_closetouch)
                    continue;
            }



            Vector3 _startPos = _nowPos;
            _startPos.y += 1;

            // The ground probe starts 1 unit above the candidate and runs 2 down, so HKMeshGround
            // must lie within 1 unit of the source's height.
            if (!Physics.Raycast(_startPos, Vector3.down, 2, 1 << LayerMask.NameToLayer("HKMeshGround")))
            {
                _nonormal++;
                continue;
            }
            else
            {
                _hasPos[_index].Add(_nowPos);
                _num--;
            }
        }
        // The outer call expands each point of the ring it just filled, then moves to the next
        // ring. The ring being iterated never grows, because nested calls write one ring further
        // out.
        while (_num != 0 && _firstInto)
        {
            for (int i = 0; i < _hasPos[_index].Count; i++)
            {
                Vector3 _soucePos = _hasPos[_index][i];
                GetPosInRange(_soucePos, _range, ref _num, _index, ref _hasPos);
            }
            // If ring 1 found nothing, index 0 is used and the gap is filled with copies of the
            // source.
            if (_hasPos[_index].Count == 0)
            {
                for (int i = _num; i > 0; i--)
                {
                    // The integer Random.Range excludes its upper bound, so any point of the
                    // previous ring can be picked, including the same one more than once. For
                    // example, three missing points may become three copies of one position.
                    _hasPos[_index].Add(_hasPos[_index - 1][UnityEngine.Random.Range(0, (_hasPos[_index - 1].Count))]);
                }
                break;
            }
            _index++;
        }
        if (_firstInto)
            _hasPos.Remove(0);
    }

    /// <summary>
    /// Random sampling inside a square of side _range centered on the source, with at most 101
    /// tries. If it runs out, the result is a one-element list holding the source, whatever _num
    /// was.
    /// </summary>
    public static List<Vector3> GetPosInRange(Vector3 _soucePos, float _range, float _span, int _num)
    {
        float _W = _range / 2;
        List<Vector3> _rV = new List<Vector3>();
        int circle = 0;
        for (; _rV.Count < _num; circle++)
        {
            if (circle > 100)
            {
                HKDebug.Error("没有找到合适的点，给的范围太小并且间隔太大。所以不能找到。请确定参数");
                return new List<Vector3>() { _soucePos };
            }
            float _ranX = UnityEngine.Random.Range(-_W, _W);
            float _ranZ = UnityEngine.Random.Range(-_W, _W);
            // Each sample casts 10 units down from 2 above the source's height.
            Vector3 res = new Vector3(_ranX+_soucePos.x , _soucePos.y + 2, _ranZ + _soucePos.z);
            if (HKDebug.IsDebug)
            {
                Debug.DrawRay(res, Vector3.down * 10, Color.white, 1.0f);
            }
            RaycastHit _hit1,_hit2;
            // Accepted only when the ray reaches HKMeshGround or HKHeroLayer and the same ray hits
            // no wall layer.
            if (Physics.Raycast(res, Vector3.down, out _hit1, 10, 1<<LayerMask.NameToLayer("HKMeshGround")|1<<LayerMask.NameToLayer("HKHeroLayer"))
                && !Physics.Raycast(res, Vector3.down, out _hit2, 10, 1 << LayerMask.NameToLayer("HKWall") | 1 << LayerMask.NameToLayer("HKAirWall") | 1 << LayerMask.NameToLayer("HKFxWall")))
            {
                // Rejects ground more than 5 units above or below the source.
                if (Math.Abs(_soucePos.y - _hit1.point.y) > 5)
                {
                    continue;
                }
                if (Vector3.Distance(_soucePos, _hit1.point) < _span)
                {
                    continue;
                }
                // _closeTouch stays true while the hit is at least _span from every accepted
                // point. Any closer one sets it false and rejects the hit.
                bool _closeTouch = true;
                foreach (var item in _rV)
                {
                    if (Vector3.Distance(item, _hit1.point) < _span)
                    {
                        _closeTouch = false;
                    }
                }
                //与精灵相距位置太近
                if (_closeTouch)
                {
                    //判断最佳放置点
                    GameObject _go = new GameObject("Create by HKFindTools.cs");
                    _go.transform.position = _hit1.point;
                    
                    // A temporary object at the hit point is the origin for the sprite manager's
                    // query with arguments 2 and 180. Any sprite returned rejects the point.
                    HKSpriteL _unit = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().FindSpriteByDistanceAndAngleOnlyOne(_go.transform, 2, 180);
                    if (_unit != null)
                    {
                        _closeTouch = false;
                    }
                    Object.Destroy(_go);
                    
                }

                if (! _closeTouch)
                {
                    continue;
                }

                // The wall ray runs from the source toward a spot 0.9 above the hit, with length
                // equal to the source-to-hit distance.
                Vector3 tmpPo = new Vector3(_hit1.point.x, _hit1.point.y + 0.9f, _hit1.point.z);
                Vector3 direction = tmpPo - _soucePos;
                float _distance = Vector3.Distance(_hit1.point, _soucePos);

                RaycastHit _hit;
                if (Physics.Raycast(_soucePos, direction.normalized, out _hit, _distance, (1 << LayerMask.NameToLayer("HKWall")|1 << LayerMask.NameToLayer("HKAirWall") | 1 << LayerMask.NameToLayer("HKFxWall"))))
                {
                    HKDebug.LogOrange("出墙了");
                }
                else
                {
                    // Stores the ground hit itself, not the raised point.
                    _rV.Add(_hit1.point);
                }
            }
            else
            {
                HKDebug.LogOrange("没有打中地面", "iphone6");
            }
        }
        return _rV;
    }
    /// <summary>
    /// 优化后的 找到当前范围内的平行点
    /// </summary>
    /// <param name="_from"></param>
    /// <param name="span"></param>
    /// <returns></returns>
    public static Vector3 GetPosInParallel(Transform _from, float span)
    {
        // Tries left then right of _from at 1, 2 and 3 times span, each cast 10 down from 5 above.
        // The ray has no layer mask, so it returns the first hit only when that collider is on
        // HKMeshGround. If every try fails, it falls back to one span straight ahead.
        Vector3 _rtn = new Vector3();
        for (int i = 1; i < 4; i++)
        {
            _rtn = _from.position - _from.right * i * span;
            _rtn.y = _rtn.y + 5;
            RaycastHit _hit;
            if (Physics.Raycast(_rtn, Vector3.down * 10, out _hit, 10))
            {
                if (_hit.collider.gameObject.layer == LayerMask.NameToLayer("HKMeshGround"))
                {
                    return _hit.point;
                }
            }
            _rtn = _from.position + _from.right * i * span;
            _rtn.y = _rtn.y + 5;
            if (Physics.Raycast(_rtn, Vector3.down * 10, out _hit, 10))
            {
                if (_hit.collider.gameObject.layer == LayerMask.NameToLayer("HKMeshGround"))
                {
                    return _hit.point;
                }
            }
        }
        return _from.position + _from.forward * span;
    }

    public static bool inSectorRange(Transform _from, Transform _to, float _distance, float _angle)
    {
        // Uses the transform's own forward as the sector direction.
        return inSectorRangeByPos(_from.position, _to.position, _distance, _angle, _from.forward);
    }

    public static bool inSectorRangeByPos(Vector3 _from, Vector3 _to, float _distance, float _angle, Vector3 _fromForward)
    {
        HKDebug.Log("计算开始");
        // Distance and angle are both measured in 3D, so a height difference counts toward both.
        if (Vector3.Distance(_from, _to) > _distance)
        {
            return false;
        }
        // Vector3.Angle is unsigned, 0 to 180, so _angle is half the sector width: 30 covers a 60°
        // cone. When _to equals _from, the angle is 0 and the result is true.
        float _angleTmp = Vector3.Angle(_fromForward, _to - _from);
        if (_angleTmp > _angle)
        {
            return false;
        }
        return true;
    }
    //查找子物体通过Tag, 没找到返回NULL
    public static GameObject FindChildByTag(Transform _transform, string _tag)
    {
        if (null == _transform)
        {
            return null;
        }
        if (string.IsNullOrEmpty(_tag))
        {
            return null;
        }
        // Without includeInactive, only active objects are returned, the root first, so the first
        // active match in that order wins.
        Transform[] _child = _transform.GetComponentsInChildren<Transform>();
        for (int i = 0; i < _child.Length; i++)
        {
            Transform _item = _child[i];
            if (null == _item)
            {
                continue;
            }
            if (_item.CompareTag(_tag))
            {
                return _item.gameObject;
            }
        }
        return null;
    }

    public static GameObject FindChildByName(Transform _transform, string _childName)
    {
        if (null == _transform)
        {
            return null;
        }
        if (string.IsNullOrEmpty(_childName))
        {
            return null;
        }
        // Same search as FindChildByTag but matches the exact name. The root itself can match.
        Transform[] _child = _transform.GetComponentsInChildren<Transform>();
        for (int i = 0; i < _child.Length; i++)
        {
            Transform _item = _child[i];
            if (null == _item)
            {
                continue;
            }
            if (_item.name == _childName)
            {
                return _item.gameObject;
            }
        }
        return null;
    }


    /// <summary>
    /// Returns null, not an empty list, for a null transform or an empty tag.
    /// </summary>
    public static List<GameObject> FindChildrenByTag(Transform _transform, string _tag)
    {
        if (null == _transform)
        {
            return null;
        }
        if (string.IsNullOrEmpty(_tag))
        {
            return null;
        }
        List<GameObject> list = new List<GameObject>();
        // Collects every active match, the root included, in GetComponentsInChildren order. A new
        // array is built on each access.
        for (int i = 0; i < _transform.GetComponentsInChildren<Transform>().Length; i++)
        {
            var _item = _transform.GetComponentsInChildren<Transform>()[i];
            if (null == _item)
            {
                continue;
            }
            if (_item.CompareTag(_tag))
            {
                list.Add(_item.gameObject);
            }
        }
        return list;
    }

    public static List<GameObject> FindChildrenByName(Transform _transform, string _childName)
    {
        // Same null rules as FindChildrenByTag, collecting all active objects with exactly this
        // name.
        if (null == _transform)
        {
            return null;
        }
        if (string.IsNullOrEmpty(_childName))
        {
            return null;
        }

        List<GameObject> list = new List<GameObject>();
        for (int i = 0; i < _transform.GetComponentsInChildren<Transform>().Length; i++)
        {
            var _item = _transform.GetComponentsInChildren<Transform>()[i];
            if (null == _item)
            {
                continue;
            }
            if (_item.name == _childName)
            {
                list.Add(_item.gameObject);
            }
        }
        return list;
    }
    #endregion




}
