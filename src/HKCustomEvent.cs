/*
 * Holds one static EventDispatcher, created when the class is first used, for global events.
 */
using jaldatec.events;

//全局事件处理器
public class HKCustomEvent
{
    public static EventDispatcher globleEventDispatcher = new EventDispatcher();
}
