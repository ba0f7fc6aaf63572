/*
 * Logs a snapshot of Unity memory figures, converted from bytes to megabytes and tagged with a
 * caller-supplied prefix and the current scene name.
 */
using UnityEngine;


public class HKMemoryManager : HKSingletonMonoBehaviour<HKMemoryManager>
{
	
	public bool ActiveMemoryManager;

	//大小换算
	public const float m_KBSize= 1024.0f*1024.0f;
	/// <summary>
	/// 获取游戏内存状态 byte 转换 MB
	/// </summary>
	public void GetMemoryInfo(string _curstr)
	{
		// 申请的内存大小（包含未使用部分）
		float total_allocated_size = Profiler.GetTotalAllocatedMemory()/m_KBSize;
		// 系统已预留给mono功能堆大小
		float total_reserved_size = Profiler.GetTotalReservedMemory()/m_KBSize;
		// 系统缓存可用大小
		float total_free_reserved_size =Profiler.GetTotalUnusedReservedMemory()/m_KBSize;
		// mono内存堆中，当前被mono使用的大小
		float mono_used_size = Profiler.GetMonoUsedSize()/m_KBSize; //当前C#代码使用了多少内存
		float mono_heap_size = Profiler.GetMonoHeapSize()/m_KBSize; //当前C#代码申请了多少内存

		// Each figure is bytes divided by m_KBSize, 1024*1024 = 1048576, so 52428800 bytes prints
		// as 50MB. Placeholder {3} is the heap size and {4} the used size, in that order.
		string msg = string.Format(_curstr + "chhh: 场景名称 "+ HKToolsUtil.GetCurrentSceneNameByRuntime()
			+ " TotalAllocatedMemory：{0}MB， TotalReservedMemory：{1}MB，TotalUnusedReservedMemory:{2}MB,  MonoHeapSize:{3}MB, MonoUsedSize:{4}MB"
			,total_allocated_size,total_reserved_size,total_free_reserved_size,mono_heap_size,mono_used_size);

		HKDebug.LogBlue(msg);
	}

}
