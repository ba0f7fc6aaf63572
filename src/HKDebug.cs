/*
 * Writes log text to the Unity console and, when isSendToServer is on and requestManager is set,
 * to the server as well. Log and its colour variants print only while IsDebug is true, while
 * Warring and Error always print. Every path ends in Output. Output asks GetTag for a tag taken
 * from the last extra argument, prefixes it as "[tag] " and picks the Unity call by level.
 */
using System;
using System.Text;
using UnityEngine;

/// <summary>
/// 项目日志工具
/// 参数：颜色("g","r","y"... 或 LogLevel 颜色) 与标签("HKDEBUG","UI","AI"...)，标签写在最后
/// IsDebug 关闭时只输出 Error 与 Warring；isSendToServer 打开时日志同时发到服务器
/// </summary>
public class HKDebug
{
    /// <summary>
    /// Only HKDEBUG yields a tag in GetTag; every other value is treated as a colour and adds no
    /// prefix.
    /// </summary>
    public enum LogLevel
    {
        HKDEBUG,
        green,
        blue,
        purple,
        yellow,
        red,
    }

    public static class DebugType
    {
        public const string HKDEBUG = "HKDEBUG";
    }

    public static class HKProjectDebugDefine
    {
        public const string HKDebug = "HKDEBUG";
    }

    public const string HKDEBUG = "HKDEBUG";

    public static string Tag = HKDEBUG;

    /// <summary>
    /// 是否输出普通日志
    /// </summary>
    public static bool IsDebug = true;

    /// <summary>
    /// 日志是否发送到服务器(GM界面开启)
    /// </summary>
    public static bool isSendToServer = false;
    public static IHKRequestManager requestManager;

    public static void Log(object _message, params object[] _args)
    {
        if (IsDebug)
        {
            Output(0, _message, _args);
        }
    }

    public static void LogGreen(object _message, params object[] _args)
    {
        // The colour variants all go through Log, so they obey IsDebug and produce exactly the
        // same text.
        Log(_message, _args);
    }

    public static void LogBlue(object _message, params object[] _args)
    {
        Log(_message, _args);
    }

    public static void LogOrange(object _message, params object[] _args)
    {
        Log(_message, _args);
    }

    public static void LogMagenta(object _message, params object[] _args)
    {
        Log(_message, _args);
    }

    public static void Warring(object _message, params object[] _args)
    {
        Output(1, _message, _args);
    }

    public static void Error(object _message, params object[] _args)
    {
        Output(2, _message, _args);
    }

    /// <summary>
    /// _level: 0 普通 1 警告 2 错误
    /// </summary>
    private static void Output(int _level, object _message, object[] _args)
    {
        string tag = GetTag(_args);
        string text = string.IsNullOrEmpty(tag) ? Convert.ToString(_message) : "[" + tag + "] " + _message;
        switch (_level)
        {
            case 1:
                Debug.LogWarning(text);
                break;
            case 2:
                Debug.LogError(text);
                break;
            default:
                Debug.Log(text);
                break;
        }
        // The text sent includes the tag prefix, and warnings and errors are sent even when
        // IsDebug is false.
        if (isSendToServer && requestManager != null)
        {
            requestManager.reqClientLog(text);
        }
    }

    /// <summary>
    /// 标签是最后一个参数；只有一个参数时，单个字母或颜色等级视为颜色，没有标签
    /// </summary>
    private static string GetTag(object[] _args)
    {
        if (_args == null || _args.Length == 0)
        {
            return null;
        }
        // Only the last argument is read, e.g. Log("x", "g", "UI") gives "[UI] x".
        object last = _args[_args.Length - 1];
        if (last is LogLevel)
        {
            return (LogLevel)last == LogLevel.HKDEBUG ? HKDEBUG : null;
        }
        string str = Convert.ToString(last);
        // A lone one-character argument is a colour code: Log("x", "g") prints "x", while Log("x",
        // "HKDEBUG") prints "[HKDEBUG] x".
        if (_args.Length == 1 && str.Length <= 1)
        {
            return null;
        }
        return str;
    }
}
