using UnityEngine;


/// <summary>
/// Thin static wrapper over Unity PlayerPrefs; getters return 0, 0f or an empty string for missing
/// keys.
/// </summary>
public class HKPlayerPrefs {

	/// <summary>
	/// 保存KEY = int
	/// </summary>
	/// <param name="_key"></param>
	/// <param name="_value"></param>
	public static void SetInt(string _key ,int _value)
	{
		PlayerPrefs.SetInt(_key,_value);
	}

	/// <summary>
	/// 保存KEY = Float
	/// </summary>
	/// <param name="_key"></param>
	/// <param name="_value"></param>
	public static void SetFloat(string _key ,float _value)
	{
		PlayerPrefs.SetFloat(_key,_value);
	}

	/// <summary>
	/// 保存KEY = String
	/// </summary>
	/// <param name="_key"></param>
	/// <param name="_value"></param>
	public static void SetString(string _key ,string _value)
	{
		PlayerPrefs.SetString(_key,_value);
	}

	/// <summary>
	/// 获取KEY = int
	/// </summary>
	/// <param name="_key"></param>
	public static int GetInt(string _key)
	{
	  return	PlayerPrefs.GetInt(_key);
	}

	/// <summary>
	/// 获取KEY = float
	/// </summary>
	/// <param name="_key"></param>
	public static float GetFloat(string _key)
	{
		return	PlayerPrefs.GetFloat(_key);
	}

	/// <summary>
	/// 获取KEY = string
	/// </summary>
	/// <param name="_key"></param>
	public static string GetString(string _key)
	{
		return	PlayerPrefs.GetString(_key);
	}

    /// <summary>
    /// 删除指定数据
    /// </summary>
    /// <param name="_key"></param>
    public static bool DeleteKey(string _key)
    {
        if(PlayerPrefs.HasKey(_key))
        {
            PlayerPrefs.DeleteKey(_key);
            return true;
        }
        else
        { 
            return false; 
        }
    }

    /// <summary>
    /// 是否存在指定数据
    /// </summary>
    /// <param name="_key"></param>
    public static bool HasKey(string _key)
    {
        if (PlayerPrefs.HasKey(_key))
        {
            return true;
        }
        else
        {
            return false;
        }
    }


}
