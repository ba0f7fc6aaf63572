// Stand-in for Unity's engine: Profiler (written from its callers in src/). Figures come from the .NET runtime's own memory counters.
namespace UnityEngine
{
    public static class Profiler
    {
        public static uint GetTotalAllocatedMemory()
        {
            return (uint)System.Math.Min(uint.MaxValue, System.GC.GetTotalMemory(false));
        }

        public static uint GetTotalReservedMemory()
        {
            return (uint)System.Math.Min(uint.MaxValue, System.GC.GetGCMemoryInfo().HeapSizeBytes);
        }

        public static uint GetTotalUnusedReservedMemory()
        {
            return GetTotalReservedMemory() - System.Math.Min(GetTotalReservedMemory(), GetTotalAllocatedMemory());
        }

        public static uint GetMonoUsedSize()
        {
            return GetTotalAllocatedMemory();
        }

        public static uint GetMonoHeapSize()
        {
            return GetTotalReservedMemory();
        }
    }
}
