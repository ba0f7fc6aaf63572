namespace jaldatec.system
{
    /// <summary>
    /// An object added with Activity.Add whose OnFrameUpdate is called in turn from
    /// ActivityController.Update, as many per frame as fit in about 16 ms.
    /// </summary>
    public interface IFrameUpdateable
    {
        void OnFrameUpdate();
    }
}
