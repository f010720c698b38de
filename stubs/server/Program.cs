// Stand-in for the AnyChat server and the product's business server (user id 0); not the product.
// Part of stubs/: it lets the client (and the AnyChat SDK stand-in, stubs/AnyChatSDK) run on Linux
// without the real servers. It speaks the frames of stubs/AnyChatSDK/Wire.cs over TCP.
//
// Run: mono AnyChatServer.exe <port> [datafile]   (datafile defaults to data.xml beside the exe)
// Listens on 127.0.0.1:<port> only, prints one line per event on stdout (UTF-8), runs until killed.
//
// The AnyChat server part (frames, see Wire.cs):
//   Login        Text = number, Data = UTF-8 password -> LoginResult A = 201 unknown number,
//                200 wrong password, 202 already logged in on another connection, 0 ok (To = user id),
//                then the login data below and the online notice to the others. A Login on a
//                connection that is already logged in logs the old user out first.
//   Logout / the connection closing: the user leaves its room (RoomUser A=0 to the rest) and the
//                offline notice goes to the other online users.
//   EnterRoom A  -> EnterRoomResult A=0 B=room; RoomUser (From=member, A=1) for each user already
//                there to the entering client, and RoomUser (From=entering user, A=1) to each of them.
//                One room per user: entering another room leaves the old one.
//   LeaveRoom    leaves the user's current room (whatever A says).
//   TransBuffer To != 0, Text, FileStart, FileData, FileEnd, FileCancel: relayed to To with
//                From = the sender's id; dropped if To is not online.
//   Ping         echoed unchanged.
//   Anything but Login and Ping from a connection that is not logged in is ignored.
//
// The business server part: TransBuffer To == 0. The text (UTF-8, a trailing NUL stripped) is
// "cmd|name=value|..." (weltaNexHelp.AnyChatTransBufferHelp). Replies are TransBuffer frames
// From = 0 whose Data is UTF-8 GenerateCommand(...) text (no NUL). Values are strings, numbers
// as decimal text; parameters in the order shown.
//
// | cmd                          | parameters                                   | sent by -> to                               | what the server does / client handler        |
// |------------------------------|----------------------------------------------|---------------------------------------------|----------------------------------------------|
// | 1 登录, 指令=4               | 指令=4 GroupId Name                          | server -> client at login, first, one per   | GroupData                                    |
// |                              |                                              | group (the lists show users with their group)|                                             |
// | 1 登录, 指令=1               | 指令=1 UserID Name GroupId ImgId Identity    | server -> client: at login, after the       | UserInfoLogin                                |
// |                              | OnlineStatus=1                               | groups the user's own data, then (after the |                                              |
// |                              |                                              | meetings) one per other online user; and to |                                              |
// |                              |                                              | every other online user when someone logs in|                                              |
// | 1 登录, 指令=3               | 指令=3 UserID Name GroupId ImgId Identity    | server -> client at login, after the other  | FriendData                                   |
// |                              | OnlineStatus (1 online, 0 offline)           | online users, one per friend of the user    |                                              |
// |                              |                                              | (data.xml: user friends="id id ...")        |                                              |
// | 1 登录, 指令=2               | 指令=2 MeetingId Name Theme Type VideoCount  | server -> client at login, one per meeting; | MeetingData                                  |
// |                              | SpeakMode StartTime                          | to the other online users when a meeting is |                                              |
// |                              |                                              | created                                     |                                              |
// | 11 多人选项消息, 状态=1      | 状态=1                                       | server -> client after the login data; and  | DataFinish                                   |
// |                              |                                              | to the other online users after a new       |                                              |
// |                              |                                              | meeting's 指令=2                            |                                              |
// | 2 退出, 指令=1, 操作类型=0   | 指令=1 操作类型=0 UserID                     | server -> every other online user when a    | UserInfoLoginOut                             |
// |                              |                                              | user logs out or disconnects                |                                              |
// | 5 被呼叫                     | sendFromId sendToId                          | client -> 0 (Call)                          | if sendToId is online and not the caller:    |
// |                              |                                              |                                             | forward 5 sendFromId sendToId to sendToId    |
// |                              |                                              |                                             | (-> PassiveCall) and reply 11 状态=2         |
// |                              |                                              |                                             | sendToId to the caller (-> CallIssuccess);   |
// |                              |                                              |                                             | otherwise reply 4 sendFromId sendToId 状态=1 |
// |                              |                                              |                                             | to the caller (-> ReCall: not reachable)     |
// | 6 呼叫反馈消息               | sendFromId(caller) sendToId(callee) 状态     | client (callee) -> 0 (AcceptCall 状态=1 /   | 状态=1: new room number n (a counter from 1),|
// |                              |                                              | RejectCall 状态=0)                          | send 6 房间号=n sendFromId sendToId to both  |
// |                              |                                              |                                             | users (-> EnterRoom); 状态=0: send 4         |
// |                              |                                              |                                             | sendFromId sendToId 状态=0 to the caller     |
// |                              |                                              |                                             | (-> ReCall: refused)                         |
// | 3 (hang-up)                  | sendFromId sendToId transStepNum=0           | client -> 0 (CloseSession)                  | send 2 指令=3 操作类型=0 UserID=sendFromId   |
// |                              |                                              |                                             | to sendToId (-> BusinessIsClose)             |
// | 10 创建预约会议消息          | UserID Type Name Theme VideoCount SpeakMode  | client -> 0                                 | add the meeting in memory, id = max id + 1;  |
// |                              | Password StartTime                           |                                             | reply 10 状态=1 MeetingId Name Theme Type    |
// |                              |                                              |                                             | VideoCount SpeakMode StartTime to the sender |
// |                              |                                              |                                             | (-> ReplyCreateMeeting); send 1 指令=2 with  |
// |                              |                                              |                                             | that meeting, then 11 状态=1, to the other   |
// |                              |                                              |                                             | online users (-> MeetingData, DataFinish).   |
// |                              |                                              |                                             | Missing or empty Name: reply 10 状态=0.      |
// | 8 发送文件消息               | UserID UID Guid Taskid FileName              | client -> client, relayed                   | ReceiveFiles                                 |
// | 9 文件传输进度反馈消息       | Type Guid Taskid                             | client -> client, relayed                   | FileTransRet / FileTransStart                |
// | anything else to 0           |                                              |                                             | printed and ignored                          |
//
// Missing numeric values of a new meeting (Type, VideoCount, SpeakMode) are stored as "0".
//
// stdout, one line per event:
//   LOAD <datafile> users=<n> groups=<n> meetings=<n>
//   LISTEN 127.0.0.1:<port>
//   CONNECT <endpoint> / CLOSE <endpoint> [<user id>]
//   LOGIN <id> <name> / LOGIN-REFUSED <number> <code> / LOGOUT <id>
//   ROOM <id> enter <room> / ROOM <id> leave <room>
//   MEETING <meeting id> <name> by <user id>
//   CMD <from>->0 <cmd> name=value ...        a command for the business server
//   SEND 0-><to> <cmd> name=value ...          a command the business server sends
//   RELAY <kind> <from>-><to> [...]            a relayed frame; DROP <kind> <from>-><to> if To is offline
//   PING <id> <token> / IGNORED ... / ERROR ...
// (line breaks inside a logged value are printed as \n)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using AnyChatStub;
using weltaNexHelp;
using P = weltaNexHelp.AnyChatTransBufferHelp.ParamEnum;

