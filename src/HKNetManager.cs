/*
 * This is the singleton front end for the server connection. ConnectServer creates the session
 * lazily and closes a still-open one before reopening. SendMessage forwards beans only while
 * connected. Update drains received beans each frame, hands each to its registered handler through
 * HKNetWorkMessageBack, and releases it.
 */
using System;
using HKNetCore;
using UnityEngine;

/// <summary>
/// 网络管理：持有与游戏服务器的 HKSession，负责连接、断开、发送，
/// 并在每帧 Update（由 HKApplicationEvent 驱动）把收到的消息交给 HKMsgPressDefine 中注册的处理函数。
/// </summary>
public class HKNetManager
{
    private static HKNetManager instance = new HKNetManager();

    private HKSession session;

    private HKNetManager()
    {
    }

    public static HKNetManager GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// 连接服务器，返回 0 为成功，否则为 HKSession.Error 的错误码。旧连接未关闭时先关闭。
    /// </summary>
    public int ConnectServer(string _ip, int _port)
    {
        if (session == null)
        {
            session = new HKSession(HKObjectFactory.Instance);
        }
        else if (!session.Closed)
        {
            session.Close();
        }
        return session.Open(_ip, _port);
    }

    public void closeServer()
    {
        if (session != null)
        {
            session.Close();
        }
    }

    /// <summary>是否与服务器保持连接</summary>
    public bool getConnectState()
    {
        return session != null && session.Established;
    }

    /// <summary>交给发送线程，返回 1；未连接或连接已断返回 0</summary>
    public int SendMessage(HKMessageBean _message)
    {
        if (!getConnectState())
        {
            return 0;
        }
        // A SessionLostException, raised when the connection drops between the state check and the
        // send, becomes a 0 result.
        try
        {
            session.SendCommand(_message.commandId, _message);
        }
        catch (SessionLostException)
        {
            return 0;
        }
        return 1;
    }

    /// <summary>处理本帧之前收到的全部消息，处理完的消息还回对象池</summary>
    public void Update()
    {
        // Loops until RecvCommand yields null, the connection is no longer established, or a
        // SessionLostException ends this frame's processing.
        while (getConnectState())
        {
            HKMessageBean message;
            try
            {
                message = session.RecvCommand();
            }
            catch (SessionLostException)
            {
                return;
            }
            if (message == null)
            {
                return;
            }
            Dispatch(message);
        }
    }

    private void Dispatch(HKMessageBean _message)
    {
        int cmd = _message.commandId;
        // Handler exceptions are only logged, so one bad message does not stop the remaining
        // messages in Update's loop.
        try
        {
            if (HKMsgPressDefine.getInstance().isContain(cmd))
            {
                HKHixFixPressHandler handler = HKMsgPressDefine.getInstance().getMsgPress(cmd);
                // A registered command with a null exec is skipped, but the bean is still released
                // in finally.
                if (handler.exec != null)
                {
                    // Handlers read fields through the static HKNetWorkMessageBack cursor, so it
                    // is loaded with this bean right before exec runs.
                    HKNetWorkMessageBack.SetMessage(_message);
                    handler.exec();
                }
            }
            else
            {
                HKDebug.Log("消息接口：" + cmd + "没有定义", "r", "HKDEBUG");
            }
        }
        catch (Exception e)
        {
            Debug.LogError("处理消息 " + cmd + " 出错：" + e);
        }
        finally
        {
            _message.Release();
        }
    }
}
