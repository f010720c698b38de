using System;
using System.Net.Sockets;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using AnyChatSDK;
using galraLix.Model;
using System.Net.NetworkInformation;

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

        /// <summary>
        /// The delegate takes a single object argument, which is supplied through
        /// Thread.Start(object).
        /// </summary>
        System.Threading.ParameterizedThreadStart pt;

        /// <summary>
        /// js处理
        /// </summary>
        ObjectForScriptingHelper webHelp = new ObjectForScriptingHelper();

        /// <summary>
        /// 控制调用登录框
        /// </summary>
        private int intpartlogin;

        /// <summary>
        /// 当前主窗口状态
        /// </summary>
        private int nowdivmainuistatus = WinNativeAPI.DIVMAINUI_UNKNOW;

        /// <summary>
        /// 当前组号
        /// </summary>
        private int nowgroupid = 0;

        /// <summary>
        /// 视频开启
        /// </summary>
        private bool bOpenedRemoteVideo = false;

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

        #region --window Api--

        /// <summary>
        /// 还原最小化窗口
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "OpenIcon")]
        private static extern bool OpenIcon(IntPtr hWnd);

        /// <summary>
        /// Returns true while the window is minimized; such a window can be restored with OpenIcon.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "IsIconic")]
        private static extern bool IsIconic(IntPtr hWnd);

        /// <summary>
        /// Returns nonzero on success; Windows may refuse the request and only flash the taskbar
        /// button when the calling process is not in the foreground.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        private static extern int SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Either argument may be null to match any class or any title; the call returns
        /// IntPtr.Zero when no top-level window matches.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "FindWindow")]
        private static extern IntPtr FindWindow(string strclassName, string strWindowName);

        /// <summary>
        /// Win32 ShellExecute returns a value greater than 32 on success and 32 or less on failure,
        /// so the result must be compared against 32 rather than checked for zero.
        /// </summary>
        [DllImport("shell32.dll")]
        public static extern IntPtr ShellExecute(IntPtr hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, int nShowCmd);
        

        #endregion



        #endregion

    }
}
