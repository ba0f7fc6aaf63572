/*
 * Describes one property type: its server key, its name, its value type and whether a change
 * should show floating text. The constructors fill these fields, and the properties read or write
 * them directly.
 */
using System;

/// <summary>
/// 属性类型
/// </summary>
public class HKPropertyType
{
    //类型编号 对应服务器
    private int _key;
    //类型名称
    private string _keyname;
    //值类型    int  float  string
    private int _valueType;
    //战力是否要飘字
    private bool _ShowTip;

    public HKPropertyType()
    {
    }
    
    /// <summary>
    /// This constructor always sets the value type to PTYPE.INT.
    /// </summary>
    public HKPropertyType(int key, string keyname, bool _showTip = false)
    {
        this._key = key;
        this._keyname = keyname;
        this._valueType = (int)PTYPE.INT;
        this._ShowTip = _showTip;
    }

    /// <summary>
    /// The value type is stored as a plain int and is not checked against PTYPE.
    /// </summary>
    public HKPropertyType(int key, string keyname, int valueType, bool _showTip = false)
    {
        this._key = key;
        this._keyname = keyname;
        this._valueType = valueType;
        this._ShowTip = _showTip;
    }

    public int key
    {
        get
        {
            return _key;
        }
        set
        {
            _key = value;
        }
    }
    public string keyname
    {
        get
        {
            return _keyname;
        }
        set
        {
            _keyname = value;
        }
    }

    public int ValueType
    {
        get
        {
            return _valueType;
        }
        set
        {
            _valueType = value;
        }
    }

    public bool ShowTip
    {
        get
        {
            return _ShowTip;
        }
        set
        {
            _ShowTip = value;
        }
    }
    /// <summary>
    /// A separate method from object.ToString, so string conversion does not use it. Key 3 with
    /// name "atk" gives "{atk:3}".
    /// </summary>
    public String toString()
    {
        return "{" + this._keyname + ":" + this._key + "}";
    }
}
