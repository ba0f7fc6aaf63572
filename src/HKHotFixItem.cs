/*
 * Wraps one script type from the HKHotFixManager script environment and binds it to a host object.
 * The constructor finds the type under the HKHotFix. prefix and creates an instance of it. It then
 * runs the script's constructor that takes the host's type, calls its parameterless init, and asks
 * its GetMethodList for a name-to-item dictionary. ExecuteMethod and ExecuteMethodWithParams find
 * a method by name and parameter types on that instance and call it through the manager's context,
 * returning its result or null.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

using CLRSharp;

/// <summary>
/// 说明 ： 关卡内使用
/// 热补丁对象
/// </summary>
public class HKHotFixItem
{
    public static string HotFixSpaceName = "HKHotFix.";

    /// <summary>
    /// 脚本文件的名字
    /// </summary>
    public string scriptName;
    public object scriptObject;
    public ICLRType wantType;
    System.Type parentType;


    public int test = 0;
    /// <summary>
    /// Stays empty when GetMethodList is missing or returns something other than this dictionary
    /// type.
    /// </summary>
    public Dictionary<string,HKHotFixMethodItem> methodList = new Dictionary<string,HKHotFixMethodItem>();
    /// <summary>
    /// Each early return below leaves wantType and scriptObject null.
    /// </summary>
    public HKHotFixItem( string _scriptName,System.Type _type,object _parentObj)
    {
        if(HKSingletonMonoBehaviour<HKHotFixManager>.GetInstance().env == null)
        {
            HKDebug.Log("缺少脚本环境", HKDebug.LogLevel.green);
            return;
        }
        if(_parentObj == null)
        {
            HKDebug.Log("缺少宿主对象", HKDebug.LogLevel.green);
            return;
        }

        // Example: a script name of "Boss" becomes "HKHotFix.Boss".
        scriptName = HotFixSpaceName + _scriptName;
        if (string.IsNullOrEmpty(scriptName))
        {
            HKDebug.Log("调用L#对象非法", HKDebug.LogLevel.green);
            return;
        }

        parentType = _type;

        wantType = HKSingletonMonoBehaviour<HKHotFixManager>.GetInstance().env.GetType(scriptName);
        HKDebug.Log("脚本初始化类型 = " + wantType, HKDebug.LogLevel.green);

        if (wantType == null)
        {
            HKDebug.LogOrange("无法获取脚本类型 = " + scriptName,HKDebug.LogLevel.HKDEBUG);

            return;
        }
        //建立脚本内宿主对象
        scriptObject = new CLRSharp_Instance(wantType as ICLRType_Sharp);
        if(scriptObject == null)
        {
            HKDebug.Error("获取不到脚本对象", HKDebug.LogLevel.HKDEBUG);
        }
        // The constructor is found by the host type translated into the environment, so the script
        // must declare one taking exactly that single parameter.
        MethodParamList ctor_types = MethodParamList.Make(HKSingletonMonoBehaviour<HKHotFixManager>.GetInstance().env.GetType(parentType));
        IMethod ctor = wantType.GetMethod(".ctor", ctor_types);
        if(ctor == null)
        {
            HKDebug.Error("无法初始化脚本构造函数 = " + _scriptName,HKDebug.LogLevel.HKDEBUG);
        }
        else
        {
            ctor.Invoke(HKSingletonMonoBehaviour<HKHotFixManager>.GetInstance().context,scriptObject, new object[1]{ _parentObj });
        }
        // init is called even when no matching constructor was found.
        ExecuteMethod("init");

        //获取方法接口列表
        IMethod getMethod = wantType.GetMethod("GetMethodList",MethodParamList.constEmpty());
        if (getMethod != null)
        {
            object res = getMethod.Invoke(HKSingletonMonoBehaviour<HKHotFixManager>.GetInstance().context,scriptObject,null);
            if( res != null && res is Dictionary<string,HKHotFixMethodItem>)
            {
                methodList = (Dictionary<string,HKHotFixMethodItem>)res;
            }
        }

    }





    public object ExecuteMethod(string _methodName)
    {
        if (string.IsNullOrEmpty(_methodName))
        {
            HKDebug.Error("无法执行函数 = " + _methodName,HKDebug.LogLevel.HKDEBUG);
            return null;
        }

        // Only a method with no parameters matches here.
        IMethod wantFunc = wantType.GetMethod(_methodName, MethodParamList.constEmpty());

        if (wantFunc != null && scriptObject != null)
        {
            return wantFunc.Invoke(HKSingletonMonoBehaviour<HKHotFixManager>.GetInstance().context,scriptObject, null);
        }
        else
        {
            HKDebug.Error("在[" + scriptName + "]中无法获取方法[" + _methodName + "]",HKDebug.LogLevel.HKDEBUG);
            return null;
        }
    }

    public object ExecuteMethodWithParams(string _methodName, Type[] _types, params object[] _objects)
    {
        if (string.IsNullOrEmpty(_methodName))
        {

            HKDebug.Error("无法执行函数 = " + _methodName,HKDebug.LogLevel.HKDEBUG);
            return null;
        }

        // Both arrays must be non-empty and of equal length; calls with no arguments go through
        // ExecuteMethod instead.
        if (_types == null || _types.Length <= 0 || _objects == null || _objects.Length <= 0 || (_types.Length != _objects.Length))
        {
            HKDebug.Log("参数异常，无法执行", HKDebug.LogLevel.green);
            return null;
        }
        ICLRType[] new_types = new ICLRType[_types.Length];
        for (int i = 0; i < _types.Length; i++)
        {
            Type temp = _types[i];
            // Each runtime type is translated to the environment's type so that the overload
            // lookup matches the script's signatures.
            new_types[i] = HKSingletonMonoBehaviour<HKHotFixManager>.GetInstance().env.GetType(temp);
        }

        if (wantType == null)
        {
            return null;
        }
        MethodParamList m_types = MethodParamList.Make(new_types);
        IMethod wantFunc = wantType.GetMethod(_methodName, m_types); ;
        if (wantFunc == null)
        {
            HKDebug.Error("在[" + scriptName + "]中无法获取方法[" + _methodName + "]", HKDebug.LogLevel.HKDEBUG);
            return null;
        }
        return wantFunc.Invoke(HKSingletonMonoBehaviour<HKHotFixManager>.GetInstance().context,scriptObject, _objects);
    }



}
