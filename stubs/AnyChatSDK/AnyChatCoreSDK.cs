// Stand-in for the AnyChat Core SDK (a native Windows DLL), part of stubs/, not the product.
// Only the members the client calls, with the client's signatures. The network part is real: it
// talks to the server stand-in (stubs/server) over TCP at the address the program gives to
// Connect; logins, rooms, transparent-channel buffers, text messages and files really travel.
// Callbacks are raised on the UI thread (the context current when InitSDK is called), as the real
// SDK posts them to the window. Cameras, microphones, speakers and video drawing are devices: a
// fixed list of stand-in device names, the selection, options and volume remembered, speaking
// level 0, video calls recorded.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using AnyChatStub;

namespace ANYCHATAPI
{
    public class AnyChatCoreSDK
    {
        #region 通知消息与回调
        public const int WM_GV_CONNECT = 0x0400 + 201;
        public const int WM_GV_LOGINSYSTEM = 0x0400 + 202;
        public const int WM_GV_ENTERROOM = 0x0400 + 203;
        public const int WM_GV_USERATROOM = 0x0400 + 205;
        public const int WM_GV_LINKCLOSE = 0x0400 + 206;

        public enum AudioDevice
        {
            BRAC_AD_WAVEIN = 0,
            BRAC_AD_WAVEOUT = 1
        }

        public delegate void NotifyMessage_CallBack(int dwNotifyMsg, int wParam, int lParam, int userValue);
        public delegate void TransBuffer_CallBack(int userId, IntPtr buf, int len, int userValue);
        public delegate void TransFile_CallBack(int userId, string fileName, string filePath, int fileLength, int wParam, int lParam, int taskId, int userValue);
        public delegate void TextMessage_CallBack(int fromUserId, int toUserId, bool bSecret, string message, int len, int userValue);
        public delegate void VolumeChange_CallBack(AudioDevice device, int currentVolume, int userValue);

        private static NotifyMessage_CallBack notifyCallBack;
        private static TransBuffer_CallBack transBufferCallBack;
        private static TransFile_CallBack transFileCallBack;
        private static TextMessage_CallBack textCallBack;
        private static VolumeChange_CallBack volumeCallBack;
        private static int notifyValue, transBufferValue, transFileValue, textValue, volumeValue;

        public static int SetNotifyMessageCallBack(NotifyMessage_CallBack function, int userValue)
        {
            notifyCallBack = function;
            notifyValue = userValue;
            return 0;
        }

        public static int SetTransBufferCallBack(TransBuffer_CallBack function, int userValue)
        {
            transBufferCallBack = function;
            transBufferValue = userValue;
            return 0;
        }

        public static int SetTransFileCallBack(TransFile_CallBack function, int userValue)
        {
            transFileCallBack = function;
            transFileValue = userValue;
            return 0;
        }

        public static int SetTextMessageCallBack(TextMessage_CallBack function, int userValue)
        {
            textCallBack = function;
            textValue = userValue;
            return 0;
        }

        public static int SetVolumeChangeCallBack(VolumeChange_CallBack function, int userValue)
        {
            volumeCallBack = function;
            volumeValue = userValue;
            return 0;
        }
        #endregion

        #region 连接、登录、房间
        private const int ErrNotConnected = 3, ErrConnect = 100, ErrFile = 700, ErrTask = 701, ErrDevice = 800;

        private static SynchronizationContext ui;
        private static readonly object sync = new object();
        private static TcpClient client;
        private static NetworkStream stream;
        private static int selfId = -1;
        private static int roomId = -1;
        private static readonly List<int> roomUsers = new List<int>();

        public static int InitSDK(IntPtr hWnd, int flags)
        {
            // hWnd and flags are ignored here, whereas the AnyChat SDK sends its notifications to
            // the hWnd window and reads flags as its function mode. With no current context, the
            // default SynchronizationContext runs every callback on a thread-pool thread, not on
            // the UI thread.
            ui = SynchronizationContext.Current ?? new SynchronizationContext();
            return 0;
        }

        /// <summary>Connects at once; the result comes as WM_GV_CONNECT (wParam 1 ok, 0 failed).</summary>
        public static int Connect(string addr, int port)
        {
            Close();
            try
            {
                TcpClient c = new TcpClient();
                // This blocks the calling thread until the TCP connect succeeds or fails, whereas
                // the AnyChat SDK's Connect returns at once and connects in the background. Either
                // way, the caller learns the result only from the posted notification.
                c.Connect(addr, port);
                lock (sync)
                {
                    client = c;
                    stream = c.GetStream();
                }
                Thread reader = new Thread(Read);
                reader.IsBackground = true;
                reader.Start(c.GetStream());
                Notify(WM_GV_CONNECT, 1, 0);
            }
            catch (Exception)
            {
                Notify(WM_GV_CONNECT, 0, ErrConnect);
            }
            return 0;
        }

