/*
 * Static file helpers: an uppercase MD5 hex digest of a file, LZMA compression and decompression,
 * JSON and text writing with pretty printing, text reading, creating and deleting files and
 * folders, and resolving the writable local root. The LZMA methods share one layout: a 5-byte
 * coder property header, then the uncompressed length as 8 bytes, then the compressed stream.
 * Files written by CompressFileLZMA can therefore be read back by either decompress method.
 * GetLocalPath is the base for GetLocalDir, and in the Windows editor it creates its folder on
 * first call.
 */
using UnityEngine;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using LitJson;
using System.Diagnostics;

/// <summary>
/// 生成md5
/// </summary>
public class HKFileHelper {


    /// <summary>
    /// Returns an empty string when the file is missing; otherwise the result is 32 uppercase hex
    /// characters.
    /// </summary>
    public static string GenerateFileMD5Upper(string _url) {
        if (!File.Exists(_url))
            return string.Empty;

        byte[] data = File.ReadAllBytes(_url);
        if (data == null) {
            return string.Empty;
        }
        MD5 md5 = new MD5CryptoServiceProvider();
        byte[] result = md5.ComputeHash(data);
        return ByteArrayToString(result);
    }

    /// <summary>          
    /// 数组转16进制字符串          
    /// </summary>          
    /// <param name="arrInput"></param>          
    /// <returns></returns>          
    private static string ByteArrayToString(byte[] arrInput) {
        StringBuilder sb = new StringBuilder(arrInput.Length);

        for (int i = 0; i < arrInput.Length; i++) {
            // X2 writes each byte as two uppercase hex digits padded with zero, so 10 becomes 0A.
            sb.Append(arrInput[i].ToString("X2"));
        }
        return sb.ToString();
    }

    /// <summary>
    /// The coder properties must be written first and the length next, because the decompress
    /// methods read exactly 5 and then 8 bytes in that order before decoding.
    /// </summary>
    public static void CompressFileLZMA(string _inFile, string _outFile) {
        SevenZip.Compression.LZMA.Encoder coder = new SevenZip.Compression.LZMA.Encoder();
        FileStream input = new FileStream(_inFile, FileMode.Open);
        // FileMode.Create overwrites any existing output file.
        FileStream output = new FileStream(_outFile, FileMode.Create);
        //写入编码器

        coder.WriteCoderProperties(output);
        //写入流大小

        output.Write(BitConverter.GetBytes(input.Length), 0, 8);
        //写入压缩文件

        coder.Code(input, output, input.Length, -1, null);
        output.Flush();
        output.Close();
        input.Close();
    }

    /// <summary>
    /// 通过解压缩byte方式减小内存
    /// </summary>
    /// <param name="bytes"></param>
    /// <param name="outFile"></param>
    public static void DecompressByteLZMA(byte[] bytes, string outFile) {
        SevenZip.Compression.LZMA.Decoder coder = new SevenZip.Compression.LZMA.Decoder();
        MemoryStream input = new MemoryStream(bytes);
        FileStream output = new FileStream(outFile, FileMode.Create);
        //获取解压缩用的属性

        byte[] properties = new byte[5];
        // The first 5 bytes configure the decoder. The next 8 give the uncompressed size, which
        // tells the decoder where to stop.
        input.Read(properties, 0, 5);
        //获取压缩文件大小

        byte[] fileLengthBytes = new byte[8];
        input.Read(fileLengthBytes, 0, 8);
        // BitConverter uses the machine's byte order, the same one CompressFileLZMA used when it
        // wrote the length.
        long fileLength = BitConverter.ToInt64(fileLengthBytes, 0);
        //解压缩

        coder.SetDecoderProperties(properties);
        coder.Code(input, output, input.Length, fileLength, null);
        output.Flush();
        output.Close();
        input.Close();
    }

    /// <summary>
    /// Uses the same layout as DecompressByteLZMA, but reads the compressed data from a file
    /// instead of a byte array.
    /// </summary>
    public static void DecompressFileLZMA(string inFile, string outFile) {
        SevenZip.Compression.LZMA.Decoder coder = new SevenZip.Compression.LZMA.Decoder();
        FileStream input = new FileStream(inFile, FileMode.Open);
        FileStream output = new FileStream(outFile, FileMode.Create);
        //获取解压缩用的属性

        byte[] properties = new byte[5];
        input.Read(properties, 0, 5);
        //获取压缩文件大小

        byte[] fileLengthBytes = new byte[8];
        input.Read(fileLengthBytes, 0, 8);
        long fileLength = BitConverter.ToInt64(fileLengthBytes, 0);
        //解压缩

        coder.SetDecoderProperties(properties);
        coder.Code(input, output, input.Length, fileLength, null);
        output.Flush();
        output.Close();
        input.Close();
    }

    #region json文件

