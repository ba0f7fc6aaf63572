/*
 * Reads a whole file synchronously into a byte array, or decodes it as UTF-8 text. Both return
 * null after logging when the file does not exist.
 */
using UnityEngine;
using System.IO;

public class HKLocalFileLoad {

	public static byte[] ReadFileToByte(string path)
	{
		if(!File.Exists(path))
		{
			Debug.LogError("not find "+path);
			return null;
		}
		
		FileStream fs = File.OpenRead(path);
		byte[] fileBytes = new byte[fs.Length];
		
		int offset = 0;
		int remainingLength = fileBytes.Length;
		try
		{
			// Read may return fewer bytes than asked for, so the loop continues from offset until
			// the array is full or a read returns zero.
			while (remainingLength > 0)
			{
				int read =fs.Read(fileBytes, offset, remainingLength);
				if(read<=0)
					break;
				
				remainingLength -= read;
				offset += read; 
			}
		}
		catch(System.Exception)
		{
			Debug.LogError("error " + path + "读取失败!");
		}
		finally
		{ 
			fs.Close();
		}
		
		return fileBytes;
	}
	
	public static string ReadFileToStr(string path)
	{
		if(!File.Exists(path))
		{
			Debug.LogError("not find "+path);
			return null;
		}

		byte[] fileBytes = ReadFileToByte(path);

		string str = System.Text.Encoding.UTF8.GetString(fileBytes);

		return str;
	}
}
