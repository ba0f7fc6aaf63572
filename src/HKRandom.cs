using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 个人Random随机器，在游戏中，需要考虑角色双端同步随机种子应用。
/// 在HKRand 中，有对应的核心随机类，这个类用种子进行伪随机操作从而实现，双端同步的目的。
/// 
/// </summary>
public class HKRandom {

    /// <remarks>The seed.</remarks>
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredLong Seed;

    /// <summary>
    /// One shared generator; every call before Init logs an error and returns 0.
    /// </summary>
    private static HKRandom random;
    /// <summary>
    /// 初始化随机器
    /// </summary>
    /// <param name="_seed"></param>
    public static void Init(int _seed)
    {
        HKDebug.Error("种子:" + _seed+"如果在游戏过程中多次出现，一定要联系小明 ");
        random = new HKRandom(_seed);
    }
    public static short NextShort()
    {
        if (random == null)
        {
            HKDebug.Error("有傻逼的事情发生了，看到一定联系小明");
            return 0;
        }
        // Keeps only the low 16 bits of a 32 bit draw.
        short ret = (short)random.nextInt();
        HKDebug.Log("种子Short:" +ret);
        return ret;
    }
     

    public HKRandom(int _seed)
    {
        Seed = initialScramble(_seed);
    }
    /// <summary>
    /// A 48 bit linear congruential generator; both ends must use the same seed and the same number
    /// of draws to stay matched.
    /// </summary>
    private static long multiplier = 25214903917L;
    private static long addend = 11;
    private static long mask = (long)((1UL << 48) - 1);
    


    /// <summary>
    /// 射门需要根据种子算出来的随机数进行随机操作。
    /// ******这个函数会大家经常调用，所以每次调用要有意义*********
    /// </summary>
    /// <returns>The next integer.</returns>
    /// 
    private ObscuredInt nextInt()
    {
        return this.next(32);
    }

    /// <summary>
    /// Returns a pseudorandom, uniformly distributed value between 0 (inclusive)
    /// and the specified value (exclusive), drawn from this random number
    /// generator's sequence.
    /// </summary>
    /// <remarks>
    /// Returns a pseudorandom, uniformly distributed value between 0 (inclusive)
    /// and the specified value (exclusive), drawn from this random number
    /// generator's sequence.
    /// </remarks>
    /// <param name="value">the bound on the random number to be returned. Must be positive.</param>
    /// <returns>The next integer.</returns>
    private ObscuredInt nextInt(int bound)
    {
        if (bound <= 0)
            return 0;
        // d = 31
        ObscuredInt r = (int)next(31);
        int m = bound - 1;
        if ((bound & m) == 0)
        {
            // For a power of two bound the top bits are used, for example bound 8 gives the top 3
            // of the 31 bits.
            r = (int)((bound * (long)r) >> 31);
        }
        else
        {
            // Draws that fall in the uneven tail past the last whole multiple of bound overflow to
            // negative and are redrawn, so each result is equally likely.
            for (ObscuredInt u = r;
                u - (r = u % bound) + m < 0;
                u = (int)next(31)) ;
        }
        return r;
    }


    protected ObscuredInt next(int bits)
    {
        // Every call moves the shared state forward, so an extra call on one end breaks the match.
        this.Seed = (Seed * multiplier + addend) & mask;
        return (ObscuredInt)(this.Seed >> (48 - bits));
    }

    private static long initialScramble(long seed)
    {
        // The seed is XORed with the multiplier and cut to 48 bits, so small seeds do not start
        // with near-zero state.
        return (seed ^ multiplier) & mask;
    }

}