        /// <summary>The result comes as WM_GV_LOGINSYSTEM (wParam the user id, lParam the error code).</summary>
        public static int Login(string user, string password, int flags)
        {
            Frame f = new Frame(FrameKind.Login);
            f.Text = user;
            f.Data = Encoding.UTF8.GetBytes(password ?? "");
            return Send(f);
        }

        public static int EnterRoom(int roomid, string password, int flags)
        {
            // Only the room id is sent here: the password and flags never reach the server, while
            // the AnyChat SDK passes the room password with the request.
            Frame f = new Frame(FrameKind.EnterRoom);
            f.A = roomid;
            return Send(f);
        }

        /// <summary>-1 leaves the current room.</summary>
        public static int LeaveRoom(int roomid)
        {
            int room;
            lock (sync)
            {
                room = roomId;
                roomId = -1;
                roomUsers.Clear();
            }
            if (room == -1)
                return 0;
            Frame f = new Frame(FrameKind.LeaveRoom);
            f.A = room;
            return Send(f);
        }

        public static int Logout()
        {
            Send(new Frame(FrameKind.Logout));
            Close();
            return 0;
        }

        public static int Release()
        {
            Logout();
            notifyCallBack = null;
            transBufferCallBack = null;
            transFileCallBack = null;
            textCallBack = null;
            volumeCallBack = null;
            return 0;
        }

        /// <summary>The users in the current room, without the local user.</summary>
        public static int GetOnlineUser(int[] userIds, ref int num)
        {
            lock (sync)
            {
                if (userIds == null)
                {
                    num = roomUsers.Count;
                }
                else
                {
                    num = Math.Min(num, Math.Min(userIds.Length, roomUsers.Count));
                    roomUsers.CopyTo(0, userIds, 0, num);
                }
            }
            return 0;
        }

        private static void Close()
        {
            TcpClient c;
            lock (sync)
            {
                c = client;
                client = null;
                stream = null;
                selfId = -1;
                roomId = -1;
                roomUsers.Clear();
            }
            if (c != null)
                c.Close();
        }

        private static int Send(Frame f)
        {
            NetworkStream s;
            lock (sync)
                s = stream;
            if (s == null)
                return ErrNotConnected;
            try
            {
                lock (s)
                    f.Write(s);
                return 0;
            }
            catch (Exception)
            {
                return ErrNotConnected;
            }
        }

        private static void Post(Action action)
        {
            ui.Post(delegate { action(); }, null);
        }

        private static void Notify(int msg, int wParam, int lParam)
        {
            Post(delegate
            {
                if (notifyCallBack != null)
                    notifyCallBack(msg, wParam, lParam, notifyValue);
            });
        }

        private static void Read(object state)
        {
            NetworkStream s = (NetworkStream)state;
            try
            {
                Frame f;
                while ((f = Frame.Read(s)) != null)
                    Receive(f);
            }
            catch (Exception)
            {
            }
            bool lost;
            lock (sync)
                lost = stream == s;
            if (lost)
            {
                Close();
                Notify(WM_GV_LINKCLOSE, 0, 0);
            }
        }

        private static void Receive(Frame f)
        {
            switch (f.Kind)
            {
                case FrameKind.LoginResult:
                    if (f.A == 0)
                        lock (sync)
                            selfId = f.To;
                    Notify(WM_GV_LOGINSYSTEM, f.To, f.A);
                    break;
                case FrameKind.EnterRoomResult:
                    if (f.A == 0)
                        lock (sync)
                        {
                            roomId = f.B;
                            roomUsers.Clear();
                        }
                    Notify(WM_GV_ENTERROOM, f.B, f.A);
                    break;
                case FrameKind.RoomUser:
                    lock (sync)
                    {
                        if (f.B != roomId)
                            break;
                        roomUsers.Remove(f.From);
                        if (f.A == 1)
                            roomUsers.Add(f.From);
                    }
                    Notify(WM_GV_USERATROOM, f.From, f.A);
                    break;
                case FrameKind.TransBuffer:
                    Post(delegate
                    {
                        if (transBufferCallBack == null)
                            return;
                        IntPtr buf = Marshal.AllocHGlobal(f.Data.Length + 1);
                        Marshal.Copy(f.Data, 0, buf, f.Data.Length);
                        Marshal.WriteByte(buf, f.Data.Length, 0);
                        try
                        {
                            transBufferCallBack(f.From, buf, f.Data.Length, transBufferValue);
                        }
                        finally
                        {
                            Marshal.FreeHGlobal(buf);
                        }
                    });
                    break;
                case FrameKind.Text:
                    Post(delegate
                    {
                        if (textCallBack != null)
                            textCallBack(f.From, f.To, f.A == 1, f.Text, Encoding.UTF8.GetByteCount(f.Text), textValue);
                    });
                    break;
                case FrameKind.Ping:
                    lastDelay = Environment.TickCount - f.A;
                    break;
                default:
                    ReceiveFile(f);
                    break;
            }
        }
        #endregion

