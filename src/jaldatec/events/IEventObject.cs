namespace jaldatec.events
{
    /// <summary>
    /// The event a listener added through EventExtension receives. Params holds the parameters
    /// given when the event was dispatched, or null when none were given.
    /// </summary>
    public interface IEventObject
    {
        object[] Params { get; }
    }
}
