namespace jaldatec.system
{
    /// <summary>
    /// An object added with Activity.Add whose OnLateUpdate is called once per frame from
    /// ActivityController.LateUpdate.
    /// </summary>
    public interface ILateUpdateable
    {
        void OnLateUpdate();
    }
}
