/*
 * This is the base for message body formats. A caller sets Stream first, then subclasses copy
 * whole packages into or out of it.
 */
using System.IO;

namespace HKNetCore
{
    /// <summary>消息体的读写格式：HKMessageBean 经它把内容写进 Stream 指向的流，或从流中读出</summary>
    public abstract class HKMessageBeanFormat
    {
        private Stream stream;

        /// <summary>当前读写的流，每次序列化或反序列化前由 HKMessageBeanFactory 设置</summary>
        public Stream Stream
        {
            get { return stream; }
            set { stream = value; }
        }

        /// <summary>把一个消息体的全部字节写进流</summary>
        public abstract void WritePackage(byte[] package);

        /// <summary>从流中读出 size 个字节的消息体</summary>
        public abstract byte[] ReadPackage(int size);
    }
}
