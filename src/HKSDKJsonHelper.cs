using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

public class HKSDKJsonHelper
{
	/// <summary>
	/// 根据key删除json中的value
	/// </summary>
	/// <param name="jsonData">Json data.</param>
	/// <param name="key">Key.</param>
	public static void RemoveValueByKey(LitJson.JsonData _jsonData, string _key)
	{
		if (_jsonData == null)
		{
			return;
		}
		if (_jsonData.ContainsKey(_key))
		{
			_jsonData.Remove(_key);
		}
	}

	/// <summary>
	/// 保存json文件
	/// </summary>
	/// <param name="_filePath">_file path.</param>
	/// <param name="_jsonName">_json name.</param>
	/// <param name="_jsonData">_json data.</param>
	public static void SaveJsonFile(string _filePath, string _jsonName, string _jsonData)
	{
		string path = _filePath + "/" + _jsonName;
		if (File.Exists(path))
			File.Delete(path);

		using (FileStream fs = File.Create(path))
		{
			Byte[] info = Encoding.UTF8.GetBytes(JsonFormatter.PrettyPrint(_jsonData));
			fs.Write(info, 0, info.Length);
            fs.Dispose();
		}
	}



	/// <summary>
	/// 读取Root json data.
	/// </summary>
	/// <returns>The json data.</returns>
	/// <param name="_filePath">_file path.</param>
	/// <param name="_jsonFileName">_json file name.</param>
	public static LitJson.JsonData ReadRootJsonData(string _filePath, string _jsonFileName)
	{
		string path = _filePath + "/" + _jsonFileName;
		if (File.Exists(path) == false)
		{
			return null;
		}

		StreamReader streamReader = new StreamReader(path);
		string dataAsText = streamReader.ReadToEnd();
		streamReader.Close();

		if (string.IsNullOrEmpty(dataAsText))
		{
			return null;
		}

		return LitJson.JsonMapper.ToObject(dataAsText);
	}
}
