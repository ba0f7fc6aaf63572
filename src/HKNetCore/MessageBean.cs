/*
 * Carries game commands between the session and the byte stream. HKMessage.CreateMessage turns an
 * inbound type code into an empty CommandMessage. Its Deserialize reads a command id and hands the
 * rest to the factory, while Serialize passes the outgoing bean to the factory's send format.
 * HKMessageBean builds a payload in a MemoryStream through a BinaryWriter, writing multi-byte
 * numbers with their bytes reversed from BitConverter order, and is borrowed from and returned to
 * the factory's pool. HKMessageBeanFactory owns that pool and one read format and one write
 * format, pointing each at the caller's stream before every call.
 */
using System;
using System.IO;
using HKNetCore;

namespace HKNetCore
{
    public enum MessageType
    {
        App = 0,
    }

    public abstract class HKMessage
    {
        public abstract void Serialize(Stream stream);
        public abstract void Deserialize(Stream stream, int streamSize);

        private MessageType type;

        public HKMessage(MessageType mt)
        {
            type = mt;
        }

		/// <summary>
		/// Type 0 (App) yields a CommandMessage with no bean yet; any other code throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public static HKMessage CreateMessage(int messageType, HKMessageBeanFactory factory)
        {
            switch (messageType)
            {
				case (int)MessageType.App:
					return new CommandMessage(factory);
            }
            throw new ArgumentOutOfRangeException("Incorrect inbound message type:" + messageType);
        }

        public MessageType Type
        {
            get { 
                return type; 
            }
        }
    }

    public class CommandMessage : HKMessage
    {
        private HKMessageBeanFactory factory;
        private int commandId;
        private HKMessageBean messageBean;

        /// <summary>
        /// The command id is copied from the bean at construction, so later changes to
        /// mbean.commandId do not show in CommandId.
        /// </summary>
        public CommandMessage(HKMessageBean mbean, HKMessageBeanFactory factory) : base(MessageType.App)
        {
            commandId = mbean.commandId;
            messageBean = mbean;
            this.factory = factory;
        }

        public CommandMessage(HKMessageBeanFactory factory) : base(MessageType.App)
        {
            this.factory = factory;
            commandId = 0;
            messageBean = null;
        }

        public int CommandId
        {
            get { 
                return commandId; 
            }
            set {
                commandId = value;
            }
        }
        public HKMessageBean MessageBean
        {
            get { 
                return messageBean; 
            }
            set {
                messageBean = value;
            }
        }

        public override void Serialize(Stream stream)
        {
            factory.SerializeMessageBean(stream, messageBean);
        }
        
        /// <summary>
        /// Deserialize the specified stream and streamSize.
        /// 反序列化方法--在这儿走协议
        /// </summary>
        public override void Deserialize(Stream stream, int streamSize)
        {
            // streamSize also counts the 4-byte command id, so the payload length passed on is 4
            // less. For a streamSize of 20, the bean gets 16 bytes.
            commandId = XXBinaryMessageBeanFormat.GetInt32(stream);
            messageBean = factory.DeserializeMessageBean(stream, commandId, streamSize - 4);
        }
    }

    /// <summary>
    /// Pooled payload container. Instance and Clone borrow beans, and Release and Dispose return
    /// them, which needs the object factory to be set.
    /// </summary>
    public class HKMessageBean : IDisposable, ICloneable, IPooledObject
    {
        protected HKMessageBeanFactory objectFactory;//将要解析的协议工厂类
        public int commandId;//协议ID
        private System.IO.Stream _stream;
        private System.IO.BinaryWriter _buffer;
        private int _packageSize;
        public HKMessageBean() : this(0)
        {

        }

        private HKMessageBean(int cmdId)
        {
            commandId = cmdId;
            // In a fresh object _stream is always null here, so every bean gets its own
            // MemoryStream. The writer encodes any text as UTF-8.
            if (_stream == null)
            {
                _stream = new System.IO.MemoryStream();
            }
            _buffer = new System.IO.BinaryWriter(_stream, System.Text.Encoding.UTF8);
        }

        /// <summary>
        /// Borrows from the global HKObjectFactory pool rather than from the bean's own factory,
        /// then sets the id on the borrowed bean.
        /// </summary>
        public static HKMessageBean Instance(int cmdID)
        {
            HKMessageBean msg = HKObjectFactory.Instance.BorrowMessageBean(cmdID);
            msg.commandId = cmdID;
            return msg;
        }

