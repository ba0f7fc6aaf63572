/*
 * Sets up a CLRSharp environment that runs hot-update assemblies loaded from asset bundles.
 * InitHotFixEvn resets the dll list to a fixed name and creates the environment with HKLLogger for
 * its log output. It then loads each dll and pdb pair through LoadDllModule and finally creates a
 * ThreadContext bound to that environment. env must exist before LoadDllModule or RegiestType use
 * it. RegiestType pre-resolves a set of generic and array types and registers delegate binders, so
 * these shapes can cross between host and script code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CLRSharp;
using Mono.Cecil.Cil;
using Mono.Cecil.Pdb;
using UnityEngine;


/// <summary>
/// 热更新管理器
/// </summary>
public class HKHotFixManager : HKSingletonMonoBehaviour<HKHotFixManager>
{

    /// <summary>
    /// 填写需要打到资源包的dll
    /// </summary>
    public List<string> dlls = new List<string>();

    /// <summary>
    /// Created in InitHotFixEvn and null until then.
    /// </summary>
    public CLRSharp_Environment env;
    /// <summary>
    /// Built after every module is loaded, from the same environment.
    /// </summary>
    public ThreadContext context;

    public void InitHotFixEvn()
    {

        // Whatever the list held before init, for example values serialized on the component, is
        // discarded and replaced by the names added below.
        dlls.Clear();

        ///需要热更新的dll填写到这里
        dlls.Add("CLSpell");

        if (dlls == null || dlls.Count <= 0)
        {
            HKDebug.Log("没有需要热更新的脚本，不需要创建相应热更新环境");
            return;
        }

        //创建CLRSharp_Environment环境，传入一个ICLRSharp_Logger接口的实例，用于收发log消息
        env = new CLRSharp_Environment(new HKLLogger ());

        //加载所有dll模块到Environment
        foreach (var dllName in dlls)
        {
            // Empty or null names are skipped so no bundle named only by its suffix is requested.
            if (string.IsNullOrEmpty(dllName))
            {
                continue;
            }

            LoadDllModule(dllName);

        }

        //因为垃圾回收机制，GC可能会回收掉操作堆栈，理论上CLRSharp不能存储操作堆栈
        //但ThreadContext只会在hotfix内保存局部变量，只会在实例在时才存在，相对安全，所以可以一个线程创建一个ThreadContext
        //注意，创建时并非线程安全，可使用ThreadContextSafe代替。
        context = new ThreadContext(env);
    }

    /// <summary>
    /// Bundle names are the dll name plus a suffix; for example, "CLSpell" loads "CLSpell.dllAB"
    /// and "CLSpell.pdbAB".
    /// </summary>
    private void LoadDllModule(string _dllName)
    {

        //获取dll和pdb的二进制文件
        TextAsset dll = HKResLoad.GetInstance().LoadDllAssetBundle(_dllName + ".dllAB");
        TextAsset pdb = HKResLoad.GetInstance().LoadDllAssetBundle(_dllName + ".pdbAB");

        // Both assets are required; if either is missing this module is skipped with a log, and
        // the loop in InitHotFixEvn continues with the next name.
        if (null == dll || null == pdb)
        {
            HKDebug.Log("dll 或 pdb 为空，无法进行加载【Name】= " + _dllName);
            return;
        }

        // The raw bytes are wrapped in memory streams, and Mono.Cecil's PdbReaderProvider reads
        // the symbols from the pdb stream.
        MemoryStream dllms = new MemoryStream(dll.bytes);
        MemoryStream pdbms = new MemoryStream(pdb.bytes);
        //加载Dll和Pdb文件。
        env.LoadModule(dllms, pdbms, new PdbReaderProvider());

    }

    #region  支持Dictionary,delegate,for in, 扩展方法
    private void RegiestType()
    {
        HKBulletL hkBulletLComponet = new HKBulletL();
        // Registers a cross binding for HKBulletL with the environment.
        env.RegCrossBind(new HKBulletL());
        
        // Each GetType call makes the environment resolve a closed generic or array type ahead of
        // time, including nested ones such as List<List<List<int>>>.
        env.GetType(typeof(Dictionary<string, HotFixType>));
        env.RegType(new TypeForGameObject(env));

        env.GetType(typeof(Dictionary<string, HKHotFixMethodItem>));

        env.GetType(typeof(Action<int>));
        env.GetType(typeof(Dictionary<int, string>));
        env.GetType(typeof(Dictionary<int, object>));
        env.GetType(typeof(Dictionary<int, CLRSharp_Instance>));
        env.GetType(typeof(Dictionary<int, Action>));
        env.GetType(typeof(Dictionary<short, System.Action>));
        env.GetType(typeof(Dictionary<short, Func<string>>));
        env.GetType(typeof(Dictionary<int, System.Func<string>>));
        env.GetType(typeof(Dictionary<string, System.Func<string>>));
        env.GetType(typeof(System.Collections.Generic.LinkedList<int>));
        env.GetType(typeof(System.Int32[,]));
        env.GetType(typeof(List<Vector3>));
        env.GetType(typeof(List<int>[]));
        env.GetType(typeof(List<List<int>>));
        env.GetType(typeof(List<List<List<int>>>));
       
        env.GetType(typeof(UnityEngine.Vector3[]));
        env.GetType(typeof(IEnumerable<int>));
  
  //============================ 一个无消息 委托
        Delegate_Binder.RegBind(typeof(System.Action<int>), new Delegate_BindTool< int>());
        // Each binder's type arguments match its delegate type. Func types use the _Ret tool,
        // whose last argument is the return type, for example Func<int,int,int> with
        // Delegate_BindTool_Ret<int,int,int>.
        Delegate_Binder.RegBind(typeof(Action<int, int>), new Delegate_BindTool<int, int>());
        Delegate_Binder.RegBind(typeof(Action<int, int, int>), new Delegate_BindTool<int, int, int>());
        Delegate_Binder.RegBind(typeof(Func<int, int, int>), new Delegate_BindTool_Ret<int, int, int>());
        Delegate_Binder.RegBind(typeof(Func<string>), new Delegate_BindTool_Ret<string>());
        Delegate_Binder.RegBind(typeof(Action<Int32, System.String>), new Delegate_BindTool< System.Int32, System.String>());
        Delegate_Binder.RegBind(typeof(Action<System.String>), new Delegate_BindTool<System.String>());
		Delegate_Binder.RegBind(typeof(Action<Boolean>), new Delegate_BindTool<Boolean>());
        Delegate_Binder.RegBind(typeof(System.Action), new Delegate_BindTool() );


    }

    #endregion
}