namespace AnyChatServerStub
{
    internal static class Program
    {
        private static readonly StreamWriter Out =
            new StreamWriter(Console.OpenStandardOutput(), new UTF8Encoding(false)) { AutoFlush = true };
        private static readonly object OutLock = new object();

        // Shared state, all guarded by Gate.
        private static readonly object Gate = new object();
        private static DataSet data;
        private static readonly Dictionary<int, Connection> online = new Dictionary<int, Connection>();
        private static int nextRoom = 1;

        private static int Main(string[] args)
        {
            int port;
            if (args.Length < 1 || args.Length > 2 || !int.TryParse(args[0], out port) || port <= 0 || port > 65535)
            {
                Console.Error.WriteLine("usage: mono AnyChatServer.exe <port> [datafile]");
                return 2;
            }
            string path = args.Length > 1
                ? args[1]
                : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.xml");
            try
            {
                data = DataSet.Load(path);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("cannot read " + path + ": " + ex.Message);
                return 1;
            }
            Log("LOAD " + path + " users=" + data.Users.Count + " groups=" + data.Groups.Count + " meetings=" + data.Meetings.Count);

            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            try
            {
                listener.Start();
            }
            catch (SocketException ex)
            {
                Console.Error.WriteLine("cannot listen on 127.0.0.1:" + port + ": " + ex.Message);
                return 1;
            }
            Log("LISTEN 127.0.0.1:" + port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                Thread t = new Thread(Serve) { IsBackground = true };
                t.Start(client);
            }
        }

