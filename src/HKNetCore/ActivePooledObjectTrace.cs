/*
 * Records when a pooled object was last borrowed and, optionally, the call stack of that borrow,
 * so code can see how long and from where an object has been out.
 */
using System;
using System.Diagnostics;

namespace HKNetCore
{
    /// <summary>已被借出对象</summary>
    public class ActivePooledObjectTrace
    {
        /// <summary>借用时的时间</summary>
        private long borrowedTicks;

        /// <summary>用于跟踪最后一次借用的事件</summary>
        private StackTrace stackTrace;

        public ActivePooledObjectTrace()
        {
        }

        /// <summary>
        /// 最后一次借用的时间
        /// </summary>
        public long BorrowedTicks
        {
            get {return borrowedTicks; }
        }

        /// <summary>
        /// 最后一次借用
        /// </summary>
        public StackTrace StackTrace
        {
            get { return stackTrace; }
        }

        /// <summary>
        /// 更新借用时间
        /// </summary>
        public void Touch()
        {
            this.Touch(true);
        }

        /// <summary>
        /// 更新借用时间并指定是否记录堆栈信息
        /// </summary>
        public void Touch(bool detail)
        {
            // Ticks are 100-nanosecond units of local clock time.
            borrowedTicks = DateTime.Now.Ticks;

            // With detail false, the stack from an earlier borrow is left in place.
            if (detail)
            {
                //借用的代码调用轨迹
                stackTrace = new StackTrace(true);
            }
        }
    }
}
