/// <summary>
/// 精灵的基本行为：Run 运行，Idle 待机
/// </summary>
public interface IBaseActionInterface
{
    void Run();

    void Idle();
}
