/*
 * Queues outgoing messages and writes them on a dedicated thread to the socket the session held
 * when that thread began. sendQueue is both the data and the monitor: Send enqueues and pulses,
 * and the thread waits while the queue is empty and its socket is current. Reset should run before
 * a new connection so leftover messages are not sent on it. Each message becomes a length-prefixed
 * packet written in full.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace HKNetCore
{
    /// <summary>
    /// 发送线程：SendCommand 把消息放进队列，ThreadRun 逐个写到 session 的 socket 上。
    /// 每个包 = 4字节包体长度(大端) + 1字节消息类型 + 包体(消息对象的全部字节，以命令ID开头)。
    /// </summary>
    public class Sender
    {
        private const int HEADER_SIZE = 5;

        private HKSession session;

        /// <summary>待发送的消息，发送线程在队列空时等待</summary>
        private Queue<HKMessage> sendQueue = new Queue<HKMessage>();

        private long totalTxBytes;

        public Sender(HKSession session)
        {
            this.session = session;
        }

        /// <summary>本次连接已写到 socket 上的字节数（含包头）</summary>
        public long TotalTxBytes
        {
            get { return Interlocked.Read(ref totalTxBytes); }
        }

        /// <summary>新连接开始前调用：丢掉上次连接没发出的消息，计数清零</summary>
        public void Reset()
        {
            lock (sendQueue)
            {
                sendQueue.Clear();
            }
            Interlocked.Exchange(ref totalTxBytes, 0);
        }

        public int getSendQueueSize()
        {
            lock (sendQueue)
            {
                return sendQueue.Count;
            }
        }

        public void Send(HKMessage message)
        {
            lock (sendQueue)
            {
                sendQueue.Enqueue(message);
                //旧连接的发送线程也可能在等，全部唤醒，免得唤醒的是要退出的那个
                Monitor.PulseAll(sendQueue);
            }
        }

        /// <summary>发送线程主循环，直到线程被 Close 中断或 socket 出错</summary>
        public void ThreadRun()
        {
            //只写本线程开始时的连接：Close 后重新 Open 的连接由新的发送线程写
            Socket socket = session.Socket;
            try
            {
                while (true)
                {
                    HKMessage message;
                    lock (sendQueue)
                    {
                        // The condition is rechecked after every wake-up, because PulseAll also
                        // wakes threads of older connections. A thread whose socket is no longer
                        // the session's exits without dequeuing.
                        while (socket != null && session.Socket == socket && sendQueue.Count == 0)
                        {
                            Monitor.Wait(sendQueue);
                        }
                        if (socket == null || session.Socket != socket)
                        {
                            return;
                        }
                        message = sendQueue.Dequeue();
                    }
                    // Writing happens outside the lock, so Send can keep enqueueing while a packet
                    // is being written.
                    Write(socket, message);
                }
            }
            catch (ThreadInterruptedException)
            {
                //Close 中断了发送线程
            }
            catch (Exception e)
            {
                //连接已关闭(或已换成新连接)时的异常不再报告，免得把已关闭的会话或新连接改回 Closing
                //报告时 Close 又中断了线程，也就此结束
                try
                {
                    if (session.Established && session.Socket == socket)
                    {
                        session.onSenderException(e);
                    }
                }
                catch (ThreadInterruptedException)
                {
                }
            }
        }

        private void Write(Socket socket, HKMessage message)
        {
            MemoryStream body = new MemoryStream();
            message.Serialize(body);
            // The length counts only the body. For a 6-byte body the header is 00 00 00 06 plus
            // the type byte, giving an 11-byte packet.
            int size = (int)body.Length;
            byte[] packet = new byte[HEADER_SIZE + size];
            packet[0] = (byte)(size >> 24);
            packet[1] = (byte)(size >> 16);
            packet[2] = (byte)(size >> 8);
            packet[3] = (byte)size;
            packet[4] = (byte)message.Type;
            // GetBuffer returns the stream's backing array, which can be longer than the data, so
            // only size bytes are copied.
            Buffer.BlockCopy(body.GetBuffer(), 0, packet, HEADER_SIZE, size);

            int sent = 0;
            // Socket.Send may take fewer bytes than offered, so the remainder is sent again until
            // the whole packet is out.
            while (sent < packet.Length)
            {
                sent += socket.Send(packet, sent, packet.Length - sent, SocketFlags.None);
            }
            Interlocked.Add(ref totalTxBytes, packet.Length);
        }
    }
}
