/*
 * Owns the TCP connection to the game server. GetInstance creates one shared instance with
 * double-checked locking, or closes the old one and builds a new one when bnew is true. The
 * constructor resolves the server either as a literal IP or through DNS, chosen by
 * Define.loginType, and creates an IPv4 or IPv6 stream socket to match. connect rebuilds the
 * socket and starts an asynchronous connect. ConnectCallback starts the receive loop, resumes
 * RecvPool and queues the caller's callback. ReceiveCallback pushes each chunk to RecvPool and
 * starts the next receive. A zero-byte read or an error that close() did not cause ends in
 * OnSocketClose.
 */
using UnityEngine;
using System;
using Demo.Lib;
using System.Net.Sockets;
using System.Net;
using Demo.Common.Controller;
using SOLMEREN.Lib;
using SdkConnect;

namespace Demo.Lib
{
    /// <summary>
    /// 与服务器网络连接对象
    /// 只包含连接服务器（TCP或webSocket）两个函数
    /// </summary>
    public class GlobalSocket
    {
        /// <summary>
        /// volatile together with lockHelper lets the null check in GetInstance run without the
        /// lock, and only the creation itself is locked.
        /// </summary>
        private static volatile GlobalSocket _instance = null;
        private static readonly object lockHelper = new object();

        //连接中
        public bool m_bSelfConnected = false;

        /// <summary>
        /// These settings are copied from Define when the instance is built, so a later change to
        /// Define only reaches a new instance.
        /// </summary>
        private string ServerIP = Define.serverIp;
        private string HostName = Define.hostName;
        private int iPort = Define.serverPort;

        /// <summary>
        /// Rebuilt on every connect, so the address is resolved again on each attempt.
        /// </summary>
        private IPEndPoint ServerInfo;
        public Socket csocket;

        /// <summary>
        /// One array is reused for every receive: it is handed to RecvPool.push, and the next
        /// BeginReceive then overwrites it.
        /// </summary>
        public byte[] receiveBuffer = new byte[MAX_BUFFER_LENGTH];
        /// <summary>
        /// Static fields are set before instance fields, so receiveBuffer gets 1024 * 100 = 102400
        /// bytes.
        /// </summary>
        public static int MAX_BUFFER_LENGTH = 1024 * 100;

        /// <summary>
        /// OnSocketClose only queues the network-close handler while this is true.
        /// </summary>
        public static bool isNormalPlaying = false;

        /// <summary>
        /// Stored by connect and reused by every retry, so a retry started from a callback keeps
        /// the first caller's callback.
        /// </summary>
        private GlobalTaskQueue.DelegateTask callback;
        /// <summary>
        /// Retries for connect and for early receive errors share this count. It is never reset in
        /// this class, so an instance gets five retries in its whole life.
        /// </summary>
        int connectTimes = 0;
        /// <summary>
        /// Counts successful reads since the last connect. Zero means an error arrived before any
        /// data, and ReceiveCallback then retries the connect instead of closing.
        /// </summary>
        private int recvBuffTime = 0;

        /// <summary>
        /// Set by close(). Once it is true, a zero-byte read or a receive error is taken as
        /// expected, and no reconnect or OnSocketClose follows.
        /// </summary>
        public bool isZhuDongClose = false;

        public static GlobalSocket GetInstance(bool bnew = false)
        {
            // Only this replacement path closes the old socket. close() also clears _instance, so
            // the next check builds a new instance.
            if (bnew == true && null != _instance)
            {
                DebugLog.Info("sam*****************REnd=0");
                _instance.close();
                _instance = null;
            }
            if (null == _instance)
            {
                lock (lockHelper)
                {
                    if (null == _instance)
                    {
                        _instance = new GlobalSocket();
                        // Replaces the socket the constructor just created with a new one of the
                        // same address family.
                        _instance.rebuildSocekt();
                    }
                }
            }
            return _instance;
        }
        /// <summary>
        /// When DNS returns several addresses only the first is used, and its family, IPv4 or IPv6,
        /// decides the socket type.
        /// </summary>
        public static IPAddress DoGetHostAddresses(string hostname)
        {
            IPAddress[] ips = Dns.GetHostAddresses(hostname);
            return ips[0];
        }
        /// <summary>
        /// Only drops the shared reference; the socket is neither closed nor shut down.
        /// </summary>
        public static void ClearSocketInstance()
        {
            _instance = null;
        }

        //重新生成
        public void rebuildSocekt()
        {
            IPAddress ip = null;
            // Resolves the address again and creates a new, unconnected socket of the same family.
            // ServerInfo is left unchanged.
            if (Define.loginType == "ip")
                ip = IPAddress.Parse(ServerIP);
            else
                ip = DoGetHostAddresses(HostName);
            if (ip.AddressFamily == AddressFamily.InterNetworkV6)
            {
                csocket = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp);
            }
            else
            {
                csocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            }
        }