        #region 透明通道与文字消息
        /// <summary>To user 0 the buffer goes to the business server.</summary>
        public static int TransBuffer(int userId, byte[] buf, int len)
        {
            Frame f = new Frame(FrameKind.TransBuffer);
            f.To = userId;
            f.Data = new byte[len];
            Array.Copy(buf, f.Data, len);
            return Send(f);
        }

        public static int SendTextMessage(int userId, bool secret, string msg, int len)
        {
            Frame f = new Frame(FrameKind.Text);
            f.To = userId;
            f.A = secret ? 1 : 0;
            f.Text = msg;
            return Send(f);
        }
        #endregion

        #region 文件传输
        private class TransTask
        {
            public int Owner, Id, Peer, WParam, LParam;
            public string Name, Path;
            public long Length, Done;
            /// <summary>2 transferring, 3 finished, 4 cancelled</summary>
            public int Status = 2;
            public FileStream Output;
        }

        private static readonly Dictionary<long, TransTask> tasks = new Dictionary<long, TransTask>();
        private static int nextTaskId;

        private static long Key(int owner, int taskId)
        {
            return ((long)owner << 32) | (uint)taskId;
        }

        private static TransTask FindTask(int owner, int taskId)
        {
            TransTask t;
            lock (sync)
                tasks.TryGetValue(Key(owner, taskId), out t);
            return t;
        }

        /// <summary>The folder where received files are saved.</summary>
        private static string ReceiveFolder()
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RecvFiles");
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>Starts sending a file; the bytes go in chunks from a background thread.</summary>
        public static int TransFile(int userId, string localPathName, int wParam, int lParam, int flags, ref int taskId)
        {
            if (!File.Exists(localPathName))
                return ErrFile;
            TransTask t = new TransTask();
            lock (sync)
            {
                if (stream == null)
                    return ErrNotConnected;
                t.Owner = selfId;
                t.Id = ++nextTaskId;
                tasks[Key(t.Owner, t.Id)] = t;
            }
            t.Peer = userId;
            t.Path = localPathName;
            t.Name = Path.GetFileName(localPathName);
            t.Length = new FileInfo(localPathName).Length;
            Frame start = new Frame(FrameKind.FileStart);
            start.To = userId;
            start.A = t.Id;
            start.B = (int)t.Length;
            start.C = wParam;
            start.D = lParam;
            start.Text = t.Name;
            int ret = Send(start);
            if (ret != 0)
                return ret;
            taskId = t.Id;
            Thread sender = new Thread(SendFile);
            sender.IsBackground = true;
            sender.Start(t);
            return 0;
        }

        private static void SendFile(object state)
        {
            TransTask t = (TransTask)state;
            try
            {
                // A short pause lets the request that names the task reach the peer first; the
                // pacing between chunks keeps the progress visible.
                Thread.Sleep(200);
                using (FileStream input = File.OpenRead(t.Path))
                {
                    byte[] buf = new byte[32 * 1024];
                    int n;
                    while (t.Status == 2 && (n = input.Read(buf, 0, buf.Length)) > 0)
                    {
                        Frame data = new Frame(FrameKind.FileData);
                        data.To = t.Peer;
                        data.A = t.Id;
                        data.Data = new byte[n];
                        Array.Copy(buf, data.Data, n);
                        if (Send(data) != 0)
                            return;
                        t.Done += n;
                        Thread.Sleep(20);
                    }
                }
                if (t.Status != 2)
                    return;
                Frame end = new Frame(FrameKind.FileEnd);
                end.To = t.Peer;
                end.A = t.Id;
                Send(end);
                t.Status = 3;
            }
            catch (Exception)
            {
                t.Status = 4;
            }
        }

