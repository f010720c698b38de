/*
 * Adapter whose public methods each forward their arguments unchanged to the MainForm given to its
 * constructor and return nothing. The class is marked ComVisible so COM clients can call it, and
 * carries a FullTrust permission demand. It holds no state besides that reference and adds no
 * checks, so each call runs whatever the form method does, on the caller's thread. Every method
 * keeps the form method's name except VideoUI and TextUI, which map to InitVideoUI and InitTextUI.
 */
using System.Windows.Forms;
using System.Security.Permissions;
using System.Runtime.InteropServices;

namespace galraLix
{
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    [ComVisibleAttribute(true)]
    public class ObjectForScriptingHelper
    {
        /// <summary>
        /// Set once in the constructor; a null form would make every forwarded call throw
        /// NullReferenceException.
        /// </summary>
        private MainForm mainForm;

        public ObjectForScriptingHelper(MainForm mainForm)
        {
            this.mainForm = mainForm;
        }
        //脚本引用登录方法
        public void LoginSystem(string number, string pwd, string check, string infocheck)
        {
            mainForm.LoginSystem(number, pwd, check, infocheck);
        }
        //登录UI操作
        public void tbnametextchanged(string name)
        {
            mainForm.tbnametextchanged(name);
        }
        //高级设置操作
        public void ipSet(string ip, string port)
        {
            mainForm.ipSet(ip, port);
        }
        //关闭窗口
        public void closeButton()
        {
            mainForm.closeButton();
        }
        //在线用户列表和我的好友列表的切换
        public void ShowOnlineUsers()
        {
            mainForm.ShowOnlineUsers();
        }
        public void ShowMyFriends()
        {
            mainForm.ShowMyFriends();
        }
        //查找在线用户
        public void AllOnlinesSearch(string str, int nowitemstype)
        {
            mainForm.AllOnlinesSearch(str, nowitemstype);
        }
        //展开当前组
        public void ShowGroupList(int id)
        {
            mainForm.ShowGroupList(id);
        }
        //呼叫对方
        public void Call(int id)
        {
            mainForm.Call(id);
        }
        //同意并开始视频
        public void AcceptCall()
        {
            mainForm.AcceptCall();
        }
        //确认视频
        public void CanCall()
        {
            mainForm.CanCall();
        }
        //拒绝视频通话
        public void RejectCall()
        {
            mainForm.RejectCall();
        }
        //挂断
        public void CloseSession()
        {
            mainForm.CloseSession();
        }
        //发送文字数据
        public void SendTextMessage(string msg)
        {
            mainForm.SendTextMessage(msg);
        }
        //视频界面显示
        public void VideoUI()
        {
            // Calls InitVideoUI; the exposed name differs from the form method's name.
            mainForm.InitVideoUI();
        }
        //文字界面显示
        public void TextUI()
        {
            mainForm.InitTextUI();
        }
        //改变字体
        public void FontFamilyChange(string family)
        {
            mainForm.FontFamilyChange(family);
        }
        //改变字号
        public void FontSizeChange(string size)
        {
            mainForm.FontSizeChange(size);
        }
        //改变字体颜色
        public void FontColorChange()
        {
            mainForm.FontColorChange();
        }
        //字体样式
        public void FontStyleChange(string str)
        {
            mainForm.FontStyleChange(str);
        }
        //临时禁用视频
        public void TempVideoSwitch()
        {
            mainForm.TempVideoSwitch();
        }
        //禁用视频
        public void MyVideoSwitch()
        {
            mainForm.MyVideoSwitch();
        }
        //视频窗口切换
        public void VideoExchange()
        {
            mainForm.VideoExchange();
        }
        //操作切换
        public void OperatingChange(string strchecked)
        {
            mainForm.OperatingChange(strchecked);
        }
        //继续当前窗口操作
        public void ContinueToOperate()
        {
            mainForm.ContinueToOperate();
        }
        //更新设备
        public void UpdateEquipment()
        {
            // Opens the advanced-settings panel on its device tab, which also reloads the device
            // lists.
            mainForm.UpdateEquipment();
        }
        //信息滚动条滚动到底部
        public void ScrollSet()
        {
            mainForm.ScrollSet();
        }
        //加号呼出的文件传输
        public void TranFile()
        {
            mainForm.TranFile();
        }
        //取消传输
        public void CancelTranFile(string guid)
        {
            mainForm.CancelTranFile(guid);
        }
        //接收传输
        public void AcceptTheCall(string guid)
        {
            mainForm.AcceptTheCall(guid);
        }
        //另存为
        public void Saveas(string guid)
        {
            mainForm.Saveas(guid);
        }
        //文件传输完成后的单文件操作（打开该文件）
        public void TransFileOverOperatingOpenfile(string guid)
        {
            mainForm.TransFileOverOperatingOpenfile(guid);
        }
        //文件传输完成后的单文件操作（打开包含文件的文件夹）
        public void TransFileOverOperatingOpendir(string guid)
        {
            mainForm.TransFileOverOperatingOpendir(guid);
        }
        //弹出当前所有会议重消息窗口
        public void ShowMeetings()
        {
            // Rebuilds the meeting list from ParamStatic.conferences and makes it the current view
            // for later refreshes.
            mainForm.ShowMeetings();
        }
        //加号弹出的创建会议
        public void CreateMeetings()
        {
            // Only shows the create-meeting panel; its VisibleChanged handler clears the form.
            mainForm.CreateMeetings();
        }
        //文件传输界面一键接受
        public void TransFileAllAccepted()
        {
            mainForm.TransFileAllAccepted();
        }
        //文件传输界面一键拒绝
        public void TransFileAllRefuse()
        {
            mainForm.TransFileAllRefuse();
        }
        //文件传输界面一键另存为
        public void TransFileAllSaveas()
        {
            mainForm.TransFileAllSaveas();
        }
        //打开右侧在线帮助
        public void wwwanychatcn(string link)
        {
            // The link string goes straight to ShellExecute with the open verb; errors are logged,
            // not returned.
            mainForm.wwwanychatcn(link);
        }
    }
}
