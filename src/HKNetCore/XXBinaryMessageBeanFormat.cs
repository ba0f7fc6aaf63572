/*
 * This is the binary message format. Writing calls the bean's own Serialize with this format as
 * the target. Reading borrows a pooled bean for the command ID and lets it fill itself. Packages
 * are copied to and from Stream as whole blocks, and a short stream raises EndOfStreamException
 * instead of returning partial data.
 */
using System;
using System.IO;

namespace HKNetCore
{
    /// <summary>
    /// 二进制消息格式：整数按大端序（与 HKMessageBean.add 写入的一致），消息体按原样整块读写。
    /// 包体 = 4字节命令ID + 消息内容；Sender/Receiver 在包体前加 4字节包体长度 + 1字节消息类型。
    /// </summary>
    public class XXBinaryMessageBeanFormat : HKMessageBeanFormat
    {
        /// <summary>读消息时从它的对象池借消息对象</summary>
        private HKMessageBeanFactory factory;

        public XXBinaryMessageBeanFormat(HKMessageBeanFactory factory)
        {
            this.factory = factory;
        }

        /// <summary>读一个大端 int32，如 00 00 00 01 读作 1</summary>
        public static int GetInt32(Stream stream)
        {
            byte[] bytes = ReadFully(stream, 4);
            return (bytes[0] << 24) | (bytes[1] << 16) | (bytes[2] << 8) | bytes[3];
        }

        /// <summary>写一个消息对象（二进制格式不用字段名 name）</summary>
        public void Write<T>(string name, T bean) where T : HKMessageBean
        {
            bean.Serialize(this);
        }

        /// <summary>从池中借一个 cmdId 的消息对象，读进 streamSize 个字节的消息内容</summary>
        public object Read(string name, Type beanType, int cmdId, int streamSize)
        {
            // The name and beanType arguments are ignored; only cmdId selects which bean is
            // borrowed.
            HKMessageBean bean = factory.BorrowMessageBean(cmdId);
            return bean.Deserialize(this, streamSize);
        }

        public override void WritePackage(byte[] package)
        {
            Stream.Write(package, 0, package.Length);
        }

        public override byte[] ReadPackage(int size)
        {
            return ReadFully(Stream, size);
        }

        /// <summary>读满 size 个字节，流先结束则抛 EndOfStreamException</summary>
        private static byte[] ReadFully(Stream stream, int size)
        {
            byte[] bytes = new byte[size];
            int read = 0;
            // Stream.Read can return fewer bytes than asked, so reading repeats. A zero return is
            // treated as the stream ending early.
            while (read < size)
            {
                int n = stream.Read(bytes, read, size - read);
                if (n <= 0)
                {
                    throw new EndOfStreamException("message needs " + size + " bytes, got " + read);
                }
                read += n;
            }
            return bytes;
        }
    }
}
