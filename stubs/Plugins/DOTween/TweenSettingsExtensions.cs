// Stand-in for the DOTween plugin: TweenSettingsExtensions, SetEase/OnComplete/From (written from its callers in src/).
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        /// <summary>Plays the tween from the given end value back to the current one.</summary>
        public static T From<T>(this T t) where T : Tweener
        {
            if (t.flip != null)
            {
                t.flip();
                t.flip = null;
            }
            return t;
        }
    }
}
