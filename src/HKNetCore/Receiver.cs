/*
 * Runs on its own thread and reads framed packets from the socket the session held when the thread
 * began. Each packet is passed to session.OnMessage. The loop ends once the session's socket
 * changes, so a reconnect is served by a new thread. The byte counter uses Interlocked so other
 * threads can read it without a lock.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace HKNetCore
{
    /// <summary>
    /// 接收线程：从 session 的 socket 上逐个读包，解成消息后交给 session.OnMessage 放进接收队列。
    /// 包格式与 Sender 相同：4字节包体长度(大端) + 1字节消息类型 + 包体(4字节命令ID + 消息内容)。
    /// </summary>
    public class Receiver
    {
        private const int HEADER_SIZE = 5;

        private HKSession session;

        private long totalRxBytes;

        public Receiver(HKSession session)
        {
            this.session = session;
        }

        /// <summary>本次连接已从 socket 读到的字节数（含包头）</summary>
        public long TotalRxBytes
        {
            get { return Interlocked.Read(ref totalRxBytes); }
        }

        /// <summary>新连接开始前调用，计数清零</summary>
        public void Reset()
        {
            Interlocked.Exchange(ref totalRxBytes, 0);
        }

        /// <summary>接收线程主循环，直到线程被 Close 中断、服务器断开或 socket 出错</summary>
        public void ThreadRun()
        {
            //只读本线程开始时的连接：Close 后重新 Open 的连接由新的接收线程读
            Socket socket = session.Socket;
            byte[] header = new byte[HEADER_SIZE];
            try
            {
                while (socket != null && session.Socket == socket)
                {
                    ReadFully(socket, header, HEADER_SIZE);
                    // The first four header bytes are a big-endian length; for example, 00 00 00
                    // 0A gives a 10-byte body. header[4] carries the message type.
                    int size = (header[0] << 24) | (header[1] << 16) | (header[2] << 8) | header[3];
                    //包体至少有4字节的命令ID
                    if (size < 4)
                    {
                        throw new IOException("bad package size " + size);
                    }
                    byte[] body = new byte[size];
                    ReadFully(socket, body, size);
                    // Bytes are added only after the whole body arrived, so a read that fails
                    // midway adds nothing.
                    Interlocked.Add(ref totalRxBytes, HEADER_SIZE + size);

                    HKMessage message = HKMessage.CreateMessage(header[4], session.MessageBeanFactory);
                    message.Deserialize(new MemoryStream(body, false), size);
                    // This is checked again after the blocking reads: if the session switched
                    // sockets meanwhile, the message is dropped rather than queued for the new
                    // connection.
                    if (session.Socket != socket)
                    {
                        return;
                    }
                    session.OnMessage(message);
                }
            }
            catch (ThreadInterruptedException)
            {
                //Close 中断了接收线程
            }
            catch (Exception e)
            {
                //连接已关闭(或已换成新连接)时的异常不再报告
                //报告时 Close 又中断了线程，也就此结束
                try
                {
                    // Errors are reported only while the session is established and still on this
                    // socket, so closing or reconnecting does not cause a second report.
                    if (session.Established && session.Socket == socket)
                    {
                        session.onReceiverException(e);
                    }
                }
                catch (ThreadInterruptedException)
                {
                }
            }
        }

        /// <summary>读满 count 个字节；服务器关闭连接时抛 SessionLostException</summary>
        private static void ReadFully(Socket socket, byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = socket.Receive(buffer, read, count - read, SocketFlags.None);
                if (n <= 0)
                {
                    throw new SessionLostException("connection closed by server");
                }
                read += n;
            }
        }
    }
}
