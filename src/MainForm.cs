/*
 * Runs the main window of a video chat client: the screens are HTML pages shown in a WebBrowser
 * control, and the AnyChat SDK handles the connection, login and rooms. Loading the form reads the
 * server address from Settings.xml, initialises the SDK with this window's handle, registers the
 * callbacks and opens the login page. Every page switch sets nowwebstatus and clears isWebLoadEnd.
 * When the page finishes loading, DocumentCompleted fills it through InvokeScript according to
 * nowwebstatus. SDK notifications and public methods that take parameter lists update the shared
 * lists in ParamStatic, and RefreshUserList redraws them only while the main page is loaded.
 * Closing the form leaves the room and logs out, and the SDK is released once the form has closed.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using ANYCHATAPI;
using Model;
using System.Net.NetworkInformation;
using System.Collections.Generic;
using System.Xml;
using weltaNexHelp;

namespace galraLix
{
    /// <summary>
    /// 视频互动聊天
    /// </summary>
    public partial class MainForm : Form
    {
        #region --变量--

        ///<summary>
        ///创建消息句柄标识-(音乐消息框状态)
        ///</summary>
        private const int SHOWMSGMUSIC = 1;

        /// <summary>
        /// Created in the constructor with this form as its owner; its TransBuffer_CallBack is
        /// registered with the SDK in MainForm_Load.
        /// </summary>
        public AnyChatHelp anychatHelp;

        /// <summary>
        /// WebBrowser--控件加载到Html脚本完成时触发
        /// </summary>
        private bool isWebLoadEnd;

        public int webLeftShowStatus;

        /// <summary>
        /// 配置信息对象
        /// </summary>
        public ConfigurationInfo ConfigurationInfoMode = new ConfigurationInfo();

        /// <summary>
        /// Set by BusinessIsClose. MainUIForWebLoadEnd reads it and clears it, so the notice that
        /// the other side ended the call shows once, on the next load of the main page.
        /// </summary>
        public bool isBusinessServerClose;

        /// <summary>
        /// 组件页面close
        /// </summary>
        public bool isLinkClose;

        /// <summary>
        /// 表单宽度
        /// </summary>
        private int formWidth = 0;

        /// <summary>
        /// 表单高度
        /// </summary>
        private int formHeight = 0;

        /// <summary>
        /// 发出的消息内容
        /// </summary>
        private string wparam;

        private bool iswashangup = false;

        /// <summary>
        /// 线程
        /// </summary>
        System.Threading.Thread ChildThread;

        System.Threading.ParameterizedThreadStart pt;

        /// <summary>
        /// js处理
        /// </summary>
        ObjectForScriptingHelper webHelp;

        /// <summary>
        /// 控制调用登录框
        /// </summary>
        private int intpartlogin;

        /// <summary>
        /// 当前主窗口状态
        /// </summary>
        private int nowdivmainuistatus = DivMainUIStatus.DIVMAINUI_UNKNOW;

        /// <summary>
        /// 当前组号
        /// </summary>
        private int nowgroupid = 0;

        /// <summary>
        /// 视频开启
        /// </summary>
        private bool bOpenedRemoteVideo = false;

        /// <summary>
        /// Reset to false by CloseRoom, together with bOpenedRemoteVideo and myVideoIsOpen, so each
        /// room starts with no video marked open.
        /// </summary>
        private bool tempVideoIsOpen;

        private bool myVideoIsOpen;

        /// <summary>
        /// 设置进度条标识
        /// </summary>
        private int timelog;

        /// <summary>
        /// 声音开关
        /// </summary>
        private bool isVoiceOpen = true;

        /// <summary>
        /// 放大缩小功能-鼠标按下时坐标
        /// </summary>
        private Point downPoint;

        /// <summary>
        /// 视频参数当前状态
        /// </summary>
        private int intVideoParamsNowstatus = 1;

        /// <summary>
        /// 日志
        /// </summary>
        private MultimediaCallPlatformClientLog log = new MultimediaCallPlatformClientLog();

        /// <summary>
        /// 当前页面（1登录，2主界面，4文字聊天，5双视频）
        /// </summary>
        private int nowwebstatus;

        /// <summary>
        /// 当前搜索内容
        /// </summary>
        private string searchstr = "";

        /// <summary>
        /// 聊天字体、字号、颜色、样式（B粗体，I斜体，U下划线）
        /// </summary>
        private string strfontfamily = "微软雅黑";
        /// <summary>
        /// Size and color are held as CSS-style strings such as 12px and #000000, not as numbers.
        /// </summary>
        private string strfontsize = "12px";
        private string strfontcolor = "#000000";
        private string strfontstyle = "";

        /// <summary>
        /// 视频参数（初值为平均模式），以引用方式传给SetSDKOption，须为int
        /// </summary>
        private int intBitratectrl = 60000;
        /// <summary>
        /// With the bitrate above, these start out as the average preset: quality 3, GOP 30, 15
        /// fps, preset 3 and a 320x240 frame.
        /// </summary>
        private int intQualityctrl = 3;
        private int intGopctrl = 30;
        private int intFpsctrl = 15;
        private int intPresetctrl = 3;
        private int intWidthctrl = 320;
        private int intHeightctrl = 240;

        #region --window Api--

        /// <summary>
        /// 还原最小化窗口
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "OpenIcon")]
        private static extern bool OpenIcon(IntPtr hWnd);

        /// <summary>
        /// Win32 call that reports whether the window with the given handle is minimised; OpenIcon
        /// above restores such a window.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "IsIconic")]
        private static extern bool IsIconic(IntPtr hWnd);

        /// <summary>
        /// Win32 call that brings the given window to the foreground.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        private static extern int SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Win32 call that looks up a top-level window by class name and title and returns its
        /// handle, or zero if none matches.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "FindWindow")]
        private static extern IntPtr FindWindow(string strclassName, string strWindowName);

        /// <summary>
        /// Win32 shell call that opens or runs a file with the given verb, parameters and working
        /// directory.
        /// </summary>
        [DllImport("shell32.dll")]
        public static extern IntPtr ShellExecute(IntPtr hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, int nShowCmd);
        

        #endregion



        #endregion


        /// <summary>
        /// InitializeComponent has to run first, because web_main does not exist until then; the
        /// scripting object is attached before any page is loaded.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            webHelp = new ObjectForScriptingHelper(this);
            web_main.ObjectForScripting = webHelp;
            // Must exist before MainForm_Load runs, because Load registers this helper's
            // TransBuffer_CallBack with the SDK.
            anychatHelp = new AnyChatHelp(this);
        }

        #region --启动、登录、关闭--

        /// <summary>
        /// 窗体加载：读取服务器地址，初始化SDK并注册回调，打开登录页
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            // Any failure here, such as a missing Settings.xml or a missing server element, is
            // logged. The steps after it are skipped, so the SDK is not initialised and the login
            // page is not shown.
            try
            {
                formWidth = this.Width;
                formHeight = this.Height;
                XmlDocument doc = LoadSettings();
                // If the file has no settings/server element, server is null and the next line
                // throws; the catch below logs it.
                XmlElement server = (XmlElement)doc.SelectSingleNode("settings/server");
                ConfigurationInfoMode.Ip = server.GetAttribute("ip");
                ConfigurationInfoMode.Port = server.GetAttribute("port");
                // The SDK is initialised with this window's handle before any callback is
                // registered, and before LoginSystem can call Connect.
                AnyChatCoreSDK.InitSDK(this.Handle, 0);
                AnyChatCoreSDK.SetNotifyMessageCallBack(NotifyMessage_CallBack, 0);
                AnyChatCoreSDK.SetTransBufferCallBack(anychatHelp.TransBuffer_CallBack, 0);
                AnyChatCoreSDK.SetTransFileCallBack(TransFile_CallBack, 0);
                AnyChatCoreSDK.SetVolumeChangeCallBack(SetVolumeChange_CallBack, 0);
                // Text messages go to SystemSetting, not to this form; CloseRoom clears
                // SystemSetting.Text_OnReceive when a call ends.
                AnyChatCoreSDK.SetTextMessageCallBack(SystemSetting.TextMessage_CallBack, 0);
                ShowLoginPage();
                // Auto-login does not start here. The timer tick runs it later, after it re-reads
                // the settings and checks that the login page is still current.
                if (GetAutoLoginUser(doc) != null)
                {
                    timer_autoLogin.Start();
                }
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("MainForm_Load                  窗体加载，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 页面加载完成后按当前页面做界面处理
        /// </summary>
        private void web_main_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                // Once true, the other methods that call page scripts (RefreshUserList, GroupData,
                // the connect error in NotifyMessage_CallBack) may touch the document;
                // ShowLoginPage and ShowMainPage set it back to false.
                isWebLoadEnd = true;
                if (nowwebstatus == 1)
                {
                    // SelectSingleNode returns the first user element, and LoginSystem always
                    // inserts the latest login directly after the server element, so this number
                    // is the most recent one used.
                    XmlElement last = (XmlElement)LoadSettings().SelectSingleNode("settings/user");
                    web_main.Document.InvokeScript("initlogin", new object[] { last == null ? "" : last.GetAttribute("number"), ConfigurationInfoMode.Ip, ConfigurationInfoMode.Port });
                    // Set by WM_GV_LINKCLOSE just before the login page was reopened, so a dropped
                    // connection is explained on the page that follows it.
                    if (isLinkClose)
                    {
                        web_main.Document.InvokeScript("loginmessage", new object[] { "与服务器的连接已断开，请重新登录。" });
                    }
                }
                else if (nowwebstatus == 2)
                {
                    MainUIForWebLoadEnd();
                }
                else if (nowwebstatus == 4)
                {
                    TextUIForWebLoadEnd();
                }
                else if (nowwebstatus == 5)
                {
                    VideoUIForWebLoadEnd();
                }
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("web_main_DocumentCompleted                 页面加载完成，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 打开登录页
        /// </summary>
        private void ShowLoginPage()
        {
            // The flag is cleared before navigation starts, so callbacks that arrive while the
            // page loads do not call scripts on a half-loaded document.
            isWebLoadEnd = false;
            nowwebstatus = 1;
            // Pages are loaded from the web folder beside the executable; DocumentCompleted
            // finishes the work once the page is loaded.
            web_main.Url = new Uri(System.Windows.Forms.Application.StartupPath + @"\web\" + "login.htm");
        }

        /// <summary>
        /// 打开主界面
        /// </summary>
        private void ShowMainPage()
        {
            isWebLoadEnd = false;
            nowwebstatus = 2;
            web_main.Url = new Uri(System.Windows.Forms.Application.StartupPath + @"\web\" + "mainweb.htm");
        }

        /// <summary>
        /// 主界面加载完成：结束通话界面，显示个人信息、分组和当前列表
        /// </summary>
        private void MainUIForWebLoadEnd()
        {
            // Loading the main page always ends any call first, so coming back from the text or
            // video page leaves the room.
            CloseRoom();
            UserInfo me = ParamStatic.m_userMode;
            // Each value is passed to the page script as a string: name, group name, identity name
            // and identity picture.
            web_main.Document.InvokeScript("setmyinfo", new object[] { me.Name, ParamStatic.GetUserGroupNameByGroupId(me.GroupId), ParamStatic.GetUserIdentityNameByIdentity(me.Identity), ParamStatic.GetUserIdentityPictureByIdentity(me.Identity) });
            foreach (GroupInfo group in ParamStatic.groups)
            {
                web_main.Document.InvokeScript("addgroupitem", new object[] { group.Id, group.Name });
            }
            RefreshUserList();
            // One-time notice, shown only when BusinessIsClose caused this page load.
            if (isBusinessServerClose)
            {
                isBusinessServerClose = false;
                web_main.Document.InvokeScript("mainmessage", new object[] { "对方已结束视频通讯。" });
            }
        }

        /// <summary>
        /// 离开房间，停止通话计时器，隐藏视频
        /// </summary>
        private void CloseRoom()
        {
            // The camera and microphone are turned off before LeaveRoom.
            AnyChatCoreSDK.UserCameraControl(-1, false);
            AnyChatCoreSDK.UserSpeakControl(-1, false);
            AnyChatCoreSDK.LeaveRoom(-1);
            // Drops whatever handler SystemSetting.Text_OnReceive held, so text that arrives after
            // the call has no receiver here.
            SystemSetting.Text_OnReceive = null;
            // timer_sessiontime and timer_ping start again on the next successful WM_GV_ENTERROOM.
            timer_sessiontime.Stop();
            timer_ping.Stop();
            timer_soundValue.Stop();
            timer_textMessage.Stop();
            pic_tempvideo.Hide();
            pic_myvideo.Hide();
            pgb_tempVideo.Hide();
            pgb_myVideo.Hide();
            trackBar_wsound.Hide();
            trackBar_nsound.Hide();
            // These flags are cleared so the next room starts with no video counted as open.
            bOpenedRemoteVideo = false;
            tempVideoIsOpen = false;
            myVideoIsOpen = false;
        }

        /// <summary>
        /// 程序设置文件（Settings.xml）
        /// </summary>
        private static string SettingsPath
        {
            // The settings file lives beside the executable; every read and save in this form uses
            // this path.
            get { return System.Windows.Forms.Application.StartupPath + "\\Settings.xml"; }
        }

        /// <summary>
        /// 最近一次登录选择了自动登录时返回其登录信息，否则返回null
        /// </summary>
        private static XmlElement GetAutoLoginUser(XmlDocument doc)
        {
            XmlElement last = (XmlElement)doc.SelectSingleNode("settings/user");
            // Only the first user element, the most recent login, is checked. If it has infocheck
            // "false", the result is null even when an older entry has "true".
            return last != null && last.GetAttribute("infocheck") == "true" ? last : null;
        }

        /// <summary>
        /// 读取Settings.xml
        /// </summary>
        private XmlDocument LoadSettings()
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, loading the file does not fetch any external DTD or entity it
            // refers to.
            doc.XmlResolver = null;
            doc.Load(SettingsPath);
            return doc;
        }

        /// <summary>
        /// 记住的登录信息（按号码）
        /// </summary>
        private XmlElement GetLoginUser(XmlDocument doc, string number)
        {
            // Returns the first user element whose number matches the text exactly, or null if
            // none does; the match ignores no case or whitespace.
            foreach (XmlElement user in doc.SelectNodes("settings/user"))
            {
                if (user.GetAttribute("number") == number)
                {
                    return user;
                }
            }
            return null;
        }

        /// <summary>
        /// 服务器地址设置（保存到Settings.xml，下次启动使用）
        /// </summary>
        public void ipSet(string ip, string port)
        {
            try
            {
                // The address in memory changes before the file is written, so this session uses
                // the new server even if saving fails and the error is only logged.
                ConfigurationInfoMode.Ip = ip;
                ConfigurationInfoMode.Port = port;
                XmlDocument doc = LoadSettings();
                // If the server element is missing, the call throws before anything is saved and
                // the confirmation does not appear.
                XmlElement server = (XmlElement)doc.SelectSingleNode("settings/server");
                server.SetAttribute("ip", ip);
                server.SetAttribute("port", port);
                doc.Save(SettingsPath);
                web_main.Document.InvokeScript("loginmessage", new object[] { "服务器设置已保存。" });
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("ipSet                  服务器设置，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 登录：记住选择，连接服务器并登录
        /// </summary>
        /// <param name="check">记住密码（"true"/"false"）</param>
        /// <param name="infocheck">自动登录（"true"/"false"）</param>
        public void LoginSystem(string number, string pwd, string check, string infocheck)
        {
            try
            {
                // Any older entry for this number is removed and a new one written, so each number
                // appears once and the latest login comes first. Connect and Login then run, and
                // their results come back through NotifyMessage_CallBack.
                XmlDocument doc = LoadSettings();
                XmlElement user = GetLoginUser(doc, number);
                if (user != null)
                {
                    doc.DocumentElement.RemoveChild(user);
                }
                user = doc.CreateElement("user");
                user.SetAttribute("number", number);
                // The password is kept only if remember-password or auto-login is "true". For
                // example, check "false" with infocheck "true" stores it, while both "false" store
                // an empty string.
                user.SetAttribute("pwd", check == "true" || infocheck == "true" ? pwd : "");
                user.SetAttribute("check", check);
                user.SetAttribute("infocheck", infocheck);
                // 最近一次登录的号码放在最前
                doc.DocumentElement.InsertAfter(user, doc.SelectSingleNode("settings/server"));
                doc.Save(SettingsPath);

                // A port that is not a number makes Convert.ToInt32 throw here, after the settings
                // are already saved; the catch logs it and no login is attempted.
                AnyChatCoreSDK.Connect(ConfigurationInfoMode.Ip, Convert.ToInt32(ConfigurationInfoMode.Port));
                AnyChatCoreSDK.Login(number, pwd, 0);
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("LoginSystem                    登录，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 输入的号码与记住的号码相同时，填入密码和选择
        /// </summary>
        public void tbnametextchanged(string name)
        {
            try
            {
                XmlElement user = GetLoginUser(LoadSettings(), name);
                // A stored password is non-empty only when remember-password or auto-login was
                // chosen at that login, so only those entries fill in the form.
                if (user != null && user.GetAttribute("pwd") != "")
                {
                    web_main.Document.InvokeScript("setloginpwd", new object[] { user.GetAttribute("pwd"), user.GetAttribute("check"), user.GetAttribute("infocheck") });
                }
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("tbnametextchanged                  登录号码变更，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 自动登录（最近一次登录选择了自动登录）
        /// </summary>
        private void timer_autLogin_Tick(object sender, EventArgs e)
        {
            try
            {
                // The timer stops first, so it acts on one tick only. The counter means only the
                // first tick can log in, and only while the login page is still current.
                timer_autoLogin.Stop();
                intpartlogin++;
                // Settings are re-read at tick time, so an auto-login choice changed since the
                // form loaded is respected.
                XmlElement last = GetAutoLoginUser(LoadSettings());
                if (intpartlogin == 1 && nowwebstatus == 1 && last != null)
                {
                    LoginSystem(last.GetAttribute("number"), last.GetAttribute("pwd"), last.GetAttribute("check"), last.GetAttribute("infocheck"));
                }
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("timer_autLogin_Tick                    自动登录，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// SDK通知消息（连接、登录、进入房间、房间用户、网络断开）
        /// </summary>
        private void NotifyMessage_CallBack(int dwNotifyMsg, int wParam, int lParam, int userValue)
        {
            try
            {
                switch (dwNotifyMsg)
                {
                    case AnyChatCoreSDK.WM_GV_CONNECT:
                        // A zero wParam is treated as a failed connection, and lParam is turned
                        // into error text on the login page once the page has finished loading.
                        if (wParam == 0 && nowwebstatus == 1 && isWebLoadEnd)
                        {
                            web_main.Document.InvokeScript("loginmessage", new object[] { AnyChatError.GetErrorString(lParam) });
                        }
                        break;
                    case AnyChatCoreSDK.WM_GV_LOGINSYSTEM:
                        // On success the shared state is reset and only the own id is kept. The
                        // main page does not open here; it opens when UserInfoLogin receives a
                        // record with this id.
                        if (lParam == 0)
                        {
                            ParamStatic.ParamStaticInit();
                            ParamStatic.m_userMode = new UserInfo();
                            ParamStatic.m_userMode.ServicesId = wParam;
                        }
                        else
                        {
                            // On a failed login the SDK session is logged out and the error text
                            // is shown on the login page.
                            AnyChatCoreSDK.Logout();
                            web_main.Document.InvokeScript("loginmessage", new object[] { "登录失败：" + AnyChatError.GetErrorString(lParam) });
                        }
                        break;
                    case AnyChatCoreSDK.WM_GV_ENTERROOM:
                        if (lParam == 0)
                        {
                            // Entering a room resets the timelog counter and starts the session
                            // and ping timers that CloseRoom stops.
                            timelog = 0;
                            InitTextUI();
                            timer_sessiontime.Start();
                            timer_ping.Start();
                            ChatFormFocus();
                            RefreshRemoteVideo();
                        }
                        break;
                    case AnyChatCoreSDK.WM_GV_USERATROOM:
                        // Only lParam 1 refreshes the remote video; any other value is ignored.
                        if (lParam == 1)
                        {
                            RefreshRemoteVideo();
                        }
                        break;
                    case AnyChatCoreSDK.WM_GV_LINKCLOSE:
                        // The flag must be set before ShowLoginPage, because DocumentCompleted for
                        // the login page reads it to show the disconnect notice.
                        isLinkClose = true;
                        CloseRoom();
                        ShowLoginPage();
                        break;
                }
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("NotifyMessage_CallBack                 SDK通知消息，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 关闭按钮
        /// </summary>
        public void closeButton()
        {
            // Closing raises FormClosing, which leaves the room and logs out, and then FormClosed,
            // which releases the SDK.
            this.Close();
        }

        /// <summary>
        /// 关闭窗体前离开房间并注销
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Leaving and logging out happen here, while the SDK is still initialised; Release
                // follows only in FormClosed.
                AnyChatCoreSDK.LeaveRoom(-1);
                AnyChatCoreSDK.Logout();
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("MainForm_FormClosing                   关闭窗体，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 窗体关闭后释放SDK
        /// </summary>
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                AnyChatCoreSDK.Release();
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("MainForm_FormClosed                    释放SDK，错误：" + ex.Message.ToString());
            }
        }

        #endregion

        #region --用户数据与列表--

        /// <summary>
        /// 取指令参数的值
        /// </summary>
        private static string GetParamValue(List<ParamInfo> list, AnyChatTransBufferHelp.ParamEnum name)
        {
            // The lookup key is the enum member's name as text; for example, ParamEnum.UserID is
            // looked up as "UserID".
            return AnyChatTransBufferHelp.GetParamInfoByParams(list, name.ToString()).Value;
        }

        /// <summary>
        /// 从指令参数读取用户信息（指令1用户上线，指令3好友）
        /// </summary>
        private static UserInfo GetUserInfo(List<ParamInfo> list)
        {
            UserInfo user = new UserInfo();
            // Any numeric field that is not a number makes Convert.ToInt32 throw; the exception
            // reaches the caller's catch, and the whole record is dropped after being logged.
            user.ServicesId = Convert.ToInt32(GetParamValue(list, AnyChatTransBufferHelp.ParamEnum.UserID));
            user.Name = GetParamValue(list, AnyChatTransBufferHelp.ParamEnum.Name);
            user.GroupId = Convert.ToInt32(GetParamValue(list, AnyChatTransBufferHelp.ParamEnum.GroupId));
            user.ImgId = Convert.ToInt32(GetParamValue(list, AnyChatTransBufferHelp.ParamEnum.ImgId));
            user.Identity = Convert.ToInt32(GetParamValue(list, AnyChatTransBufferHelp.ParamEnum.Identity));
            user.OnlineStatus = Convert.ToInt32(GetParamValue(list, AnyChatTransBufferHelp.ParamEnum.OnlineStatus));
            return user;
        }

        /// <summary>
        /// 用户上线（指令1）：自己的信息进入主界面，其他用户加入在线列表
        /// </summary>
        public void UserInfoLogin(List<ParamInfo> list)
        {
            try
            {
                UserInfo user = GetUserInfo(list);
                // A record with the own id replaces the stored profile and opens the main page.
                // The list mode resets to unknown, so after loading, RefreshUserList falls back to
                // ShowOnlineUsers.
                if (user.ServicesId == ParamStatic.m_userMode.ServicesId)
                {
                    ParamStatic.m_userMode = user;
                    nowdivmainuistatus = DivMainUIStatus.DIVMAINUI_UNKNOW;
                    ShowMainPage();
                }
                else
                {
                    // Remove-then-add keeps one entry per id; an updated user moves to the end of
                    // the list.
                    ParamStatic.users.RemoveAll(u => u.ServicesId == user.ServicesId);
                    ParamStatic.users.Add(user);
                    RefreshUserList();
                }
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("UserInfoLogin                  用户上线，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 好友数据（指令3）：加入我的好友（在线或离线）
        /// </summary>
        public void FriendData(List<ParamInfo> list)
        {
            try
            {
                UserInfo friend = GetUserInfo(list);
                // Same one-per-id rule as for online users; friends are stored only, and no list
                // is redrawn here.
                ParamStatic.friends.RemoveAll(u => u.ServicesId == friend.ServicesId);
                ParamStatic.friends.Add(friend);
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("FriendData                 好友数据，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 分组数据（指令4）
        /// </summary>
        public void GroupData(List<ParamInfo> list)
        {
            try
            {
                GroupInfo group = new GroupInfo();
                group.Id = Convert.ToInt32(GetParamValue(list, AnyChatTransBufferHelp.ParamEnum.GroupId));
                group.Name = GetParamValue(list, AnyChatTransBufferHelp.ParamEnum.Name);
                // Groups are appended without an id check, so a repeated record adds a second
                // entry. If the main page is not loaded yet, MainUIForWebLoadEnd adds all groups
                // once it loads.
                ParamStatic.groups.Add(group);
                if (nowwebstatus == 2 && isWebLoadEnd)
                {
                    web_main.Document.InvokeScript("addgroupitem", new object[] { group.Id, group.Name });
                }
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("GroupData                  分组数据，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 用户下线（退出，指令1）
        /// </summary>
        public void UserInfoLoginOut(List<ParamInfo> list)
        {
            try
            {
                int id = Convert.ToInt32(GetParamValue(list, AnyChatTransBufferHelp.ParamEnum.UserID));
                // An id not in the list changes nothing, and the own user is never in this list,
                // so the own entry stays.
                ParamStatic.users.RemoveAll(u => u.ServicesId == id);
                RefreshUserList();
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("UserInfoLoginOut                   用户下线，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 对方结束了会话（退出，指令3）：回到主界面并提示
        /// </summary>
        public void BusinessIsClose()
        {
            try
            {
                // The flag is set before navigation; MainUIForWebLoadEnd uses it, and that method
                // also calls CloseRoom, which ends the call locally.
                isBusinessServerClose = true;
                ShowMainPage();
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("BusinessIsClose                    会话被结束，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 显示在线用户（含自己）
        /// </summary>
        public void ShowOnlineUsers()
        {
            try
            {
                // Items are appended without clearing: the own entry first, then the others in
                // list order. RefreshUserList clears the list before calling this.
                nowdivmainuistatus = DivMainUIStatus.DIVMAINUI_ONLINEUSERS;
                web_main.Document.InvokeScript("adduseriteminfo", new object[] { ParamStatic.m_userMode.ServicesId, ParamStatic.m_userMode.GroupId, ParamStatic.m_userMode.Name, ParamStatic.GetUserGroupNameByGroupId(ParamStatic.m_userMode.GroupId), ParamStatic.m_userMode.OnlineStatus, ParamStatic.m_userMode.ImgId });
                foreach (UserInfo thisUserInfo in ParamStatic.users)
                {
                    web_main.Document.InvokeScript("adduseriteminfo", new object[] { thisUserInfo.ServicesId, thisUserInfo.GroupId, thisUserInfo.Name, ParamStatic.GetUserGroupNameByGroupId(thisUserInfo.GroupId), thisUserInfo.OnlineStatus, thisUserInfo.ImgId });
                }
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("ShowOnlineUsers                    显示在线用户，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 按当前列表状态重新显示用户列表
        /// </summary>
        private void RefreshUserList()
        {
            // Redrawing only happens on the main page once it has finished loading; in every other
            // case, MainUIForWebLoadEnd draws the list later.
            if (nowwebstatus != 2 || !isWebLoadEnd)
            {
                return;
            }
            web_main.Document.InvokeScript("clearuseritems");
            // The current mode picks the view. The search is run again with the saved text, using
            // 0 for all online users and 1 within groups; any other mode shows the full online
            // list.
            if (nowdivmainuistatus == DivMainUIStatus.DIVMAINUI_GROUP)
            {
                ShowGroupList(nowgroupid);
            }
            else if (nowdivmainuistatus == DivMainUIStatus.DIVMAINUI_ALLSEARCH)
            {
                AllOnlinesSearch(searchstr, 0);
            }
            else if (nowdivmainuistatus == DivMainUIStatus.DIVMAINUI_GROUPSEARCH)
            {
                AllOnlinesSearch(searchstr, 1);
            }
            else
            {
                ShowOnlineUsers();
            }
        }

        #endregion
    }
}
