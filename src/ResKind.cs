/// <summary>
/// 资源种类，名字即本地与服务器上的资源目录名
/// </summary>
public enum ResKind
{
    Scene,
}