        private static void ReceiveFile(Frame f)
        {
            if (f.Kind == FrameKind.FileStart)
            {
                TransTask t = new TransTask();
                t.Owner = f.From;
                t.Id = f.A;
                t.Peer = f.From;
                t.Length = f.B;
                t.WParam = f.C;
                t.LParam = f.D;
                t.Name = f.Text;
                t.Path = Path.Combine(ReceiveFolder(), Guid.NewGuid().ToString("N") + ".part");
                t.Output = File.Create(t.Path);
                lock (sync)
                    tasks[Key(t.Owner, t.Id)] = t;
                return;
            }
            TransTask task = FindTask(f.Kind == FrameKind.FileCancel ? f.B : f.From, f.A);
            if (task == null || task.Status != 2)
                return;
            if (f.Kind == FrameKind.FileData)
            {
                task.Output.Write(f.Data, 0, f.Data.Length);
                task.Done += f.Data.Length;
            }
            else if (f.Kind == FrameKind.FileEnd)
            {
                task.Output.Close();
                string target = UniquePath(Path.Combine(ReceiveFolder(), Path.GetFileName(task.Name)));
                File.Move(task.Path, target);
                task.Path = target;
                Post(delegate
                {
                    task.Status = 3;
                    if (transFileCallBack != null)
                        transFileCallBack(task.Owner, task.Name, task.Path, (int)task.Length, task.WParam, task.LParam, task.Id, transFileValue);
                });
            }
            else if (f.Kind == FrameKind.FileCancel)
            {
                Cancel(task);
            }
        }

        private static string UniquePath(string path)
        {
            string dir = Path.GetDirectoryName(path), name = Path.GetFileNameWithoutExtension(path), ext = Path.GetExtension(path);
            for (int i = 1; File.Exists(path); i++)
                path = Path.Combine(dir, name + "(" + i + ")" + ext);
            return path;
        }

        private static void Cancel(TransTask t)
        {
            t.Status = 4;
            if (t.Output != null)
            {
                t.Output.Close();
                File.Delete(t.Path);
            }
        }

        /// <summary>infoName 1: progress in percent, 3: status (2 transferring, 3 finished, 4 cancelled).</summary>
        public static int QueryTransTaskInfo(int userId, int taskId, int infoName, ref int value, int len)
        {
            TransTask t = FindTask(userId, taskId);
            if (t == null)
                return ErrTask;
            if (infoName == 1)
                value = t.Status == 3 || t.Length == 0 ? 100 : (int)Math.Min(99, t.Done * 100 / t.Length);
            else if (infoName == 3)
                value = t.Status;
            return 0;
        }

        /// <summary>infoName 4: the path of the task's file (for a received file, where it is saved).</summary>
        public static int QueryTransTaskInfo(int userId, int taskId, int infoName, StringBuilder value, int len)
        {
            TransTask t = FindTask(userId, taskId);
            if (t == null)
                return ErrTask;
            // infoName and len are not checked here, so every infoName returns the task's path,
            // whereas the AnyChat SDK returns the item that infoName names.
            value.Length = 0;
            value.Append(t.Path);
            return 0;
        }

        /// <summary>Either side may cancel; the peer is told and stops too.</summary>
        public static int CancelTransTask(int userId, int taskId)
        {
            TransTask t = FindTask(userId, taskId);
            if (t == null)
                return ErrTask;
            if (t.Status == 2)
            {
                Cancel(t);
                Frame f = new Frame(FrameKind.FileCancel);
                f.To = t.Peer;
                f.A = t.Id;
                f.B = t.Owner;
                Send(f);
            }
            return 0;
        }
        #endregion

        #region 设备、音量、视频（设备的替身）
        private static readonly string[] videoCaptures = { "Stand-in Camera 1", "Stand-in Camera 2" };
        private static readonly string[] audioCaptures = { "Stand-in Microphone 1", "Stand-in Microphone 2" };
        private static readonly string[] audioPlaybacks = { "Stand-in Speakers 1", "Stand-in Speakers 2" };
        private static string curVideoCapture = videoCaptures[0], curAudioCapture = audioCaptures[0], curAudioPlayback = audioPlaybacks[0];
        private static readonly Dictionary<string, IntPtr> deviceNames = new Dictionary<string, IntPtr>();
        private static readonly int[] volumes = { 50, 50 };
        private static readonly Dictionary<int, int> options = new Dictionary<int, int>();
        /// <summary>The video and speaking requests: "user id kind" to the last window, camera or speak state.</summary>
        private static readonly Dictionary<string, string> videoCalls = new Dictionary<string, string>();
        private static volatile int lastDelay;