        /// <summary>
        /// Sets the object factory.设置工厂类
        /// </summary>
        /// <param name="factory">Factory.</param>
        public void setObjectFactory(HKMessageBeanFactory factory)
        {
            objectFactory = factory;
        }

        /// <summary>
        /// Requires setObjectFactory to have been called first; otherwise objectFactory is null and
        /// this throws NullReferenceException. The clone gets this bean's bytes written through its
        /// own writer.
        /// </summary>
        public virtual object Clone()
        {
            HKMessageBean msg = objectFactory.BorrowMessageBean(this.getCommandID());
            msg.Copy(this);
            return msg;
        }

        public void Dispose()
        {
            Release();
        }

        /// <summary>
        /// Resets only the id and the recorded size; the bytes already in the stream stay, unlike
        /// with removeData.
        /// </summary>
        public virtual void Clear()
        {
            commandId = 0;
            _packageSize = 0;
        }
        /// <summary>
        /// This rewinds and truncates the stream, so data written afterwards starts from an empty
        /// buffer.
        /// </summary>
        public virtual void removeData()
        {
            commandId = 0;
            _packageSize = 0;
            if (_stream != null)
            {
                _stream.Seek(0, System.IO.SeekOrigin.Begin);
                _stream.SetLength(0);
            }
        }

        public virtual int getCommandID()
        {
            return commandId;
        }

        public virtual void Release()
        {
            objectFactory.ReturnMessageBean(this);
        }

        /// <summary>
        /// Reads the other bean's whole stream from position 0 and writes it through this bean's
        /// writer at its current position. The other stream's position is left at its end.
        /// </summary>
        public virtual void Copy(HKMessageBean another)
        {
            System.IO.Stream stream = another.getbuff();
            int contentlenth = (int)stream.Length;
            byte[] content = new byte[contentlenth];
            stream.Seek(0, SeekOrigin.Begin);
            stream.Read(content, 0, contentlenth);
            this._buffer.Write(content);
        }

        /// <summary>
        /// Sends the complete buffered payload, from position 0 to the end, to format.WritePackage,
        /// whatever the current write position is.
        /// </summary>
        public void Serialize(HKMessageBeanFormat format)
        {
            System.IO.Stream stream = getbuff();
            int contentlenth = (int)stream.Length;
            byte[] content = new byte[contentlenth];
            stream.Seek(0, SeekOrigin.Begin);
            stream.Read(content, 0, contentlenth);
            format.WritePackage(content);
        }

        public int getPackagesize()
        {
            return _packageSize;
        }
        /// <summary>
        /// A positive streamSize reads that many bytes from the format and writes them through the
        /// current writer. Zero or less gives the bean a new empty stream. Either way, streamSize
        /// is kept as the package size.
        /// </summary>
        public HKMessageBean Deserialize(HKMessageBeanFormat format, int streamSize)
        {
            if (streamSize > 0)
            {
                byte[] packageBytes = format.ReadPackage(streamSize);
                this._buffer.Write(packageBytes);
            }
            else
            {
                // An empty payload replaces the stream and its writer with new ones.
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                this._stream = ms;
                this._buffer = new System.IO.BinaryWriter(ms, System.Text.Encoding.UTF8);
            }
            this._packageSize = streamSize;
            return this;
        }

        /// <summary>
        /// Writes a 2-byte length, counted in UTF-8 bytes rather than characters, then the bytes
        /// themselves; "héllo" gives a length of 6. Lengths above 32767 bytes do not fit the short
        /// cast.
        /// </summary>
        public void add(string field)
        {
            field.Trim();
            System.Text.Encoding fromEnc = System.Text.Encoding.UTF8;
            byte[] bytes = fromEnc.GetBytes(field);
            short stringLen = (short)bytes.Length;
            add(stringLen);
            _buffer.Write(bytes);
        }

        public void add(float num)
        {
            byte[] bytes = System.BitConverter.GetBytes(num);
            this._buffer.Write(bytes[3]);
            this._buffer.Write(bytes[2]);
            this._buffer.Write(bytes[1]);
            this._buffer.Write(bytes[0]);
        }

