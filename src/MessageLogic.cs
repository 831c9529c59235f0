/*
 * Talks TCP with the game server. Login_server_sp stores the credentials and Connect opens a
 * socket. A background thread connects, feeds received bytes into recvQueue and posts connect,
 * fail and close events, all under netLock. Each frame, Update on the main thread first decodes
 * every complete packet through TakeMessage and DecodeMsg, then handles the network events. Login
 * takes two steps: on connect SendLogin sends 1_1, and a successful 1_1 reply triggers 1_2. A
 * successful 1_2 fills Desk.Players[0], sets m_LoginState to 3 and saves the account list.
 * Decoders read fields in wire order, update the static Desk and Room state, and raise the
 * matching static event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;

/// <summary>
/// 与游戏服务器的通信: 连接、登录, 收包解包后在主线程的 Update 中派发事件, 以及各个发包.
/// 包 X_Y 的包体按 SendMsg_X_Y 的参数或 event_DecodeMsg_X_Y 的参数顺序读写, 字符串为 int32 长度 + UTF-8.
/// </summary>
public class MessageLogic : MonoBehaviour
{
    // src 中未给出编号的包, 在此选定, 服务端沿用
    public const ushort CMD_LOGIN = 1;
    /// <summary>
    /// 大厅登录 1_1: 上行 ver, userid, pwdMd5, nick, sp, gameid, (byte)iskick; 下行 ret, desc, uid, nick, sp, 服务器时间
    /// </summary>
    public const ushort SCMD_HALL_LOGIN = 1;
    /// <summary>
    /// 游戏登录 1_2: 上行 ver, uid; 下行 ret, 成功时为玩家数据(见 ReadPlayer)
    /// </summary>
    public const ushort SCMD_GAME_LOGIN = 2;
    /// <summary>
    /// 2_12 牌桌状态: state
    /// </summary>
    public const ushort SCMD_GAME_STATE = 12;
    /// <summary>
    /// 2_13 桌子, 坐下时: type, 包房的密码(普通桌为 0), 房主 uid, 底金, desc
    /// </summary>
    public const ushort SCMD_DESK = 13;
    /// <summary>
    /// 2_70 购买商品: 上行 商品 Itemid, 数量; 下行 ret(1 成功), Itemid, 数量, 货币类型, 花费, desc
    /// </summary>
    public const ushort SCMD_BUY = 70;
    /// <summary>
    /// 2_71 下行的物品, 登录后和每次变化后: 持有的物品(见 ReadItems), 收到的礼物(同)
    /// </summary>
    public const ushort SCMD_ITEMS = 71;
    /// <summary>
    /// 2_75 下行的任务状态, 登录后: 个数 n, n 个 (任务编号, 状态), 写入 Desk.Players[0].Task
    /// </summary>
    public const ushort SCMD_TASKS = 75;
    /// <summary>
    /// 2_72 下行的喇叭, 发给每个在线的玩家: 发送者昵称, 内容
    /// </summary>
    public const ushort SCMD_LABA = 72;
    /// <summary>
    /// 2_73 下行的道具效果, 发给使用者和目标: 物品 id, 使用者座位号, 目标座位号, 目标魅力的变化
    /// </summary>
    public const ushort SCMD_ITEM_EFF = 73;
    /// <summary>
    /// 3_10 下行的聊天: type, type2, 座位号, frmId, msg
    /// </summary>
    public const ushort SCMD_CHAT = 10;
    /// <summary>
    /// 2_40 充值到账: cointype, (long)coinval
    /// </summary>
    public const ushort SCMD_INPUT_MONEY = 40;
    /// <summary>
    /// 3_2 同桌坐下的玩家: 玩家数据(见 ReadPlayer), 写入 Desk.Players[1]
    /// </summary>
    public const ushort SCMD_SEAT = 2;
    /// <summary>
    /// 3_3 同桌的玩家离座: (byte)座位号; 牌局中则本局作废
    /// </summary>
    public const ushort SCMD_LEAVE = 3;
    /// <summary>
    /// 3_4 加倍结果: 座位 0, 1 的倍数(int)
    /// </summary>
    public const ushort SCMD_BEI = 4;
    /// <summary>
    /// 3_5 定缺: 座位 0, 1 的缺门(byte: 2 条, 3 万, 其他 筒)
    /// </summary>
    public const ushort SCMD_QUE = 5;
    /// <summary>
    /// 3_6 接管座位后的牌局: (byte)是否在局中, 座位 0, 1 各为 (int)倍数(未定为 0), (byte)缺门(未定为 0)
    /// </summary>
    public const ushort SCMD_RESHOW = 6;
    /// <summary>
    /// 3_12 轮到自己: (byte)倒计时类型(1 对一张牌的选择, 2 出牌), (int)秒数
    /// </summary>
    public const ushort SCMD_OPER = 12;
    /// <summary>
    /// 3_13 杠: (byte)座位号, (byte)PaiOper, (byte)gangbei(低 4 位为倍数, 明杠时高 4 位为付分的座位号)
    /// </summary>
    public const ushort SCMD_GANG = 13;
    /// <summary>
    /// 3_14 算分: (byte)胡牌者座位号, 手牌 14、吃碰杠 8、补花 4 张(各为 int 张数 + 牌值), 番型((int)个数, 每个 name, (int)fan),
    /// 座位 0, 1 各为 暴牌两行(string), (byte)大飞, (long)得分, (long)算分后的金币
    /// </summary>
    public const ushort SCMD_SUANFEN = 14;

    /// <summary>
    /// 登录过的账号列表, 在 persistentDataPath 下
    /// </summary>
    public const string AccountFile = "account.json";

    /// <summary>
    /// This is the capacity of each receive queue, 64 KiB. When the queue is full, the receive
    /// thread waits and retries rather than dropping bytes.
    /// </summary>
    const int QueueSize = 64 * 1024;
    /// <summary>
    /// These are the network event codes the receive thread posts. Update handles them in posting
    /// order, after that frame's packets.
    /// </summary>
    const int NetConnected = 1;
    const int NetConnectFail = 2;
    const int NetClosed = 3;

    /// <summary>
    /// Awake sets this field. Start_SendReLogin runs its coroutine on it, and OnDestroy clears it
    /// only while it still points at the destroyed object.
    /// </summary>
    public static MessageLogic instance;
    public static AccountInfo CurAccount;
    /// <summary>
    /// This is replaced on a successful hall login. NewMsg puts its uid into every outgoing header,
    /// so packets sent earlier carry whatever uid a new MyInifo holds.
    /// </summary>
    public static MyInifo MyGameInfo = new MyInifo();
    /// <summary>
    /// Set true by game state GS_DISPATCH_FINISH and by 3_6. Cleared by 3_3, by a non-Begin 2_11
    /// with ret 1, and by OnSuanFenOver and OnClearGameInfo.
    /// </summary>
    public static bool IsInGameing = false;
    /// <summary>
    /// Sent as the last byte of the hall login, and cleared once the game login succeeds.
    /// </summary>
    public static bool IsKick = false;
    /// <summary>
    /// Server time in seconds, taken from the hall login reply. Update advances it once per elapsed
    /// second, but only while it is above zero.
    /// </summary>
    public static int Time_Server = 0;
    /// <summary>
    /// 0 未登录, 1 大厅登录中, 2 游戏登录中, 3 已登录
    /// </summary>
    public static int m_LoginState = 0;

    /// <summary>
    /// The events raised by decoders fire from Update on the main thread, after the related static
    /// state has been written.
    /// </summary>
    public static event Event_Arg event_beginCheckconfig;
    public static event Event_Arg event_FinishCheckconfig;
    public static event Event_GetUserInfo_Finish event_GetUserInfo_Finish;
    public static event Event_BeginLogin event_BeginLogin;
    public static event Event_ConnectResult event_ConnectResult;
    public static event Event_Login event_Login;
    public static event Event_LoginGame event_LoginGame;
    public static event Event_Socket_Close event_Socket_Close;
    public static event Event_KeyCode event_KeyCode;
    public static event Event_InputMoney event_InputMoney;
    public static event Event_GameState event_GameState;
    public static event Event_Desk event_Desk;
    public static event Event_Chat event_Chat;
    public static event Event_DecodeMsg_2_2 event_DecodeMsg_2_2;
    public static event Event_DecodeMsg_2_11 event_DecodeMsg_2_11;
    public static event Event_DecodeMsg_2_30 event_DecodeMsg_2_30;
    public static event Event_DecodeMsg_2_31 event_DecodeMsg_2_31;
    public static event Event_DecodeMsg_2_50 event_DecodeMsg_2_50;
    public static event Event_DecodeMsg_2_70 event_DecodeMsg_2_70;
    public static event Event_DecodeMsg_2_72 event_DecodeMsg_2_72;
    public static event Event_DecodeMsg_2_73 event_DecodeMsg_2_73;
    public static event Event_DecodeMsg_2_74 event_DecodeMsg_2_74;
    public static event Event_DecodeMsg_2_77 event_DecodeMsg_2_77;
    public static event Event_void event_DecodeMsg_2_99;
    public static event Event_DecodeMsg_3_7 event_DecodeMsg_3_7;
    public static event Event_DecodeMsg_3_8 event_DecodeMsg_3_8;
    public static event Event_DecodeMsg_3_11 event_DecodeMsg_3_11;
    public static event Event_DecodeMsg_3_3 event_DecodeMsg_3_3;
    public static event Event_DecodeMsg_3_4 event_DecodeMsg_3_4;
    public static event Event_DecodeMsg_3_5 event_DecodeMsg_3_5;
    public static event Event_DecodeMsg_3_6 event_DecodeMsg_3_6;
    public static event Event_DecodeMsg_3_12 event_DecodeMsg_3_12;
    public static event Event_DecodeMsg_3_13 event_DecodeMsg_3_13;
    public static event Event_DecodeMsg_3_14 event_DecodeMsg_3_14;

    // 收包线程写入, 主线程取出; 都在 netLock 内
    static readonly object netLock = new object();
    /// <summary>
    /// The current socket. The receive thread checks its own socket against this one, so a thread
    /// for a closed or replaced socket stops queueing bytes and its events are dropped.
    /// </summary>
    static Socket socket;
    /// <summary>
    /// CloseSocket swaps in an empty queue, so leftover bytes from an old connection are never read
    /// as the start of a new one.
    /// </summary>
    static cirularqueue recvQueue = new cirularqueue(QueueSize);
    /// <summary>
    /// Written by the receive thread and emptied by Update, always inside netLock.
    /// </summary>
    static List<int> netEvents = new List<int>();

    /// <summary>
    /// Read from AccountFile in Start, or a new empty list if none was read. It is written back
    /// after a successful game login and after a password change.
    /// </summary>
    static AccountListInfo accountList;
    /// <summary>
    /// The credentials of the last login request. SendLogin uses them once connected, and ReLogin
    /// uses them to reconnect.
    /// </summary>
    static string loginUserid = string.Empty;
    static string loginPwd = string.Empty;
    static string loginNick = string.Empty;
    static int loginSp = 0;
    /// <summary>
    /// Carries the fraction of a second between frames for advancing Time_Server.
    /// </summary>
    float timeAcc = 0f;

    /// <summary>
    /// Resets the public statics that outlive the object, so a new MessageLogic does not start with
    /// the previous one's login state.
    /// </summary>
    void Awake()
    {
        instance = this;
        CurAccount = null;
        MyGameInfo = new MyInifo();
        IsInGameing = false;
        IsKick = false;
        Time_Server = 0;
        m_LoginState = 0;
    }

    void Start()
    {
        // The config check is wrapped by the begin and finish events. GameConfig.Init must run
        // before the account list is read and before anything uses the server address.
        if (event_beginCheckconfig != null)
            event_beginCheckconfig(0, null);
        Debug.Log("MessageLogic.Start: checking the config");
        GameConfig.Init();
        accountList = Account.ReadeAccountList(AccountFile);
        if (accountList == null)
            accountList = new AccountListInfo();
        if (event_FinishCheckconfig != null)
            event_FinishCheckconfig(0, null);

        // 账号: 安卓宿主, 登录过的账号列表, 本机保存的账号
        string userid = string.Empty, pwd = string.Empty, nick = string.Empty;
        // result records which source gave the account: 1 the external host, 2 the account list, 3
        // the locally saved account, 0 none. The sources are tried in that order and the first
        // that returns true wins.
        int sp = 0, gameid = 0, result = 0;
        if (Account.GetUserInfo_FromExternal(ref userid, ref pwd, ref nick, ref sp, ref gameid))
            result = 1;
        else if (Account.GetUserInfoFromPubpath_Local(AccountFile, ref accountList, ref userid, ref pwd, ref nick, ref sp, ref gameid))
            result = 2;
        else if (Account.GetUserInfoFrom_Local(ref userid, ref pwd, ref nick, ref sp))
            result = 3;
        if (event_GetUserInfo_Finish != null)
            event_GetUserInfo_Finish(result, userid, pwd, nick, sp);

        // The client connects automatically only when some source supplied an account. Otherwise
        // nothing connects until Login_server or Login_server_sp is called.
        if (result > 0)
            Login_server_sp(userid, pwd, nick, sp);
    }

    void OnDestroy()
    {
        // A later MessageLogic may have taken over instance in its Awake; only the current one
        // closes the shared socket.
        if (instance == this)
        {
            CloseSocket();
            instance = null;
        }
    }

    void Update()
    {
        // 先取网络事件再取包: 断开事件之前收到的包都已在队列中
        int[] evs;
        Socket evSocket;
        lock (netLock)
        {
            // Copying the events and noting their socket under one lock means none the receive
            // thread posts mid-copy are lost. Anything posted later waits for the next frame.
            evs = netEvents.ToArray();
            netEvents.Clear();
            evSocket = socket;
        }

        // Drains every complete packet. The lock is held only for each take, not during DecodeMsg,
        // so handlers do not block the receive thread.
        while (true)
        {
            CDSMessageData msg;
            lock (netLock)
            {
                // This returns null when the next packet has not fully arrived. Its partial bytes
                // stay queued for a later frame.
                msg = TakeMessage(recvQueue);
            }
            if (msg == null)
                break;
            DecodeMsg(msg);
        }

        foreach (int ev in evs)
        {
            // A decoded packet or an earlier event handler may have closed or replaced the socket
            // this frame. The remaining events then belong to the old connection and are skipped.
            if (socket != evSocket)
                break;
            if (ev == NetConnected)
            {
                if (event_ConnectResult != null)
                    event_ConnectResult(true, 0);
                // As soon as the socket connects, the hall login 1_1 is sent.
                SendLogin();
            }
            else if (ev == NetConnectFail)
            {
                // The failed socket is closed before the event, so a handler may call
                // Login_server_sp again at once.
                CloseSocket();
                if (event_ConnectResult != null)
                    event_ConnectResult(false, 0);
            }
            else if (ev == NetClosed)
            {
                CloseSocket();
                // Losing the connection resets the login state to 0, and event_Socket_Close
                // receives 2.
                m_LoginState = 0;
                if (event_Socket_Close != null)
                    event_Socket_Close(2);
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape) && event_KeyCode != null)
            event_KeyCode(KeyCode.Escape);

        // 服务器时间收到后按秒前进
        if (Time_Server > 0)
        {
            timeAcc += Time.deltaTime;
            // A loop rather than a single step, so long frames are counted fully. Example: frames
            // of 0.4 s each give 0.4, 0.8, then 1.2, which is one tick with 0.2 left; a 2.5 s
            // stall adds two ticks.
            while (timeAcc >= 1f)
            {
                timeAcc -= 1f;
                Time_Server++;
            }
        }
    }

    #region 连接与收发
    static void Connect()
    {
        // Any previous connection is closed first. The new socket is published under the lock
        // before its thread starts, so PostNetEvent accepts that thread's events.
        CloseSocket();
        Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        lock (netLock)
        {
            socket = s;
        }
        Debug.Log("MessageLogic.Connect: connecting to " + GameConfig.ServerHost + ":" + GameConfig.ServerPort);
        // The blocking connect and reads run on this thread. IsBackground keeps the thread from
        // holding the process open at exit.
        Thread t = new Thread(RecvThread);
        t.IsBackground = true;
        t.Start(s);
    }

    static void CloseSocket()
    {
        Socket s;
        lock (netLock)
        {
            s = socket;
            socket = null;
            // The queue and pending events are reset in the same lock that clears socket. An old
            // receive thread checks s != socket inside the lock, so it cannot add to the fresh
            // queue.
            recvQueue = new cirularqueue(QueueSize);
            netEvents.Clear();
        }
        if (s != null)
        {
            try
            {
                // Shutdown can throw on a socket that never connected. The exception is ignored so
                // that Close still runs.
                s.Shutdown(SocketShutdown.Both);
            }
            catch (Exception)
            {
            }
            s.Close();
        }
    }

    static void PostNetEvent(Socket s, int ev)
    {
        lock (netLock)
        {
            // Events from a socket that is no longer current are discarded.
            if (s == socket)
                netEvents.Add(ev);
        }
    }

    static void RecvThread(object arg)
    {
        Socket s = (Socket)arg;
        try
        {
            // If the connect throws, NetConnectFail is posted and the thread ends without reading.
            s.Connect(GameConfig.ServerHost, GameConfig.ServerPort);
        }
        catch (Exception)
        {
            PostNetEvent(s, NetConnectFail);
            return;
        }
        PostNetEvent(s, NetConnected);

        byte[] buf = new byte[4096];
        while (true)
        {
            int n = 0;
            try
            {
                // A receive exception leaves n at 0, so it ends the loop the same way as the
                // server closing the connection.
                n = s.Receive(buf);
            }
            catch (Exception)
            {
            }
            if (n <= 0)
                break;
            int added = 0;
            // Add2Queue can take fewer bytes than offered when the queue is nearly full. The rest
            // is offered again after a 1 ms sleep, which gives Update time to drain packets.
            while (added < n)
            {
                lock (netLock)
                {
                    if (s != socket)
                        return;
                    added += recvQueue.Add2Queue(buf, added, n - added);
                }
                if (added < n)
                    Thread.Sleep(1);
            }
        }
        // Reached on an orderly close or a receive error. Update then closes the socket and raises
        // event_Socket_Close.
        PostNetEvent(s, NetClosed);
    }

    /// <summary>
    /// 从队列取出一个完整的包(包头和整个包体都已到达时), 否则返回 null. 包头错误时丢弃队列中的数据.
    /// </summary>
    public static CDSMessageData TakeMessage(cirularqueue queue)
    {
        byte[] head = new byte[CDSMessageData.MessageHeadSize];
        // Peeks the header without consuming it, so an incomplete packet leaves the queue
        // untouched.
        if (!queue.PreGetQueueDate(head, head.Length))
            return null;
        CDSMessageData msg = new CDSMessageData();
        if (!msg.byte2MessageHead(head))
        {
            // An unparseable header leaves no way to find the next packet boundary, so setting
            // front to rear drops everything buffered.
            queue.front = queue.rear;
            return null;
        }
        // Nothing is consumed until the header and the whole body are buffered. With header size H
        // and a body of 100 bytes, H + 100 bytes must be queued.
        if (queue.GetUseDateNum() < head.Length + msg.MessageSize)
            return null;
        // The header was already parsed from the peek; this read only advances past it before the
        // body is read.
        queue.GetQueueDate(head, head.Length);
        msg.MessageValue = new byte[msg.MessageSize];
        queue.GetQueueDate(msg.MessageValue, msg.MessageSize);
        return msg;
    }

    /// <summary>
    /// 包头加包体
    /// </summary>
    public static byte[] Pack(CDSMessageData msg)
    {
        // EncryptMsg runs on the message before the header is written and GetWriteSize bytes of
        // the body are copied after it.
        msg.EncryptMsg(msg);
        byte[] data = new byte[CDSMessageData.MessageHeadSize + msg.GetWriteSize()];
        msg.MessageHead2Byte(data, 0);
        Array.Copy(msg.MessageValue, 0, data, CDSMessageData.MessageHeadSize, msg.GetWriteSize());
        return data;
    }

    public static void WriteString(CDSMessageData msg, string str)
    {
        // A null string is written as length 0 with no bytes. Lengths count UTF-8 bytes, not
        // characters: "牌" is written as the int 3 followed by 3 bytes.
        byte[] buff = Encoding.UTF8.GetBytes(str == null ? string.Empty : str);
        msg.WriteDate(buff.Length);
        msg.WriteDate(buff);
    }

    public static string ReadString(CDSMessageData msg)
    {
        // The length prefix is read first, then exactly that many bytes are decoded as UTF-8.
        int len = msg.ReadInt32();
        return msg.ReadUTf8String(len);
    }

    public static CDSMessageData NewMsg(ushort cmd, ushort scmd)
    {
        CDSMessageData msg = new CDSMessageData();
        // Every outgoing header carries MyGameInfo.uid, with 0 as the last header field.
        msg.InitMessageHead(cmd, scmd, MyGameInfo.uid, 0);
        return msg;
    }

    public static void Send(CDSMessageData msg)
    {
        // With no current socket the packet is silently dropped. A failed send is logged and not
        // retried.
        Socket s = socket;
        if (s == null)
            return;
        try
        {
            s.Send(Pack(msg));
        }
        catch (Exception e)
        {
            Debug.Log("MessageLogic.Send: " + e.Message);
        }
    }
    #endregion

    #region 登录
    public static void Login_server(string userid, string pwd)
    {
        // Logs in with an empty nick and sp 0.
        Login_server_sp(userid, pwd, string.Empty, 0);
    }

    public static void Login_server_sp(string userid, string pwd, string nick, int sp)
    {
        // The credentials are stored first because the login packet is not built here. Update
        // sends it once the new socket reports NetConnected.
        loginUserid = userid;
        loginPwd = pwd;
        loginNick = nick;
        loginSp = sp;
        if (event_BeginLogin != null)
            event_BeginLogin();
        Connect();
    }

    public static void Start_SendReLogin(float delaySeconds)
    {
        // Needs a live MessageLogic in instance to run the coroutine.
        instance.StartCoroutine(instance.ReLogin(delaySeconds));
    }

    IEnumerator ReLogin(float delaySeconds)
    {
        yield return new WaitForSeconds(delaySeconds);
        // If the current socket is still connected, only the login packet is sent again. Otherwise
        // a full reconnect is made with the stored credentials.
        if (socket != null && socket.Connected)
            SendLogin();
        else
            Login_server_sp(loginUserid, loginPwd, loginNick, loginSp);
    }

    static void SendLogin()
    {
        Debug.Log("MessageLogic.SendLogin: logging in " + loginUserid);
        CDSMessageData msg = NewMsg(CMD_LOGIN, SCMD_HALL_LOGIN);
        msg.WriteDate(HallConfig.Hall_Login_Ver);
        WriteString(msg, loginUserid);
        // The password travels as MessageData.PwdMd5 of the stored plain password, never as the
        // plain text.
        WriteString(msg, MessageData.PwdMd5(loginPwd));
        WriteString(msg, loginNick);
        msg.WriteDate(loginSp);
        msg.WriteDate(GameConfig.GameId);
        // The kick flag is sent as one byte: 1 when IsKick is set, otherwise 0.
        msg.WriteDate(IsKick ? (byte)1 : (byte)0);
        Send(msg);
        // m_LoginState becomes 1 once the hall login has been sent; DecodeHallLogin moves it to 2.
        m_LoginState = 1;
    }

    /// <summary>
    /// 密码改过了: 重新登录和登录过的账号列表都用新密码
    /// </summary>
    public static void ChangeLoginPwd(string pwd)
    {
        // Both copies are updated so that a later ReLogin and the saved account list use the new
        // password.
        loginPwd = pwd;
        MyGameInfo.pwd = pwd;
        Account.SaveAccountList(AccountFile, accountList, MyGameInfo);
    }

    public void OnClearGameInfo()
    {
        // CloseSocket also clears pending events and detaches the receive thread, so no
        // event_Socket_Close follows this reset.
        CloseSocket();
        IsInGameing = false;
        Room.currRoomInfo = new CurrRoomInfo();
    }

    public static void OnSuanFenOver()
    {
        // Only the in-game flag is cleared; the room info and the connection stay as they are.
        IsInGameing = false;
    }

    /// <summary>
    /// 玩家数据: uid, nick, sp, (byte)siteid, usex, 金币 0..7 (long), vip 积分, 连续登录天数, 王胡连胜, 状态, (byte)是否重连, 上传的头像, 自带头像, 签名
    /// </summary>
    static void ReadPlayer(CDSMessageData msg, Player p)
    {
        // Fields are read strictly in the order listed above; one mismatched field shifts every
        // field after it.
        p.Uid = msg.ReadInt32();
        p.Nick = ReadString(msg);
        p.sp = msg.ReadInt32();
        p.Siteid = msg.ReadByte();
        p.Usex = msg.ReadInt32();
        p.m_Coin0 = msg.ReadInt64();
        p.m_Coin1 = msg.ReadInt64();
        p.m_Coin2 = msg.ReadInt64();
        p.m_Coin3 = msg.ReadInt64();
        p.m_Coin4 = msg.ReadInt64();
        p.m_Coin5 = msg.ReadInt64();
        p.m_Coin6 = msg.ReadInt64();
        p.m_Coin7 = msg.ReadInt64();
        p.VipLevel = msg.ReadInt32();
        p.LoginDay = msg.ReadInt32();
        p.KingHuKG = msg.ReadInt32();
        p.State = msg.ReadInt32();
        // IsReConnect is true only when the flag byte is exactly 1.
        p.IsReConnect = msg.ReadByte() == 1;
        p.Newhead = ReadString(msg);
        p.HeadImgName = ReadString(msg);
        p.Autograph = ReadString(msg);
        // Every player read here is marked Enable, unlike the placeholder Players made for empty
        // seats.
        p.Enable = true;
    }
    #endregion

    #region 发包
    /// <summary>
    /// The fields are written in parameter order; dijingBeiLv and pwd default to 0. DecodeMsg_2_11
    /// handles the reply.
    /// </summary>
    public static void SendMsg_2_11(byte oper, int roomIndex, int roomId, byte p4, byte p5, int p6, byte dijingBeiLv = 0, int pwd = 0)
    {
        CDSMessageData msg = NewMsg(2, 11);
        msg.WriteDate(oper);
        msg.WriteDate(roomIndex);
        msg.WriteDate(roomId);
        msg.WriteDate(p4);
        msg.WriteDate(p5);
        msg.WriteDate(p6);
        msg.WriteDate(dijingBeiLv);
        msg.WriteDate(pwd);
        Send(msg);
    }

    public static void SendMsg_2_30()
    {
        // 2_30 has an empty body; the 2030 reply carries oper, state and an amount.
        Send(NewMsg(2, 30));
    }

    public static void SendMsg_2_70(int itemid, int count)
    {
        // The cost is not deducted here. It comes off only when the SCMD_BUY reply reports ret 1.
        CDSMessageData msg = NewMsg(2, SCMD_BUY);
        msg.WriteDate(itemid);
        msg.WriteDate(count);
        Send(msg);
    }

    public static void SendMsg_2_74(int itemid, int num, int usetype, int targetUid, byte targetSite, string desc)
    {
        // desc is written last, as a length-prefixed string. The 2074 reply echoes the item fields
        // with a ret.
        CDSMessageData msg = NewMsg(2, 74);
        msg.WriteDate(itemid);
        msg.WriteDate(num);
        msg.WriteDate(usetype);
        msg.WriteDate(targetUid);
        msg.WriteDate(targetSite);
        WriteString(msg, desc);
        Send(msg);
    }

    /// <summary>
    /// 3_1 牌桌操作: (byte)PlayerCommState, p2(加倍时为倍数, 超时时为倒计时类型), p3
    /// </summary>
    public static void SendMsg_3_1(byte state, int p2, int p3)
    {
        // state is written as a byte, and p2 and p3 as ints.
        CDSMessageData msg = NewMsg(3, 1);
        msg.WriteDate(state);
        msg.WriteDate(p2);
        msg.WriteDate(p3);
        Send(msg);
    }

    public static void SendMsg_3_7(int type, int uid, byte site)
    {
        // The reply is decoded by DecodeMsg_3_7, which updates the matching player on the desk.
        CDSMessageData msg = NewMsg(3, 7);
        msg.WriteDate(type);
        msg.WriteDate(uid);
        msg.WriteDate(site);
        Send(msg);
    }

    public static void SendMsg_3_10(byte type, byte type2, byte range, int maskword, string str)
    {
        // The outgoing chat layout (range, maskword) differs from the incoming 3_10, which carries
        // a seat and frmId instead.
        CDSMessageData msg = NewMsg(3, 10);
        msg.WriteDate(type);
        msg.WriteDate(type2);
        msg.WriteDate(range);
        msg.WriteDate(maskword);
        WriteString(msg, str);
        Send(msg);
    }
    #endregion

    #region 解包
    void DecodeMsg(CDSMessageData msg)
    {
        // The switch key is cmd*1000+scmd; for example 3_14 becomes 3014. This relies on every
        // scmd being below 1000.
        switch (msg.MessageCmd * 1000 + msg.MessageSCmd)
        {
            case CMD_LOGIN * 1000 + SCMD_HALL_LOGIN:
                DecodeHallLogin(msg);
                break;
            case CMD_LOGIN * 1000 + SCMD_GAME_LOGIN:
                DecodeGameLogin(msg);
                break;
            // Packets without a named constant use the literal key.
            case 2002:
                if (event_DecodeMsg_2_2 != null)
                    event_DecodeMsg_2_2();
                break;
            case 2011:
                DecodeMsg_2_11(msg);
                break;
            case 2000 + SCMD_GAME_STATE:
                {
                    int state = msg.ReadInt32();
                    // Only GS_DISPATCH_FINISH sets IsInGameing; other states leave it unchanged.
                    if (state == (int)GameState.GS_DISPATCH_FINISH)
                        IsInGameing = true;
                    if (event_GameState != null)
                        event_GameState(state);
                }
                break;
            case 2000 + SCMD_DESK:
                {
                    int type = msg.ReadInt32();
                    Desk.DeskPwd = msg.ReadInt32();
                    Desk.Owner = msg.ReadInt32();
                    Desk.Dijin = msg.ReadInt32();
                    // A desk with a password counts as a private room, DeskType 1. DeskPwd 0 gives
                    // 0.
                    Desk.DeskType = Desk.DeskPwd > 0 ? 1 : 0;
                    string desc = ReadString(msg);
                    if (event_Desk != null)
                        event_Desk(type, desc);
                }
                break;
            case 2030:
                {
                    byte oper = msg.ReadByte();
                    byte state = msg.ReadByte();
                    long val = msg.ReadInt64();
                    // 领到低保: 金币加到自己身上
                    if (oper == 1 && state == 0)
                        Desk.Players[0].UpdatePlayerCoin(0, val, 1);
                    if (event_DecodeMsg_2_30 != null)
                        event_DecodeMsg_2_30(oper, state, val);
                }
                break;
            case 2031:
                {
                    int opt = msg.ReadInt32();
                    int ret = msg.ReadInt32();
                    long coin1 = msg.ReadInt64();
                    long coin2 = msg.ReadInt64();
                    if (event_DecodeMsg_2_31 != null)
                        event_DecodeMsg_2_31(opt, ret, coin1, coin2);
                }
                break;
            case 2000 + SCMD_INPUT_MONEY:
                {
                    int cointype = msg.ReadInt32();
                    long coinval = msg.ReadInt64();
                    // The own player's coin of type cointype is raised by coinval, tagged with
                    // TaskVal.pChongZhi.
                    Desk.Players[0].UpdatePlayerCoin(cointype, coinval, (int)TaskVal.pChongZhi);
                    if (event_InputMoney != null)
                        event_InputMoney(cointype, coinval);
                }
                break;
            case 2050:
                {
                    int type = msg.ReadInt32();
                    int count = msg.ReadInt32();
                    List<MatchCoin> list = new List<MatchCoin>();
                    for (int i = 0; i < count; i++)
                    {
                        MatchCoin mc = new MatchCoin();
                        mc.coinType = msg.ReadInt32();
                        mc.coinNum = msg.ReadInt64();
                        list.Add(mc);
                    }
                    if (event_DecodeMsg_2_50 != null)
                        event_DecodeMsg_2_50(type, list);
                }
                break;
            case 2000 + SCMD_BUY:
                {
                    int ret = msg.ReadInt32();
                    int itemid = msg.ReadInt32();
                    int count = msg.ReadInt32();
                    int cointype = msg.ReadInt32();
                    // The cost arrives as an int32 and is negated for the deduction: a cost of 500
                    // becomes UpdatePlayerCoin(cointype, -500, pBuyItem).
                    int coinval = msg.ReadInt32();
                    string desc = ReadString(msg);
                    // 买到了: 花费从自己身上扣除
                    if (ret == 1)
                        Desk.Players[0].UpdatePlayerCoin(cointype, -coinval, (int)TaskVal.pBuyItem);
                    if (event_DecodeMsg_2_70 != null)
                        event_DecodeMsg_2_70(ret, itemid, count, cointype, coinval, desc);
                }
                break;
            case 2000 + SCMD_ITEMS:
                // Both lists come from the same packet in this order, held items then received
                // gifts, and each list is replaced whole.
                ReadItems(msg, Desk.Players[0].Bag.ItemList);
                ReadItems(msg, Desk.Players[0].Bag.RevItemList);
                break;
            case 2000 + SCMD_TASKS:
                {
                    // The task states are replaced, not merged. They are cleared first, and a
                    // repeated taskid keeps its last state.
                    Desk.Players[0].Task.States.Clear();
                    int n = msg.ReadInt32();
                    for (int i = 0; i < n; i++)
                    {
                        int taskid = msg.ReadInt32();
                        Desk.Players[0].Task.States[taskid] = msg.ReadInt32();
                    }
                }
                break;
            case 2000 + SCMD_LABA:
                {
                    string nick = ReadString(msg);
                    string str = ReadString(msg);
                    if (event_DecodeMsg_2_72 != null)
                        event_DecodeMsg_2_72(nick, str);
                }
                break;
            case 2000 + SCMD_ITEM_EFF:
                {
                    int itemid = msg.ReadInt32();
                    int useSite = msg.ReadInt32();
                    int recSite = msg.ReadInt32();
                    int val = msg.ReadInt32();
                    if (event_DecodeMsg_2_73 != null)
                        event_DecodeMsg_2_73(itemid, Desk.GetPlayerIndexBySiteId((byte)useSite), Desk.GetPlayerIndexBySiteId((byte)recSite), val);
                }
                break;
            case 2074:
                {
                    int ret = msg.ReadInt32();
                    int itemid = msg.ReadInt32();
                    int num = msg.ReadInt32();
                    int usetype = msg.ReadInt32();
                    int usetarget = msg.ReadInt32();
                    string desc = ReadString(msg);
                    if (event_DecodeMsg_2_74 != null)
                        event_DecodeMsg_2_74(ret, itemid, num, usetype, usetarget, desc);
                }
                break;
            case 2077:
                {
                    int ret = msg.ReadInt32();
                    int cointype = msg.ReadInt32();
                    int coinval = msg.ReadInt32();
                    int revcointype = msg.ReadInt32();
                    long revcoinVal = msg.ReadInt64();
                    // len is read before desc and passed to the event unchanged.
                    int len = msg.ReadInt32();
                    string desc = ReadString(msg);
                    if (event_DecodeMsg_2_77 != null)
                        event_DecodeMsg_2_77(ret, cointype, coinval, revcointype, revcoinVal, len, desc);
                }
                break;
            case 2099:
                if (event_DecodeMsg_2_99 != null)
                    event_DecodeMsg_2_99();
                break;
            case 3007:
                DecodeMsg_3_7(msg);
                break;
            case 3008:
                {
                    int type = msg.ReadInt32();
                    int id = msg.ReadInt32();
                    int num = msg.ReadInt32();
                    if (event_DecodeMsg_3_8 != null)
                        event_DecodeMsg_3_8(type, id, num);
                }
                break;
            case 3000 + SCMD_CHAT:
                {
                    int type = msg.ReadInt32();
                    int type2 = msg.ReadInt32();
                    int site = msg.ReadInt32();
                    int frmId = msg.ReadInt32();
                    string str = ReadString(msg);
                    if (event_Chat != null)
                        event_Chat(type, type2, Desk.GetPlayerIndexBySiteId((byte)site), frmId, str);
                }
                break;
            case 3011:
                {
                    int type = msg.ReadInt32();
                    int uid = msg.ReadInt32();
                    int site = msg.ReadInt32();
                    byte autoplay = msg.ReadByte();
                    string nick = ReadString(msg);
                    string filename = ReadString(msg);
                    if (event_DecodeMsg_3_11 != null)
                        event_DecodeMsg_3_11(type, uid, site, autoplay, nick, filename);
                }
                break;
            case 3000 + SCMD_SEAT:
                {
                    // A new Player replaces whatever sat at index 1. PlayerIndex is set before
                    // ReadPlayer fills the rest.
                    Player p = new Player();
                    p.PlayerIndex = 1;
                    ReadPlayer(msg, p);
                    Desk.Players[1] = p;
                }
                break;
            case 3000 + SCMD_LEAVE:
                {
                    byte site = msg.ReadByte();
                    // The leaving player is replaced by an empty Player that keeps only the seat
                    // number.
                    Desk.Players[1] = new Player() { PlayerIndex = 1, Siteid = site };
                    IsInGameing = false;
                    if (event_DecodeMsg_3_3 != null)
                        event_DecodeMsg_3_3(site);
                }
                break;
            case 3000 + SCMD_BEI:
                {
                    // The server sends the values in seat order. Each one is stored at the player
                    // index that GetPlayerIndexBySiteId gives for that seat.
                    int[] bei = new int[HallConfig.DESK_MAXNUM];
                    for (byte i = 0; i < HallConfig.DESK_MAXNUM; i++)
                        bei[Desk.GetPlayerIndexBySiteId(i)] = msg.ReadInt32();
                    if (event_DecodeMsg_3_4 != null)
                        event_DecodeMsg_3_4(bei);
                }
                break;
            case 3000 + SCMD_QUE:
                {
                    byte[] que = new byte[HallConfig.DESK_MAXNUM];
                    for (byte i = 0; i < HallConfig.DESK_MAXNUM; i++)
                        que[Desk.GetPlayerIndexBySiteId(i)] = msg.ReadByte();
                    if (event_DecodeMsg_3_5 != null)
                        event_DecodeMsg_3_5(que);
                }
                break;
            case 3000 + SCMD_RESHOW:
                {
                    // The player is in a game only when the first byte is exactly 1.
                    IsInGameing = msg.ReadByte() == 1;
                    int[] bei = new int[HallConfig.DESK_MAXNUM];
                    byte[] que = new byte[HallConfig.DESK_MAXNUM];
                    for (byte i = 0; i < HallConfig.DESK_MAXNUM; i++)
                    {
                        // For each seat, an int multiplier is followed by a byte, read interleaved
                        // in that order.
                        byte idx = Desk.GetPlayerIndexBySiteId(i);
                        bei[idx] = msg.ReadInt32();
                        que[idx] = msg.ReadByte();
                    }
                    if (event_DecodeMsg_3_6 != null)
                        event_DecodeMsg_3_6(IsInGameing, bei, que);
                }
                break;
            case 3000 + SCMD_OPER:
                {
                    byte oper = msg.ReadByte();
                    int seconds = msg.ReadInt32();
                    if (event_DecodeMsg_3_12 != null)
                        event_DecodeMsg_3_12(oper, seconds);
                }
                break;
            case 3000 + SCMD_GANG:
                {
                    byte idx = Desk.GetPlayerIndexBySiteId(msg.ReadByte());
                    PaiOper oper = (PaiOper)msg.ReadByte();
                    // The raw byte is passed on. For example, 0x13 means multiplier 3, paid by
                    // seat 1 when the kong is open.
                    byte gangbei = msg.ReadByte();
                    if (event_DecodeMsg_3_13 != null)
                        event_DecodeMsg_3_13(idx, oper, gangbei);
                }
                break;
            case 3000 + SCMD_SUANFEN:
                DecodeMsg_3_14(msg);
                break;
            default:
                Debug.Log("MessageLogic.DecodeMsg: unknown message " + msg.MessageCmd + "_" + msg.MessageSCmd);
                break;
        }
    }

    void DecodeHallLogin(CDSMessageData msg)
    {
        int ret = msg.ReadInt32();
        string desc = ReadString(msg);
        // CHECKMATCH counts as a successful hall login, the same as SUCCESS.
        bool ok = ret == (int)LoginRet.SUCCESS || ret == (int)LoginRet.CHECKMATCH;
        if (ok)
        {
            // MyGameInfo is replaced only on success, taking userid and pwd from the stored
            // credentials and the rest from the packet.
            MyGameInfo = new MyInifo();
            MyGameInfo.userid = loginUserid;
            MyGameInfo.pwd = loginPwd;
            MyGameInfo.uid = msg.ReadInt32();
            MyGameInfo.nick = ReadString(msg);
            MyGameInfo.sp = msg.ReadInt32();
            Time_Server = msg.ReadInt32();
        }
        // event_Login fires on both outcomes, before the game login. Desk.Players[0] is not yet
        // filled from this login at that point.
        if (event_Login != null)
            event_Login(ret, Desk.Players[0], desc);
        if (ok)
        {
            // After a successful hall login, the game login 1_2 is sent at once with the new uid,
            // and the state moves to 2.
            CDSMessageData req = NewMsg(CMD_LOGIN, SCMD_GAME_LOGIN);
            req.WriteDate(HallConfig.Game_Login_Ver);
            req.WriteDate(MyGameInfo.uid);
            Send(req);
            m_LoginState = 2;
        }
    }

    void DecodeGameLogin(CDSMessageData msg)
    {
        int ret = msg.ReadInt32();
        // Any code other than SUCCESS leaves Players[0] and m_LoginState unchanged, but the event
        // still fires.
        if (ret == (int)LoginRet.SUCCESS)
        {
            Player p = Desk.Players[0];
            ReadPlayer(msg, p);
            // The MD5 text of the login password is kept on the player, in the form GameWWW's
            // requests take.
            p.pwdMd5 = MessageData.PwdMd5(loginPwd);
            m_LoginState = 3;
            IsKick = false;
            // The account list is saved only after both login steps succeed.
            Account.SaveAccountList(AccountFile, accountList, MyGameInfo);
            Debug.Log("MessageLogic.DecodeGameLogin: logged in, nick=" + p.Nick + ", coins=" + p.m_Coin0);
        }
        if (event_LoginGame != null)
            event_LoginGame(ret, Desk.Players[0]);
    }

    /// <summary>
    /// 2_11: ret, opt, roomIndex, (byte)座位号, desc
    /// </summary>
    void DecodeMsg_2_11(CDSMessageData msg)
    {
        // All fields are read before ret is checked, so the event receives them whether or not the
        // request succeeded.
        int ret = msg.ReadInt32();
        int opt = msg.ReadInt32();
        CurrRoomInfo info = new CurrRoomInfo();
        info.roomIndex = msg.ReadInt32();
        byte site = msg.ReadByte();
        string desc = ReadString(msg);
        if (ret == 1)
        {
            // On Begin, the own seat is recorded. Seat 0 puts the placeholder in seat 1, and seat
            // 1 puts it in seat 0.
            if (opt == (int)BeginOper.Begin)
            {
                Room.currRoomInfo = info;
                Desk.Players[0].Siteid = site;
                // 另一个座位先空着, 3_2 告知坐下的玩家
                Desk.Players[1] = new Player() { PlayerIndex = 1, Siteid = (byte)(1 - site) };
            }
            else
            {
                // With ret 1, any opt other than Begin clears the room.
                Room.currRoomInfo = new CurrRoomInfo();
                IsInGameing = false;
            }
        }
        if (event_DecodeMsg_2_11 != null)
            event_DecodeMsg_2_11(ret, opt, info, desc);
    }

    /// <summary>
    /// 3_14 算分: 各座位的金币为算分后的余额
    /// </summary>
    void DecodeMsg_3_14(CDSMessageData msg)
    {
        SuanfenRet ret = new SuanfenRet();
        ret.WinnerIndex = Desk.GetPlayerIndexBySiteId(msg.ReadByte());
        // Each group arrives as an int count followed by that many tile bytes.
        ret.hands = ReadBytes(msg);
        ret.cpg = ReadBytes(msg);
        ret.buhua = ReadBytes(msg);
        int count = msg.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            string name = ReadString(msg);
            // The name is read before the fan value, matching the wire order.
            ret.itemArr.Add(new SuanfenRet.FanItem(name, msg.ReadInt32()));
        }
        for (byte i = 0; i < HallConfig.DESK_MAXNUM; i++)
        {
            byte idx = Desk.GetPlayerIndexBySiteId(i);
            // Slot 0 of ani is left empty; the two rows go into slots 1 and 2.
            string[] ani = new string[] { string.Empty, ReadString(msg), ReadString(msg) };
            if (idx == 0)
                ret.ani0 = ani;
            else
                ret.ani1 = ani;
            ret.isdafei[idx] = msg.ReadByte() == 1;
            ret.defenlong[idx] = msg.ReadInt64();
            // The coin is overwritten with the balance after scoring, not added to it.
            Desk.Players[idx].m_Coin0 = msg.ReadInt64();
        }
        if (event_DecodeMsg_3_14 != null)
            event_DecodeMsg_3_14(ret);
    }

    static byte[] ReadBytes(CDSMessageData msg)
    {
        // The byte count comes first; a count of 0 gives an empty array.
        byte[] data = new byte[msg.ReadInt32()];
        msg.ReadDate(ref data);
        return data;
    }

    /// <summary>
    /// 3_7: ret, uid, 金币 0, 魅力 3, vip 经验 6, 魅力等级, 胜, 负, 签名, 上传的头像, 收到的礼物(见 ReadItems).
    /// 写入牌桌上的该玩家, 并通知玩家数据变化. 服务器给自己加了金币(任务, 奖励, 兑换)时也发来自己的 3_7.
    /// </summary>
    void DecodeMsg_3_7(CDSMessageData msg)
    {
        int ret = msg.ReadInt32();
        int uid = msg.ReadInt32();
        Player p = null;
        // The uid is looked up among the desk seats. If no seat matches, a detached Player is
        // filled instead; it is not placed on the desk but is still passed to PlayerChange and the
        // event.
        for (int i = 0; i < HallConfig.DESK_MAXNUM; i++)
        {
            if (Desk.Players[i].m_Uid == uid)
            {
                p = Desk.Players[i];
                break;
            }
        }
        if (p == null)
        {
            p = new Player();
            p.Uid = uid;
        }
        p.m_Coin0 = msg.ReadInt64();
        p.m_Coin3 = msg.ReadInt64();
        p.m_Coin6 = msg.ReadInt64();
        p.MeiliLevel = msg.ReadInt32();
        p.GameWinNum = msg.ReadInt32();
        p.GameLoseNum = msg.ReadInt32();
        p.Autograph = ReadString(msg);
        p.Newhead = ReadString(msg);
        // The player's received-gift list is replaced by the one in the packet.
        ReadItems(msg, p.Bag.RevItemList);
        Desk.PlayerChange(p, (int)TaskVal.pInfo);
        if (event_DecodeMsg_3_7 != null)
            event_DecodeMsg_3_7(ret, p);
    }

    /// <summary>
    /// 物品列表: 种数 n, n 个 (物品 id, 数量). 每种为一个 ItemSrc(配置行的复制)带上数量.
    /// </summary>
    static void ReadItems(CDSMessageData msg, List<ItemSrc> list)
    {
        // The list is cleared first, so afterwards it mirrors the packet exactly.
        list.Clear();
        int n = msg.ReadInt32();
        for (int i = 0; i < n; i++)
        {
            ItemSrc src = GameConfig.SrcItemList.GetSrcItemById(msg.ReadInt32());
            // A copy is made so that setting Count leaves the shared config row untouched. The
            // cached icon texture is not copied, so each copy loads its own on first use.
            ItemSrc item = new ItemSrc();
            item.Srcid = src.Srcid;
            item.SrcType = src.SrcType;
            item.SrcName = src.SrcName;
            item.SrcDesc = src.SrcDesc;
            item.ico = src.ico;
            item.Count = msg.ReadInt32();
            list.Add(item);
        }
    }
    #endregion
}
