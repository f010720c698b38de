/*
 * Fills an embedded web page with user lists, search results and chat lines by calling its script
 * functions through InvokeScript, and drives the AnyChat SDK for local and remote video, audio,
 * text messages and call signalling. List and search methods set nowdivmainuistatus and push one
 * adduseriteminfo row per matching user. InitTextUI and InitVideoUI start loading a page and set
 * nowwebstatus to 4 or 5; the matching ...ForWebLoadEnd method then lays out the video boxes,
 * registers TextMessage_CallBack and rebinds the streams. ParamStatic.nowSelectedUserMode is the
 * peer shared by video, text, hang-up and call replies, and ParamStatic.messages holds the chat
 * history with an IsShow flag. Most methods catch exceptions and only log them.
 */
using System;
using System.Drawing;
using System.Net;
using System.Resources;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using weltaNexHelp;
using ANYCHATAPI;

namespace galraLix
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// 显示当前组所有成员
        /// </summary>
        /// <param name="id"></param>
        public void ShowGroupList(int id)
        {
            // Stores id in nowgroupid and switches the mode first, so a later group search (type
            // 1) filters by this group and an empty group search redraws it. Rows are only
            // appended to the page here; this method clears nothing.
            try
            {
                nowgroupid = id;
                nowdivmainuistatus = DivMainUIStatus.DIVMAINUI_GROUP;
                // The signed-in user in m_userMode is tested on its own, before the loop over
                // ParamStatic.users, so it is listed first when it belongs to the group.
                if (ParamStatic.m_userMode.GroupId == id)
                {
                    // Argument order for adduseriteminfo is service id, group id, name, group
                    // name, online status, image id; every call in this file uses this order.
                    web_main.Document.InvokeScript("adduseriteminfo", new object[] { ParamStatic.m_userMode.ServicesId, ParamStatic.m_userMode.GroupId, ParamStatic.m_userMode.Name, ParamStatic.GetUserGroupNameByGroupId(ParamStatic.m_userMode.GroupId), ParamStatic.m_userMode.OnlineStatus, ParamStatic.m_userMode.ImgId });
                }
                foreach (UserInfo thisUserInfo in ParamStatic.users)
                {
                    if (thisUserInfo.GroupId == id)
                    {
                        web_main.Document.InvokeScript("adduseriteminfo", new object[] { thisUserInfo.ServicesId, thisUserInfo.GroupId, thisUserInfo.Name, ParamStatic.GetUserGroupNameByGroupId(thisUserInfo.GroupId), thisUserInfo.OnlineStatus, thisUserInfo.ImgId });
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the listing and is only logged; rows already pushed stay on
                // the page.
                log.SetHospitalCallCenterServer("ShowGroupList                  展开分组，错误：" + ex.Message.ToString());
            }
        }
        /// <summary>
        /// 展开我的好友
        /// </summary>
        public void ShowMyFriends()
        {
            try
            {
                // Unlike ShowGroupList, this changes neither the mode nor nowgroupid and does not
                // add the signed-in user; it pushes one row per entry in ParamStatic.friends.
                foreach (UserInfo thisUserInfo in ParamStatic.friends)
                {
                    web_main.Document.InvokeScript("adduseriteminfo", new object[] { thisUserInfo.ServicesId,thisUserInfo.GroupId, thisUserInfo.Name, ParamStatic.GetUserGroupNameByGroupId(thisUserInfo.GroupId), thisUserInfo.OnlineStatus, thisUserInfo.ImgId });
                }
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("ShowMyFriends                  展开我的好友，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 在所有在线搜索
        /// </summary>
        /// <param name="str"></param>
        public void AllOnlinesSearch(string str, int nowitemstype)
        {
            try
            {
                // Type 0 searches everyone, type 1 only members of nowgroupid; any other value
                // does nothing.
                if (nowitemstype == 0)
                {
                    // An empty string restores the full list instead of filtering; a non-empty one
                    // is kept in searchstr.
                    if (str != "")
                    {
                        searchstr = str;
                        nowdivmainuistatus = DivMainUIStatus.DIVMAINUI_ALLSEARCH;
                        // Match is a case-insensitive substring test: searching "an" finds both
                        // "Ann" and "Dan", since both sides are lowered.
                        if (ParamStatic.m_userMode.Name.ToLower().Contains(str.ToLower()))
                        {
                            web_main.Document.InvokeScript("adduseriteminfo", new object[] { ParamStatic.m_userMode.ServicesId, ParamStatic.m_userMode.GroupId, ParamStatic.m_userMode.Name, ParamStatic.GetUserGroupNameByGroupId(ParamStatic.m_userMode.GroupId), ParamStatic.m_userMode.OnlineStatus, ParamStatic.m_userMode.ImgId });
                        }
                        foreach (UserInfo thisUserInfo in ParamStatic.users)
                        {
                            if (thisUserInfo.Name.ToLower().Contains(str.ToLower()))
                            {
                                web_main.Document.InvokeScript("adduseriteminfo", new object[] { thisUserInfo.ServicesId, thisUserInfo.GroupId, thisUserInfo.Name, ParamStatic.GetUserGroupNameByGroupId(thisUserInfo.GroupId), thisUserInfo.OnlineStatus, thisUserInfo.ImgId });
                            }
                        }
                    }
                    else
                    {
                        // The empty-search fallback leaves searchstr and the mode as they were
                        // before this call.
                        ShowOnlineUsers();
                    }
                }
                else if (nowitemstype == 1)
                {
                    if (str != "")
                    {
                        searchstr = str;
                        nowdivmainuistatus = DivMainUIStatus.DIVMAINUI_GROUPSEARCH;
                        // Group search needs both a name match and GroupId equal to nowgroupid,
                        // the id last stored by ShowGroupList.
                        if (ParamStatic.m_userMode.Name.ToLower().Contains(str.ToLower()) && ParamStatic.m_userMode.GroupId==nowgroupid)
                        {
                            web_main.Document.InvokeScript("adduseriteminfo", new object[] { ParamStatic.m_userMode.ServicesId, ParamStatic.m_userMode.GroupId, ParamStatic.m_userMode.Name, ParamStatic.GetUserGroupNameByGroupId(ParamStatic.m_userMode.GroupId), ParamStatic.m_userMode.OnlineStatus, ParamStatic.m_userMode.ImgId });
                        }
                        foreach (UserInfo thisUserInfo in ParamStatic.users)
                        {
                            if (thisUserInfo.Name.ToLower().Contains(str.ToLower())
                                && thisUserInfo.GroupId == nowgroupid)
                            {
                                web_main.Document.InvokeScript("adduseriteminfo", new object[] { thisUserInfo.ServicesId, thisUserInfo.GroupId, thisUserInfo.Name, ParamStatic.GetUserGroupNameByGroupId(thisUserInfo.GroupId), thisUserInfo.OnlineStatus, thisUserInfo.ImgId });
                            }
                        }
                    }
                    else 
                    {
                        // Redrawing through ShowGroupList also resets the mode to DIVMAINUI_GROUP.
                        ShowGroupList(nowgroupid);
                    }
                }
                
   
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("AllOnlinesSearch                   从当前列表搜索，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 打开摄像头
        /// </summary>
        public void RefreshRemoteVideo()
        {
            // Picks the first online user whose id differs from the local ServicesId, makes it the
            // selected peer when it is found in ParamStatic.users, and opens its video.
            // bOpenedRemoteVideo makes this happen at most once until the flag is cleared.
            try
            {
                log.SetHospitalCallCenterServer("RefreshRemoteVideo                    正在打开摄像头...");
                //打开远程视频
                int onLineUserNum = 0;
                // The guard comes after the log line, so repeated calls still log the opening
                // message.
                if (bOpenedRemoteVideo)
                {
                    return;
                }
                // Two-call pattern: the first call with a null array only reports the count, the
                // second fills an array of that size.
                AnyChatCoreSDK.GetOnlineUser(null, ref onLineUserNum);
                int[] UserList = new int[onLineUserNum];  
                AnyChatCoreSDK.GetOnlineUser(UserList, ref onLineUserNum);
                foreach (int userid in UserList)
                {
                    // Example: online ids [7, 12] with local id 7 skips 7 and opens 12.
                    if (userid != ParamStatic.m_userMode.ServicesId)
                    {
                        // When the id is not in ParamStatic.users, nowSelectedUserMode keeps its
                        // previous value and OpenRemoteVideo uses that user.
                        foreach (UserInfo thisuser in ParamStatic.users)
                        {
                            if (thisuser.ServicesId == userid)
                            {
                                ParamStatic.nowSelectedUserMode = thisuser;
                                break;
                            }
                        }
                        OpenRemoteVideo();
                        bOpenedRemoteVideo = true;
                        // Only the first other user is handled.
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("RefreshRemoteVideo                    打开 摄像头，错误：" + ex.Message.ToString());
            }
        }

        public void OpenRemoteVideo()
        {
            try
            {
                log.SetHospitalCallCenterServer("OpenRemoteVideo                     正在打开远程视频...");
                // Binds the selected peer's stream to pic_tempvideo at its current size, then
                // requests camera and speech. A null nowSelectedUserMode throws here, so
                // tempVideoIsOpen stays false and the error is logged.
                AnyChatCoreSDK.SetVideoPos(ParamStatic.nowSelectedUserMode.ServicesId, pic_tempvideo.Handle, 0, 0, pic_tempvideo.Width, pic_tempvideo.Height);
                AnyChatCoreSDK.UserCameraControl(ParamStatic.nowSelectedUserMode.ServicesId, true);
                AnyChatCoreSDK.UserSpeakControl(ParamStatic.nowSelectedUserMode.ServicesId, true);
                // tempVideoIsOpen is read by VideoUIForWebLoadEnd and TempVideoSwitch to know
                // whether the remote stream is on.
                tempVideoIsOpen = true;
                log.SetHospitalCallCenterServer("OpenRemoteVideo                  发起请求远程视频");
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("OpenRemoteVideo                     打开远程视频，错误：" + ex.Message.ToString());
            }
        }
        /// <summary>
        /// 打开本地视频
        /// </summary>
        public void ChatFormFocus()
        {
            try
            {
                // Despite its name, this opens the local video: -1 addresses the local user in
                // these SDK calls. The microphone is opened only when isVoiceOpen is set.
                AnyChatCoreSDK.SetVideoPos(-1, pic_myvideo.Handle, 0, 0, pic_myvideo.Width, pic_myvideo.Height);
                AnyChatCoreSDK.UserCameraControl(-1, true);
                if (isVoiceOpen)
                {
                    AnyChatCoreSDK.UserSpeakControl(-1, true);
                }
                // myVideoIsOpen lets both load-end handlers reopen the local camera after the page
                // reloads.
                myVideoIsOpen = true;
                log.SetHospitalCallCenterServer("ChatFormFocus                  发起请求本地视频(打开)");
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("ChatFormFocus                 起请求本地视频(打开)，错误：" + ex.Message.ToString());
            }
        }
        /// <summary>
        /// 初始化聊天界面，文字信息，关闭视频
        /// </summary>
        public void InitTextUI()
        {
            try
            {
                // Stops timer_textMessage, starts loading chatform.htm and sets nowwebstatus to 4,
                // the text-chat status checked by TextMessage_CallBack, the Enter-key handler and
                // MainForm_Activated. Setting Url only starts navigation, so page scripts cannot
                // be called yet; layout happens in TextUIForWebLoadEnd.
                timer_textMessage.Stop();
                isLinkClose = false;
                web_main.Url = new Uri(System.Windows.Forms.Application.StartupPath + @"\web\" + "chatform.htm");
                nowwebstatus = 4;
                log.SetHospitalCallCenterServer("InitTextUI                     初始化至文字为主UI");
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("InitTextUI                 初始化至文字为主UI，错误：" + ex.Message.ToString());
            }
        }
        /// <summary>
        /// 浏览器加载完成后做界面处理
        /// </summary>
        private void TextUIForWebLoadEnd()
        {
            try
            {
                // Positions are offsets from the form centre. Example with formWidth 1200 and
                // formHeight 800: pic_tempvideo is 320x216 at (644, 212) and its level bar sits at
                // top 428.
                iswashangup = false;
                pic_tempvideo.Width = 320;
                pic_tempvideo.Height = 216;
                pic_tempvideo.Location = new System.Drawing.Point(formWidth / 2 + 44, formHeight / 2 - 188);
                pic_tempvideo.Image = new System.Drawing.Bitmap(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "web", "img", "other", "videobk.jpg"));
                pic_tempvideo.Show();
                // Each level bar sits directly below its picture box with the same width and a
                // height of 10; timer_soundValue fills them.
                pgb_tempVideo.Width = pic_tempvideo.Width;
                pgb_tempVideo.Height = 10;
                pgb_tempVideo.Left = pic_tempvideo.Left;
                pgb_tempVideo.Top = pic_tempvideo.Top + pic_tempvideo.Height;
                pgb_tempVideo.Show();

                // trackBar_wsound shows the output (WAVEOUT) volume and trackBar_nsound the input
                // (WAVEIN) volume, as read further down.
                trackBar_wsound.Top = formHeight / 2 + 110;
                trackBar_wsound.Left = formWidth / 2 + 80;
                trackBar_wsound.Show();

                pic_myvideo.Width = 116;
                pic_myvideo.Height = 74;
                // With the same 1200x800 form, the local box is 116x74 at (851, 483) and its bar
                // at top 557.
                pic_myvideo.Location = new System.Drawing.Point(formWidth / 2 + 251, formHeight / 2 + 83);
                pic_myvideo.Image = new System.Drawing.Bitmap(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "web", "img", "other", "videobk.jpg"));
                pic_myvideo.Show();
                pgb_myVideo.Width = pic_myvideo.Width;
                pgb_myVideo.Height = 10;
                pgb_myVideo.Left = pic_myvideo.Left;
                pgb_myVideo.Top = pic_myvideo.Top + pic_myvideo.Height;
                pgb_myVideo.Show();

                trackBar_nsound.Top = formHeight / 2 + 140;
                trackBar_nsound.Left = formWidth / 2 + 80;
                trackBar_nsound.Show();
                trackBar_nsound.BringToFront();


                // Incoming text is routed to TextMessage_CallBack; the handler is assigned again
                // on every page load.
                SystemSetting.Text_OnReceive = new TextReceivedHandler(TextMessage_CallBack); //网络信息回调
                timer_soundValue.Start();

                // Reopens the local camera if it was on before the page changed.
                if (myVideoIsOpen)
                {
                    ChatFormFocus();
                }

                // Rebinds both streams because the boxes were just resized. A null
                // nowSelectedUserMode throws here and skips the volume reads and the message
                // replay below.
                AnyChatCoreSDK.SetVideoPos(ParamStatic.nowSelectedUserMode.ServicesId, pic_tempvideo.Handle, 0, 0, pic_tempvideo.Width, pic_tempvideo.Height);
                AnyChatCoreSDK.SetVideoPos(-1, pic_myvideo.Handle, 0, 0, pic_myvideo.Width, pic_myvideo.Height);

                int val=0;
                // Maximum is set to 100 before Value because a TrackBar throws when Value exceeds
                // Maximum, and its default Maximum is 10.
                AnyChatCoreSDK.AudioGetVolume(AnyChatCoreSDK.AudioDevice.BRAC_AD_WAVEOUT, ref val);
                trackBar_wsound.Maximum = 100;
                trackBar_wsound.Value = val;

                // val is reused; the input volume overwrites the output reading.
                AnyChatCoreSDK.AudioGetVolume(AnyChatCoreSDK.AudioDevice.BRAC_AD_WAVEIN, ref val);
                trackBar_nsound.Maximum = 100;
                trackBar_nsound.Value = val;

                // 显示在视频界面时收到、尚未显示的消息和文件
                foreach (MessageInfo thismeg in ParamStatic.messages)
                {
                    // Replays messages that arrived while the text page was not shown and marks
                    // each one shown so it is not replayed twice; the log scrolls to the bottom
                    // after each.
                    if (!thismeg.IsShow)
                    {
                        thismeg.IsShow = true;
                        // The last argument is true only for messages whose UserId is the local
                        // user, so the page can tell own lines from the peer's.
                        web_main.Document.InvokeScript("sendtextmessage", new object[] { thismeg.Name, thismeg.GroupName, thismeg.ShowTime, thismeg.Message, thismeg.UserId == ParamStatic.m_userMode.ServicesId });
                        web_main.Document.GetElementById("div_messageLog").ScrollTop = web_main.Document.GetElementById("div_messageLog").ScrollRectangle.Height;
                    }
                }
                // When transfers are pending, the file panel is made visible and the two transfer
                // refresh methods are called.
                if (ParamStatic.tranfiles.Count > 0)
                {
                    web_main.Document.InvokeScript("divtranfilevisible", new object[] { true });
                    TransFileUpdateUI();
                    TransFileAllOperatingCheck();
                }

            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("TextUIForWebLoadEnd                局部加载，错误：" + ex.Message.ToString());
            }
        }
        /// <summary>
        /// 初始化聊天界面，双视频
        /// </summary>
        public void InitVideoUI()
        {
            try
            {
                // Unlike InitTextUI, this does not stop timer_textMessage; status 5 marks the
                // double-video page.
                isLinkClose = false;
                web_main.Url = new Uri(System.Windows.Forms.Application.StartupPath + @"\web\" + "doublevideoform.htm");
                nowwebstatus = 5;
                log.SetHospitalCallCenterServer("InitVideoUI                    初始化至双视频为主UI");
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("InitVideoUI                    初始化至双视频为主UI，错误：" + ex.Message.ToString());
            }

        }

        /// <summary>
        /// 浏览器加载完成后做界面处理
        /// </summary>
        private void VideoUIForWebLoadEnd()
        {
            try
            {
                // Lays out two 474x345 boxes side by side around the centre. Example with
                // formWidth 1200: remote spans x 111 to 585, local spans x 607 to 1081, leaving a
                // 22-pixel gap.
                iswashangup = false;
                pic_tempvideo.Width = 474;
                pic_tempvideo.Height = 345;
                pic_tempvideo.Location = new System.Drawing.Point(formWidth / 2 - 489, formHeight / 2 - 216);
                pic_tempvideo.Image = new System.Drawing.Bitmap(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "web", "img", "other", "videobk.jpg"));
                pic_tempvideo.Show();
                pgb_tempVideo.Width = pic_tempvideo.Width;
                pgb_tempVideo.Height = 10;
                pgb_tempVideo.Left = pic_tempvideo.Left;
                pgb_tempVideo.Top = pic_tempvideo.Top + pic_tempvideo.Height;
                pgb_tempVideo.Show();

                pic_myvideo.Width = 474;
                pic_myvideo.Height = 345;
                pic_myvideo.Location = new System.Drawing.Point(formWidth / 2 + 7, formHeight / 2 - 216);
                pic_myvideo.Image = new System.Drawing.Bitmap(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "web", "img", "other", "videobk.jpg"));
                pic_myvideo.Show();
                pgb_myVideo.Width = pic_myvideo.Width;
                pgb_myVideo.Height = 10;
                pgb_myVideo.Left = pic_myvideo.Left;
                pgb_myVideo.Top = pic_myvideo.Top + pic_myvideo.Height;
                pgb_myVideo.Show();
                // RefreshRemoteVideo returns early once bOpenedRemoteVideo is set, so after the
                // first time the remote stream is bound only by the SetVideoPos call below.
                if (tempVideoIsOpen)
                {
                    RefreshRemoteVideo();
                }

                // Unlike the text layout, no volume sliders are set and no stored messages are
                // replayed; text arriving in status 5 only starts timer_textMessage and plays the
                // prompt sound.
                SystemSetting.Text_OnReceive = new TextReceivedHandler(TextMessage_CallBack); //网络信息回调
                timer_soundValue.Start();

                if (myVideoIsOpen)
                {
                    ChatFormFocus();
                }

                AnyChatCoreSDK.SetVideoPos(ParamStatic.nowSelectedUserMode.ServicesId, pic_tempvideo.Handle, 0, 0, pic_tempvideo.Width, pic_tempvideo.Height);
                AnyChatCoreSDK.SetVideoPos(-1, pic_myvideo.Handle, 0, 0, pic_myvideo.Width, pic_myvideo.Height);
      
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("VideoUIForWebLoadEnd                   局部加载，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Polls user state 3 into val with a 4-byte buffer: first for the local user (-1), then
        /// for the selected peer when there is one. ProgressBar.Value throws outside its range, and
        /// that exception is caught and logged.
        /// </summary>
        private void timer_soundValue_Tick(object sender, EventArgs e)
        {
            try
            {
                int val = 0;
                AnyChatCoreSDK.QueryUserState(-1, 3, ref val, 4);
                pgb_myVideo.Value = val;

                if (ParamStatic.nowSelectedUserMode != null)
                {
                    // val is reused, so the peer's reading replaces the local one before it is
                    // shown.
                    AnyChatCoreSDK.QueryUserState(ParamStatic.nowSelectedUserMode.ServicesId, 3, ref val, 4);
                    pgb_tempVideo.Value = val;
                }
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("timer_soundValue_Tick                  计时器-声音设置-采集音量，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 挂断视频
        /// </summary>
        public void CloseSession()
        {
            try
            {
                // Only a Yes answer sends anything. The tuple is the local id as sender, the peer
                // as receiver and transStepNum "0", sent as command 3; then mainweb.htm is loaded
                // with nowwebstatus 2. The final log line is written for either answer.
                DialogResult dr = MessageBox.Show("是否确定结束该视频通讯", "挂断提示", MessageBoxButtons.YesNo);
                if (dr == DialogResult.Yes)
                {
                    log.SetHospitalCallCenterServer("CloseSession                   挂断会议");
                    int sendFromId = 0;
                    int sendCommand = 3;
                    ParamInfo[] paramInfos = new ParamInfo[3];
                    paramInfos[0] = new ParamInfo(AnyChatTransBufferHelp.ParamEnum.sendFromId.ToString(), ParamStatic.m_userMode.ServicesId.ToString());
                    paramInfos[1] = new ParamInfo(AnyChatTransBufferHelp.ParamEnum.sendToId.ToString(), ParamStatic.nowSelectedUserMode.ServicesId.ToString());
                    paramInfos[2] = new ParamInfo(AnyChatTransBufferHelp.ParamEnum.transStepNum.ToString(), "0");
                    AnyChatHelp.AnyChatSDKTranBuff(sendFromId, sendCommand, paramInfos);
                    web_main.Url = new Uri(System.Windows.Forms.Application.StartupPath + @"\web\" + "mainweb.htm");
                    nowwebstatus = 2;
                }
                log.SetHospitalCallCenterServer("CloseSession               发起挂断会话");
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("CloseSession                   挂断会议，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 纯文本转为页面显示的HTML（转义与号和尖括号）
        /// </summary>
        private static string HtmlText(string text)
        {
            // The ampersand is escaped first; escaping it last would turn "&lt;" into "&amp;lt;".
            // Example: "a<b & c" becomes "a&lt;b &amp; c". Quotes are left as they are.
            return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }

        /// <summary>
        /// 发送文字消息
        /// </summary>
        /// <param name="msg"></param>
        public void SendTextMessage(string msg)
        {
            try
            {
                if (msg != "")
                {
                    // Example with family Arial, size 12px, colour #FF0000 and style "B": "hi"
                    // becomes <div
                    // style='font-family:Arial;font-size:12px;color:#FF0000;font-weight:bold;'>hi</div>.
                    string msgstr = "<div style='font-family:" + strfontfamily + ";font-size:" + strfontsize + ";color:" + strfontcolor + ";" + GetFontStyleString() + "'>" + HtmlText(msg) + "</div>";
                    // The limit is measured on the whole wrapped HTML in Encoding.Default bytes,
                    // so styling and escaping count too. At 1000 bytes or more, a system note is
                    // shown and nothing is stored or sent.
                    if (System.Text.Encoding.Default.GetBytes(msgstr).Length >= 1000)
                    {
                        web_main.Document.InvokeScript("systemmessage", new object[] { "发送消息内容超长，请分条发送。",  DateTime.Now.ToString("HH:mm:ss")});
                        web_main.Document.GetElementById("div_messageLog").ScrollTop = web_main.Document.GetElementById("div_messageLog").ScrollRectangle.Height;
                        return;
                    }
                    else
                    {
                        // The message is stored already marked shown, sent to the selected peer,
                        // echoed on the page as the local user's own line, and the input box is
                        // cleared.
                        MessageInfo thismeg = new MessageInfo();
                        thismeg.Name = ParamStatic.m_userMode.Name;
                        thismeg.GroupName = ParamStatic.GetUserGroupNameByGroupId(ParamStatic.m_userMode.GroupId);
                        thismeg.ShowTime = DateTime.Now.ToString("HH:mm:ss");
                        thismeg.Message = msgstr;
                        thismeg.IsShow = true;
                        thismeg.UserId = ParamStatic.m_userMode.ServicesId;
                        ParamStatic.messages.Add(thismeg);
                        AnyChatCoreSDK.SendTextMessage(ParamStatic.nowSelectedUserMode.ServicesId, true, msgstr, System.Text.Encoding.Default.GetBytes(msgstr).Length);
                        web_main.Document.InvokeScript("sendtextmessage", new object[] { thismeg.Name,thismeg.GroupName,thismeg.ShowTime, thismeg.Message, true });
                        web_main.Document.GetElementById("div_messageLog").ScrollTop = web_main.Document.GetElementById("div_messageLog").ScrollRectangle.Height;
                        web_main.Document.InvokeScript("divsendtextclear");
                    }
                }
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("SendTextMessage                    发送文字消息，错误：" + ex.Message.ToString());
            }
        }
        /// <summary>
        /// 获取文字样式字符串
        /// </summary>
        /// <returns></returns>
        private string GetFontStyleString()
        {
            string result = "";
            try
            {
                for (int i = 0; i < strfontstyle.Length; i++)
                {
                    if (strfontstyle[i] == 'B')
                    {
                        result += "font-weight:bold;";
                    }
                    else if (strfontstyle[i] == 'I')
                    {
                        result += "font-style:italic;";
                    }
                    else if (strfontstyle[i] == 'U')
                    {
                        result += "text-decoration:underline;";
                    }
                }
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("GetFontStyleString                 获取文字样式字符串，错误：" + ex.Message.ToString());
            }
            return result;
        }

        /// <summary>
        /// 文字消息回调函数
        /// </summary>
        /// <param name="fromuserId">来自</param>
        /// <param name="touserId">至（可以判断是否为群发和广播）</param>
        /// <param name="message">消息</param>
        /// <param name="isserect">是否为涉密（那么，这将影响界面图标变动）</param>
        private void TextMessage_CallBack(int fromuserId,int touserId,string message, bool isserect)
        {
            try
            {


                // On the loaded double-video page, incoming text starts timer_textMessage and, at
                // the end, plays the prompt sound instead of being displayed.
                if (nowwebstatus == 5 && isWebLoadEnd)
                {
                    timer_textMessage.Start();
                }
                MessageInfo thismeg = new MessageInfo();
                // An unknown sender falls back to the current peer; if both are null, the
                // exception is logged and the message is dropped.
                UserInfo fromuser = ParamStatic.GetUsersById(fromuserId) ?? ParamStatic.nowSelectedUserMode;
                thismeg.Name = fromuser.Name;
                thismeg.GroupName = ParamStatic.GetUserGroupNameByGroupId(fromuser.GroupId);
                thismeg.ShowTime = DateTime.Now.ToString("HH:mm:ss");
                // 对方的消息只保留发送方的样式，正文按纯文本重新编码后再交给页面
                Match div = Regex.Match(message, @"^<div style='([\w\s#:;.,%-]*)'>(.*)</div>$", RegexOptions.Singleline);
                // When there is no match, the whole raw message is escaped and the empty style
                // group gives style=''. Example: "<b>hi</b>" becomes <div
                // style=''>&lt;b&gt;hi&lt;/b&gt;</div>.
                string text = HtmlText(div.Success ? WebUtility.HtmlDecode(div.Groups[2].Value) : message);
                thismeg.Message = "<div style='" + div.Groups[1].Value + "'>" + text + "</div>";
                thismeg.IsShow = false;
                thismeg.UserId = fromuserId;
                // The message is shown at once only on the loaded text page; otherwise it stays
                // IsShow false and TextUIForWebLoadEnd replays it. It is added to
                // ParamStatic.messages in both cases.
                if (nowwebstatus == 4 && isWebLoadEnd)
                {
                    thismeg.IsShow = true;
                    web_main.Document.InvokeScript("sendtextmessage", new object[] { thismeg.Name, thismeg.GroupName, thismeg.ShowTime, thismeg.Message, false });
                    web_main.Document.GetElementById("div_messageLog").ScrollTop = web_main.Document.GetElementById("div_messageLog").ScrollRectangle.Height;
                }
                ParamStatic.messages.Add(thismeg);

                if (nowwebstatus == 5 && isWebLoadEnd)
                {
                    ShowMessageMusic();
                }
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("TextMessage_CallBack                  文字消息回调函数，错误：" + ex.Message.ToString());
            }
        }

        //滚动条处理（默认最底端）
        public void ScrollSet() 
        {
            web_main.Document.GetElementById("div_messageLog").ScrollTop = web_main.Document.GetElementById("div_messageLog").ScrollRectangle.Height;
        }
        /// <summary>
        /// 监测ENTER按键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void web_main_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // On the loaded text page, Enter calls the page's send-button script.
            if (nowwebstatus == 4 && isWebLoadEnd &&(e.KeyCode == Keys.Return))
            {

                web_main.Document.InvokeScript("btnsenderclickc");
            }
        }
        /// <summary>
        /// 用户切回到窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainForm_Activated(object sender, EventArgs e)
        {
            // When the window is reactivated on the text page, focus returns to the message input.
            if (nowwebstatus == 4 && isWebLoadEnd)
            {
                
                web_main.Document.InvokeScript("divsendtextfocus");
            }
        }

        /// <summary>
        /// 音量设置框，鼠标进入逻辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void trackBar_wsound_Enter(object sender, EventArgs e)
        {
            try
            {
                //鼠标进入设置焦点，（防止用户点击音量设置后，再点击发送按钮没反应的情况）
                this.ActiveControl = web_main;
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("trackBar_wsound_Enter                   trackBar_wsound_Enter，错误：" + ex.Message.ToString());
            }
        }
        /// <summary>
        /// 音量设置框，鼠标进入逻辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void trackBar_nsound_Enter(object sender, EventArgs e)
        {
            try
            {
                //鼠标进入设置焦点，（防止用户点击音量设置后，再点击发送按钮没反应的情况）
                this.ActiveControl = web_main;
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("trackBar_nsound_Enter                   trackBar_nsound_Enter，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 变更字体
        /// </summary>
        /// <param name="family">字体类型</param>
        public void FontFamilyChange(string family)
        {
            try
            {
                // Each font change stores the new value and pushes all four settings to
                // InitFontInfo, so the input preview uses the same style SendTextMessage will wrap
                // messages in.
                strfontfamily = family;
                web_main.Document.InvokeScript("InitFontInfo", new object[] { strfontfamily, strfontsize, strfontcolor, GetFontStyleString() });
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("FontFamilyChange                   变更字体，错误：" + ex.Message.ToString());
            }
        }
        /// <summary>
        /// 变更字体大小
        /// </summary>
        /// <param name="size">字体大小</param>
        public void FontSizeChange(string size)
        {
            try
            {
                strfontsize = size;
                web_main.Document.InvokeScript("InitFontInfo", new object[] { strfontfamily, strfontsize, strfontcolor, GetFontStyleString() });
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("FontSizeChange                   变更字体大小，错误：" + ex.Message.ToString());
            }
        }
        /// <summary>
        /// 变更字色
        /// </summary>
        public void FontColorChange()
        {
            // For an unnamed colour, Color.Name is eight hex digits in ARGB order, so "ffff0000"
            // becomes "#ff0000" once the alpha digits are dropped. For a name shorter than eight
            // characters, such as "Red", Substring throws and strfontcolor keeps that name, which
            // is also sent to the page.
            ColorDialog colorDialog = new ColorDialog();
            DialogResult dr = colorDialog.ShowDialog();
            if (dr == DialogResult.OK)
            {
                try
                {
                    try
                    {
                        strfontcolor = colorDialog.Color.Name;
                        strfontcolor = "#" + strfontcolor.Substring(2, 6);
                        web_main.Document.InvokeScript("InitFontInfo", new object[] { strfontfamily, strfontsize, strfontcolor, GetFontStyleString() });
                    }
                    catch (Exception)
                    {
                        web_main.Document.InvokeScript("InitFontInfo", new object[] { strfontfamily, strfontsize, colorDialog.Color.Name, GetFontStyleString() });
                    }
                }
                catch (Exception ex)
                {
                    log.SetHospitalCallCenterServer("FontColorChange                    变更颜色，错误：" + ex.Message.ToString());
                }
            }
        }
        /// <summary>
        /// 变更字体样式
        /// </summary>
        /// <param name="str"></param>
        public void FontStyleChange(string str)
        {
            try
            {
                // Toggles a style letter. Example: adding "B" then "I" gives "BI"; sending "B"
                // again leaves "I".
                if (!strfontstyle.Contains(str))
                {
                    strfontstyle += str;
                }
                else
                {
                    strfontstyle = strfontstyle.Replace(str, "");
                }
                web_main.Document.InvokeScript("InitFontInfo", new object[] { strfontfamily, strfontsize, strfontcolor, GetFontStyleString() });
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("FontStyleChange                    变更字体样式，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 远程视频开关
        /// </summary>
        public void TempVideoSwitch()
        {
            try
            {
                // Only the camera is switched here; the peer's speech is left as it was. Turning
                // it on rebinds the stream to the box's current size first.
                if (tempVideoIsOpen)
                {
                    AnyChatCoreSDK.UserCameraControl(ParamStatic.nowSelectedUserMode.ServicesId, false);
                    pic_tempvideo.Image = new System.Drawing.Bitmap(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "web", "img", "other", "videobk.jpg"));
                    tempVideoIsOpen = false;
                    web_main.Document.InvokeScript("settempvideosrc", new object[] { false });
                }
                else
                {
                    AnyChatCoreSDK.SetVideoPos(ParamStatic.nowSelectedUserMode.ServicesId, pic_tempvideo.Handle, 0, 0, pic_tempvideo.Width, pic_tempvideo.Height);
                    AnyChatCoreSDK.UserCameraControl(ParamStatic.nowSelectedUserMode.ServicesId, true);
                    tempVideoIsOpen = true;
                    web_main.Document.InvokeScript("settempvideosrc", new object[] { true });
                }
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("TempVideoSwitch                    远程视频开关，错误：" + ex.Message.ToString());
            }
        }
        /// <summary>
        /// 我的视频开关
        /// </summary>
        public void MyVideoSwitch()
        {
            try
            {
                // The local toggle mirrors the remote one with -1 as the user, restores the
                // placeholder image when turned off and tells the page through setmyvideosrc.
                if (myVideoIsOpen)
                {
                    AnyChatCoreSDK.UserCameraControl(-1, false);
                    pic_myvideo.Image = new System.Drawing.Bitmap(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "web", "img", "other", "videobk.jpg"));
                    myVideoIsOpen = false;
                    web_main.Document.InvokeScript("setmyvideosrc", new object[] { false });
                }
                else
                {
                    AnyChatCoreSDK.SetVideoPos(-1, pic_myvideo.Handle, 0, 0, pic_myvideo.Width, pic_myvideo.Height);
                    AnyChatCoreSDK.UserCameraControl(-1, true);
                    myVideoIsOpen = true;
                    web_main.Document.InvokeScript("setmyvideosrc", new object[] { true });
                }
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("MyVideoSwitch                  本地视频开关，错误：" + ex.Message.ToString());
            }
        }

        #region 呼叫
        /// <summary>
        /// 呼叫对方（经服务器转给对方）
        /// </summary>
        public void Call(int id)
        {
            try
            {
                // An unknown id keeps the previous selection, but the call is still sent to id and
                // the prompt shows no name.
                UserInfo user = ParamStatic.GetUsersById(id);
                if (user != null)
                {
                    ParamStatic.nowSelectedUserMode = user;
                }
                AnyChatHelp.AnyChatSDKTranBuff(0, (int)cmdtransbuffer.被呼叫,
                    new ParamInfo(AnyChatTransBufferHelp.ParamEnum.sendFromId.ToString(), ParamStatic.m_userMode.ServicesId.ToString()),
                    new ParamInfo(AnyChatTransBufferHelp.ParamEnum.sendToId.ToString(), id.ToString()));
                web_main.Document.InvokeScript("callmessage", new object[] { "正在呼叫" + (user == null ? "" : user.Name) + "..." });
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("Call                   呼叫对方，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 呼叫已送达对方（多人选项消息，状态2）
        /// </summary>
        public void CallIssuccess(System.Collections.Generic.List<ParamInfo> list)
        {
            try
            {
                // The list argument is not read; the text names the currently selected peer.
                web_main.Document.InvokeScript("callmessage", new object[] { "已呼叫" + ParamStatic.nowSelectedUserMode.Name + "，等待对方接受视频通话..." });
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("CallIssuccess                  呼叫已送达，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 被呼叫：提示音，窗口前置，显示来电
        /// </summary>
        public void PassiveCall(System.Collections.Generic.List<ParamInfo> list)
        {
            try
            {
                // The caller's id comes from the sendFromId parameter. An unknown caller makes the
                // selection null, so user.Name throws after the sound has played and the window
                // has been raised.
                int id = Convert.ToInt32(AnyChatTransBufferHelp.GetParamInfoByParams(list, AnyChatTransBufferHelp.ParamEnum.sendFromId.ToString()).Value);
                UserInfo user = ParamStatic.GetUsersById(id);
                ParamStatic.nowSelectedUserMode = user;
                ShowMessageMusic();
                // Restores a minimised window before bringing it to the foreground.
                if (IsIconic(this.Handle))
                {
                    OpenIcon(this.Handle);
                }
                SetForegroundWindow(this.Handle);
                web_main.Document.InvokeScript("passivecall", new object[] { user.Name, ParamStatic.GetUserGroupNameByGroupId(user.GroupId) });
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("PassiveCall                    被呼叫，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 答复呼叫（状态1同意，0拒绝）
        /// </summary>
        private void CallReply(int status)
        {
            // sendFromId carries the selected peer's id and sendToId the local id, the reverse of
            // the order used in Call. Exceptions propagate to AcceptCall or RejectCall, which log
            // them.
            AnyChatHelp.AnyChatSDKTranBuff(0, (int)cmdtransbuffer.呼叫反馈消息,
                new ParamInfo(AnyChatTransBufferHelp.ParamEnum.sendFromId.ToString(), ParamStatic.nowSelectedUserMode.ServicesId.ToString()),
                new ParamInfo(AnyChatTransBufferHelp.ParamEnum.sendToId.ToString(), ParamStatic.m_userMode.ServicesId.ToString()),
                new ParamInfo(AnyChatTransBufferHelp.ParamEnum.状态.ToString(), status.ToString()));
        }

        /// <summary>
        /// 同意视频
        /// </summary>
        public void AcceptCall()
        {
            try
            {
                CallReply(1);
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("AcceptCall                 同意视频，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 拒绝视频
        /// </summary>
        public void RejectCall()
        {
            try
            {
                CallReply(0);
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("RejectCall                 拒绝视频，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 重呼消息：对方拒绝（状态0）或无法接通，询问是否重新呼叫
        /// </summary>
        public void ReCall(System.Collections.Generic.List<ParamInfo> list)
        {
            try
            {
                // Status "0" gives the rejection text; any other value gives the unreachable text.
                string status = AnyChatTransBufferHelp.GetParamInfoByParams(list, AnyChatTransBufferHelp.ParamEnum.状态.ToString()).Value;
                web_main.Document.InvokeScript("recallmessage", new object[] { (status == "0" ? "对方拒绝了您的视频请求" : "对方不在线或无法接通") + "，是否重新呼叫？" });
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("ReCall                 重呼消息，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 重新呼叫
        /// </summary>
        public void CanCall()
        {
            // Has no try block, so a null selection throws to the caller before Call's own handler
            // runs.
            Call(ParamStatic.nowSelectedUserMode.ServicesId);
        }

        /// <summary>
        /// 不再呼叫，继续当前窗口操作
        /// </summary>
        public void ContinueToOperate()
        {
            try
            {
                // An empty string clears the call prompt on the page.
                web_main.Document.InvokeScript("callmessage", new object[] { "" });
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("ContinueToOperate                  继续当前操作，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 呼叫反馈消息：进入服务器分配的房间（进入后打开聊天界面）
        /// </summary>
        public void EnterRoom(int room)
        {
            try
            {
                // Only requests entry into the room number received; nothing here opens the chat
                // page.
                AnyChatCoreSDK.EnterRoom(room, "", 0);
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("EnterRoom                  进入房间，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 消息提示音（子线程播放）
        /// </summary>
        public void ShowMessageMusic()
        {
            try
            {
                // Plays the sound on a background thread so the UI thread is not blocked, and the
                // thread cannot keep the process alive. pt and ChildThread are replaced on every
                // call.
                wparam = SHOWMSGMUSIC.ToString();
                pt = new System.Threading.ParameterizedThreadStart(PlayMessageMusic);
                ChildThread = new System.Threading.Thread(pt);
                ChildThread.IsBackground = true;
                ChildThread.Start(wparam);
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("ShowMessageMusic                   消息提示音，错误：" + ex.Message.ToString());
            }
        }

        private void PlayMessageMusic(object state)
        {
            try
            {
                // The sound plays only when the string passed through Start converts back to
                // SHOWMSGMUSIC.
                msgMusic music = new msgMusic(System.Media.SystemSounds.Asterisk.Play);
                if (Convert.ToInt32(state) == SHOWMSGMUSIC)
                {
                    music();
                }
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("PlayMessageMusic                   播放提示音，错误：" + ex.Message.ToString());
            }
        }
        #endregion
    }
}