        // Initialize Socket and Connection
        protected GlobalSocket()
        {
            IPAddress ip = null;
            if (Define.loginType == "ip")
                ip = IPAddress.Parse(ServerIP);
            else
                ip = DoGetHostAddresses(HostName);
            ServerInfo = new IPEndPoint(ip, iPort);
            if (ip.AddressFamily == AddressFamily.InterNetworkV6)
            {
                csocket = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp);
            }
            else
            {
                csocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            }
        }

        private bool IsSocketConnected()
        {
            // Sends zero bytes on a non-blocking socket. Success or WSAEWOULDBLOCK means the link
            // is up; any other SocketException means it is down. Blocking stays false after this,
            // so later Send calls on this socket do not block.
            bool blockingState = true;
            try
            {
                byte[] tmp = new byte[1];
                //采用非堵塞模式检测
                csocket.Blocking = false;
                csocket.Send(tmp, 0, SocketFlags.None);
                blockingState = true;
            }
            catch (SocketException e)
            {
                // 产生 10035 == WSAEWOULDBLOCK 错误，说明被堵塞了，但是还是连接的
                if (e.NativeErrorCode.Equals(10035))
                {
                    blockingState = true;
                }
                else
                {
                    blockingState = false;
                }
            }
            finally
            {
            }
            return blockingState;
        }

        public bool isSocketConnect()
        {
            // The checks run in order: no socket means false, and a socket that reports Connected
            // means true. If ConnectCallback never ran, the result is false. Only then does the
            // zero-byte probe decide.
            if (null == csocket)
            {
                return false;
            }
            if(csocket.Connected==true)
            {
                return true;
            }
            if(m_bSelfConnected==false)
            {
                return false;
            }
            
            bool returnFlag = IsSocketConnected();

            DebugLog.Info("******************************************************run socket heeeeeee"+returnFlag);

            return returnFlag;
        }

        public void connect(GlobalTaskQueue.DelegateTask cb = null)
        {
            // A null cb keeps the callback already stored, which is how the retries reuse it.
            if (null != cb)
                callback = cb;
            rebuildSocekt();
            // Resets the heartbeat time, the connected flag and BaseRecvData before every attempt.
            HeartBeatPackage.lastHeartBeatTime = 0;
            m_bSelfConnected = false;
            BaseRecvData.Clear();
            DebugLog.Info("connectting...  " + csocket.Connected);
            if (csocket.Connected)
            {
                DebugLog.Info("socket connected, return ");
                return;
            }
            try
            {
                IPAddress ip = null;
                if (Define.loginType == "ip")
                    ip = IPAddress.Parse(ServerIP);
                else
                    ip = DoGetHostAddresses(HostName);
                ServerInfo = new IPEndPoint(ip, iPort);
                csocket.BeginConnect(ServerInfo, new AsyncCallback(ConnectCallback), this);
            }
            catch (Exception e)
            {
                // An error from resolving the address or from BeginConnect is only logged here; no
                // retry follows and the callback is not queued.
                DebugLog.Info("connect Exp: " + e.ToString());
            }
        }

        public void ConnectCallback(IAsyncResult AR)
        {
            try
            {
                // Runs on a thread-pool thread chosen by the asynchronous socket API, so UI work
                // from here goes through GlobalTaskQueue.AddTask.
                GlobalSocket s = (GlobalSocket)AR.AsyncState;
                s.m_bSelfConnected=true;
                DebugLog.Info("m_bSelfConnected  set 2"+m_bSelfConnected);
                s.csocket.EndConnect(AR);
                DebugLog.Info("connect ok");

                // Resets the read count, so an error before the first data counts as a
                // connect-stage failure in ReceiveCallback.
                recvBuffTime = 0;
                s.csocket.BeginReceive(s.receiveBuffer, 0, MAX_BUFFER_LENGTH, 0, new AsyncCallback(ReceiveCallback), s);
                //续接上之前的包数据开始处理
                RecvPool.process();
                GlobalTaskQueue.AddTask(callback);
                return;
            }
            catch (SocketException e)
            {
                string errMsg = null;
                // Three known error codes get their own log text; any other code is logged as
                // Disconnected.
                if (e.NativeErrorCode.Equals(10060))
                {
                    errMsg = string.Format("{0} 无法连接: error code {1}!", string.Empty, e.NativeErrorCode);
                }
                else if (e.NativeErrorCode.Equals(10061))
                {
                    errMsg = string.Format("{0} 主动拒绝正在重连: error code {1}!", string.Empty, e.NativeErrorCode);
                }
                else if (e.NativeErrorCode.Equals(10053))
                {
                    errMsg = string.Format("{0} 主动断开连接: error code {1}! ", string.Empty, e.NativeErrorCode);
                }
                else
                {
                    errMsg = string.Format("Disconnected: error code {0}!", e.NativeErrorCode);
                }
                YLog.Error(errMsg);
            }
            //如果没有首次连接成功就继续重连
            if (connectTimes < 5)
            {
                connect(callback);
                connectTimes++;
            }
            else
            {
                // Once the retries are used up, the network toast is queued only when
                // needReconnect is set; otherwise the failure is just logged.
                if (OfflineTips.needReconnect)       //这条件表示不是正常登出游戏的情况
                {
                    GlobalTaskQueue.AddTask(() =>
                    {
                        Common.View.MessageToast.Show("连接失败，请检查网络", Common.View.MessageToast.speed.normal);
                    });
                }
            }
        }

        public void ReceiveCallback(IAsyncResult AR)
        {
            GlobalSocket socket = (GlobalSocket)AR.AsyncState;
            SocketError err = SocketError.Success;
            int REnd = 1;
            try
            {
                REnd = socket.csocket.EndReceive(AR, out err);
                // EndReceive returns 0 when the server has closed its side of the connection.
                if (REnd == 0)
                {
                    DebugLog.Error("REnd=0");
                    SOLMEREN.Lib.YLog.Error(new object[]{" isZhuDongClose "+ isZhuDongClose });
                    if (isZhuDongClose == false)
                    {
                        //断线了，设置statuc状态
                        OfflineTips.needReconnect = true;
                        OnSocketClose();
                    }
                    return;
                }
            }
            catch (Exception e)
            {
                DebugLog.Error("@#@#@#!#@ REnd:" + REnd);
                DebugLog.Error(" e "+e.ToString());
                // An error before any data arrived, while retries remain, starts a new connect
                // instead of closing.
                if (recvBuffTime == 0 && isZhuDongClose == false)
                {
                    if (connectTimes < 5)
                    {
                        OfflineTips.needReconnect = true;
                        connect(callback);
                        connectTimes++;
                        return;
                    }
                }
                if (isZhuDongClose == false)
                {
                    //断线了，设置statuc状态
                    OfflineTips.needReconnect = true;
                    OnSocketClose();
                }
                return;
            }
            // Only reached after a read with data, which stops later errors from counting as
            // connect-stage failures.
            recvBuffTime++;

            RecvPool.push(socket.receiveBuffer, REnd);

            // Re-arming the receive after each chunk keeps the loop going; every exit above ends
            // it.
            socket.csocket.BeginReceive(socket.receiveBuffer, 0, MAX_BUFFER_LENGTH, 0,
                new AsyncCallback(ReceiveCallback), socket);

        }

        /// <summary>
        /// Static, so it closes whatever instance is current. If _instance is already null,
        /// GetInstance(false) builds a new one first, and that one is closed at once.
        /// </summary>
        public static void OnSocketClose()
        {
            if (isNormalPlaying)
            {
                HeartBeatPackage.lastHeartBeatTime = 0;
                GlobalTaskQueue.AddTask(NetworkException.OnNetworkClose);
            }
            GlobalSocket.GetInstance(false).close();
        }

        /// <summary>
        /// An empty body gives a 32-byte packet that holds only the head. The result of sendMessage
        /// is ignored, so the log line appears even when nothing was sent.
        /// </summary>
        public void sendCmd(uint cmd)
        {
            NetPackage package = new NetPackage(cmd, new byte[] { });
            sendMessage(package);
            DebugLog.Info("发送命令码 : " + cmd);
        }

        /// <summary>
        /// 兼容旧的数据格式
        /// </summary>
        public void sendCmd(uint cmd, uint secCmd)
        {
            NetPackage package = new NetPackage(cmd, secCmd, new byte[] { });
            sendMessage(package);
            DebugLog.Info("发送命令码 : " + cmd + "   " + secCmd);
        }

        /// <summary>
        /// Returns false without sending when the connection check fails. Exceptions from Send are
        /// not caught here.
        /// </summary>
        public bool sendMessage(NetPackage netPack)
        {
            byte[] bMsg = netPack.GetBytes();

            if (isSocketConnect()==true)
            {
                csocket.Send(bMsg);
                return true;
            }
            return false;
        }

        /// <summary>
        /// True means a send was tried while connected. A send that throws is logged, clears
        /// m_bSelfConnected and still returns true.
        /// </summary>
        public bool sendBytes(byte[] bytes)
        {
            if (isSocketConnect()==true)
            {
                try
                {
                    csocket.Send(bytes);
                }
                catch (Exception)
                {
                    m_bSelfConnected=false;
                    YLog.Error(new object[]{"sendBytes error!"});
                }                
                return true;
            }
            return false;
        }

        public void close()
        {
            // Set before shutdown, so the pending receive that the shutdown completes is not
            // reported as a lost connection.
            isZhuDongClose = true;
            if (isSocketConnect()==true)
            {
                try
                {
                    csocket.Shutdown(SocketShutdown.Both);
                    csocket.Disconnect(true);
                }
                catch (Exception e)
                {
                    DebugLog.Info("--------- " + e.Message);
                }
                
            }
            // Clears the shared reference even if this object is an older instance and not the
            // current one.
            ClearSocketInstance();
            m_bSelfConnected = false;
            csocket.Close();
        }
    }
}