        public void add(short field)
        {
            byte[] bytes = System.BitConverter.GetBytes(field);
            this._buffer.Write(bytes[1]);
            this._buffer.Write(bytes[0]);
        }

        /// <summary>
        /// Single bytes need no reordering.
        /// </summary>
        public void add(byte field)
        {
            this._buffer.Write(field);
        }

        public void add(sbyte field)
        {
            this._buffer.Write(field);
        }

        /// <summary>
        /// On a little-endian host BitConverter puts the least significant byte first, so writing
        /// bytes 3 down to 0 gives big-endian order: 1 becomes 00 00 00 01. The float and short
        /// overloads reverse their bytes the same way.
        /// </summary>
        public void add(int field)
        {
            byte[] bytes = System.BitConverter.GetBytes(field);
            this._buffer.Write(bytes[3]);
            this._buffer.Write(bytes[2]);
            this._buffer.Write(bytes[1]);
            this._buffer.Write(bytes[0]);
        }

        /// <summary>
        /// The same reversal over eight bytes: 1L becomes seven zero bytes followed by 01.
        /// </summary>
        public void add(long field)
        {
            byte[] bytes = System.BitConverter.GetBytes(field);
            this._buffer.Write(bytes[7]);
            this._buffer.Write(bytes[6]);
            this._buffer.Write(bytes[5]);
            this._buffer.Write(bytes[4]);
            this._buffer.Write(bytes[3]);
            this._buffer.Write(bytes[2]);
            this._buffer.Write(bytes[1]);
            this._buffer.Write(bytes[0]);
        }
        void CompLen()
        {

        }
        /// <summary>
        /// Returns the bean's live stream, not a copy. Reading from it moves the position where
        /// later writes land.
        /// </summary>
        public System.IO.Stream getbuff()
        {
            CompLen();
            return this._stream;
        }
    }
}

public abstract class HKMessageBeanFactory
{
    private HKObjectPool objectPool;
    /// <summary>
    /// The read and write formats are separate objects, so pointing the send format at one stream
    /// does not replace the stream a receive is using.
    /// </summary>
    private XXBinaryMessageBeanFormat recvFormat;
    private XXBinaryMessageBeanFormat sendFormat;

    public HKMessageBeanFactory()
    {
        objectPool = new HKObjectPool(this);
        recvFormat = new XXBinaryMessageBeanFormat(this);
        sendFormat = new XXBinaryMessageBeanFormat(this);
    }
    
    public HKObjectPool ObjectPool
    {
        get {
            return objectPool; 
        }
    }

    public HKMessageBean BorrowMessageBean(int cmdID)
    {
        return (HKMessageBean)objectPool.Borrow(cmdID);
    }

    public void ReturnMessageBean(HKMessageBean mbean)
    {
        if (mbean == null)
            return;

        objectPool.Return(mbean);
    }

    /// <summary>
    /// Points sendFormat at the caller's stream on every call, then writes the bean through it.
    /// </summary>
    public void SerializeMessageBean(Stream stream, HKMessageBean mbean)
    {
        sendFormat.Stream = stream;

        sendFormat.Write<HKMessageBean>(null, mbean);
    }

    /// <summary>
    /// The command id is set on any non-null bean that comes back; a null result is returned as it
    /// is.
    /// </summary>
    public HKMessageBean DeserializeMessageBean(Stream stream, int cmdId, int streamSize)
    {
        HKMessageBean msg = DeserializeMessageBean(stream, typeof(HKMessageBean), cmdId, streamSize);

        if (msg != null)
        {
            msg.commandId = cmdId;
        }
        return msg;
    }

    public HKMessageBean DeserializeMessageBean(Stream stream, Type beanType, int cmdId, int streamSize)
    {
        recvFormat.Stream = stream;

        return (HKMessageBean)recvFormat.Read(null, beanType, cmdId, streamSize);
    }

    /// <summary>
    /// Creates a new bean outside the pool and attaches this factory, which Release and Clone need.
    /// </summary>
    public HKMessageBean CreateMessageBean(int _commandID)
    {           
        HKMessageBean messageBean = new HKMessageBean();
        messageBean.commandId = _commandID;//设置协议的id
        if (messageBean != null)
        {
            messageBean.setObjectFactory(this);
        }
        return messageBean;
        
    }        
}
