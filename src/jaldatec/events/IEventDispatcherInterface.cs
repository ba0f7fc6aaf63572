namespace jaldatec.events
{
    /// <summary>
    /// An object that sends its own string-keyed events through EventExtension.DispatchEvent;
    /// listeners subscribe to it with EventExtension.AddEventListener.
    /// </summary>
    public interface IEventDispatcherInterface
    {
    }
}
