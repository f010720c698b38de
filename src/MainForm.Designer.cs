namespace galraLix
{
    partial class MainForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.Timer timer_autoLogin;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.WebBrowser web_main;
        private System.Windows.Forms.PictureBox pic_tempvideo;
        private System.Windows.Forms.PictureBox pic_myvideo;
        private System.Windows.Forms.Timer timer_soundValue;
        private System.Windows.Forms.ProgressBar pgb_myVideo;
        private System.Windows.Forms.ProgressBar pgb_tempVideo;
        private System.Windows.Forms.TrackBar trackBar_wsound;
        private System.Windows.Forms.TrackBar trackBar_nsound;
        private System.Windows.Forms.Timer timer_sessiontime;
        private System.Windows.Forms.Timer timer_textMessage;
        private System.Windows.Forms.Timer timer_ping;
        private System.Windows.Forms.OpenFileDialog openFileDialog_tranFile;
        private System.Windows.Forms.Timer timer_tranfile;
        private System.Windows.Forms.SaveFileDialog saveFileDialog_transfile;
        private System.Windows.Forms.Panel pan_createmeetings;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btn_createmeetingclose;
        private System.Windows.Forms.Button btn_createmeetingsub;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.DateTimePicker dateTimePicker_createmeetingstarttimg;
        private System.Windows.Forms.ComboBox cb_createmeetingspmode;
        private System.Windows.Forms.ComboBox cb_createmeetingvideocount;
        private System.Windows.Forms.TextBox tb_createmeetingpass;
        private System.Windows.Forms.TextBox tb_createmeetingtheme;
        private System.Windows.Forms.TextBox tb_createmeetingname;
        private System.Windows.Forms.ComboBox cb_meetingtype;
        private System.Windows.Forms.Label lb_videcountmessage;
        private System.Windows.Forms.Label lb_createmeetingthememsg;
        private System.Windows.Forms.Label lb_createmeetingnamemsg;
        private System.Windows.Forms.Label lb_createmeetingsubmsg;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog_transfileall;
        private System.Windows.Forms.Panel pan_advancedSetting;
        private System.Windows.Forms.TabControl tbc_advancedSettings;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button btn_advancedSettingsClose;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.ComboBox cb_audioPlaybackDevice;
        private System.Windows.Forms.ComboBox cb_audioCaptureDevice;
        private System.Windows.Forms.ComboBox cb_videoCaptureDevice;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Button btn_subEquipment;
        private System.Windows.Forms.RadioButton rb_videoParamsCustom;
        private System.Windows.Forms.RadioButton rb_videoParamsQuality;
        private System.Windows.Forms.RadioButton rb_videoParamsAverage;
        private System.Windows.Forms.Button btn_subVideoParams;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.NumericUpDown nud_bitratectrl;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.NumericUpDown nud_gopctrl;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.NumericUpDown nud_qualityctrl;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.NumericUpDown nud_heightctrl;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.NumericUpDown nud_widthctrl;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.NumericUpDown nud_presetctrl;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.NumericUpDown nud_fpsctrl;
        private System.Windows.Forms.Label label20;
    }
}