        private static void Log(string line)
        {
            line = line.Replace("\r\n", "\\n").Replace("\n", "\\n").Replace("\r", "\\n");
            lock (OutLock)
                Out.WriteLine(line);
        }

        // ---- the AnyChat server part ----

        private static void Serve(object state)
        {
            Connection conn;
            try
            {
                conn = new Connection((TcpClient)state);
            }
            catch (Exception ex)
            {
                Log("ERROR accept: " + ex.Message);
                return;
            }
            Log("CONNECT " + conn.Endpoint);
            try
            {
                Frame f;
                while ((f = Frame.Read(conn.Stream)) != null)
                {
                    try
                    {
                        Handle(conn, f);
                    }
                    catch (Exception ex)
                    {
                        Log("ERROR " + f.Kind + " from " + conn.Endpoint + ": " + ex.GetType().Name + ": " + ex.Message);
                    }
                }
            }
            catch (Exception)
            {
                // reset, closed by the writer, or a malformed frame: treated as the connection closing
            }
            lock (Gate)
            {
                Log("CLOSE " + conn.Endpoint + (conn.User != null ? " " + conn.User.Id : ""));
                if (conn.User != null)
                    LogoutLocked(conn);
                conn.Finish();
            }
        }

        private static void Handle(Connection conn, Frame f)
        {
            lock (Gate)
            {
                if (f.Kind == FrameKind.Login)
                {
                    LoginLocked(conn, f);
                    return;
                }
                if (f.Kind == FrameKind.Ping)
                {
                    Log("PING " + conn.UserId + " " + f.A);
                    conn.Send(f);
                    return;
                }
                if (conn.User == null)
                {
                    Log("IGNORED " + f.Kind + " " + conn.Endpoint + " (not logged in)");
                    return;
                }
                switch (f.Kind)
                {
                    case FrameKind.Logout:
                        LogoutLocked(conn);
                        break;
                    case FrameKind.EnterRoom:
                        EnterRoomLocked(conn, f.A);
                        break;
                    case FrameKind.LeaveRoom:
                        LeaveRoomLocked(conn);
                        break;
                    case FrameKind.TransBuffer:
                        if (f.To == 0)
                            BusinessLocked(conn, f);
                        else
                            RelayLocked(conn, f);
                        break;
                    case FrameKind.Text:
                    case FrameKind.FileStart:
                    case FrameKind.FileData:
                    case FrameKind.FileEnd:
                    case FrameKind.FileCancel:
                        RelayLocked(conn, f);
                        break;
                    default:
                        Log("IGNORED " + f.Kind + " " + conn.Endpoint);
                        break;
                }
            }
        }