    /// <summary>
    /// A null object writes nothing and logs nothing, while an empty path logs an error. The writer
    /// opens before serializing, so the target file is created or emptied even when the JSON turns
    /// out empty.
    /// </summary>
    public static void WriteObjectToJsonFile(System.Object _obj, string _path) {
        if (_obj == null)
            return;
        if (string.IsNullOrEmpty(_path)) {
            UnityEngine.Debug.LogError("write json path is empty");
            return;
        }
        TextWriter textWriter = new StreamWriter(_path);
        string _json = LitJson.JsonMapper.ToJson(_obj);
        if (!string.IsNullOrEmpty(_json)) {
            //文本格式化(美化)
            textWriter.Write(JsonFormatter.PrettyPrint(_json));
        } else {
            UnityEngine.Debug.LogError("json 对象内容为空");
        }
        textWriter.Flush();
        textWriter.Close();
    }

    #endregion

    #region 文本文件

    /// <summary>
    /// 读取文本
    /// </summary>
    /// <param name="_filePath"></param>
    /// <returns></returns>
    public static string ReadTextByFilePath(string _filePath) {

        // Returns null for an empty path, a missing file, or a file that fails to open; an open
        // failure is only logged.
        if (string.IsNullOrEmpty(_filePath))
            return null;

        if (!File.Exists(_filePath)) {
            HKDebug.Log("没有找到指定文件 = " + _filePath, "g", "HKDEBUG");
            return null;
        }

        string str = null;
        StreamReader textReader = null;
        try {
            textReader = File.OpenText(_filePath);
        } catch (Exception e) {
            UnityEngine.Debug.LogError("读取文本文件失败" + e.Message);
        }
        if (textReader != null) {
            str = textReader.ReadToEnd();
            textReader.Close();
            textReader.Dispose();
        }
        return str;
    }

    /// <summary>
    /// 创建文件
    /// </summary>
    /// <param name="_filePath"></param>
    public static void CreateFile(string _filePath) {
        if (string.IsNullOrEmpty(_filePath)) {
            UnityEngine.Debug.LogError("create file path is null");
            return;
        }
        // File.Create truncates an existing file, and Close releases the returned handle so the
        // file can be opened again straight away.
        File.Create(_filePath).Close();
    }

    /// <summary>
    /// 创建目录
    /// </summary>
    /// <param name="_dirInfoPath"></param>
    public static void CreateDirInfo(string _dirInfoPath) {
        if (string.IsNullOrEmpty(_dirInfoPath))
            return;

        // Creates all missing parent folders and does nothing if the folder already exists.
        Directory.CreateDirectory(_dirInfoPath);

    }

    /// <summary>
    /// 写入文本
    /// </summary>
    /// <param name="_content"></param>
    /// <param name="_path"></param>
    /// <param name="_isJsonFormat"></param>
    public static void WriteTextToFile(string _content, string _path, bool _isJsonFormat = true) {
        // Empty content returns early, so this cannot clear a file. With the default _isJsonFormat
        // the text passes through the JSON pretty printer, so plain text needs false.
        if (string.IsNullOrEmpty(_path)
        || string.IsNullOrEmpty(_content))
            return;

        TextWriter textWriter = new StreamWriter(_path);

        if (_isJsonFormat)
            _content = JsonFormatter.PrettyPrint(_content);
        textWriter.Write(_content);

        textWriter.Flush();
        textWriter.Close();
    }
    #endregion

    #region 其他

    /// <summary>
    /// 删除文件
    /// </summary>
    /// <param name="_filePath"></param>
    public static void DeleteFile(string _filePath) {
        // A missing file is reported through the same error log as an empty path.
        if (string.IsNullOrEmpty(_filePath) || !File.Exists(_filePath)) {
            UnityEngine.Debug.LogError("delete file path is null");
            return;
        }

        File.Delete(_filePath);
    }

    /// <summary>
    /// 删除目录
    /// </summary>
    /// <param name="_dirInfo"></param>
    public static void DeleteDirInfo(string _dirInfo) {
        if (string.IsNullOrEmpty(_dirInfo))
            return;

        // The delete is recursive and removes all files and subfolders.
        Directory.Delete(_dirInfo, true);
    }

    /// <summary>
    /// 获取本地目录路径信息
    /// </summary>
    /// <returns></returns>
    public static string GetLocalPath() {
        // In the Windows editor the root is a folder beside Assets, named after the asset server
        // config version and created if missing. On every other platform it is the persistent data
        // path.
        if (UnityEngine.Application.platform == RuntimePlatform.WindowsEditor) {
            var path = UnityEngine.Application.dataPath + "/../" + AssetServerConfig.AssetServerConfigVersion;
            var directoryInfo = new DirectoryInfo(path);
            if (!directoryInfo.Exists) {
                directoryInfo.Create();
            }
            return path;
        }
        return UnityEngine.Application.persistentDataPath;
    }

    /// <summary>
    /// 获取本地目录路径信息
    /// </summary>
    /// <param name="_dirName"></param>
    /// <param name="_create">目录不存在是否创建</param>
    /// <returns></returns>
    public static string GetLocalDir(string _dirName, bool _create) {
        if (string.IsNullOrEmpty(_dirName))
            return null;

        string _result = GetLocalPath() + "/" + _dirName;

        // The folder is created only when _create is true. The path is returned either way, even
        // if nothing exists there.
        if (!Directory.Exists(_result) && _create)
            Directory.CreateDirectory(_result);

        return _result;
    }
    #endregion

}
