namespace jaldatec.system
{
    /// <summary>
    /// An object added with Activity.Add whose OnUpdate is called once per frame from
    /// ActivityController.Update.
    /// </summary>
    public interface IUpdateable
    {
        void OnUpdate();
    }
}
