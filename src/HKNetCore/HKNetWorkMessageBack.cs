/*
 * This is a static read cursor over one received message. SetMessage copies the bean's bytes into
 * a buffer and rewinds, and a handler then reads fields in written order, each Read advancing
 * through Take. The state is static, so only one message is readable at a time, and a new
 * SetMessage discards the rest of the previous one.
 */
using System;
using System.IO;
using System.Text;

namespace HKNetCore
{
    /// <summary>
    /// 读取服务器返回的消息：HKNetManager 在调用处理函数前把收到的消息放进来，
    /// 处理函数按字段顺序用 ReadXXX 读出（大端序，与 HKMessageBean.add 的写法对应）。
    /// </summary>
    public class HKNetWorkMessageBack
    {
        /// <summary>当前消息的内容（不含命令ID）</summary>
        private static byte[] data = new byte[0];

        /// <summary>下一个字段的位置</summary>
        private static int offset;

        /// <summary>设置当前要读取的消息，从头开始读</summary>
        public static void SetMessage(HKMessageBean _message)
        {
            int size = _message.getPackagesize();
            Stream stream = _message.getbuff();
            // Copying starts from the stream's beginning. If the stream ends early the loop stops
            // and the buffer's tail stays zero.
            data = new byte[size];
            stream.Seek(0, SeekOrigin.Begin);
            int read = 0;
            while (read < size)
            {
                int n = stream.Read(data, read, size - read);
                if (n <= 0)
                {
                    break;
                }
                read += n;
            }
            offset = 0;
        }

        /// <summary>取下 count 个字节，返回它们的起始位置；消息读完了则抛 EndOfStreamException</summary>
        private static int Take(int count)
        {
            // Bounds are checked before the cursor moves, so a failed read leaves offset
            // unchanged.
            if (offset + count > data.Length)
            {
                throw new EndOfStreamException("消息已读完：还需 " + count + " 字节，剩 " + (data.Length - offset) + " 字节");
            }
            int at = offset;
            offset += count;
            return at;
        }

        public static byte ReadByte()
        {
            return data[Take(1)];
        }

        public static sbyte ReadSbyte()
        {
            return (sbyte)data[Take(1)];
        }

        /// <summary>一个字节，非0为 true</summary>
        public static bool ReadBool()
        {
            return data[Take(1)] != 0;
        }

        public static short ReadShort()
        {
            int at = Take(2);
            return (short)((data[at] << 8) | data[at + 1]);
        }

        public static int ReadInt()
        {
            int at = Take(4);
            return (data[at] << 24) | (data[at + 1] << 16) | (data[at + 2] << 8) | data[at + 3];
        }

        public static long ReadLong()
        {
            long high = ReadInt();
            // The low word goes through uint so its sign bit does not spread upward. For example,
            // 00 00 00 01 FF FF FF FF gives 0x1FFFFFFFF.
            long low = (uint)ReadInt();
            return (high << 32) | low;
        }

        public static float ReadFloat()
        {
            return BitConverter.Int32BitsToSingle(ReadInt());
        }

        /// <summary>2字节长度 + UTF-8 字节，如 00 03 61 62 63 读作 "abc"</summary>
        public static string ReadString()
        {
            // The length is read unsigned, so FF FF means 65535 bytes rather than -1.
            int length = (ushort)ReadShort();
            return Encoding.UTF8.GetString(data, Take(length), length);
        }
    }
}
