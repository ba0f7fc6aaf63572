/*
 * Parses and writes the string formats stored in data tables: effect and audio descriptors split
 * on '|', Vector3 and Quaternion text in parentheses, comma-separated RGB colours and
 * '#'-separated id lists. TransformToString and StringToTransform round-trip through
 * HKDalroDexTransform, writing with invariant culture and round-trip number format and reading
 * back with invariant culture. The descriptor and list parsers return null for null or empty
 * input.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Globalization;
using UnityEngine;

public class HKTranslateTools
{
    /// <summary>
    /// 通过字符串解析模型特效信息
    /// </summary>
    /// <param name="_effectInfo"></param>
    /// <returns></returns>
    public static HKEffectDataBase ParseEffectDataByString(string _effectInfo)
    {
        if (string.IsNullOrEmpty(_effectInfo))
        {
            return null;
        }

        HKEffectDataBase _resultEffectInfo = null;

        // Both array entries are the same character, so each single '|' separates fields:
        // "FX/a|Head|0,1.5,0" gives path FX/a, bindName Head and offset (0, 1.5, 0). Fewer than
        // three fields returns null, and extra fields are ignored.
        string[] effectStrs = _effectInfo.Split(new char[2] { '|','|'});
        if (effectStrs.Length >= 3)
        {
            _resultEffectInfo = new HKEffectDataBase();
            string _path = effectStrs[0];
            _resultEffectInfo.path = _path;
            string _bindName = effectStrs[1];
            _resultEffectInfo.bindName = _bindName;
            string _bindOffset = effectStrs[2];
            string[] _offsets = _bindOffset.Split(new char[1] { ','});
            Vector3 _resultOffset = Vector3.zero;
            // An offset with fewer than three comma parts stays zero. Its parts are parsed with
            // the current culture, and a non-numeric part throws.
            if (_offsets.Length >= 3)
            {
                _resultOffset.x = float.Parse(_offsets[0]);
                _resultOffset.y = float.Parse(_offsets[1]);
                _resultOffset.z = float.Parse(_offsets[2]);
            }
            _resultEffectInfo.bindOffset = _resultOffset;
        }

        return _resultEffectInfo;
    }

    /// <summary>
    /// 通过字符串解析音效信息
    /// </summary>
    /// <param name="_info"></param>
    /// <returns></returns>
    public static HKAudioDataBase ParseAudioDataByString(string _info)
    {
        if(string.IsNullOrEmpty(_info))
        {
            return null;
        }

        HKAudioDataBase _resultAudioInfo = null;
        string[] infos = _info.Split(new char[2]{'|', '|'});
        // "hit|0.8" gives name hit and volume 0.8. Fewer than two fields returns null, and a
        // non-numeric volume makes float.Parse throw.
        if (infos.Length >= 2)
        {
            string _name = infos[0];
            float _vol = float.Parse(infos[1]);
            HKAudioDataBase _audioDataBase = new HKAudioDataBase();
            _audioDataBase.name = _name;
            _audioDataBase.vol = _vol;
            _resultAudioInfo = _audioDataBase;
        }

        return _resultAudioInfo;
    }

    /// <summary>
    /// 将字符串描述的坐标转换成Vector3
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static Vector3 StringToVector3(string str)
    {
        // This reads the format Vector3ToString writes: "(1.5, 0, -2)" loses its parentheses and
        // splits into "1.5", " 0" and " -2", and float.Parse accepts the leading spaces.
        string[] parts = str.Replace(")", string.Empty).Replace("(", string.Empty).Split(new char[1] { ','});
        if (parts.Length == 3)
        {
            // float.Parse uses the invariant culture, so '.' is the decimal separator on every device.
            return new Vector3(float.Parse(parts[0], CultureInfo.InvariantCulture), float.Parse(parts[1], CultureInfo.InvariantCulture), float.Parse(parts[2], CultureInfo.InvariantCulture));
        }
        else
        {
            HKDebug.Error("解析坐标错误，坐标字符串：" + str, "HKDEBUG");
            return Vector3.zero;
        }
    }
    /// <summary>
    /// 将字符串描述的坐标转换成Quaternion
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static Quaternion StringToQuaternion(string str)
    {
        string[] quaternion = str.Replace(")", string.Empty).Replace("(", string.Empty).Split(new char[1] { ',' });
        // Any count other than four gives default(Quaternion), which is all zeros rather than the
        // identity rotation, and this path logs nothing.
        if (quaternion.Length == 4)
        {
            return new Quaternion(float.Parse(quaternion[0], CultureInfo.InvariantCulture), float.Parse(quaternion[1], CultureInfo.InvariantCulture), float.Parse(quaternion[2], CultureInfo.InvariantCulture), float.Parse(quaternion[3], CultureInfo.InvariantCulture));
        }
        else
        {
            return default(Quaternion);
        }
    }

    /// <summary>
    /// 序列化Transform
    /// </summary>
    /// <param name="target">要序列化的Transform</param>
    /// <returns></returns>
    public static HKDalroDexTransform TransformToString(Transform target)
    {
        // Stores world position and rotation but local scale. StringToTransform applies them the
        // same way, so the round trip restores those values.
        return new HKDalroDexTransform()
        {
            Position = Vector3ToString(target.position),
            Rotation = QuaternionToString(target.rotation),
            Scale = Vector3ToString(target.localScale)
        };
    }

    private static string Vector3ToString(Vector3 v)
    {
        // The R format writes enough digits for each float to parse back unchanged, and invariant
        // culture keeps '.' as the decimal point: (1.5, 0, -2) is written as "(1.5, 0, -2)".
        return string.Format(CultureInfo.InvariantCulture, "({0:R}, {1:R}, {2:R})", v.x, v.y, v.z);
    }

    private static string QuaternionToString(Quaternion q)
    {
        return string.Format(CultureInfo.InvariantCulture, "({0:R}, {1:R}, {2:R}, {3:R})", q.x, q.y, q.z, q.w);
    }
    /// <summary>
    /// 反序列化Transform
    /// </summary>
    /// <param name="_HKTransform"></param>
    /// <param name="_transform"></param>
    public static void StringToTransform(HKDalroDexTransform _HKTransform,Transform _transform)
    {
        _transform.position = StringToVector3(_HKTransform.Position);
        _transform.rotation = StringToQuaternion(_HKTransform.Rotation);
        _transform.localScale = StringToVector3(_HKTransform.Scale);
    }
    /// <summary>
    /// 反序列化Transform
    /// </summary>
    /// <param name="_position"></param>
    /// <param name="_rotation"></param>
    /// <param name="_scale"></param>
    /// <param name="_transform"></param>
    public static void StringToTransform(string _position, string _rotation, string _scale, Transform _transform)
    {
        _transform.position = StringToVector3(_position);
        _transform.rotation = StringToQuaternion(_rotation);
        _transform.localScale = StringToVector3(_scale);
    }
    /// <summary>
    /// 将颜色名称字符串转换成颜色
    /// </summary>
    /// <param name="_colorName"></param>
    /// <returns></returns>
    public static Color StringToColor(string _colorName)
    {
        if (string.IsNullOrEmpty(_colorName))
        {
            return Color.clear;
        }
        // Channels are 0-255 integers: "255,128,0" gives (1, 0.502, 0), with alpha 1 from the
        // three-argument Color constructor. Fewer than three parts gives Color.clear, as null or
        // empty input does. A non-integer part makes int.Parse throw, and parts beyond three are
        // ignored.
        string[] _RGB = _colorName.Split(new char[1] { ',' });
        if (_RGB.Length >= 3)
        {
            int r = int.Parse(_RGB[0]);
            int g = int.Parse(_RGB[1]);
            int b = int.Parse(_RGB[2]);
            return new Color(r / 255f, g / 255f, b / 255f);
        }
        return Color.clear;

    }

    /// <summary>
    /// 通过数据表里的技能BuffID字符串解析成BuffID列表
    /// </summary>
    /// <param name="_str"></param>
    /// <returns></returns>
    public static  int[] GetBuffsByStr(string _str)
    {
        string _buffs = _str;
        if (string.IsNullOrEmpty(_buffs))
        {
            return null;
        }
        // Empty and non-numeric entries are skipped: "101#abc##102" gives [101, 102]. A string
        // with no valid id gives an empty array, not null.
        string[] _buff = _buffs.Split(new char[1] { '#' });
        List<int> _listBuffs = new List<int>();
        if(_buff.Length>0)
        {
            for (int i = 0; i < _buff.Length; i++)
            {
                string _singleBuffID = _buff[i];

                if(string.IsNullOrEmpty(_singleBuffID))
                {
                    continue;
                }

                int _id = -1;
                if (int.TryParse(_singleBuffID, out _id))
                {
                    _listBuffs.Add(_id);
                }
            }
        }

        return _listBuffs.ToArray();
    }
    /// <summary>
    /// 通过数据表的符文字符串解析成符文列表
    /// </summary>
    /// <param name="_str"></param>
    /// <returns></returns>
    public static List<int> ParseRunneList(string _str)
    {
        if(string.IsNullOrEmpty(_str))
        {
            return null;
        }

        List<int> _list = new List<int>();
        string[] _runnes = _str.Split(new char[1] { '#' });
        if(_runnes.Length>0)
        {
            for (int i = 0; i < _runnes.Length; i++)
            {
                string _singleRunne = _runnes[i];
                int _id;
                // Unparseable entries are dropped: "3#x#5" gives [3, 5]. Only null or empty input
                // gives null.
                if(int.TryParse(_singleRunne,out _id))
                {
                    _list.Add(_id);
                }
            }
        }

        return _list;
    }

    /// <summary>
    /// 通过数据表的下一招相关信息解析得到下一招
    /// </summary>
    /// <param name="_str"></param>
    /// <returns></returns>
    public static Dictionary<int,float> ParseNextSpell(string _str)
    {
        if(string.IsNullOrEmpty(_str))
        {
            return null;
        }

        Dictionary<int, float> _dicResult = new Dictionary<int, float>(); 

        string[] _params = _str.Split(new char[1] { '#' });
        if (_params.Length > 0)
        {
            for (int i = 0; i < _params.Length; i++)
            {
                string _param = _params[i];
                string[] _paramDetail = _param.Split(new char[1] { '|' });
                int _nextSpellID = -1;
                float _weight = 1f;
                // Each '#' entry is id or id|weight, with weight defaulting to 1: "5|0.3#7" gives
                // {5: 0.3, 7: 1}. A weight is applied only when it parses and the dictionary holds
                // a key equal to _nextSpellID. A repeated id makes Dictionary.Add throw.
                if(_paramDetail.Length>0&& int.TryParse( _paramDetail[0],out _nextSpellID))
                {
                    _dicResult.Add(_nextSpellID, _weight);
                }
                if (_paramDetail.Length > 1 && float.TryParse(_paramDetail[1], out _weight)&&_dicResult.ContainsKey(_nextSpellID))
                {
                    _dicResult[_nextSpellID] = _weight;
                }
            }
        }

        return _dicResult;
    }

    /// <summary>
    /// 通过数据表的可连击动作类型信息解析出连击动作类型的列表
    /// </summary>
    /// <param name="_str"></param>
    /// <returns></returns>
    public static List<int> ParseSpellType(string _str)
    { 
        if(string.IsNullOrEmpty(_str))
        {
            return null;
        }

        List<int> _list = new List<int>();
        string[] _spellTypes = _str.Split(new char[1] { '#' });
        if (_spellTypes.Length > 0)
        {
            for (int i = 0; i < _spellTypes.Length; i++)
            {
                string _singleRunne = _spellTypes[i];
                int _id;
                // Same rules as ParseRunneList: "1#2#x" gives [1, 2].
                if (int.TryParse(_singleRunne, out _id))
                {
                    _list.Add(_id);
                }
            }
        }

        return _list;
    }

    /// <summary>
    /// 将显示到UI上的字符串中包含的英雄全名占位符替换成玩家起的实际英雄名字
    /// </summary>
    /// <param name="_str"></param>
    /// <returns></returns>
    public static string StringToDisplay(string _str)
    {
        // Every "[#Hero]" is replaced with the hero's m_name_i18n, so the hero from
        // HKSpriteManager must exist when this is called.
        return _str.Replace("[#Hero]", HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.m_name_i18n);
    }
}
