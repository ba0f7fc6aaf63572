/*
 * Gives one shared HKObjectFactory through Instance; the private constructor stops other code from
 * creating more.
 */
namespace HKNetCore
{
    /// <summary>消息对象创建工厂</summary>
    public class HKObjectFactory : HKMessageBeanFactory
    {
        /// <summary>禁止构造</summary>
        private HKObjectFactory()
        {
        }

        /// <summary>单态</summary>
        private static readonly HKObjectFactory singleton = new HKObjectFactory();

        /// <summary>单态属性</summary>
        public static HKObjectFactory Instance
        {
            get
            {
                return singleton;
            }
        }
    }

}
