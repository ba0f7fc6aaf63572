/// <summary>
/// 精灵的基本行为（Run 运行，Idle 待机），由 HKBaseSprite 实现
/// </summary>
public interface IBaseActionInterface
{
}
