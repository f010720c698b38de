using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
//调用安时图的类库
using ANYCHATAPI;
using System.IO;
using System.Security.Cryptography;
//调用辅助类库
using weltaNexHelp;
using SEDMS.ClientMain.Controls.ShellTreeView;
using System.Security.AccessControl;

namespace galraLix
{
    /// <summary>
    /// 主界面
    /// </summary>
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// 显示本地视频并且交换视频窗口大小（将对方视频和本地视频做交换）
        /// </summary>
        public void VideoExchange()
        {
            // Controls are hidden while their bounds are swapped one property at a time, so the
            // half-swapped layout is never painted.
            try
            {
                this.pic_tempvideo.Hide();
                this.pic_myvideo.Hide();
                this.pgb_tempVideo.Hide();
                this.pgb_myVideo.Hide();

                // One set of temporaries is reused for both pairs; each swap reads the first
                // control's value before it is overwritten.
                int width, height, top, left;

                width = this.pic_tempvideo.Width;
                this.pic_tempvideo.Width = this.pic_myvideo.Width;
                this.pic_myvideo.Width = width;
                height = this.pic_tempvideo.Height;
                this.pic_tempvideo.Height = this.pic_myvideo.Height;
                this.pic_myvideo.Height = height;
                top = this.pic_tempvideo.Top;
                this.pic_tempvideo.Top = this.pic_myvideo.Top;
                this.pic_myvideo.Top = top;
                left = this.pic_tempvideo.Left;
                this.pic_tempvideo.Left = this.pic_myvideo.Left;
                this.pic_myvideo.Left = left;


                // The progress bars are swapped the same way as the video windows so each bar
                // stays with its video.
                width = this.pgb_tempVideo.Width;
                this.pgb_tempVideo.Width = this.pgb_myVideo.Width;
                this.pgb_myVideo.Width = width;
                height = this.pgb_tempVideo.Height;
                this.pgb_tempVideo.Height = this.pgb_myVideo.Height;
                this.pgb_myVideo.Height = height;
                top = this.pgb_tempVideo.Top;
                this.pgb_tempVideo.Top = this.pgb_myVideo.Top;
                this.pgb_myVideo.Top = top;
                left = this.pgb_tempVideo.Left;
                this.pgb_tempVideo.Left = this.pgb_myVideo.Left;
                this.pgb_myVideo.Left = left;

                // Both windows get the same background image so neither shows a stale frame from
                // before the swap.
                this.pic_tempvideo.Image = new Bitmap(Path.Combine(Application.StartupPath, "web", "img", "other", "videobk.jpg"));
                this.pic_myvideo.Image = new Bitmap(Path.Combine(Application.StartupPath, "web", "img", "other", "videobk.jpg"));

                this.pic_tempvideo.Show();
                this.pic_myvideo.Show();
                this.pgb_tempVideo.Show();
                this.pgb_myVideo.Show();

                // The remote window now has the other window's former size, so the SDK render
                // target must be re-set to the new handle bounds after the swap; -1 addresses the
                // local user.
                ANYCHATAPI.AnyChatCoreSDK.SetVideoPos(ParamStatic.nowSelectedUserMode.ServicesId, this.pic_tempvideo.Handle, 0, 0, this.pic_tempvideo.Width, this.pic_tempvideo.Height);
                ANYCHATAPI.AnyChatCoreSDK.SetVideoPos(-1, this.pic_myvideo.Handle, 0, 0, this.pic_myvideo.Width, this.pic_myvideo.Height);
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("VideoExchange                  交换视频窗，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 会议持续时间计时器
        /// </summary>
        private void timer_sessiontime_Tick(object sender, EventArgs e)
        {
            try
            {
                // Counts seconds on every tick whether or not the page is shown; the page is only
                // updated when it is loaded and in state 4.
                timelog++;
                if (nowwebstatus == 4 && isWebLoadEnd)
                {
                    web_main.Document.InvokeScript("SetNowTime", new string[] { "连接时间：" + GetTimerstring(timelog) });
                }
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("timer_sessiontime_Tick                 会议持续时间计时器，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 返回时间格式
        /// </summary>
        private string GetTimerstring(int s)
        {
            // Formats seconds as HH:mm:ss, zero-padded to two digits; hours are not capped, so
            // 360000 gives "100:00:00". Example: 3725 gives 01:02:05.
            int i = 0;
            string h = "00", m = "00", se = "00";
            // For s under 60 the seconds are s itself; this branch and the else give the same
            // result as s % 60.
            if (s >= 60)
            {
                i = s % 60;
                se = i > 9 ? i.ToString() : "0" + i.ToString();
            }
            else
            {
                se = s > 9 ? s.ToString() : "0" + s.ToString();
            }
            // Below 3600 there are no hours, so minutes are simply s / 60 and h stays "00".
            if (s >= 3600)
            {
                i = (s / 60) % 60;
                m = i > 9 ? i.ToString() : "0" + i.ToString();
                i = (s / 60) / 60;
                h = i > 9 ? i.ToString() : "0" + i.ToString();
            }
            else
            {
                i = s / 60;
                m = i > 9 ? i.ToString() : "0" + i.ToString();
            }
            return h + ":" + m + ":" + se;
        }

        /// <summary>
        /// 开启或关闭用户语音
        /// </summary>
        public void OperatingChange(string strchecked)
        {
            try
            {
                // Only the exact string "checked" turns speaking on; any other value, including
                // null, turns it off.
                if (strchecked == "checked")
                {
                    AnyChatCoreSDK.UserSpeakControl(-1, true);//开启本地说话
                    isVoiceOpen = true;
                }
                else
                {
                    AnyChatCoreSDK.UserSpeakControl(-1, false);//关闭本地说话
                    isVoiceOpen = false;
                }
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("OperatingChange                    控制本地语音，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 消息提示
        /// </summary>
        private void timer_textMessage_Tick(object sender, EventArgs e)
        {
            try
            {
                // The inner handler catches everything, so the outer handler can only log errors
                // from the inner handler itself.
                try
                {
                    // Toggles the new-message indicator only in page state 5, giving a blink at
                    // the timer interval.
                    if (nowwebstatus == 5 && isWebLoadEnd)
                    {
                        web_main.Document.InvokeScript("togglenewsmessage");
                    }
                }
                catch (Exception ex)
                {
                    log.SetHospitalCallCenterServer("timer_textMessage_Tick                     消息提示，错误：" + ex.Message.ToString());
                }
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("timer_textMessage_Tick                 消息提示，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 外放音量/滚动条拖动事件
        /// </summary>
        private void trackBar_wsound_Scroll(object sender, EventArgs e)
        {
            try
            {
                AnyChatCoreSDK.AudioSetVolume(AnyChatCoreSDK.AudioDevice.BRAC_AD_WAVEOUT, this.trackBar_wsound.Value);
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("trackBar_wsound_Scroll                     调节外放音量，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 录入滚动条/滚动条拖动事件
        /// </summary>
        private void trackBar_nsound_Scroll(object sender, EventArgs e)
        {
            try
            {
                AnyChatCoreSDK.AudioSetVolume(AnyChatCoreSDK.AudioDevice.BRAC_AD_WAVEIN, this.trackBar_nsound.Value);

            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("trackBar_nsound_Scroll                 调节录入音量，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 调节音量（系统）
        /// </summary>
        private void SetVolumeChange_CallBack(AnyChatCoreSDK.AudioDevice device, int currentVolume, int userValue)
        {
            try
            {
                // Only output device changes are mirrored to the slider; the maximum is set before
                // the value so a value up to 100 is not rejected by an older, smaller maximum.
                if (device == AnyChatCoreSDK.AudioDevice.BRAC_AD_WAVEOUT)
                {
                    this.trackBar_wsound.Maximum = 100;
                    this.trackBar_wsound.Value = currentVolume;
                }
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("SetVolumeChange_CallBack                  系统音量被调节，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 网络状态/显示连接状态
        /// </summary>
        private void timer_ping_Tick(object sender, EventArgs e)
        {
            try
            {
                // Starts at -1 so a failed query still sends a value; a result of 5 is shown as 0.
                int delay = -1;
                AnyChatCoreSDK.QueryUserState(ParamStatic.m_userMode.ServicesId, 12, ref delay, 4);
                web_main.Document.InvokeScript("SetPing", new object[] { delay == 5 ? 0 : delay });
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("timer_ping_Tick                显示连接状态，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 显示文件传输列表
        /// </summary>
        private void TransFileUpdateUI()
        {
            web_main.Document.InvokeScript("transfileupdateui");
            // Rebuilds the list from the shared collection after the page clears it, so the page
            // matches the collection's order.
            foreach (TranFileInfo tfi in ParamStatic.tranfiles)
            {
                web_main.Document.InvokeScript("tranfileadditem", new string[] { tfi.Aspect.ToString(), tfi.Guid, tfi.Guid + ".png", tfi.Name, "2", this.BytsToStrSize(tfi.Size) });
            }
        }

        /// <summary>
        /// 传输文件
        /// </summary>
        public void TranFile()
        {
            try
            {
                if (this.openFileDialog_tranFile.ShowDialog() == DialogResult.OK)
                {
                    // The guid, without dashes, identifies this transfer in both clients and names
                    // its icon file.
                    string guid = Guid.NewGuid().ToString("N");
                    if (System.IO.File.Exists(this.openFileDialog_tranFile.FileName))
                    {
                        FileInfo fileinfo = new System.IO.FileInfo(this.openFileDialog_tranFile.FileName);
                        TranFileInfo tranfile = new TranFileInfo();
                        tranfile.Guid = guid;
                        tranfile.FileName = this.openFileDialog_tranFile.FileName;
                        tranfile.Name = fileinfo.Name;
                        // Convert.ToInt32 throws for files of 2 GB or more, and the catch below
                        // then ends the send before anything is added.
                        tranfile.Size = Convert.ToInt32(fileinfo.Length);
                        // Status 1 marks an offer we sent; Aspect true marks outgoing items in the
                        // page list.
                        tranfile.TranFileStatus = 1;
                        tranfile.Aspect = true;
                        tranfile.Suserid = ParamStatic.m_userMode.ServicesId;
                        tranfile.Tuserid = ParamStatic.nowSelectedUserMode.ServicesId;

                        // The item is stored before the request is sent, so the reply
                        // (FileTransRet) can find it by guid.
                        ParamStatic.tranfiles.Add(tranfile);

                        this.web_main.Document.InvokeScript("divtranfilevisible", new object[] { true });
                        //向对方发送传输请求
                        AnyChatHelp.AnyChatSDKTranBuff(tranfile.Tuserid, (int)cmdtransbuffer.发送文件消息,
                            new ParamInfo(AnyChatTransBufferHelp.ParamEnum.UserID.ToString(), ParamStatic.m_userMode.ServicesId.ToString()),//自己任务Id
                            new ParamInfo(AnyChatTransBufferHelp.ParamEnum.UID.ToString(), ParamStatic.nowSelectedUserMode.ServicesId.ToString()),//目标任务Id
                            new ParamInfo(AnyChatTransBufferHelp.ParamEnum.Guid.ToString(), guid),//guid
                            new ParamInfo(AnyChatTransBufferHelp.ParamEnum.Taskid.ToString(), fileinfo.Length.ToString()),//文件大小
                            new ParamInfo(AnyChatTransBufferHelp.ParamEnum.FileName.ToString(), fileinfo.Name));//文件名称

                        // The icon is saved as <guid>.png in the temporary folder, which the page
                        // loads by that name; the folder is created on first use.
                        if (System.IO.Directory.Exists(Application.StartupPath + @"\web\img\temporary"))
                        {
                            Shell32.SHFILEINFO sHFILEINFO = new Shell32.SHFILEINFO();
                            SaveFileIcon(tranfile, ref sHFILEINFO);
                        }
                        else
                        {
                            System.IO.Directory.CreateDirectory(Application.StartupPath + @"\web\img\temporary");
                            Shell32.SHFILEINFO sHFILEINFO = new Shell32.SHFILEINFO();
                            SaveFileIcon(tranfile, ref sHFILEINFO);
                        }
                        //添加文件到列表中
                        web_main.Document.InvokeScript("tranfileadditem", new string[] { tranfile.Aspect.ToString(), tranfile.Guid, tranfile.Guid + ".png", tranfile.Name, "2", this.BytsToStrSize(tranfile.Size) });
                    }
                    else
                    {
                        // The failure is shown in the message log, which is then scrolled to its
                        // bottom so the new line is visible.
                        this.web_main.Document.InvokeScript("systemmessage", new string[] { "无法找到文件(" + this.openFileDialog_tranFile.FileName + ")，文件传输失败", DateTime.Now.ToString("HH:mm:ss") });
                        web_main.Document.GetElementById("div_messageLog").ScrollTop = web_main.Document.GetElementById("div_messageLog").ScrollRectangle.Height;
                    }
                }
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("TranFile                   传输文件，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 显示文件传输的列表
        /// </summary>
        /// <param name="os">传输过来的参数</param>
        public void ReceiveFiles(System.Collections.Generic.List<ParamInfo> os)
        {
            try
            {
                // Any missing or non-numeric parameter throws here, so the offer is only logged
                // and never added.
                int sid = Convert.ToInt32(AnyChatTransBufferHelp.GetParamInfoByParams(os, AnyChatTransBufferHelp.ParamEnum.UserID.ToString()).Value);
                int tid = Convert.ToInt32(AnyChatTransBufferHelp.GetParamInfoByParams(os, AnyChatTransBufferHelp.ParamEnum.UID.ToString()).Value);
                string guid = Path.GetFileName(AnyChatTransBufferHelp.GetParamInfoByParams(os, AnyChatTransBufferHelp.ParamEnum.Guid.ToString()).Value);
                int size = Convert.ToInt32(AnyChatTransBufferHelp.GetParamInfoByParams(os, AnyChatTransBufferHelp.ParamEnum.Taskid.ToString()).Value);
                string name = AnyChatTransBufferHelp.GetParamInfoByParams(os, AnyChatTransBufferHelp.ParamEnum.FileName.ToString()).Value;

                TranFileInfo tranfile = new TranFileInfo();
                tranfile.Guid = guid;
                tranfile.Name = name;
                tranfile.Size = size;
                // Status 2 marks an offer received and not yet answered; CancelTranFile treats
                // this status as a refusal.
                tranfile.TranFileStatus = 2;
                tranfile.Aspect = false;
                tranfile.Suserid = sid;
                tranfile.Tuserid = tid;

                // Contains uses TranFileInfo's equality; the new object is never the same
                // reference, so without an override a repeated offer is added again.
                if (!ParamStatic.tranfiles.Contains(tranfile))
                {
                    ParamStatic.tranfiles.Add(tranfile);
                }

                // The list and icon are only shown on page state 4; the item is still kept so
                // TransFileUpdateUI can show it later.
                if (this.isWebLoadEnd && this.nowwebstatus == 4)
                {
                    this.web_main.Document.InvokeScript("divtranfilevisible", new object[] { true });
                }

                if (System.IO.Directory.Exists(Application.StartupPath + @"\web\img\temporary"))
                {
                    Shell32.SHFILEINFO sHFILEINFO = new Shell32.SHFILEINFO();
                    SaveFileIcon(tranfile, ref sHFILEINFO);
                }
                else
                {
                    System.IO.Directory.CreateDirectory(Application.StartupPath + @"\web\img\temporary");
                    Shell32.SHFILEINFO sHFILEINFO = new Shell32.SHFILEINFO();
                    SaveFileIcon(tranfile, ref sHFILEINFO);
                }

                if (this.isWebLoadEnd && this.nowwebstatus == 4)
                {
                    web_main.Document.InvokeScript("tranfileadditem", new string[] { tranfile.Aspect.ToString(), tranfile.Guid, tranfile.Guid + ".png", tranfile.Name, "2", this.BytsToStrSize(tranfile.Size) });
                    this.TransFileAllOperatingCheck();
                }

                // On page state 5 the message indicator starts blinking to signal the offer.
                if (this.nowwebstatus == 5 && this.isWebLoadEnd)
                {
                    this.timer_textMessage.Start();
                }
                this.ShowMessageMusic();
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("ReceiveFiles                   接到接收文件请求，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 接收文件传输
        /// </summary>
        /// <param name="guid"></param>
        public void AcceptTheCall(string guid)
        {
            try
            {
                foreach (TranFileInfo tf in ParamStatic.tranfiles)
                {
                    if (tf.Guid == guid)
                    {
                        // Accepting sends type 1 with task id "0"; FileTransRet on the sender
                        // reads 0 as "start sending".
                        AnyChatHelp.AnyChatSDKTranBuff(tf.Suserid, (int)cmdtransbuffer.文件传输进度反馈消息,
                            new ParamInfo(AnyChatTransBufferHelp.ParamEnum.Type.ToString(), "1"),
                            new ParamInfo(AnyChatTransBufferHelp.ParamEnum.Guid.ToString(), guid),
                            new ParamInfo(AnyChatTransBufferHelp.ParamEnum.Taskid.ToString(), "0"));

                        tf.TranFileStatus = 3;

                        // The loop breaks right after, so the collection is not walked after the
                        // check runs.
                        this.TransFileAllOperatingCheck();
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("AcceptTheCall                  接受传输申请，错误:" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 文件传输请求的回复
        /// </summary>
        /// <param name="os">传输过来的值</param>
        public void FileTransRet(System.Collections.Generic.List<ParamInfo> os)
        {
            try
            {
                string guid = AnyChatTransBufferHelp.GetParamInfoByParams(os, AnyChatTransBufferHelp.ParamEnum.Guid.ToString()).Value;
                // The Taskid field carries a result code here: 0 is accepted, 100201 refused,
                // 100202 cancelled.
                int typevaluse = Convert.ToInt32(AnyChatTransBufferHelp.GetParamInfoByParams(os, AnyChatTransBufferHelp.ParamEnum.Taskid.ToString()).Value);
                if (typevaluse == 0)
                {
                    //传输文件
                    foreach (TranFileInfo tf in ParamStatic.tranfiles)
                    {
                        if (tf.Guid == guid)
                        {
                            int taskid = -1;
                            // Sends the stored local path to the target; taskid is filled by the
                            // SDK and is only valid when rat is 0.
                            int rat = AnyChatCoreSDK.TransFile(tf.Tuserid, tf.FileName, 0, 1, 0, ref taskid);

                            if (rat == 0)
                            {
                                tf.TranFileStatus = 3;
                                tf.Taskid = taskid;

                                this.timer_tranfile.Start();

                                // Type 2 tells the receiver the SDK task id, so FileTransStart can
                                // match and track it.
                                AnyChatHelp.AnyChatSDKTranBuff(tf.Tuserid, (int)cmdtransbuffer.文件传输进度反馈消息,
                                new ParamInfo(AnyChatTransBufferHelp.ParamEnum.Type.ToString(), "2"),
                                new ParamInfo(AnyChatTransBufferHelp.ParamEnum.Guid.ToString(), guid),
                                new ParamInfo(AnyChatTransBufferHelp.ParamEnum.Taskid.ToString(), taskid.ToString()));
                            }
                            else
                            {
                                // A failed start leaves the item in the list with its status
                                // unchanged.
                                if (this.isWebLoadEnd && this.nowwebstatus == 4)
                                {
                                    this.web_main.Document.InvokeScript("systemmessage", new string[] { weltaNexHelp.AnyChatError.GetErrorString(rat) + "，文件传输失败", DateTime.Now.ToString("HH:mm:ss") });
                                    web_main.Document.GetElementById("div_messageLog").ScrollTop = web_main.Document.GetElementById("div_messageLog").ScrollRectangle.Height;
                                }
                            }
                        }
                    }
                }
                else
                {
                    string str = "";
                    // Any other non-zero code leaves str empty, so the message reads without a
                    // verb.
                    if (typevaluse == 100201)
                    {
                        str = "拒绝";
                    }
                    else if (typevaluse == 100202)
                    {
                        str = "取消";
                    }
                    for (int i = 0; i < ParamStatic.tranfiles.Count; i++)
                    {
                        if (guid == ParamStatic.tranfiles[i].Guid)
                        {
                            if (this.isWebLoadEnd && this.nowwebstatus == 4)
                            {
                                // The status is set only when the page is shown, but the item is
                                // removed in both cases.
                                ParamStatic.tranfiles[i].TranFileStatus = 4;
                                this.web_main.Document.InvokeScript("systemmessage",
                                    new string[] { "对方" + str + "了" + "\"" + ParamStatic.tranfiles[i].Name + "\"" + "(" + this.BytsToStrSize(ParamStatic.tranfiles[i].Size) + ")" + "的发送，文件传输失败", DateTime.Now.ToString("HH:mm:ss") });
                                web_main.Document.GetElementById("div_messageLog").ScrollTop = web_main.Document.GetElementById("div_messageLog").ScrollRectangle.Height;
                                this.web_main.Document.InvokeScript("removetranfileitem", new object[] { ParamStatic.tranfiles[i].Guid });
                            }
                            // Removing at i without stepping back skips the next item; a guid
                            // should appear once, so this only matters for duplicates.
                            ParamStatic.tranfiles.Remove(ParamStatic.tranfiles[i]);
                            if (ParamStatic.tranfiles.Count == 0)
                            {
                                this.web_main.Document.InvokeScript("divtranfilevisible", new object[] { false });
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("FileTransRet                   传输文件请求回复，错误:" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 设置文件传输开始
        /// </summary>
        /// <param name="os">传输过来的值</param>
        public void FileTransStart(System.Collections.Generic.List<ParamInfo> os)
        {
            try
            {
                string guid = AnyChatTransBufferHelp.GetParamInfoByParams(os, AnyChatTransBufferHelp.ParamEnum.Guid.ToString()).Value;
                int taskid = Convert.ToInt32(AnyChatTransBufferHelp.GetParamInfoByParams(os, AnyChatTransBufferHelp.ParamEnum.Taskid.ToString()).Value);
                foreach (TranFileInfo tf in ParamStatic.tranfiles)
                {
                    if (tf.Guid == guid)
                    {
                        tf.Taskid = taskid;
                        // NewPath is set by TransFile_CallBack when a transfer completes; the
                        // query reuses its length as the buffer size.
                        if (tf.NewPath != null)
                        {
                            StringBuilder sb = new StringBuilder(tf.NewPath);
                            AnyChatCoreSDK.QueryTransTaskInfo(tf.Suserid, tf.Taskid, 4, sb, tf.NewPath.Length);
                        }
                        this.timer_tranfile.Start();
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("FileTransStart                 文件开始传输，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 取消传输任务或拒绝传输任务
        /// </summary>
        /// <param name="guid">对应文件传输列表的guid</param>
        public void CancelTranFile(string guid)
        {
            try
            {
                for (int i = 0; i < ParamStatic.tranfiles.Count; i++)
                {
                    if (guid == ParamStatic.tranfiles[i].Guid)
                    {
                        // Status 2 means an offer not yet answered, so it is refused (100201)
                        // without an SDK task; any other status has a task to cancel and sends
                        // 100202.
                        if (ParamStatic.tranfiles[i].TranFileStatus != 2)
                        {
                            AnyChatCoreSDK.CancelTransTask(ParamStatic.tranfiles[i].Suserid, ParamStatic.tranfiles[i].Taskid);
                            // The notice goes to whichever party is not the local user, so either
                            // side can cancel.
                            AnyChatHelp.AnyChatSDKTranBuff(ParamStatic.m_userMode.ServicesId == ParamStatic.tranfiles[i].Suserid ? ParamStatic.tranfiles[i].Tuserid : ParamStatic.tranfiles[i].Suserid, (int)cmdtransbuffer.文件传输进度反馈消息,
                                new ParamInfo(AnyChatTransBufferHelp.ParamEnum.Type.ToString(), "1"),
                                new ParamInfo(AnyChatTransBufferHelp.ParamEnum.Guid.ToString(), guid),
                                new ParamInfo(AnyChatTransBufferHelp.ParamEnum.Taskid.ToString(), "100202"));

                            web_main.Document.InvokeScript("systemmessage", new string[]{
                                                                                    "您取消了\"" 
                                                                                        + ParamStatic.tranfiles[i].Name
                                                                                    + "\""+ "(" + this.BytsToStrSize(ParamStatic.tranfiles[i].Size)  + ")" + "的发送，文件传输失败",
                                                                                    DateTime.Now.ToString("HH:mm:ss")
                                                                                   });
                            web_main.Document.GetElementById("div_messageLog").ScrollTop = web_main.Document.GetElementById("div_messageLog").ScrollRectangle.Height;

                            web_main.Document.InvokeScript("removetranfileitem", new object[] { ParamStatic.tranfiles[i].Guid });
                            // The item is removed before the check and the visibility test, so
                            // both see the list without it.
                            ParamStatic.tranfiles.Remove(ParamStatic.tranfiles[i]);
                            this.TransFileAllOperatingCheck();
                            if (ParamStatic.tranfiles.Count == 0)
                            {
                                this.web_main.Document.InvokeScript("divtranfilevisible", new object[] { false });
                            }
                            break;
                        }
                        else
                        {
                            AnyChatHelp.AnyChatSDKTranBuff(ParamStatic.tranfiles[i].Suserid, (int)cmdtransbuffer.文件传输进度反馈消息,
                                new ParamInfo(AnyChatTransBufferHelp.ParamEnum.Type.ToString(), "1"),
                                new ParamInfo(AnyChatTransBufferHelp.ParamEnum.Guid.ToString(), guid),
                                new ParamInfo(AnyChatTransBufferHelp.ParamEnum.Taskid.ToString(), "100201"));

                            this.web_main.Document.InvokeScript("systemmessage", new string[]{
                                                                                    "您拒绝了\"" 
                                                                                        + ParamStatic.tranfiles[i].Name
                                                                                    + "\""+ "(" + this.BytsToStrSize(ParamStatic.tranfiles[i].Size)  + ")" + "的发送，文件传输失败",
                                                                                    DateTime.Now.ToString("HH:mm:ss")
                                                                                   });
                            web_main.Document.GetElementById("div_messageLog").ScrollTop = web_main.Document.GetElementById("div_messageLog").ScrollRectangle.Height;
                            this.web_main.Document.InvokeScript("removetranfileitem", new object[] { ParamStatic.tranfiles[i].Guid });
                            ParamStatic.tranfiles.Remove(ParamStatic.tranfiles[i]);
                            this.TransFileAllOperatingCheck();
                            if (ParamStatic.tranfiles.Count == 0)
                            {
                                this.web_main.Document.InvokeScript("divtranfilevisible", new object[] { false });
                            }
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("CancelTranFile                 取消/拒绝传输任务，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 传输文件事件
        /// </summary>
        private void TransFile_CallBack(int userId, string fileName, string filePath, int fileLength, int wParam, int lParam, int taskId, int userValue)
        {
            // lParam 1 is the only case handled; the path is stored on both the finished and the
            // active list so either can find it by user and task id.
            if (lParam == 1)
            {
                foreach (TranFileInfo tf in ParamStatic.tranfilesovers)
                {
                    if (tf.Suserid == userId && tf.Taskid == taskId)
                    {
                        tf.OldPath = filePath;
                        tf.NewPath = filePath;
                        break;
                    }
                }
                foreach (TranFileInfo tf in ParamStatic.tranfiles)
                {
                    if (tf.Suserid == userId && tf.Taskid == taskId)
                    {
                        tf.OldPath = filePath;
                        tf.NewPath = filePath;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 文件传输进度：传输完成的移到已完成列表，并显示打开文件、打开文件夹
        /// </summary>
        private void timer_tranfile_Tick(object sender, EventArgs e)
        {
            try
            {
                bool running = false;
                foreach (TranFileInfo tf in ParamStatic.tranfiles.ToArray())
                {
                    if (tf.TranFileStatus != 3)
                    {
                        continue;
                    }
                    int progress = 0;
                    // 接收方在TransFile_CallBack给出文件路径（OldPath）后才算完成
                    if (AnyChatCoreSDK.QueryTransTaskInfo(tf.Suserid, tf.Taskid, 1, ref progress, 4) != 0 || progress < 100 || (!tf.Aspect && tf.OldPath == null))
                    {
                        running = true;
                        if (this.isWebLoadEnd && this.nowwebstatus == 4)
                        {
                            this.web_main.Document.InvokeScript("tranfileprogress", new object[] { tf.Guid, progress });
                        }
                        continue;
                    }
                    // 接收方另存为时FileName为选定的保存路径
                    if (!tf.Aspect && tf.FileName != null && tf.FileName != tf.OldPath)
                    {
                        if (File.Exists(tf.FileName))
                        {
                            File.Delete(tf.FileName);
                        }
                        File.Move(tf.OldPath, tf.FileName);
                        tf.NewPath = tf.FileName;
                    }
                    tf.TranFileStatus = 5;
                    ParamStatic.tranfiles.Remove(tf);
                    ParamStatic.tranfilesovers.Add(tf);
                    if (this.isWebLoadEnd && this.nowwebstatus == 4)
                    {
                        this.web_main.Document.InvokeScript("tranfileover", new object[] { tf.Guid, tf.Aspect.ToString(), tf.Name, this.BytsToStrSize(tf.Size) });
                    }
                }
                if (!running)
                {
                    this.timer_tranfile.Stop();
                }
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("timer_tranfile_Tick                    文件传输进度，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 文件图标保存为临时文件夹中的“guid.png”（页面按此名称读取）
        /// </summary>
        private static void SaveFileIcon(TranFileInfo tranfile, ref Shell32.SHFILEINFO sHFILEINFO)
        {
            using (Icon icon = IconReader.GetFileIcon(tranfile.Name, IconReader.IconSize.Large, true, ref sHFILEINFO))
            using (Bitmap bitmap = icon.ToBitmap())
            {
                bitmap.Save(Path.Combine(Application.StartupPath, "web", "img", "temporary", tranfile.Guid + ".png"));
            }
        }

        /// <summary>
        /// 字节数转为显示的大小
        /// </summary>
        public string BytsToStrSize(int size)
        {
            if (size < 1024)
            {
                return size + "B";
            }
            if (size < 1024 * 1024)
            {
                return (size / 1024.0).ToString("0.##") + "KB";
            }
            if (size < 1024 * 1024 * 1024)
            {
                return (size / (1024.0 * 1024)).ToString("0.##") + "MB";
            }
            return (size / (1024.0 * 1024 * 1024)).ToString("0.##") + "GB";
        }

        /// <summary>
        /// 有等待答复的文件时才显示一键操作
        /// </summary>
        public void TransFileAllOperatingCheck()
        {
            try
            {
                if (this.isWebLoadEnd && this.nowwebstatus == 4)
                {
                    this.web_main.Document.InvokeScript("divtranfileallvisible", new object[] { ParamStatic.tranfiles.Exists(tf => tf.TranFileStatus == 2) });
                }
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("TransFileAllOperatingCheck                 一键操作显示，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 另存为：选择保存位置后接收
        /// </summary>
        public void Saveas(string guid)
        {
            try
            {
                TranFileInfo tf = ParamStatic.tranfiles.Find(t => t.Guid == guid);
                this.saveFileDialog_transfile.FileName = tf.Name;
                if (this.saveFileDialog_transfile.ShowDialog() == DialogResult.OK)
                {
                    tf.FileName = this.saveFileDialog_transfile.FileName;
                    this.AcceptTheCall(guid);
                }
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("Saveas                 另存为，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 等待答复的文件
        /// </summary>
        private TranFileInfo[] GetWaitingTranFiles()
        {
            return ParamStatic.tranfiles.FindAll(tf => tf.TranFileStatus == 2).ToArray();
        }

        /// <summary>
        /// 一键接收
        /// </summary>
        public void TransFileAllAccepted()
        {
            foreach (TranFileInfo tf in GetWaitingTranFiles())
            {
                this.AcceptTheCall(tf.Guid);
            }
        }

        /// <summary>
        /// 一键拒绝
        /// </summary>
        public void TransFileAllRefuse()
        {
            foreach (TranFileInfo tf in GetWaitingTranFiles())
            {
                this.CancelTranFile(tf.Guid);
            }
        }

        /// <summary>
        /// 一键另存为：选择文件夹后全部接收到该文件夹
        /// </summary>
        public void TransFileAllSaveas()
        {
            try
            {
                if (this.folderBrowserDialog_transfileall.ShowDialog() == DialogResult.OK)
                {
                    foreach (TranFileInfo tf in GetWaitingTranFiles())
                    {
                        tf.FileName = Path.Combine(this.folderBrowserDialog_transfileall.SelectedPath, Path.GetFileName(tf.Name));
                        this.AcceptTheCall(tf.Guid);
                    }
                }
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("TransFileAllSaveas                 一键另存为，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 打开接收完成的文件
        /// </summary>
        public void TransFileOverOperatingOpenfile(string guid)
        {
            try
            {
                TranFileInfo tf = ParamStatic.tranfilesovers.Find(t => t.Guid == guid);
                ShellExecute(this.Handle, "open", tf.NewPath, null, null, 1);
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("TransFileOverOperatingOpenfile                 打开文件，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 打开接收完成的文件所在的文件夹
        /// </summary>
        public void TransFileOverOperatingOpendir(string guid)
        {
            try
            {
                TranFileInfo tf = ParamStatic.tranfilesovers.Find(t => t.Guid == guid);
                ShellExecute(this.Handle, "open", Path.GetDirectoryName(tf.NewPath), null, null, 1);
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("TransFileOverOperatingOpendir                  打开文件夹，错误：" + ex.Message.ToString());
            }
        }
    }
}
