/*
 * Keeps one blocking TCP connection to a server, plus the worker threads around it. Open resolves
 * the host, connects within a timeout, moves the state to Established and starts the sender and
 * receiver threads. SendCommand passes beans to the sender. Inbound App messages arrive through
 * OnMessage and wait in a queue that callers drain with RecvCommand. Close runs on receiver
 * errors, failed connects and failed heartbeat checks; it shuts the socket, interrupts the
 * threads, empties the queue and returns the state to Closed, the only state Open accepts. The
 * queue and Close share lock(this), and checkingHeartbeat links Idle with OnMessage.
 */
using UnityEngine;
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Threading;

namespace HKNetCore
{
    ///socket通信
    public class HKSession
    {
        /// <summary>
        /// Seconds. The two-argument Open passes this in, and it is stored only so the
        /// HeartbeatInterval property can report it.
        /// </summary>
        private const int DEFAULT_HEARTBEAT_INTERVAL = 60; /* Seconds */
        /// <summary>
        /// Seconds. It bounds the connect wait in Connect, where 10 becomes 10000 ms, and it is
        /// also reused as the socket linger time.
        /// </summary>
        private const int DEFAULT_CONNECT_TIMEOUT = 10;
        public enum State
        {
            Connecting = 0,
            Requesting,
            Established,
            Closing,
            Closed,
            Error
        };

        /// <summary>
        /// Open returns these negative codes on failure and 0 on success, so any nonzero result
        /// means the session did not connect.
        /// </summary>
        public enum Error
        {
            SessionNotClosed = -1,
            ErrorAddressFormat = -2,
            ConnectRefused = -3,
            ConnectionLost = -4,
        }

        //游戏当前阶段（connecting, requesting, established, closed）
        private State currentState;
        private EndPoint hostEP;
        private Socket socket;

        private ulong clientTimestamp;
        private ulong serverTimestamp;

        private string sessionKey;
        
        private int heartbeatInterval;

        private Sender sender;

        private Receiver  receiver;
        
        public Thread senderThread;
        public Thread receiverThread;
        public Thread pingThread;

        /// <summary>
        /// Inbound beans waiting for RecvCommand. OnMessage fills it, RecvCommand drains it and
        /// Close empties it, each under lock(this).
        /// </summary>
        Queue<HKMessageBean> queue;

        /// <summary>
        /// Idle sets this when a heartbeat check starts, and OnMessage clears it whenever any
        /// message arrives. If it is still set at the next Idle, nothing came back in between.
        /// </summary>
        private bool checkingHeartbeat;

        private HKMessageBeanFactory factory;

        private bool crypto;//是否加盐
        //1970纪元时间
        public static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, 0, new System.Globalization.GregorianCalendar(), DateTimeKind.Utc);
        //java有个方法System.currentTimeMillis()
        public static ulong CurrentTimeMillis()
        {
            // Ticks count 100-nanosecond steps, so the difference is divided by 10000 per
            // millisecond. For example, 10,000,000 ticks after the epoch gives 1000.
            return (ulong)((DateTime.UtcNow.Ticks - Epoch.Ticks) / TimeSpan.TicksPerMillisecond);//TimeSpan.TicksPerMillisecond=10000
        }

        public Socket Socket
        {
            get
            {
                return socket;
            }
        }

        public int HeartbeatInterval
        {
            get
            {
                return heartbeatInterval;
            }
        }

        public HKMessageBeanFactory MessageBeanFactory
        {
            get { 
                return factory; 
            }
        }

        public bool Established
        {
            get
            {
                return currentState == State.Established;
            }
        }

        public bool Closed 
        {
            get
            {
                return currentState == State.Closed;
            }
        }

        public bool Socket_Error 
        {
            get
            {
                return currentState == State.Error;
            }
        }

        /// <summary>
        /// Any state other than Closed makes Open return SessionNotClosed, so a Close call is
        /// needed after this before reconnecting.
        /// </summary>
        public void Socket_Error_set() 
        {
            currentState = State.Error;
        }
        public ulong ClientTimestamp
        {
            get
            {
                return clientTimestamp;
            }
        }