        private static void LoginLocked(Connection conn, Frame f)
        {
            string number = f.Text ?? "";
            string password = Encoding.UTF8.GetString(f.Data ?? new byte[0]).TrimEnd('\0');
            if (conn.User != null)
                LogoutLocked(conn);

            UserRecord u = data.Users.FirstOrDefault(x => x.Number == number);
            int code = 0;
            Connection other;
            if (u == null)
                code = 201;
            else if (u.Password != password)
                code = 200;
            else if (online.TryGetValue(u.Id, out other) && other != conn)
                code = 202;
            if (code != 0)
            {
                Log("LOGIN-REFUSED " + number + " " + code);
                conn.Send(new Frame(FrameKind.LoginResult) { A = code });
                return;
            }

            List<Connection> others = online.Values.ToList();
            conn.User = u;
            conn.Room = null;
            online[u.Id] = conn;
            Log("LOGIN " + u.Id + " " + u.Name);
            conn.Send(new Frame(FrameKind.LoginResult) { A = 0, To = u.Id });

            foreach (GroupRecord g in data.Groups)
                SendCmd(conn, 1, Param(P.指令, "4"), Param(P.GroupId, g.Id), Param(P.Name, g.Name));
            SendCmd(conn, 1, UserParams(u));
            foreach (MeetingRecord m in data.Meetings)
                SendCmd(conn, 1, MeetingParams(m));
            foreach (Connection o in others)
                SendCmd(conn, 1, UserParams(o.User));
            foreach (UserRecord friend in data.Users.Where(x => u.Friends.Contains(x.Id.ToString())))
                SendCmd(conn, 1, UserParams(friend, "3", online.ContainsKey(friend.Id) ? "1" : "0"));
            SendCmd(conn, 11, Param(P.状态, "1"));

            foreach (Connection o in others)
                SendCmd(o, 1, UserParams(u));
        }

        private static void LogoutLocked(Connection conn)
        {
            UserRecord u = conn.User;
            LeaveRoomLocked(conn);
            online.Remove(u.Id);
            conn.User = null;
            Log("LOGOUT " + u.Id);
            foreach (Connection o in online.Values.ToList())
                SendCmd(o, 2, Param(P.指令, "1"), Param(P.操作类型, "0"), Param(P.UserID, u.Id.ToString()));
        }

        private static void EnterRoomLocked(Connection conn, int room)
        {
            int me = conn.User.Id;
            bool again = conn.Room == room;
            if (conn.Room != null && !again)
                LeaveRoomLocked(conn);
            conn.Room = room;
            Log("ROOM " + me + " enter " + room);
            conn.Send(new Frame(FrameKind.EnterRoomResult) { A = 0, B = room });
            foreach (Connection m in online.Values.Where(c => c != conn && c.Room == room).ToList())
            {
                conn.Send(new Frame(FrameKind.RoomUser) { From = m.User.Id, A = 1, B = room });
                if (!again)
                    m.Send(new Frame(FrameKind.RoomUser) { From = me, A = 1, B = room });
            }
        }

        private static void LeaveRoomLocked(Connection conn)
        {
            if (conn.Room == null)
                return;
            int room = conn.Room.Value;
            conn.Room = null;
            Log("ROOM " + conn.User.Id + " leave " + room);
            foreach (Connection m in online.Values.Where(c => c != conn && c.Room == room).ToList())
                m.Send(new Frame(FrameKind.RoomUser) { From = conn.User.Id, A = 0, B = room });
        }

        private static void RelayLocked(Connection conn, Frame f)
        {
            Connection target;
            string what = f.Kind + " " + conn.User.Id + "->" + f.To;
            if (!online.TryGetValue(f.To, out target))
            {
                Log("DROP " + what);
                return;
            }
            f.From = conn.User.Id;
            switch (f.Kind)
            {
                case FrameKind.TransBuffer:
                    Log("RELAY " + what + " " + Describe(DecodeText(f.Data)));
                    break;
                case FrameKind.Text:
                    Log("RELAY " + what + " secret=" + f.A + " chars=" + (f.Text ?? "").Length);
                    break;
                case FrameKind.FileStart:
                    Log("RELAY " + what + " task=" + f.A + " length=" + f.B + " " + f.Text);
                    break;
                case FrameKind.FileData:
                    Log("RELAY " + what + " task=" + f.A + " bytes=" + f.Data.Length);
                    break;
                default:
                    Log("RELAY " + what + " task=" + f.A);
                    break;
            }
            target.Send(f);
        }

