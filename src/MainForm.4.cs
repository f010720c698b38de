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
        /// Fills the three device lists from the SDK and preselects the device currently in use.
        /// Any exception is only logged, so a list may stay partly filled.
        /// </summary>
        public void UpdateEquimentInit()
        {
            try
            {
                pan_advancedSetting.Height = 260;
                #region 视频采集设备
                // The SDK is called twice per device kind. The first call passes a null array and
                // only writes the count into num. The second fills an array of that size with
                // pointers to ANSI device names.
                Int32 num = -1;
                ANYCHATAPI.AnyChatCoreSDK.EnumVideoCapture(null, ref num);
                IntPtr[] ptrs = new IntPtr[num];
                ANYCHATAPI.AnyChatCoreSDK.EnumVideoCapture(ptrs, ref num);
                // The list is cleared before refilling, so opening the settings panel again does
                // not add duplicate entries.
                this.cb_videoCaptureDevice.Items.Clear();
                foreach (IntPtr ptr in ptrs)
                {
                    this.cb_videoCaptureDevice.Items.Add(Marshal.PtrToStringAnsi(ptr));
                }
                System.Text.StringBuilder _Str = new System.Text.StringBuilder(226);
                ANYCHATAPI.AnyChatCoreSDK.GetCurVideoCapture(_Str, 256);
                // Preselects, by name, the capture device the SDK reports as current.
                this.cb_videoCaptureDevice.Text = _Str.ToString();
                #endregion
                #region 音频采集设备
                // num still holds the video device count here. This null call overwrites it with
                // the audio capture count before the array is sized.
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
                _Str = new System.Text.StringBuilder(128);
                ANYCHATAPI.AnyChatCoreSDK.GetCurAudioPlayback(_Str, 256);
                this.cb_audioPlaybackDevice.Text = _Str.ToString();
                #endregion
            }
            catch (Exception ex)
            {
                log.SetHospitalCallCenterServer("UpdateEquimentInit             初始化设备选择，错误：" + ex.Message.ToString());
            }
        }
        private void btn_subEquipment_Click(object sender, EventArgs e)
        {
            try
            {
                // All three selections must return 0 for the success message to show and the panel
                // to close. Because && short-circuits, a failed video selection means audio
                // capture and playback are never applied, and the panel stays open.
                if (ANYCHATAPI.AnyChatCoreSDK.SelectVideoCapture(this.cb_videoCaptureDevice.Text) == 0 && ANYCHATAPI.AnyChatCoreSDK.SelectAudioCapture(this.cb_audioCaptureDevice.Text) == 0 && ANYCHATAPI.AnyChatCoreSDK.SelectAudioPlayback(this.cb_audioPlaybackDevice.Text) == 0)
                {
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
        /// Average preset: bitrate 60000, GOP 30, 15 fps at 320x240. intQualityctrl keeps whatever
        /// value it held. Status 1 lets VideoParametersInit check the matching radio button again
        /// later.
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
        private void SetVideoParamsToQuality()
        {
            // Quality preset: bitrate 0 with intQualityctrl 4, and the frame rate drops to 8 at
            // the same 320x240 size.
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
        /// Copies the stored fields into the numeric boxes. A NumericUpDown throws if Value falls
        /// outside its Minimum..Maximum, so each box's range must cover the stored value. Status 1,
        /// 2 or 3 restores the radio choice; any other status leaves the radios unchanged.
        /// </summary>
        public void VideoParametersInit()
        {
            pan_advancedSetting.Height = 260;
            nud_bitratectrl.Value = Convert.ToInt32(intBitratectrl);
            nud_qualityctrl.Value = Convert.ToInt32(intQualityctrl);
            nud_gopctrl.Value = Convert.ToInt32(intGopctrl);
            nud_fpsctrl.Value = Convert.ToInt32(intFpsctrl);
            nud_presetctrl.Value = Convert.ToInt32(intPresetctrl);
            nud_widthctrl.Value = Convert.ToInt32(intWidthctrl);
            nud_heightctrl.Value = Convert.ToInt32(intHeightctrl);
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
                // Setting Checked to a value it already has raises no CheckedChanged event, so the
                // handler is called directly to apply the custom-mode panel height.
                rb_videoParamsCustom_CheckedChanged(new Object(), new EventArgs());
            }
        }
        /// <summary>
        /// Pushes all stored values to the SDK in one pass, each as a 4-byte int option passed by
        /// ref, so these fields must stay int.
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
            // A local is needed because the option takes a ref. The value 1 is not stored in any
            // field.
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
            if (rb_videoParamsCustom.Checked)
            {
                // The panel grows only while the second tab is selected; on other tabs it keeps
                // its current height.
                if (tbc_advancedSettings.SelectedIndex == 1)
                {
                    this.pan_advancedSetting.Height = 520;
                    // The panel moves up by 130 only when Top is above both 130 and a quarter of
                    // the form height, so Top stays positive. Example: form height 800 needs Top >
                    // 200, and Top 300 becomes 170.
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
            // The two presets ignore the numeric boxes; only the custom branch reads them.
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
                intBitratectrl = Convert.ToInt32(nud_bitratectrl.Value);
                intQualityctrl = Convert.ToInt32(nud_qualityctrl.Value);
                intGopctrl = Convert.ToInt32(nud_gopctrl.Value);
                intFpsctrl = Convert.ToInt32(nud_fpsctrl.Value);
                intPresetctrl = Convert.ToInt32(nud_presetctrl.Value);
                intWidthctrl = Convert.ToInt32(nud_widthctrl.Value);
                intHeightctrl = Convert.ToInt32(nud_heightctrl.Value);
                SetVideoParameters();
                // The status is set after the SDK calls, so reopening the panel shows custom mode
                // with these values.
                intVideoParamsNowstatus = 3;
                this.web_main.Document.InvokeScript("temmessagesuccess", new Object[] { "视频参数设置成功，当前为自定义模式。", DateTime.Now.ToString("HH:mm:ss") });
                this.web_main.Document.GetElementById("div_messageLog").ScrollTop = this.web_main.Document.GetElementById("div_messageLog").ScrollRectangle.Height;
                pan_advancedSetting.Hide();
            }
        }
        #endregion
        #endregion
    }
}
