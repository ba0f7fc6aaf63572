/// <summary>
/// 对象池所属的环境，HKPoolsManager.ClearPoolByEnv 按环境清除对象池
/// </summary>
public enum PoolEnv
{
    Common,     //通用
    Effect,     //特效
}