        public ulong ServerTimestamp
        {
            get
            {
                return serverTimestamp;
            }
        }

        public bool Crypto
        {
            get
            {
                return crypto;
            }
        }

        public string SessionKey
        {
            get
            {
                return sessionKey;
            }
        }

        public long TotalRxBytes
        {
            get
            {
                return receiver.TotalRxBytes;
            }
        }

        public long TotalTxBytes
        {
            get
            {
                return sender.TotalTxBytes;
            }
        }

        /// <summary>
        /// Millisecond component (0 to 999) of the last checkpoint, used only for the step timings
        /// written to the debug log.
        /// </summary>
        private int millsecond = DateTime.Now.Millisecond;//用来调试做网络优化，计算每一步消耗的时间

		/// <summary>
		/// Defaults crypto to true.
		/// </summary>
		public HKSession(HKMessageBeanFactory factory) : this(factory, true)
		{
		}

        public HKSession(HKMessageBeanFactory factory, bool crypto)
        {
            // Sets the shared logger level for everything that uses HKLogger, not just this
            // session.
            HKLogger.level = LogLevel.WARN;
            this.factory = factory;
            this.crypto = crypto;    
            // Starting in Closed is what lets the first Open proceed.
            currentState = State.Closed;
            // Sender and Receiver are created once and reused by every later Open. StartIOThreads
            // resets them before each new pair of threads.
            sender = new Sender(this);
            receiver = new Receiver(this);
            queue = new Queue<HKMessageBean>();
            socket = null;
            checkingHeartbeat = false;
        }

