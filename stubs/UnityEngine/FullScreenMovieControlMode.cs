// Stand-in for Unity's engine: FullScreenMovieControlMode (written from its callers in src/).
namespace UnityEngine
{
    public enum FullScreenMovieControlMode
    {
        CancelOnInput,
        Hidden
    }
}