        // ---- the business server part (TransBuffer to user 0) ----

        private static void BusinessLocked(Connection conn, Frame f)
        {
            string text = DecodeText(f.Data);
            int cmd;
            List<ParamInfo> ps;
            try
            {
                cmd = Convert.ToInt32(AnyChatTransBufferHelp.ResolveCommand(text));
                ps = AnyChatTransBufferHelp.ResolveCommand(cmd, text);
            }
            catch (Exception)
            {
                Log("CMD " + conn.User.Id + "->0 ? " + text + " (not a command, ignored)");
                return;
            }
            Log("CMD " + conn.User.Id + "->0 " + Describe(text));
            switch (cmd)
            {
                case 5:
                    Call(conn, ps);
                    break;
                case 6:
                    CallAnswer(ps);
                    break;
                case 3:
                    HangUp(ps);
                    break;
                case 10:
                    CreateMeeting(conn, ps);
                    break;
                default:
                    Log("IGNORED command " + cmd);
                    break;
            }
        }

        /// <summary>5 被呼叫 sendFromId sendToId from the caller.</summary>
        private static void Call(Connection caller, List<ParamInfo> ps)
        {
            string from = Get(ps, P.sendFromId) ?? caller.User.Id.ToString();
            string to = Get(ps, P.sendToId) ?? "";
            Connection callee = Online(to);
            if (callee != null && callee != caller)
            {
                SendCmd(callee, 5, Param(P.sendFromId, from), Param(P.sendToId, to));
                SendCmd(caller, 11, Param(P.状态, "2"), Param(P.sendToId, to));
            }
            else
            {
                SendCmd(caller, 4, Param(P.sendFromId, from), Param(P.sendToId, to), Param(P.状态, "1"));
            }
        }

        /// <summary>6 呼叫反馈消息 sendFromId(caller) sendToId(callee) 状态 from the callee.</summary>
        private static void CallAnswer(List<ParamInfo> ps)
        {
            string from = Get(ps, P.sendFromId) ?? "";
            string to = Get(ps, P.sendToId) ?? "";
            string state = Get(ps, P.状态);
            Connection caller = Online(from);
            Connection callee = Online(to);
            if (state == "1")
            {
                string room = (nextRoom++).ToString();
                ParamInfo[] reply = { Param(P.房间号, room), Param(P.sendFromId, from), Param(P.sendToId, to) };
                if (caller != null)
                    SendCmd(caller, 6, reply);
                if (callee != null && callee != caller)
                    SendCmd(callee, 6, reply);
            }
            else if (state == "0")
            {
                if (caller != null)
                    SendCmd(caller, 4, Param(P.sendFromId, from), Param(P.sendToId, to), Param(P.状态, "0"));
            }
            else
            {
                Log("IGNORED command 6 with 状态=" + (state ?? "(none)"));
            }
        }

        /// <summary>3 (hang-up) sendFromId sendToId transStepNum.</summary>
        private static void HangUp(List<ParamInfo> ps)
        {
            string from = Get(ps, P.sendFromId) ?? "";
            Connection other = Online(Get(ps, P.sendToId));
            if (other != null)
                SendCmd(other, 2, Param(P.指令, "3"), Param(P.操作类型, "0"), Param(P.UserID, from));
            else
                Log("DROP hang-up to " + (Get(ps, P.sendToId) ?? "(none)") + " (not online)");
        }