        /// <summary>
        /// Only marks the state Closing and logs the account id and hero name. The socket and
        /// threads stay until a later Close, and until then SendCommand and RecvCommand throw and
        /// Open returns SessionNotClosed.
        /// </summary>
        public void onSenderException(Exception e) 
        {
            currentState = State.Closing;
            string roleName = string.Empty;
            string accountId = HKSingletonMonoBehaviour<HKAccountData>.GetInstance().AccountId;//当前国家服Id
            if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero != null)
            {
                roleName = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.m_name_i18n;
            }
            Debug.LogError("accountId:" + accountId + " roleName :" + roleName+"=========sender message error : " + e.ToString()+"|" + e.Message+"="+ e.GetType());
        }

        public void onReceiverException(Exception e) 
        {
            currentState = State.Closing;
            string roleName = string.Empty;
            string accountId = HKSingletonMonoBehaviour<HKAccountData>.GetInstance().AccountId;//当前国家服Id
            if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero != null)
            {
                roleName = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.m_name_i18n;
            }
            Debug.LogError("accountId:" + accountId + " roleName :" + roleName+"=========receiver message error : " + e.ToString()+"|" + e.Message+"="+ e.GetType());
            // Unlike the sender path, a receive failure tears the whole session down at once.
            Close();
        }

        public void Close()
        {
            // Takes the same lock as OnMessage and RecvCommand, so the queue is not touched while
            // it is being cleared.
            lock (this)
            {
                //先离开 Established：关 socket 引起的旧收发线程异常不再报告，免得它们的 Close 关掉随后 Open 的新连接
                currentState = State.Closing;
                if (socket != null)
                {
                    HKDebug.Error("=========receiver message error00000 : ", "HKDEBUG");
                    // On the macOS editor only, a two-way Shutdown is tried first; its exceptions
                    // are ignored because Close follows either way.
                    if (Application.platform == RuntimePlatform.OSXEditor)
                    {
                        HKDebug.Error("=========receiver message 111111 : ", "HKDEBUG");
                        try
                        {
                            socket.Shutdown(SocketShutdown.Both);
                        }
                        catch (Exception) //{IOException,ObjectDisposedException} 
                        {
                        
                        }
                        HKDebug.Error("=========receiver message 22222222 : ", "HKDEBUG");
                    }
                    try
                    {
                        // With the linger option set in ConfigureTcpSocket, this close may block
                        // for up to 10 seconds while unsent data drains.
                        socket.Close();
                        socket = null;
                    }
                    catch (Exception)
                    {
                       socket = null;
                    }
                    HKDebug.Error("=========receiver message 44444444 : ", "HKDEBUG");
                    socket = null;
                }
                try
                {
                    // An alive thread is only interrupted and its field is kept; it gets
                    // ThreadInterruptedException the next time it sleeps, waits or joins. A
                    // finished thread is joined, which returns at once, and its field is cleared.
                    // Any exception here also clears the field.
                    if (receiverThread != null)
                    {
                        if (receiverThread.IsAlive)
                        {
                            receiverThread.Interrupt();
                        }
                        else
                        {
                            receiverThread.Join();
                            receiverThread.Interrupt();
                            receiverThread = null;
                        }
                    }
                }
                catch (Exception)
                {
                    receiverThread = null;
                }

                try
                {
                    if (senderThread != null)
                    {
                        if (senderThread.IsAlive)
                        {
                            senderThread.Interrupt();
                        }
                        else
                        {
                            senderThread.Join();
                            senderThread.Interrupt();
                            senderThread = null;
                        }
                    }
                }
                catch (Exception)
                {
                    senderThread = null;
                }

                try
                {
                    if (pingThread != null)
                    {
                        if (pingThread.IsAlive)
                        {
                            pingThread.Interrupt();
                        }
                        else
                        {
                            pingThread.Join();
                            pingThread.Interrupt();
                            pingThread = null;
                        }
                    }
                }
                catch (Exception)
                {
                    pingThread = null;
                }

                // Closed is set only after the socket and threads are handled. During teardown the
                // state is Closing, so Open refuses to start a new connection halfway through.
                currentState = State.Closed;
                queue.Clear();
                // Clearing the flag means the first Idle after reconnecting starts a fresh
                // heartbeat check instead of closing at once.
                checkingHeartbeat = false;
            }
        }

        private void StartIOThreads()
        {
            // Each worker is reset before its thread starts because the same Sender and Receiver
            // objects serve every connection. The tick suffix gives threads from successive
            // connections distinct names.
            sender.Reset();
            senderThread = new Thread(new ThreadStart(sender.ThreadRun));
            senderThread.Name = "sender" + System.DateTime.UtcNow.Ticks+"";
            senderThread.Start();

            receiver.Reset();
            receiverThread = new Thread(new ThreadStart(receiver.ThreadRun));
            receiverThread.Name = "receiver" + System.DateTime.UtcNow.Ticks+"";
            receiverThread.Start();
        }

        /// <summary>
        /// Loops forever, sending a heartbeat whenever PingValueUtil asks for one and recording the
        /// send time in UTC ticks. It ends only when its thread is interrupted: Thread.Sleep then
        /// throws ThreadInterruptedException, which is not caught here. Close interrupts pingThread
        /// if one was assigned.
        /// </summary>
        public void pingPackgeSend() 
        {
            while (true)
            {
                if (PingValueUtil.Instance.isNeedSend()) 
                {
                    HKRequestManager.SendHeartBeat();
                    PingValueUtil.Instance.setSendTime(System.DateTime.UtcNow.Ticks);

                }
                Thread.Sleep(PingValueUtil.SendIntervalTime);
            }
        }

        private void ConfigureTcpSocket(Socket tcpSocket)
        {
            // Linger is on with a 10-second limit, so closing waits up to that long for queued
            // data to go out.
            tcpSocket.LingerState = new LingerOption(true, DEFAULT_CONNECT_TIMEOUT);//linger函数调用
            tcpSocket.NoDelay = true;//尽快发送包
            // The receive buffer is 40960 bytes and the send buffer is 163840 bytes. Timeouts of 0
            // mean sends and receives block without limit.
            tcpSocket.ReceiveBufferSize = 40*1024;
            tcpSocket.ReceiveTimeout = 0;//receive默认阻塞
            tcpSocket.SendBufferSize = 160*1024;
            tcpSocket.SendTimeout = 0;//send默认阻塞
            // On iPhone the TTL is set only when the OS reports no IPv6 support; on every other
            // platform it is always set.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (!Socket.OSSupportsIPv6) 
                {
                    tcpSocket.Ttl = 42;
                }
            }
            else 
            {
                tcpSocket.Ttl = 42;
            }
            tcpSocket.Blocking = true;
        }

        /// <summary>
        /// Returns 0 on success or a negative Error value. The state goes from Closed to Connecting
        /// to Established without passing through Requesting, and the I/O threads start only after
        /// Established is set.
        /// </summary>
        public int Open(string host, int port, int heartbeatInterval, int connectingTimeout)
        {
            millsecond = DateTime.Now.Millisecond;
            HKDebug.Log("host:" + host + " port:" + port);
            // A session that is connecting, established, closing or in error is refused, so Close
            // must be called first.
            if (currentState != State.Closed)
            {
                return (int)Error.SessionNotClosed;
            }
            HKDebug.Log("step1耗时" + (DateTime.Now.Millisecond - millsecond));
            millsecond = DateTime.Now.Millisecond;
            this.heartbeatInterval = heartbeatInterval;

            currentState = State.Connecting;
            int connectionError = Connect(host, port, connectingTimeout);
            if (connectionError != 0)
            {
                // Close resets the state to Closed and discards the half-made socket, so Open can
                // be retried on the same session.
                Close();
                HKDebug.Log("step10耗时 error");
				return connectionError;
            }
            HKRequestManager.isNet = true;
            currentState = State.Established;
            StartIOThreads();

			HKDebug.Log("step11耗时 success");
            return 0;
        }

        /// <summary>
        /// Uses a 60-second heartbeat interval and a 10-second connect timeout.
        /// </summary>
        public int Open(string host, int port)
        {
            return Open(host, port, DEFAULT_HEARTBEAT_INTERVAL, DEFAULT_CONNECT_TIMEOUT);
        }
        //等待session签发
        private int RequestSession(int timeout)
        {
            try
            {
                // Polls once a second for up to timeout seconds, waiting for another thread to set
                // Established. With a timeout of 5 it gives up after about 5 seconds and returns
                // ConnectionLost. An exception during the wait is logged, and the state is still
                // checked afterwards.
                for (int i = 0; i < timeout; i++)
                {
                    Thread.Sleep(1000);
                    if (currentState == State.Established)
                        break;
                }
            }
            catch (Exception e)
            {
                HKLogger.Warn(e.StackTrace.ToString());
            }
            //如果签发session不成功，则返回错误码
            if (currentState != State.Established)
                return (int)Error.ConnectionLost;
            return 0;
        }
        /// <summary>
        /// Connect the specified host, port and timeout.
        /// </summary>
        /// <param name="host">Host.</param>
        /// <param name="port">Port.</param>
        /// <param name="timeout">Timeout.超时连接不了的时间，防止假死现象</param>
        private int Connect(string host, int port, int timeout)
        {
            //获取IP地址，发送地址错误则返回错误码
            try
            {
                // Only the first resolved address is tried. An empty result throws on ips[0], and
                // that, like any resolution failure, is reported as ErrorAddressFormat.
                IPAddress[] ips = Dns.GetHostAddresses(host);
                hostEP = new IPEndPoint(ips[0], port);
            }
            catch (Exception e)
            {
                HKLogger.Warn(e.StackTrace.ToString());
                return (int)Error.ErrorAddressFormat;
            }
            HKDebug.Log("step2耗时" + (DateTime.Now.Millisecond - millsecond));
            millsecond = DateTime.Now.Millisecond;
            // The socket's address family follows the resolved address, so an IPv6 address gets an
            // IPv6 socket.
            socket = new Socket(hostEP.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            HKDebug.Log("step3耗时" + (DateTime.Now.Millisecond - millsecond));
            millsecond = DateTime.Now.Millisecond;
            ConfigureTcpSocket(socket);
            HKDebug.Log("step4耗时" + (DateTime.Now.Millisecond - millsecond));
            millsecond = DateTime.Now.Millisecond;
            IAsyncResult result = socket.BeginConnect(hostEP, null, null);
            HKDebug.Log("step5耗时" + (DateTime.Now.Millisecond - millsecond));
            millsecond = DateTime.Now.Millisecond;
            // Timeout is in seconds, so the default 10 waits at most 10000 ms. The wait's result
            // is ignored and socket.Connected decides instead, so a refused connection and a
            // timeout both end as ConnectRefused.
            result.AsyncWaitHandle.WaitOne(timeout * 1000, true);
            HKDebug.Log("step6耗时" + (DateTime.Now.Millisecond - millsecond));
            //设置连接超时时间，超时则返回错误码
            if (!socket.Connected)
            {
                try
                {
                    socket.Close();
                }
                catch (Exception)
                {
                }
                
                HKDebug.Log("step7耗时 error");
                return (int)Error.ConnectRefused;
            }
            HKDebug.Log("step8耗时 success");
            return 0;
        }
        
        //检测两次心跳，第一次没发送心跳前是true，无论是否ret往队列装置message都变成false了,走Idle的else逻辑发送心跳
        public void Idle()
        {
            // Each call is one step of a two-step check. While HKRequestManager.isHeart is false,
            // it only arms the check. Otherwise the first call sends a heartbeat and arms the
            // check, and if no message reaches OnMessage before the next call, that call closes
            // the session.
            if (!HKRequestManager.isHeart)
            {
                checkingHeartbeat = true;
                return;
            }
            if (checkingHeartbeat)
            {
                //断开socket
                Close();
                Debug.LogError("检测两次心跳失败，关闭了socket");
            }
            else
            {
                checkingHeartbeat = true;
                HKRequestManager.SendHeartBeat();
            }
        }

        public void OnMessage(HKMessage message)
        {
            // Any inbound message, of any type, counts as proof that the connection is alive.
            checkingHeartbeat = false;

            switch(message.Type)
            {
                case MessageType.App:
                    CommandMessage appMsg = (CommandMessage)message;
                    // Locked because the receiver side enqueues here while callers dequeue in
                    // RecvCommand.
                    lock(this)
                    {
                        queue.Enqueue(appMsg.MessageBean);
                    }
                    
                    break;
            }
        }

        /// <summary>
        /// Throws SessionLostException unless the session is Established and the sender thread is
        /// still alive. The bean is wrapped in a CommandMessage, which takes its command id from
        /// the bean itself.
        /// </summary>
        public void SendCommand(int commandId, HKMessageBean mbean)
        {
            if (currentState != State.Established)
            {
                HKDebug.Log("........... send message is error!!!!!!! : State.Established " + currentState);
                throw new SessionLostException();
            }
            if (senderThread == null)
            {
                HKDebug.Log("........... send message is error!!!!!!! : senderThread " + senderThread);
                throw new SessionLostException();
            }

            if (!senderThread.IsAlive)
            {
                HKDebug.Log("........... send message is error!!!!!!! : senderThread.IsAlive " + senderThread.IsAlive);
                throw new SessionLostException();
            }
            sender.Send(new CommandMessage(mbean, factory));
        }


		/// <summary>
		/// Recvs the command.
		/// </summary>
		/// <returns>The command.</returns>
        public HKMessageBean RecvCommand()
        {
            if (currentState != State.Established)
            {
                HKDebug.Log("........... receive message is error!!!!!!! : State.Established " + currentState);
                throw new SessionLostException();
            }
            if (receiverThread == null)
            {
                HKDebug.Log("........... receive message is error!!!!!!! : receiverThread " + receiverThread);
                throw new SessionLostException();
            }

            if (!receiverThread.IsAlive)
            {
                HKDebug.Log("........... receive message is error!!!!!!! : receiverThread.IsAlive " + receiverThread.IsAlive);
                throw new SessionLostException();
            }

            lock(this)
            {
                // Returns null when nothing is waiting, so callers poll instead of blocking.
                return (queue.Count > 0) ? queue.Dequeue():null;
            }
        }

        public int RecvPackageSize()
        {
            return queue.Count;
        }

       public int SendPackageSize()
        {
            return sender.getSendQueueSize ();
        }
    }

    /// <summary>
    /// Thrown by SendCommand and RecvCommand when the session cannot be used.
    /// </summary>
    public class SessionLostException : ApplicationException
    {
        public SessionLostException(string msg) : base(msg)
        {
        }

        public SessionLostException()
        {
        }
    }
}
