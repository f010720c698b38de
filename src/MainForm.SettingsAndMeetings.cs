/*
 * Partial MainForm code that runs the advanced-settings panel and the meeting list. Opening the
 * panel through UpdateEquipment, or switching its tabs, refills the device combo boxes from the
 * ANYCHATAPI.AnyChatCoreSDK enumerations and the numeric controls from the int*ctrl fields. The
 * submit buttons push the choices back to the SDK and report through script calls into web_main.
 * Meeting records arrive as ParamInfo lists, are turned into ConferenceInfo by GetConference and
 * appended to ParamStatic.conferences, and ShowMeetings rebuilds the page's list from that
 * collection. Creating a meeting validates the form, records the name in
 * ParamStatic.applicationmeetings and sends a request, and ReplyCreateMeeting later adds the
 * result and clears the pending name; both panels share downPoint for dragging.
 */
using weltaNexHelp;
using Model;
using System;
using System.IO.Ports;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Text;
using System.Windows.Forms;

namespace galraLix
{
    public partial class MainForm : Form
    {
        private delegate void msgMusic();

        #region 高级设置中控制高级设置UI的组件（自定义视频参数、切换4：3与16：9、设备选择、一键更新设备）
        #region 设备与参数初始化以及控制
        /// <summary>
        /// Fills the three device combo boxes with the same two-call pattern: the first Enum call
        /// passes a null array and the code uses the resulting num to size the array, which the
        /// second call fills with pointers to ANSI strings. Each box's text is then set to the
        /// device the SDK reports as current, read into a 256-character buffer. Any exception stops
        /// the remaining steps and is only logged.
        /// </summary>
        public void UpdateEquimentInit()
        {
            try
            {
                // Resets the panel to its short height, since the custom video-parameter view may
                // have enlarged it to 520.
                pan_advancedSetting.Height = 260;
                #region 视频采集设备
                Int32 num = -1;
                ANYCHATAPI.AnyChatCoreSDK.EnumVideoCapture(null, ref num);
                IntPtr[] ptrs = new IntPtr[num];
                ANYCHATAPI.AnyChatCoreSDK.EnumVideoCapture(ptrs, ref num);
                this.cb_videoCaptureDevice.Items.Clear();
                foreach (IntPtr ptr in ptrs)
                {
                    this.cb_videoCaptureDevice.Items.Add(Marshal.PtrToStringAnsi(ptr));
                }
                System.Text.StringBuilder _Str = new System.Text.StringBuilder(256);
                ANYCHATAPI.AnyChatCoreSDK.GetCurVideoCapture(_Str, 256);
                this.cb_videoCaptureDevice.Text = _Str.ToString();
                #endregion
                #region 音频采集设备
                ANYCHATAPI.AnyChatCoreSDK.EnumAudioCapture(null, ref num);
                ptrs = new IntPtr[num];
                ANYCHATAPI.AnyChatCoreSDK.EnumAudioCapture(ptrs, ref num);
                this.cb_audioCaptureDevice.Items.Clear();
                foreach (IntPtr ptr in ptrs)
                {
                    this.cb_audioCaptureDevice.Items.Add(Marshal.PtrToStringAnsi(ptr));
                }
                _Str = new System.Text.StringBuilder(256);
                ANYCHATAPI.AnyChatCoreSDK.GetCurAudioCapture(_Str, 256);
                this.cb_audioCaptureDevice.Text = _Str.ToString();
                #endregion
                #region 音频播放设备
                ANYCHATAPI.AnyChatCoreSDK.EnumAudioPlayback(null, ref num);
                ptrs = new IntPtr[num];
                ANYCHATAPI.AnyChatCoreSDK.EnumAudioPlayback(ptrs, ref num);
                this.cb_audioPlaybackDevice.Items.Clear();
                foreach (IntPtr ptr in ptrs)
                {
                    this.cb_audioPlaybackDevice.Items.Add(Marshal.PtrToStringAnsi(ptr));
                }
                _Str = new System.Text.StringBuilder(256);
                ANYCHATAPI.AnyChatCoreSDK.GetCurAudioPlayback(_Str, 256);
                this.cb_audioPlaybackDevice.Text = _Str.ToString();
                #endregion
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("UpdateEquimentInit             初始化设备选择，错误：" + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Applies the three selections in order. Because &amp;&amp; short-circuits, a nonzero
        /// return from one select call skips the later ones, and in that case no message is shown
        /// and the panel stays open.
        /// </summary>
        private void btn_subEquipment_Click(object sender, EventArgs e)
        {
            try
            {
                if (ANYCHATAPI.AnyChatCoreSDK.SelectVideoCapture(this.cb_videoCaptureDevice.Text) == 0 && ANYCHATAPI.AnyChatCoreSDK.SelectAudioCapture(this.cb_audioCaptureDevice.Text) == 0 && ANYCHATAPI.AnyChatCoreSDK.SelectAudioPlayback(this.cb_audioPlaybackDevice.Text) == 0)
                {
                    // Posts a timed success line into the page, then scrolls div_messageLog to the
                    // bottom by setting ScrollTop to its full scroll height; the same pair of
                    // steps follows each temmessagesuccess call in this file.
                    this.web_main.Document.InvokeScript("temmessagesuccess", new object[] { "本地设备设置成功，正在使用新的设置。", DateTime.Now.ToString("HH:mm:ss") });
                    this.web_main.Document.GetElementById("div_messageLog").ScrollTop = this.web_main.Document.GetElementById("div_messageLog").ScrollRectangle.Height;
                    pan_advancedSetting.Hide();
                }
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("ApplyTheEquimentUpdate                应用更新，错误：" + ex.Message.ToString());
            }
        }
        #endregion
        #region 视频参数设置
        /// <summary>
        /// Preset for the average option: sets the fields, pushes them to the SDK through
        /// SetVideoParameters, then records state 1, which VideoParametersInit reads to re-check
        /// the matching radio button.
        /// </summary>
        private void SetVideoParamsToAverage()
        {
            intBitratectrl = 60000;
            intGopctrl = 30;
            intFpsctrl = 15;
            intPresetctrl = 3;
            intWidthctrl = 320;
            intHeightctrl = 240;
            SetVideoParameters();
            intVideoParamsNowstatus = 1;
        }
        /// <summary>
        /// Preset for the quality option: bitrate 0 and quality 4 are set together, followed by the
        /// same push-and-record sequence as the average preset, with state 2.
        /// </summary>
        private void SetVideoParamsToQuality()
        {
            intBitratectrl = 0;
            intQualityctrl = 4;
            intGopctrl = 20;
            intFpsctrl = 8;
            intPresetctrl = 3;
            intWidthctrl = 320;
            intHeightctrl = 240;
            SetVideoParameters();
            intVideoParamsNowstatus = 2;
        }
        /// <summary>
        /// Copies the stored fields into the NumericUpDown controls and re-checks the radio button
        /// matching intVideoParamsNowstatus (1 average, 2 quality, 3 custom; any other value checks
        /// none). A field outside a control's Minimum to Maximum range makes that Value assignment
        /// throw, and nothing in this method catches it.
        /// </summary>
        public void VideoParametersInit()
        {
            pan_advancedSetting.Height = 260;
            nud_bitratectrl.Value = intBitratectrl;
            nud_qualityctrl.Value = intQualityctrl;
            nud_gopctrl.Value = intGopctrl;
            nud_fpsctrl.Value = intFpsctrl;
            nud_presetctrl.Value = intPresetctrl;
            nud_widthctrl.Value = intWidthctrl;
            nud_heightctrl.Value = intHeightctrl;
            if (intVideoParamsNowstatus == 1)
            {
                rb_videoParamsAverage.Checked = true;
            }
            else if (intVideoParamsNowstatus == 2)
            {
                rb_videoParamsQuality.Checked = true;
            }
            else if (intVideoParamsNowstatus == 3)
            {
                rb_videoParamsCustom.Checked = true;
                // Setting Checked to true raises no CheckedChanged when the button is already
                // checked, so the handler is called directly to reapply the tall layout that the
                // height reset at the top of this method undid.
                rb_videoParamsCustom_CheckedChanged(new Object(), new EventArgs());
            }
        }
        /// <summary>
        /// Pushes each stored video field to the SDK by reference with a size of 4, the byte size
        /// of an int, so the fields must already hold the values to send before this is called.
        /// </summary>
        public void SetVideoParameters()
        {
            //码率
            ANYCHATAPI.AnyChatCoreSDK.SetSDKOption(30, ref intBitratectrl, 4);
            //视频质量
            ANYCHATAPI.AnyChatCoreSDK.SetSDKOption(31, ref intQualityctrl, 4);
            //关键帧间隔
            ANYCHATAPI.AnyChatCoreSDK.SetSDKOption(32, ref intGopctrl, 4);
            //帧速率
            ANYCHATAPI.AnyChatCoreSDK.SetSDKOption(33, ref intFpsctrl, 4);
            //压缩速度
            ANYCHATAPI.AnyChatCoreSDK.SetSDKOption(34, ref intPresetctrl, 4);
            //视频宽度
            ANYCHATAPI.AnyChatCoreSDK.SetSDKOption(38, ref intWidthctrl, 4);
            //视频高度
            ANYCHATAPI.AnyChatCoreSDK.SetSDKOption(39, ref intHeightctrl, 4);
            // A local variable is needed because the option value is passed by ref; it is always
            // 1.
            int intValue = 1;
            //双向视频
            ANYCHATAPI.AnyChatCoreSDK.SetSDKOption(35, ref intValue, 4);
        }
        /// <summary>
        /// 自定义视频参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rb_videoParamsCustom_CheckedChanged(object sender, EventArgs e)
        {
            // Custom mode needs room for the numeric inputs: on the video tab (index 1) the panel
            // grows to 520 and, if it sits low enough, moves up 130. Example: with form Height 800
            // and Top 300, 300 exceeds both 130 and 200, so Top becomes 170; with Top 150 it
            // stays, since 150 is not above 200. On other tabs nothing changes. Leaving custom
            // mode restores 260 without moving the panel back down.
            if (rb_videoParamsCustom.Checked)
            {
                if (tbc_advancedSettings.SelectedIndex == 1)
                {
                    this.pan_advancedSetting.Height = 520;
                    if (this.pan_advancedSetting.Top > 130 && this.pan_advancedSetting.Top > this.Height / 4)
                    {
                        this.pan_advancedSetting.Top -= 130;
                    }
                }
            }
            else
            {
                pan_advancedSetting.Height = 260;
            }

        }
        /// <summary>
        /// 视频参数，获取UI界面中自定义视频参数，若满足条件则应用设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_subVideoParams_Click(object sender, EventArgs e)
        {
            // Exactly one branch runs: average and quality apply fixed presets, while the
            // remaining case (custom) reads the numeric controls; each branch reports success and
            // hides the panel.
            if (rb_videoParamsAverage.Checked)
            {
                SetVideoParamsToAverage();
                this.web_main.Document.InvokeScript("temmessagesuccess", new Object[] { "视频参数设置成功，当前为平均模式。", DateTime.Now.ToString("HH:mm:ss") });
                this.web_main.Document.GetElementById("div_messageLog").ScrollTop = this.web_main.Document.GetElementById("div_messageLog").ScrollRectangle.Height;
                pan_advancedSetting.Hide();
            }
            else if (rb_videoParamsQuality.Checked)
            {
                SetVideoParamsToQuality();
                this.web_main.Document.InvokeScript("temmessagesuccess", new Object[] { "视频参数设置成功，当前为质量因子模式。", DateTime.Now.ToString("HH:mm:ss") });
                this.web_main.Document.GetElementById("div_messageLog").ScrollTop = this.web_main.Document.GetElementById("div_messageLog").ScrollRectangle.Height;
                pan_advancedSetting.Hide();
            }
            else
            {
                // Convert.ToInt32 on a decimal rounds to the nearest integer, ties to even, so any
                // fractional control value is stored as a whole number.
                intBitratectrl = Convert.ToInt32(nud_bitratectrl.Value);
                intQualityctrl = Convert.ToInt32(nud_qualityctrl.Value);
                intGopctrl = Convert.ToInt32(nud_gopctrl.Value);
                intFpsctrl = Convert.ToInt32(nud_fpsctrl.Value);
                intPresetctrl = Convert.ToInt32(nud_presetctrl.Value);
                intWidthctrl = Convert.ToInt32(nud_widthctrl.Value);
                intHeightctrl = Convert.ToInt32(nud_heightctrl.Value);
                SetVideoParameters();
                // State 3 makes VideoParametersInit re-select the custom option the next time the
                // panel opens.
                intVideoParamsNowstatus = 3;
                this.web_main.Document.InvokeScript("temmessagesuccess", new Object[] { "视频参数设置成功，当前为自定义模式。", DateTime.Now.ToString("HH:mm:ss") });
                this.web_main.Document.GetElementById("div_messageLog").ScrollTop = this.web_main.Document.GetElementById("div_messageLog").ScrollRectangle.Height;
                pan_advancedSetting.Hide();
            }
        }
        #endregion
        #endregion

        #region 高级设置面板（打开、切换、拖动、关闭）
        /// <summary>
        /// 打开高级设置（本地设备页）
        /// </summary>
        public void UpdateEquipment()
        {
            try
            {
                // Selecting the device tab raises SelectedIndexChanged only if the index actually
                // changes, and showing a hidden panel then raises VisibleChanged, so the device
                // lists may be loaded twice.
                tbc_advancedSettings.SelectedIndex = 0;
                ShowPanel(pan_advancedSetting);
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("UpdateEquipment                打开高级设置，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Reloads both tabs each time the panel becomes visible, so it reflects the SDK's current
        /// devices and the stored video fields; hiding it does nothing.
        /// </summary>
        private void pan_advancedSetting_VisibleChanged(object sender, EventArgs e)
        {
            if (pan_advancedSetting.Visible)
            {
                UpdateEquimentInit();
                VideoParametersInit();
            }
        }

        /// <summary>
        /// 切换页：各页的初始化与高度
        /// </summary>
        private void tbc_advancedSettings_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Tab 0 reloads devices, tab 1 reloads video parameters (which resets the height
                // and may re-expand it for custom mode), and any other tab uses the short height.
                if (tbc_advancedSettings.SelectedIndex == 0)
                {
                    UpdateEquimentInit();
                }
                else if (tbc_advancedSettings.SelectedIndex == 1)
                {
                    VideoParametersInit();
                }
                else
                {
                    pan_advancedSetting.Height = 260;
                }
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("tbc_advancedSettings_SelectedIndexChanged                  切换高级设置页，错误：" + ex.Message.ToString());
            }
        }

        private void pan_advancedSetting_MouseDown(object sender, MouseEventArgs e)
        {
            // Records the grab point in panel coordinates; DragPanel measures movement against it.
            // The create-meeting panel's handlers write the same downPoint field.
            downPoint = e.Location;
        }

        private void pan_advancedSetting_MouseMove(object sender, MouseEventArgs e)
        {
            DragPanel(pan_advancedSetting, e);
        }

        /// <summary>
        /// 在窗体中央显示面板
        /// </summary>
        private void ShowPanel(Panel panel)
        {
            // Centres the panel in the client area: for example, client width 800 and panel width
            // 400 give Left 200. Integer division drops any odd pixel.
            panel.Left = (this.ClientSize.Width - panel.Width) / 2;
            panel.Top = (this.ClientSize.Height - panel.Height) / 2;
            panel.Show();
            panel.BringToFront();
        }

        /// <summary>
        /// 按住左键拖动面板（downPoint为按下时的位置）
        /// </summary>
        private void DragPanel(Panel panel, MouseEventArgs e)
        {
            // e.X and e.Y are relative to the panel, so moving it by the difference keeps the
            // grabbed point under the cursor: with downPoint (10,5) and a move event at (25,8) the
            // panel shifts 15 right and 3 down, after which the cursor is again at (10,5) in panel
            // coordinates. Only the left button drags.
            if (e.Button == MouseButtons.Left)
            {
                panel.Left += e.X - downPoint.X;
                panel.Top += e.Y - downPoint.Y;
            }
        }

        private void btn_advancedSettingsClose_Click(object sender, EventArgs e)
        {
            pan_advancedSetting.Hide();
        }

        /// <summary>
        /// 打开右侧在线帮助
        /// </summary>
        public void wwwanychatcn(string link)
        {
            try
            {
                // Hands the link to ShellExecute with the open verb, so the shell picks the
                // handler for it, such as the default browser for a web address.
                ShellExecute(this.Handle, "open", link, null, null, 1);
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("wwwanychatcn                   打开在线帮助，错误：" + ex.Message.ToString());
            }
        }
        #endregion

        #region 会议
        /// <summary>
        /// 由指令参数生成会议
        /// </summary>
        private static ConferenceInfo GetConference(System.Collections.Generic.List<ParamInfo> list)
        {
            // Looks up each field by its ParamEnum name in the list. Numeric fields go through
            // Convert.ToInt32, so a non-numeric value throws FormatException and no object is
            // returned; the callers catch and log that.
            ConferenceInfo meeting = new ConferenceInfo();
            meeting.Id = Convert.ToInt32(AnyChatTransBufferHelp.GetParamInfoByParams(list, AnyChatTransBufferHelp.ParamEnum.MeetingId.ToString()).Value);
            meeting.Name = AnyChatTransBufferHelp.GetParamInfoByParams(list, AnyChatTransBufferHelp.ParamEnum.Name.ToString()).Value;
            meeting.Theme = AnyChatTransBufferHelp.GetParamInfoByParams(list, AnyChatTransBufferHelp.ParamEnum.Theme.ToString()).Value;
            meeting.Type = Convert.ToInt32(AnyChatTransBufferHelp.GetParamInfoByParams(list, AnyChatTransBufferHelp.ParamEnum.Type.ToString()).Value);
            meeting.VideoCount = Convert.ToInt32(AnyChatTransBufferHelp.GetParamInfoByParams(list, AnyChatTransBufferHelp.ParamEnum.VideoCount.ToString()).Value);
            meeting.SpeakMode = Convert.ToInt32(AnyChatTransBufferHelp.GetParamInfoByParams(list, AnyChatTransBufferHelp.ParamEnum.SpeakMode.ToString()).Value);
            // StartTime is kept as the text received, not parsed.
            meeting.StartTime = AnyChatTransBufferHelp.GetParamInfoByParams(list, AnyChatTransBufferHelp.ParamEnum.StartTime.ToString()).Value;
            return meeting;
        }

        /// <summary>
        /// 会议数据（登录指令2）
        /// </summary>
        public void MeetingData(System.Collections.Generic.List<ParamInfo> list)
        {
            try
            {
                // Appends without checking for an existing Id and without redrawing; DataFinish
                // triggers the refresh.
                ParamStatic.conferences.Add(GetConference(list));
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("MeetingData                    会议数据，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 数据发送完毕（多人选项消息，状态1）：刷新当前显示的列表
        /// </summary>
        public void DataFinish(System.Collections.Generic.List<ParamInfo> list)
        {
            try
            {
                // Redraws only when the meeting list is the current view (ShowMeetings sets
                // webLeftShowStatus to 2), the page has finished loading and nowwebstatus is 2;
                // otherwise the data waits for the next ShowMeetings call. The list argument is
                // not read.
                if (nowwebstatus == 2 && isWebLoadEnd && webLeftShowStatus == 2)
                {
                    ShowMeetings();
                }
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("DataFinish                 数据发送完毕，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 显示所有会议
        /// </summary>
        public void ShowMeetings()
        {
            try
            {
                // Marks the meeting list as the current view, which DataFinish and
                // ReplyCreateMeeting check before redrawing.
                webLeftShowStatus = 2;
                // Clears the page list and then re-adds every entry, so the page mirrors
                // ParamStatic.conferences in its order; a failing addmeetingitem call stops the
                // loop and leaves a partial list.
                this.web_main.Document.InvokeScript("clearmeetingitems");
                foreach (ConferenceInfo meeting in ParamStatic.conferences)
                {
                    this.web_main.Document.InvokeScript("addmeetingitem", new object[] { meeting.Id, meeting.Name, meeting.Theme, meeting.Type, meeting.VideoCount, meeting.StartTime });
                }
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("ShowMeetings                   显示会议，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 打开创建会议面板
        /// </summary>
        public void CreateMeetings()
        {
            try
            {
                ShowPanel(pan_createmeetings);
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("CreateMeetings                 创建会议，错误：" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 面板打开时重置表单和提示
        /// </summary>
        private void pan_createmeetings_VisibleChanged(object sender, EventArgs e)
        {
            if (pan_createmeetings.Visible)
            {
                // Resets every field and hides all four message labels, so a reopened panel never
                // shows the previous entry or its warnings.
                cb_meetingtype.SelectedIndex = 0;
                tb_createmeetingname.Text = "";
                tb_createmeetingtheme.Text = "";
                cb_createmeetingvideocount.Text = "";
                cb_createmeetingspmode.SelectedIndex = 0;
                tb_createmeetingpass.Text = "";
                dateTimePicker_createmeetingstarttimg.Value = DateTime.Now;
                lb_createmeetingnamemsg.Visible = false;
                lb_createmeetingthememsg.Visible = false;
                lb_videcountmessage.Visible = false;
                lb_createmeetingsubmsg.Visible = false;
            }
        }

        private void pan_createmeetings_MouseDown(object sender, MouseEventArgs e)
        {
            downPoint = e.Location;
        }

        private void pan_createmeetings_MouseMove(object sender, MouseEventArgs e)
        {
            DragPanel(pan_createmeetings, e);
        }

        /// <summary>
        /// 视频窗口数是否为正整数（空也算不合格）
        /// </summary>
        private bool IsVideoCountValid()
        {
            int count;
            // NumberStyles.None accepts digits only, so signs, spaces and separators fail: "12" is
            // valid, while "0", "-3", " 4" and "" are not; values beyond Int32 also fail because
            // TryParse returns false.
            return int.TryParse(cb_createmeetingvideocount.Text, System.Globalization.NumberStyles.None, null, out count) && count > 0;
        }

        private void cb_createmeetingvideocount_TextChanged(object sender, EventArgs e)
        {
            // While the user types, an empty box shows no warning; the submit handler still treats
            // empty as invalid.
            lb_videcountmessage.Visible = cb_createmeetingvideocount.Text != "" && !IsVideoCountValid();
        }

        /// <summary>
        /// 提交创建会议
        /// </summary>
        private void btn_createmeetingsub_Click(object sender, EventArgs e)
        {
            try
            {
                // The warning labels double as the validation result: each is shown for its failed
                // check, and any visible one aborts the submit before anything is sent.
                lb_createmeetingnamemsg.Visible = tb_createmeetingname.Text.Trim() == "";
                lb_createmeetingthememsg.Visible = tb_createmeetingtheme.Text.Trim() == "";
                lb_videcountmessage.Visible = !IsVideoCountValid();
                if (lb_createmeetingnamemsg.Visible || lb_createmeetingthememsg.Visible || lb_videcountmessage.Visible)
                {
                    return;
                }
                // Shows the submit notice and records the name as pending before sending, so
                // ReplyCreateMeeting can remove it by name when the reply arrives.
                lb_createmeetingsubmsg.Visible = true;
                ParamStatic.applicationmeetings.Add(tb_createmeetingname.Text);
                // Meeting type and speak mode are sent as combo-box indexes, the video count as
                // the already validated raw text, and the start time as HH:mm:ss only, without the
                // date.
                AnyChatHelp.AnyChatSDKTranBuff(0, (int)cmdtransbuffer.创建预约会议消息,
                    new ParamInfo(AnyChatTransBufferHelp.ParamEnum.UserID.ToString(), ParamStatic.m_userMode.ServicesId.ToString()),
                    new ParamInfo(AnyChatTransBufferHelp.ParamEnum.Type.ToString(), cb_meetingtype.SelectedIndex.ToString()),
                    new ParamInfo(AnyChatTransBufferHelp.ParamEnum.Name.ToString(), tb_createmeetingname.Text),
                    new ParamInfo(AnyChatTransBufferHelp.ParamEnum.Theme.ToString(), tb_createmeetingtheme.Text),
                    new ParamInfo(AnyChatTransBufferHelp.ParamEnum.VideoCount.ToString(), cb_createmeetingvideocount.Text),
                    new ParamInfo(AnyChatTransBufferHelp.ParamEnum.SpeakMode.ToString(), cb_createmeetingspmode.SelectedIndex.ToString()),
                    new ParamInfo(AnyChatTransBufferHelp.ParamEnum.Password.ToString(), tb_createmeetingpass.Text),
                    new ParamInfo(AnyChatTransBufferHelp.ParamEnum.StartTime.ToString(), dateTimePicker_createmeetingstarttimg.Value.ToString("HH:mm:ss")));
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("btn_createmeetingsub_Click                 提交创建会议，错误：" + ex.Message.ToString());
            }
        }

        private void btn_createmeetingclose_Click(object sender, EventArgs e)
        {
            pan_createmeetings.Hide();
        }

        /// <summary>
        /// 创建会议成功（创建预约会议消息，状态1）
        /// </summary>
        public void ReplyCreateMeeting(System.Collections.Generic.List<ParamInfo> list)
        {
            try
            {
                // The reply carries the same fields as MeetingData, so GetConference parses it;
                // the meeting is appended, its name leaves the pending list, the form closes and
                // the page shows a confirmation. The list is redrawn only when meetings are the
                // current view.
                ConferenceInfo meeting = GetConference(list);
                ParamStatic.conferences.Add(meeting);
                ParamStatic.applicationmeetings.Remove(meeting.Name);
                pan_createmeetings.Hide();
                this.web_main.Document.InvokeScript("mainmessage", new object[] { "会议“" + meeting.Name + "”创建成功。" });
                if (webLeftShowStatus == 2)
                {
                    ShowMeetings();
                }
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("ReplyCreateMeeting                 创建会议成功，错误：" + ex.Message.ToString());
            }
        }
        #endregion
    }
}
