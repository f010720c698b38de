using weltaNexHelp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace galraLix
{
    /// <summary>
    /// Routes server commands received on the SDK's transparent channel to the matching MainForm
    /// handlers.
    /// </summary>
    public class AnyChatHelp
    {
        MainForm mainForm;
        public AnyChatHelp(MainForm mainForm)
        {
            this.mainForm = mainForm;
        }
        #region 透明通道回调（所有的指令发送都是通过AnyChatSDKTranBuff发送，在此实现接收）
        /// <summary>
        /// buf is read as len bytes of ANSI text. The text must use the same code page as
        /// Encoding.Default on the sending side.
        /// </summary>
        public void TransBuffer_CallBack(int userId, IntPtr buf, int len, int userValue)
        {
            string str = Marshal.PtrToStringAnsi(buf, len);
            // The text is parsed twice: first for the command number, then for the parameter list
            // of that command. A non-numeric command throws out of this callback.
            int cmd = Convert.ToInt32(AnyChatTransBufferHelp.ResolveCommand(str));
            List<ParamInfo> list = AnyChatTransBufferHelp.ResolveCommand(cmd, str);
            switch (cmd)
            {
                // For login, the 指令 value chooses the handler: 1 UserInfoLogin, 3 FriendData, 4
                // GroupData, 2 MeetingData. Values are compared as strings, so "01" matches none
                // of them.
                case (int)cmdtransbuffer.登录:
                    if (AnyChatTransBufferHelp.GetParamInfoByParams(list, AnyChatTransBufferHelp.ParamEnum.指令.ToString()).Value == "1")
                        this.mainForm.UserInfoLogin(list);
                    else if (AnyChatTransBufferHelp.GetParamInfoByParams(list, AnyChatTransBufferHelp.ParamEnum.指令.ToString()).Value == "3")
                        this.mainForm.FriendData(list);
                    else if (AnyChatTransBufferHelp.GetParamInfoByParams(list, AnyChatTransBufferHelp.ParamEnum.指令.ToString()).Value == "4")
                        this.mainForm.GroupData(list);
                    else if (AnyChatTransBufferHelp.GetParamInfoByParams(list, AnyChatTransBufferHelp.ParamEnum.指令.ToString()).Value == "2")
                        this.mainForm.MeetingData(list);
                    break;
                // Logout acts only when 操作类型 is "0". 指令 1 then calls UserInfoLoginOut and 指令 3
                // calls BusinessIsClose.
                case (int)cmdtransbuffer.退出:
                    if (AnyChatTransBufferHelp.GetParamInfoByParams(list, AnyChatTransBufferHelp.ParamEnum.指令.ToString()).Value == "1")
                    {
                        if (AnyChatTransBufferHelp.GetParamInfoByParams(list, AnyChatTransBufferHelp.ParamEnum.操作类型.ToString()).Value == "0")
                            this.mainForm.UserInfoLoginOut(list);
                    }
                    else if (AnyChatTransBufferHelp.GetParamInfoByParams(list, AnyChatTransBufferHelp.ParamEnum.指令.ToString()).Value == "3")
                    {
                        if (AnyChatTransBufferHelp.GetParamInfoByParams(list, AnyChatTransBufferHelp.ParamEnum.操作类型.ToString()).Value == "0")
                            this.mainForm.BusinessIsClose();
                    }
                    break;
                case (int)cmdtransbuffer.重呼消息:
                    this.mainForm.ReCall(list);
                    break;
                case (int)cmdtransbuffer.被呼叫:
                    this.mainForm.PassiveCall(list);
                    break;
                case (int)cmdtransbuffer.呼叫反馈消息:
                    // Convert.ToInt32 turns a null room number into 0 and throws on non-numeric
                    // text.
                    this.mainForm.EnterRoom(Convert.ToInt32(AnyChatTransBufferHelp.GetParamInfoByParams(list, AnyChatTransBufferHelp.ParamEnum.房间号.ToString()).Value));
                    break;
                case (int)cmdtransbuffer.发送文件消息:
                    this.mainForm.ReceiveFiles(list);
                    break;
                case (int)cmdtransbuffer.文件传输进度反馈消息:
                    // Type 1 goes to FileTransRet and 2 to FileTransStart; any other state is
                    // dropped.
                    if (AnyChatTransBufferHelp.GetParamInfoByParams(list, AnyChatTransBufferHelp.ParamEnum.Type.ToString()).Value == "1")
                        this.mainForm.FileTransRet(list);
                    else if (AnyChatTransBufferHelp.GetParamInfoByParams(list, AnyChatTransBufferHelp.ParamEnum.Type.ToString()).Value == "2")
                        this.mainForm.FileTransStart(list);
                    break;
                case (int)cmdtransbuffer.创建预约会议消息:
                    // Only 状态 1 is handled; other replies are ignored.
                    if (AnyChatTransBufferHelp.GetParamInfoByParams(list, AnyChatTransBufferHelp.ParamEnum.状态.ToString()).Value == "1")
                        this.mainForm.ReplyCreateMeeting(list);
                    break;
                case (int)cmdtransbuffer.多人选项消息:
                    // 状态 1 goes to DataFinish and 2 to CallIssuccess; any other state is dropped.
                    if (AnyChatTransBufferHelp.GetParamInfoByParams(list, AnyChatTransBufferHelp.ParamEnum.状态.ToString()).Value == "1")
                        this.mainForm.DataFinish(list);
                    else if (AnyChatTransBufferHelp.GetParamInfoByParams(list, AnyChatTransBufferHelp.ParamEnum.状态.ToString()).Value == "2")
                        this.mainForm.CallIssuccess(list);
                    break;
            }
        }
        /// <summary>
        /// These hold the last command sent. Being static, they are shared by every caller of
        /// AnyChatSDKTranBuff.
        /// </summary>
        private static string strCmd;
        private static byte[] buff;
        /// <summary>
        /// Serialises cmd and its parameters to text and encodes it with the system ANSI code page,
        /// matching PtrToStringAnsi on receipt. Returns the SDK result unchanged.
        /// </summary>
        public static int AnyChatSDKTranBuff(int tuserid, int cmd, params ParamInfo[] os)
        {
            strCmd = AnyChatTransBufferHelp.GenerateCommand(cmd, os);
            buff = System.Text.Encoding.Default.GetBytes(strCmd);
            int retval = ANYCHATAPI.AnyChatCoreSDK.TransBuffer(tuserid, buff, buff.Length);//向服务器发送指令
            return retval;
        }
        #endregion
    }
    /// <summary>
    /// Appends timestamped lines to a file next to the executable. Write failures are swallowed, so
    /// logging never throws into the caller.
    /// </summary>
    public class MultimediaCallPlatformClientLog
    {
        /// <summary>
        /// The path is fixed once, when the type is first used.
        /// </summary>
        public static string logPath = Application.StartupPath + "\\weltaNex Version 1.0.4Client.log";
        public void SetHospitalCallCenterServer(string log)
        {
            try
            {
                File.AppendAllText(logPath, "[" + DateTime.Now.ToString() + "]" + log + "\r\n");
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Static twin of the instance method, for callers without a log instance.
        /// </summary>
        public static void SetHospitalCallCenterServerLog(string log)
        {
            try
            {
                File.AppendAllText(logPath, "[" + DateTime.Now.ToString() + "]" + log + "\r\n");
            }
            catch (Exception)
            {
            }
        }
    }
    /// <summary>
    /// Process-wide state shared by the whole client.
    /// </summary>
    public class ParamStatic
    {
        #region 参数
        public static UserInfo m_userMode = new UserInfo();
        public static List<UserInfo> users = new List<UserInfo>();
        public static UserInfo nowSelectedUserMode = new UserInfo();
        public static List<UserInfo> friends = new List<UserInfo>();
        public static List<ConferenceInfo> conferences = new List<ConferenceInfo>();
        public static List<GroupInfo> groups = new List<GroupInfo>();
        public static List<MessageInfo> messages = new List<MessageInfo>();
        public static List<TranFileInfo> tranfiles = new List<TranFileInfo>();
        public static List<TranFileInfo> tranfilesovers = new List<TranFileInfo>();
        public static List<String> applicationmeetings = new List<string>();
        #endregion
        /// <summary>
        /// Replaces the lists rather than clearing them, so references held elsewhere keep the old
        /// contents. m_userMode, nowSelectedUserMode and tranfiles are not reset.
        /// </summary>
        public static void ParamStaticInit()
        {
            users = new List<UserInfo>();
            friends = new List<UserInfo>();
            conferences = new List<ConferenceInfo>();
            groups = new List<GroupInfo>();
            messages = new List<MessageInfo>();
            tranfilesovers = new List<TranFileInfo>();
            applicationmeetings = new List<string>();
        }
        /// <summary>
        /// Linear search by ServicesId. The first match wins, and null is returned when none
        /// matches.
        /// </summary>
        public static UserInfo GetUsersById(int id)
        {
            UserInfo model = null;
            try
            {
                foreach (UserInfo s in users)
                {
                    if (s.ServicesId == id)
                    {
                        model = s;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("HospitalCallCenterClientClient.ParamStatic.GetUsersById               根据用户ID获取在线用户对象（不能获取自己）,错误：" + ex.Message.ToString());
            }
            return model;
        }
        #region 获取用户身份中文
        /// <summary>
        /// 获取用户身份中文
        /// </summary>
        /// <param name="identity"></param>
        /// <returns></returns>
        public static string GetUserIdentityNameByIdentity(int identity)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, external DTDs and entities are not fetched while loading.
                // Settings.xml is read again on every call.
                doc.XmlResolver = null;
                doc.Load(Application.StartupPath + "\\Settings.xml");
                XmlNode n0 = doc.SelectSingleNode("settings");
                XmlNodeList n1 = n0.SelectNodes("identity");
                foreach (XmlNode n in n1)
                {
                    XmlElement el = n as XmlElement;
                    // An id that is not an integer throws and ends the search, returning "" even
                    // if a later element matches.
                    if (identity == Convert.ToInt32(el.GetAttribute("id")))
                    {
                        return el.GetAttribute("name");
                    }
                }
                // Returns an empty string, not null, both when nothing matches and on error.
                return "";
            }
            catch (Exception ex)
            {
                MultimediaCallPlatformClientLog.SetHospitalCallCenterServerLog("ParamStatic.GetUserIdentityNameByIdentity                 根据身份ID获取身份名称，错误：" + ex.Message.ToString());
                return "";
            }
        }
        #endregion
        #region 获取用户身份图片路径
        /// <summary>
        /// 获取用户身份图片路径
        /// </summary>
        /// <param name="identity"></param>
        /// <returns></returns>
        public static string GetUserIdentityPictureByIdentity(int identity)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(Application.StartupPath + "\\Settings.xml");
                XmlNode n0 = doc.SelectSingleNode("settings");
                XmlNodeList n1 = n0.SelectNodes("identity");
                foreach (XmlNode n in n1)
                {
                    XmlElement el = n as XmlElement;
                    // Same parsing rule as the name lookup: a non-integer id ends the search with
                    // "".
                    if (identity == Convert.ToInt32(el.GetAttribute("id")))
                    {
                        return el.GetAttribute("picture");
                    }
                }
                return "";
            }
            catch (Exception ex)
            {
                MultimediaCallPlatformClientLog.SetHospitalCallCenterServerLog("ParamStatic.GetUserIdentityPictureByIdentity                 根据身份ID获取身份图片路径，错误：" + ex.Message.ToString());
                return "";
            }
        }
        #endregion
        #region 获取组名
        /// <summary>
        /// 获取组名
        /// </summary>
        /// <param name="groupid"></param>
        /// <returns></returns>
        public static string GetUserGroupNameByGroupId(int groupid)
        {
            // Returns null when no group matches, unlike the identity lookups, which return "".
            foreach (GroupInfo gp in ParamStatic.groups)
            {
                if (gp.Id == groupid)
                {
                    return gp.Name;
                }
            }
            return null;
        }
        #endregion
    }
}