        /// <summary>Names as ANSI string pointers, kept for the life of the process as the SDK keeps its own.</summary>
        private static int Enum(string[] names, IntPtr[] ptrs, ref int num)
        {
            if (ptrs == null)
            {
                num = names.Length;
                return 0;
            }
            num = Math.Min(ptrs.Length, names.Length);
            lock (deviceNames)
                for (int i = 0; i < num; i++)
                {
                    if (!deviceNames.ContainsKey(names[i]))
                        deviceNames[names[i]] = Marshal.StringToHGlobalAnsi(names[i]);
                    ptrs[i] = deviceNames[names[i]];
                }
            return 0;
        }

        private static int Select(string[] names, string name, ref string current)
        {
            if (Array.IndexOf(names, name) < 0)
                return ErrDevice;
            current = name;
            return 0;
        }

        public static int EnumVideoCapture(IntPtr[] names, ref int num)
        {
            return Enum(videoCaptures, names, ref num);
        }

        public static int GetCurVideoCapture(StringBuilder name, int len)
        {
            name.Length = 0;
            name.Append(curVideoCapture);
            return 0;
        }

        public static int SelectVideoCapture(string name)
        {
            return Select(videoCaptures, name, ref curVideoCapture);
        }

        public static int EnumAudioCapture(IntPtr[] names, ref int num)
        {
            return Enum(audioCaptures, names, ref num);
        }

        public static int GetCurAudioCapture(StringBuilder name, int len)
        {
            name.Length = 0;
            name.Append(curAudioCapture);
            return 0;
        }

        public static int SelectAudioCapture(string name)
        {
            return Select(audioCaptures, name, ref curAudioCapture);
        }

        public static int EnumAudioPlayback(IntPtr[] names, ref int num)
        {
            return Enum(audioPlaybacks, names, ref num);
        }

        public static int GetCurAudioPlayback(StringBuilder name, int len)
        {
            name.Length = 0;
            name.Append(curAudioPlayback);
            return 0;
        }

        public static int SelectAudioPlayback(string name)
        {
            return Select(audioPlaybacks, name, ref curAudioPlayback);
        }

        public static int SetSDKOption(int optName, ref int value, int len)
        {
            // The value is only stored and nothing here reads it back, so no option changes
            // behavior, whereas the AnyChat SDK applies each option it is given.
            lock (options)
                options[optName] = value;
            return 0;
        }

        public static int AudioGetVolume(AudioDevice device, ref int volume)
        {
            volume = volumes[(int)device];
            return 0;
        }

        /// <summary>Remembers the volume and reports the change through the volume callback.</summary>
        public static int AudioSetVolume(AudioDevice device, int volume)
        {
            // Only the stored number changes and no sound device is touched, unlike the AnyChat
            // SDK, which sets that device's volume.
            volumes[(int)device] = volume;
            Post(delegate
            {
                if (volumeCallBack != null)
                    volumeCallBack(device, volume, volumeValue);
            });
            return 0;
        }

        /// <summary>infoName 3: speaking level (always 0 here); 12: network delay in ms, measured by a ping to the server.</summary>
        public static int QueryUserState(int userId, int infoName, ref int value, int len)
        {
            if (infoName == 3)
            {
                value = 0;
            }
            else if (infoName == 12)
            {
                Frame ping = new Frame(FrameKind.Ping);
                ping.A = Environment.TickCount;
                Send(ping);
                value = lastDelay;
            }
            return 0;
        }

        private static int Record(int userId, string kind, string state)
        {
            lock (videoCalls)
                videoCalls[userId + " " + kind] = state;
            return 0;
        }

        public static int SetVideoPos(int userId, IntPtr hWnd, int left, int top, int right, int bottom)
        {
            // Only the window and rectangle are remembered and nothing is drawn, while the AnyChat
            // SDK renders that user's video into the given rectangle of hWnd.
            return Record(userId, "pos", hWnd + " " + left + "," + top + "," + right + "," + bottom);
        }

        public static int UserCameraControl(int userId, bool open)
        {
            // Only the state is recorded here, whereas the AnyChat SDK opens or closes the local
            // camera, or, for another user, requests or stops that user's video.
            return Record(userId, "camera", open.ToString());
        }

        public static int UserSpeakControl(int userId, bool open)
        {
            // Only the state is recorded here, whereas the AnyChat SDK opens or closes the local
            // microphone, or, for another user, starts or stops receiving that user's audio.
            return Record(userId, "speak", open.ToString());
        }
        #endregion
    }
}