        /// <summary>10 创建预约会议消息 UserID Type Name Theme VideoCount SpeakMode Password StartTime.</summary>
        private static void CreateMeeting(Connection conn, List<ParamInfo> ps)
        {
            string name = Get(ps, P.Name);
            if (string.IsNullOrEmpty(name))
            {
                SendCmd(conn, 10, Param(P.状态, "0"));
                return;
            }
            MeetingRecord m = new MeetingRecord
            {
                Id = data.Meetings.Count == 0 ? 1 : data.Meetings.Max(x => x.Id) + 1,
                Name = name,
                Theme = Get(ps, P.Theme) ?? "",
                Type = NumberOrZero(Get(ps, P.Type)),
                VideoCount = NumberOrZero(Get(ps, P.VideoCount)),
                SpeakMode = NumberOrZero(Get(ps, P.SpeakMode)),
                Password = Get(ps, P.Password) ?? "",
                StartTime = Get(ps, P.StartTime) ?? "",
            };
            data.Meetings.Add(m);
            Log("MEETING " + m.Id + " " + m.Name + " by " + conn.User.Id);
            SendCmd(conn, 10, Param(P.状态, "1"), Param(P.MeetingId, m.Id.ToString()), Param(P.Name, m.Name),
                Param(P.Theme, m.Theme), Param(P.Type, m.Type), Param(P.VideoCount, m.VideoCount),
                Param(P.SpeakMode, m.SpeakMode), Param(P.StartTime, m.StartTime));
            foreach (Connection o in online.Values.Where(c => c != conn).ToList())
            {
                SendCmd(o, 1, MeetingParams(m));
                SendCmd(o, 11, Param(P.状态, "1"));
            }
        }

        // ---- helpers ----

        private static ParamInfo[] UserParams(UserRecord u, string order = "1", string status = "1")
        {
            return new[]
            {
                Param(P.指令, order), Param(P.UserID, u.Id.ToString()), Param(P.Name, u.Name),
                Param(P.GroupId, u.Group), Param(P.ImgId, u.Img), Param(P.Identity, u.Identity),
                Param(P.OnlineStatus, status),
            };
        }

        private static ParamInfo[] MeetingParams(MeetingRecord m)
        {
            return new[]
            {
                Param(P.指令, "2"), Param(P.MeetingId, m.Id.ToString()), Param(P.Name, m.Name),
                Param(P.Theme, m.Theme), Param(P.Type, m.Type), Param(P.VideoCount, m.VideoCount),
                Param(P.SpeakMode, m.SpeakMode), Param(P.StartTime, m.StartTime),
            };
        }

        private static ParamInfo Param(P name, string value)
        {
            return new ParamInfo(name.ToString(), value ?? "");
        }

        private static string Get(List<ParamInfo> ps, P name)
        {
            ParamInfo p = AnyChatTransBufferHelp.GetParamInfoByParams(ps, name.ToString());
            return p == null ? null : p.Value;
        }

        private static string NumberOrZero(string s)
        {
            int v;
            return int.TryParse(s, out v) ? v.ToString() : "0";
        }

        /// <summary>The connection of an online user given as decimal text, or null.</summary>
        private static Connection Online(string id)
        {
            int n;
            Connection c;
            if (id != null && int.TryParse(id, out n) && n != 0 && online.TryGetValue(n, out c))
                return c;
            return null;
        }

        private static void SendCmd(Connection to, int cmd, params ParamInfo[] ps)
        {
            string text = AnyChatTransBufferHelp.GenerateCommand(cmd, ps);
            Log("SEND 0->" + to.UserId + " " + Describe(text));
            to.Send(new Frame(FrameKind.TransBuffer) { From = 0, To = to.UserId, Data = Encoding.UTF8.GetBytes(text) });
        }

        private static string DecodeText(byte[] data)
        {
            return Encoding.UTF8.GetString(data ?? new byte[0]).TrimEnd('\0');
        }

        /// <summary>"cmd name=value ..." with names and values decoded, for the log.</summary>
        private static string Describe(string text)
        {
            try
            {
                string head = AnyChatTransBufferHelp.ResolveCommand(text);
                int cmd;
                if (!int.TryParse(head, out cmd))
                    return text;
                StringBuilder sb = new StringBuilder(head);
                foreach (ParamInfo p in AnyChatTransBufferHelp.ResolveCommand(cmd, text))
                    sb.Append(' ').Append(p.Name).Append('=').Append(p.Value);
                return sb.ToString();
            }
            catch (Exception)
            {
                return text;
            }
        }
    }
}
