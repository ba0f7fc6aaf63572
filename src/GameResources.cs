/// <summary>
/// Holds two static base paths for bundled and local resources, and a file suffix that falls back
/// to ".a_el" while it is unset.
/// </summary>
public class GameResources {
    
    //包内资源路径
    public static readonly string PathURL = UnityEngine.Application.dataPath + "!/assets/";

    //包外资源路径
    public static readonly string LocalPathURL = HKFileHelper.GetLocalPath() + "//";

    //加载game资源后缀	
    private static string _fileSuff;
    public static string fileSuff
    {
        get
        {
            // Assigning null makes the next read restore the default suffix.
            if (_fileSuff == null)
            {
                _fileSuff = ".a_el";
            }
            return _fileSuff;
        }
        set
        {
            _fileSuff = value;
        }
    }
}
