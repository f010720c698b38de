namespace galraLix
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Drawing;

    public partial class MainForm
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer_autoLogin = new System.Windows.Forms.Timer(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.web_main = new System.Windows.Forms.WebBrowser();
            this.pic_tempvideo = new System.Windows.Forms.PictureBox();
            this.pic_myvideo = new System.Windows.Forms.PictureBox();
            this.timer_soundValue = new System.Windows.Forms.Timer(this.components);
            this.pgb_myVideo = new System.Windows.Forms.ProgressBar();
            this.pgb_tempVideo = new System.Windows.Forms.ProgressBar();
            this.trackBar_wsound = new System.Windows.Forms.TrackBar();
            this.trackBar_nsound = new System.Windows.Forms.TrackBar();
            this.timer_sessiontime = new System.Windows.Forms.Timer(this.components);
            this.timer_textMessage = new System.Windows.Forms.Timer(this.components);
            this.timer_ping = new System.Windows.Forms.Timer(this.components);
            this.openFileDialog_tranFile = new System.Windows.Forms.OpenFileDialog();
            this.timer_tranfile = new System.Windows.Forms.Timer(this.components);
            this.saveFileDialog_transfile = new System.Windows.Forms.SaveFileDialog();
            this.pan_createmeetings = new System.Windows.Forms.Panel();
            this.dateTimePicker_createmeetingstarttimg = new System.Windows.Forms.DateTimePicker();
            this.cb_createmeetingspmode = new System.Windows.Forms.ComboBox();
            this.cb_createmeetingvideocount = new System.Windows.Forms.ComboBox();
            this.tb_createmeetingpass = new System.Windows.Forms.TextBox();
            this.tb_createmeetingtheme = new System.Windows.Forms.TextBox();
            this.tb_createmeetingname = new System.Windows.Forms.TextBox();
            this.cb_meetingtype = new System.Windows.Forms.ComboBox();
            this.btn_createmeetingclose = new System.Windows.Forms.Button();
            this.btn_createmeetingsub = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.lb_createmeetingsubmsg = new System.Windows.Forms.Label();
            this.lb_createmeetingthememsg = new System.Windows.Forms.Label();
            this.lb_createmeetingnamemsg = new System.Windows.Forms.Label();
            this.lb_videcountmessage = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.folderBrowserDialog_transfileall = new System.Windows.Forms.FolderBrowserDialog();
            this.pan_advancedSetting = new System.Windows.Forms.Panel();
            this.tbc_advancedSettings = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.btn_subEquipment = new System.Windows.Forms.Button();
            this.label13 = new System.Windows.Forms.Label();
            this.cb_audioPlaybackDevice = new System.Windows.Forms.ComboBox();
            this.cb_audioCaptureDevice = new System.Windows.Forms.ComboBox();
            this.cb_videoCaptureDevice = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.nud_heightctrl = new System.Windows.Forms.NumericUpDown();
            this.label21 = new System.Windows.Forms.Label();
            this.nud_widthctrl = new System.Windows.Forms.NumericUpDown();
            this.label18 = new System.Windows.Forms.Label();
            this.nud_presetctrl = new System.Windows.Forms.NumericUpDown();
            this.label19 = new System.Windows.Forms.Label();
            this.nud_fpsctrl = new System.Windows.Forms.NumericUpDown();
            this.label20 = new System.Windows.Forms.Label();
            this.nud_gopctrl = new System.Windows.Forms.NumericUpDown();
            this.label17 = new System.Windows.Forms.Label();
            this.nud_qualityctrl = new System.Windows.Forms.NumericUpDown();
            this.label16 = new System.Windows.Forms.Label();
            this.nud_bitratectrl = new System.Windows.Forms.NumericUpDown();
            this.label15 = new System.Windows.Forms.Label();
            this.rb_videoParamsCustom = new System.Windows.Forms.RadioButton();
            this.rb_videoParamsQuality = new System.Windows.Forms.RadioButton();
            this.rb_videoParamsAverage = new System.Windows.Forms.RadioButton();
            this.btn_subVideoParams = new System.Windows.Forms.Button();
            this.label14 = new System.Windows.Forms.Label();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.label9 = new System.Windows.Forms.Label();
            this.btn_advancedSettingsClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pic_tempvideo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_myvideo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_wsound)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_nsound)).BeginInit();
            this.pan_createmeetings.SuspendLayout();
            this.pan_advancedSetting.SuspendLayout();
            this.tbc_advancedSettings.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_heightctrl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_widthctrl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_presetctrl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_fpsctrl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_gopctrl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_qualityctrl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_bitratectrl)).BeginInit();
            this.SuspendLayout();
            // 
            // timer_autoLogin
            // 
            this.timer_autoLogin.Interval = 5000;
            this.timer_autoLogin.Tick += new System.EventHandler(this.timer_autLogin_Tick);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(50, 50);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // web_main
            // 
            this.web_main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.web_main.IsWebBrowserContextMenuEnabled = false;
            this.web_main.Location = new System.Drawing.Point(0, 0);
            this.web_main.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.web_main.MinimumSize = new System.Drawing.Size(23, 28);
            this.web_main.Name = "web_main";
            this.web_main.ScrollBarsEnabled = false;
            this.web_main.Size = new System.Drawing.Size(1370, 750);
            this.web_main.TabIndex = 0;
            this.web_main.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.web_main_DocumentCompleted);
            this.web_main.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.web_main_PreviewKeyDown);
            // 
            // pic_tempvideo
            // 
            this.pic_tempvideo.Location = new System.Drawing.Point(14, 17);
            this.pic_tempvideo.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pic_tempvideo.Name = "pic_tempvideo";
            this.pic_tempvideo.Size = new System.Drawing.Size(168, 222);
            this.pic_tempvideo.TabIndex = 1;
            this.pic_tempvideo.TabStop = false;
            this.pic_tempvideo.Visible = false;
            // 
            // pic_myvideo
            // 
            this.pic_myvideo.Location = new System.Drawing.Point(198, 23);
            this.pic_myvideo.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pic_myvideo.Name = "pic_myvideo";
            this.pic_myvideo.Size = new System.Drawing.Size(148, 217);
            this.pic_myvideo.TabIndex = 2;
            this.pic_myvideo.TabStop = false;
            this.pic_myvideo.Visible = false;
            // 
            // timer_soundValue
            // 
            this.timer_soundValue.Tick += new System.EventHandler(this.timer_soundValue_Tick);
            // 
            // pgb_myVideo
            // 
            this.pgb_myVideo.Location = new System.Drawing.Point(24, 271);
            this.pgb_myVideo.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pgb_myVideo.Name = "pgb_myVideo";
            this.pgb_myVideo.Size = new System.Drawing.Size(117, 14);
            this.pgb_myVideo.TabIndex = 11;
            this.pgb_myVideo.Visible = false;
            // 
            // pgb_tempVideo
            // 
            this.pgb_tempVideo.Location = new System.Drawing.Point(24, 248);
            this.pgb_tempVideo.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pgb_tempVideo.Name = "pgb_tempVideo";
            this.pgb_tempVideo.Size = new System.Drawing.Size(117, 14);
            this.pgb_tempVideo.TabIndex = 10;
            this.pgb_tempVideo.Visible = false;
            // 
            // trackBar_wsound
            // 
            this.trackBar_wsound.BackColor = System.Drawing.Color.White;
            this.trackBar_wsound.Location = new System.Drawing.Point(653, 126);
            this.trackBar_wsound.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.trackBar_wsound.Name = "trackBar_wsound";
            this.trackBar_wsound.Size = new System.Drawing.Size(121, 45);
            this.trackBar_wsound.TabIndex = 12;
            this.trackBar_wsound.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBar_wsound.Visible = false;
            this.trackBar_wsound.Scroll += new System.EventHandler(this.trackBar_wsound_Scroll);
            this.trackBar_wsound.Enter += new System.EventHandler(this.trackBar_wsound_Enter);
            // 
            // trackBar_nsound
            // 
            this.trackBar_nsound.BackColor = System.Drawing.Color.White;
            this.trackBar_nsound.Location = new System.Drawing.Point(653, 198);
            this.trackBar_nsound.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.trackBar_nsound.Name = "trackBar_nsound";
            this.trackBar_nsound.Size = new System.Drawing.Size(121, 45);
            this.trackBar_nsound.TabIndex = 13;
            this.trackBar_nsound.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBar_nsound.Visible = false;
            this.trackBar_nsound.Scroll += new System.EventHandler(this.trackBar_nsound_Scroll);
            this.trackBar_nsound.Enter += new System.EventHandler(this.trackBar_nsound_Enter);
            // 
            // timer_sessiontime
            // 
            this.timer_sessiontime.Interval = 1000;
            this.timer_sessiontime.Tick += new System.EventHandler(this.timer_sessiontime_Tick);
            // 
            // timer_textMessage
            // 
            this.timer_textMessage.Interval = 500;
            this.timer_textMessage.Tick += new System.EventHandler(this.timer_textMessage_Tick);
            // 
            // timer_ping
            // 
            this.timer_ping.Interval = 1000;
            this.timer_ping.Tick += new System.EventHandler(this.timer_ping_Tick);
            // 
            // openFileDialog_tranFile
            // 
            this.openFileDialog_tranFile.FileName = "openFileDialog1";
            // 
            // timer_tranfile
            // 
            this.timer_tranfile.Interval = 800;
            this.timer_tranfile.Tick += new System.EventHandler(this.timer_tranfile_Tick);
            // 
            // saveFileDialog_transfile
            // 
            this.saveFileDialog_transfile.RestoreDirectory = true;
            // 
            // pan_createmeetings
            // 
            this.pan_createmeetings.BackColor = System.Drawing.Color.White;
            this.pan_createmeetings.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pan_createmeetings.Controls.Add(this.dateTimePicker_createmeetingstarttimg);
            this.pan_createmeetings.Controls.Add(this.cb_createmeetingspmode);
            this.pan_createmeetings.Controls.Add(this.cb_createmeetingvideocount);
            this.pan_createmeetings.Controls.Add(this.tb_createmeetingpass);
            this.pan_createmeetings.Controls.Add(this.tb_createmeetingtheme);
            this.pan_createmeetings.Controls.Add(this.tb_createmeetingname);
            this.pan_createmeetings.Controls.Add(this.cb_meetingtype);
            this.pan_createmeetings.Controls.Add(this.btn_createmeetingclose);
            this.pan_createmeetings.Controls.Add(this.btn_createmeetingsub);
            this.pan_createmeetings.Controls.Add(this.label8);
            this.pan_createmeetings.Controls.Add(this.lb_createmeetingsubmsg);
            this.pan_createmeetings.Controls.Add(this.lb_createmeetingthememsg);
            this.pan_createmeetings.Controls.Add(this.lb_createmeetingnamemsg);
            this.pan_createmeetings.Controls.Add(this.lb_videcountmessage);
            this.pan_createmeetings.Controls.Add(this.label7);
            this.pan_createmeetings.Controls.Add(this.label6);
            this.pan_createmeetings.Controls.Add(this.label5);
            this.pan_createmeetings.Controls.Add(this.label4);
            this.pan_createmeetings.Controls.Add(this.label3);
            this.pan_createmeetings.Controls.Add(this.label2);
            this.pan_createmeetings.Controls.Add(this.label1);
            this.pan_createmeetings.Location = new System.Drawing.Point(302, 323);
            this.pan_createmeetings.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pan_createmeetings.Name = "pan_createmeetings";
            this.pan_createmeetings.Size = new System.Drawing.Size(456, 402);
            this.pan_createmeetings.TabIndex = 0;
            this.pan_createmeetings.Visible = false;
            this.pan_createmeetings.VisibleChanged += new System.EventHandler(this.pan_createmeetings_VisibleChanged);
            this.pan_createmeetings.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pan_createmeetings_MouseDown);
            this.pan_createmeetings.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pan_createmeetings_MouseMove);
            // 
            // dateTimePicker_createmeetingstarttimg
            // 
            this.dateTimePicker_createmeetingstarttimg.CalendarFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dateTimePicker_createmeetingstarttimg.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dateTimePicker_createmeetingstarttimg.Location = new System.Drawing.Point(172, 288);
            this.dateTimePicker_createmeetingstarttimg.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dateTimePicker_createmeetingstarttimg.Name = "dateTimePicker_createmeetingstarttimg";
            this.dateTimePicker_createmeetingstarttimg.Size = new System.Drawing.Size(159, 23);
            this.dateTimePicker_createmeetingstarttimg.TabIndex = 6;
            // 
            // cb_createmeetingspmode
            // 
            this.cb_createmeetingspmode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_createmeetingspmode.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cb_createmeetingspmode.FormattingEnabled = true;
            this.cb_createmeetingspmode.Items.AddRange(new object[] {
            "自由模式",
            "主持人控制模式"});
            this.cb_createmeetingspmode.Location = new System.Drawing.Point(172, 201);
            this.cb_createmeetingspmode.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cb_createmeetingspmode.Name = "cb_createmeetingspmode";
            this.cb_createmeetingspmode.Size = new System.Drawing.Size(159, 25);
            this.cb_createmeetingspmode.TabIndex = 4;
            // 
            // cb_createmeetingvideocount
            // 
            this.cb_createmeetingvideocount.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cb_createmeetingvideocount.FormattingEnabled = true;
            this.cb_createmeetingvideocount.Location = new System.Drawing.Point(172, 165);
            this.cb_createmeetingvideocount.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cb_createmeetingvideocount.MaxLength = 2;
            this.cb_createmeetingvideocount.Name = "cb_createmeetingvideocount";
            this.cb_createmeetingvideocount.Size = new System.Drawing.Size(60, 25);
            this.cb_createmeetingvideocount.TabIndex = 3;
            this.cb_createmeetingvideocount.TextChanged += new System.EventHandler(this.cb_createmeetingvideocount_TextChanged);
            // 
            // tb_createmeetingpass
            // 
            this.tb_createmeetingpass.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tb_createmeetingpass.Location = new System.Drawing.Point(172, 244);
            this.tb_createmeetingpass.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tb_createmeetingpass.Name = "tb_createmeetingpass";
            this.tb_createmeetingpass.PasswordChar = '●';
            this.tb_createmeetingpass.Size = new System.Drawing.Size(159, 23);
            this.tb_createmeetingpass.TabIndex = 5;
            // 
            // tb_createmeetingtheme
            // 
            this.tb_createmeetingtheme.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tb_createmeetingtheme.Location = new System.Drawing.Point(172, 130);
            this.tb_createmeetingtheme.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tb_createmeetingtheme.MaxLength = 16;
            this.tb_createmeetingtheme.Name = "tb_createmeetingtheme";
            this.tb_createmeetingtheme.Size = new System.Drawing.Size(159, 23);
            this.tb_createmeetingtheme.TabIndex = 2;
            // 
            // tb_createmeetingname
            // 
            this.tb_createmeetingname.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tb_createmeetingname.Location = new System.Drawing.Point(172, 90);
            this.tb_createmeetingname.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tb_createmeetingname.MaxLength = 12;
            this.tb_createmeetingname.Name = "tb_createmeetingname";
            this.tb_createmeetingname.Size = new System.Drawing.Size(159, 23);
            this.tb_createmeetingname.TabIndex = 1;
            // 
            // cb_meetingtype
            // 
            this.cb_meetingtype.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_meetingtype.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cb_meetingtype.FormattingEnabled = true;
            this.cb_meetingtype.Items.AddRange(new object[] {
            "开放会议",
            "密码会议",
            "预约会议"});
            this.cb_meetingtype.Location = new System.Drawing.Point(172, 47);
            this.cb_meetingtype.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cb_meetingtype.Name = "cb_meetingtype";
            this.cb_meetingtype.Size = new System.Drawing.Size(159, 25);
            this.cb_meetingtype.TabIndex = 0;
            // 
            // btn_createmeetingclose
            // 
            this.btn_createmeetingclose.BackColor = System.Drawing.Color.Red;
            this.btn_createmeetingclose.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_createmeetingclose.ForeColor = System.Drawing.Color.Black;
            this.btn_createmeetingclose.Location = new System.Drawing.Point(383, 4);
            this.btn_createmeetingclose.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btn_createmeetingclose.Name = "btn_createmeetingclose";
            this.btn_createmeetingclose.Size = new System.Drawing.Size(65, 25);
            this.btn_createmeetingclose.TabIndex = 1;
            this.btn_createmeetingclose.Text = "关闭";
            this.btn_createmeetingclose.UseVisualStyleBackColor = false;
            this.btn_createmeetingclose.Click += new System.EventHandler(this.btn_createmeetingclose_Click);
            // 
            // btn_createmeetingsub
            // 
            this.btn_createmeetingsub.BackColor = System.Drawing.Color.Lime;
            this.btn_createmeetingsub.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_createmeetingsub.ForeColor = System.Drawing.Color.Black;
            this.btn_createmeetingsub.Location = new System.Drawing.Point(138, 335);
            this.btn_createmeetingsub.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btn_createmeetingsub.Name = "btn_createmeetingsub";
            this.btn_createmeetingsub.Size = new System.Drawing.Size(160, 45);
            this.btn_createmeetingsub.TabIndex = 7;
            this.btn_createmeetingsub.Text = "确认提交";
            this.btn_createmeetingsub.UseVisualStyleBackColor = false;
            this.btn_createmeetingsub.Click += new System.EventHandler(this.btn_createmeetingsub_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label8.Location = new System.Drawing.Point(50, 293);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(92, 17);
            this.label8.TabIndex = 0;
            this.label8.Text = "会议开始时间：";
            // 
            // lb_createmeetingsubmsg
            // 
            this.lb_createmeetingsubmsg.AutoSize = true;
            this.lb_createmeetingsubmsg.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lb_createmeetingsubmsg.ForeColor = System.Drawing.Color.Red;
            this.lb_createmeetingsubmsg.Location = new System.Drawing.Point(323, 349);
            this.lb_createmeetingsubmsg.Name = "lb_createmeetingsubmsg";
            this.lb_createmeetingsubmsg.Size = new System.Drawing.Size(65, 17);
            this.lb_createmeetingsubmsg.TabIndex = 0;
            this.lb_createmeetingsubmsg.Text = "正在提交...";
            this.lb_createmeetingsubmsg.Visible = false;
            // 
            // lb_createmeetingthememsg
            // 
            this.lb_createmeetingthememsg.AutoSize = true;
            this.lb_createmeetingthememsg.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lb_createmeetingthememsg.ForeColor = System.Drawing.Color.Red;
            this.lb_createmeetingthememsg.Location = new System.Drawing.Point(337, 133);
            this.lb_createmeetingthememsg.Name = "lb_createmeetingthememsg";
            this.lb_createmeetingthememsg.Size = new System.Drawing.Size(56, 17);
            this.lb_createmeetingthememsg.TabIndex = 0;
            this.lb_createmeetingthememsg.Text = "不能为空";
            this.lb_createmeetingthememsg.Visible = false;
            // 
            // lb_createmeetingnamemsg
            // 
            this.lb_createmeetingnamemsg.AutoSize = true;
            this.lb_createmeetingnamemsg.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lb_createmeetingnamemsg.ForeColor = System.Drawing.Color.Red;
            this.lb_createmeetingnamemsg.Location = new System.Drawing.Point(337, 93);
            this.lb_createmeetingnamemsg.Name = "lb_createmeetingnamemsg";
            this.lb_createmeetingnamemsg.Size = new System.Drawing.Size(56, 17);
            this.lb_createmeetingnamemsg.TabIndex = 0;
            this.lb_createmeetingnamemsg.Text = "不能为空";
            this.lb_createmeetingnamemsg.Visible = false;
            // 
            // lb_videcountmessage
            // 
            this.lb_videcountmessage.AutoSize = true;
            this.lb_videcountmessage.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lb_videcountmessage.ForeColor = System.Drawing.Color.Red;
            this.lb_videcountmessage.Location = new System.Drawing.Point(239, 168);
            this.lb_videcountmessage.Name = "lb_videcountmessage";
            this.lb_videcountmessage.Size = new System.Drawing.Size(92, 17);
            this.lb_videcountmessage.TabIndex = 0;
            this.lb_videcountmessage.Text = "只能输入正整数";
            this.lb_videcountmessage.Visible = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label7.Location = new System.Drawing.Point(74, 247);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(68, 17);
            this.label7.TabIndex = 0;
            this.label7.Text = "会议密码：";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label6.Location = new System.Drawing.Point(26, 204);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(116, 17);
            this.label6.TabIndex = 0;
            this.label6.Text = "会议发言控制模式：";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.Location = new System.Drawing.Point(38, 168);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(104, 17);
            this.label5.TabIndex = 0;
            this.label5.Text = "会议视频窗口数：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new System.Drawing.Point(74, 133);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(68, 17);
            this.label4.TabIndex = 0;
            this.label4.Text = "会议主题：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new System.Drawing.Point(74, 93);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(68, 17);
            this.label3.TabIndex = 0;
            this.label3.Text = "会议名称：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(74, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 17);
            this.label2.TabIndex = 0;
            this.label2.Text = "会议类型：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(3, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(74, 21);
            this.label1.TabIndex = 0;
            this.label1.Text = "创建会议";
            // 
            // pan_advancedSetting
            // 
            this.pan_advancedSetting.BackColor = System.Drawing.Color.White;
            this.pan_advancedSetting.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pan_advancedSetting.Controls.Add(this.tbc_advancedSettings);
            this.pan_advancedSetting.Controls.Add(this.label9);
            this.pan_advancedSetting.Controls.Add(this.btn_advancedSettingsClose);
            this.pan_advancedSetting.Location = new System.Drawing.Point(833, 104);
            this.pan_advancedSetting.Name = "pan_advancedSetting";
            this.pan_advancedSetting.Size = new System.Drawing.Size(357, 520);
            this.pan_advancedSetting.TabIndex = 14;
            this.pan_advancedSetting.Visible = false;
            this.pan_advancedSetting.VisibleChanged += new System.EventHandler(this.pan_advancedSetting_VisibleChanged);
            this.pan_advancedSetting.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pan_advancedSetting_MouseDown);
            this.pan_advancedSetting.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pan_advancedSetting_MouseMove);
            // 
            // tbc_advancedSettings
            // 
            this.tbc_advancedSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbc_advancedSettings.Controls.Add(this.tabPage1);
            this.tbc_advancedSettings.Controls.Add(this.tabPage2);
            this.tbc_advancedSettings.Controls.Add(this.tabPage3);
            this.tbc_advancedSettings.Location = new System.Drawing.Point(6, 28);
            this.tbc_advancedSettings.Name = "tbc_advancedSettings";
            this.tbc_advancedSettings.SelectedIndex = 0;
            this.tbc_advancedSettings.Size = new System.Drawing.Size(346, 487);
            this.tbc_advancedSettings.TabIndex = 4;
            this.tbc_advancedSettings.SelectedIndexChanged += new System.EventHandler(this.tbc_advancedSettings_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.btn_subEquipment);
            this.tabPage1.Controls.Add(this.label13);
            this.tabPage1.Controls.Add(this.cb_audioPlaybackDevice);
            this.tabPage1.Controls.Add(this.cb_audioCaptureDevice);
            this.tabPage1.Controls.Add(this.cb_videoCaptureDevice);
            this.tabPage1.Controls.Add(this.label12);
            this.tabPage1.Controls.Add(this.label11);
            this.tabPage1.Controls.Add(this.label10);
            this.tabPage1.Location = new System.Drawing.Point(4, 26);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(338, 457);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "本地设备设置";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // btn_subEquipment
            // 
            this.btn_subEquipment.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_subEquipment.BackColor = System.Drawing.Color.Lime;
            this.btn_subEquipment.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_subEquipment.ForeColor = System.Drawing.Color.Black;
            this.btn_subEquipment.Location = new System.Drawing.Point(116, 425);
            this.btn_subEquipment.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btn_subEquipment.Name = "btn_subEquipment";
            this.btn_subEquipment.Size = new System.Drawing.Size(123, 25);
            this.btn_subEquipment.TabIndex = 7;
            this.btn_subEquipment.Text = "应用设置";
            this.btn_subEquipment.UseVisualStyleBackColor = false;
            this.btn_subEquipment.Click += new System.EventHandler(this.btn_subEquipment_Click);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(18, 15);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(200, 17);
            this.label13.TabIndex = 6;
            this.label13.Text = "请选择或者输入需要设置的设备名称";
            // 
            // cb_audioPlaybackDevice
            // 
            this.cb_audioPlaybackDevice.FormattingEnabled = true;
            this.cb_audioPlaybackDevice.Location = new System.Drawing.Point(116, 123);
            this.cb_audioPlaybackDevice.Name = "cb_audioPlaybackDevice";
            this.cb_audioPlaybackDevice.Size = new System.Drawing.Size(177, 25);
            this.cb_audioPlaybackDevice.TabIndex = 5;
            // 
            // cb_audioCaptureDevice
            // 
            this.cb_audioCaptureDevice.FormattingEnabled = true;
            this.cb_audioCaptureDevice.Location = new System.Drawing.Point(116, 89);
            this.cb_audioCaptureDevice.Name = "cb_audioCaptureDevice";
            this.cb_audioCaptureDevice.Size = new System.Drawing.Size(177, 25);
            this.cb_audioCaptureDevice.TabIndex = 5;
            // 
            // cb_videoCaptureDevice
            // 
            this.cb_videoCaptureDevice.FormattingEnabled = true;
            this.cb_videoCaptureDevice.Location = new System.Drawing.Point(116, 55);
            this.cb_videoCaptureDevice.Name = "cb_videoCaptureDevice";
            this.cb_videoCaptureDevice.Size = new System.Drawing.Size(177, 25);
            this.cb_videoCaptureDevice.TabIndex = 5;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(18, 126);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(92, 17);
            this.label12.TabIndex = 4;
            this.label12.Text = "音频播放设备：";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(18, 92);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(92, 17);
            this.label11.TabIndex = 4;
            this.label11.Text = "音频采集设备：";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(18, 58);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(92, 17);
            this.label10.TabIndex = 4;
            this.label10.Text = "视频采集设备：";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.nud_heightctrl);
            this.tabPage2.Controls.Add(this.label21);
            this.tabPage2.Controls.Add(this.nud_widthctrl);
            this.tabPage2.Controls.Add(this.label18);
            this.tabPage2.Controls.Add(this.nud_presetctrl);
            this.tabPage2.Controls.Add(this.label19);
            this.tabPage2.Controls.Add(this.nud_fpsctrl);
            this.tabPage2.Controls.Add(this.label20);
            this.tabPage2.Controls.Add(this.nud_gopctrl);
            this.tabPage2.Controls.Add(this.label17);
            this.tabPage2.Controls.Add(this.nud_qualityctrl);
            this.tabPage2.Controls.Add(this.label16);
            this.tabPage2.Controls.Add(this.nud_bitratectrl);
            this.tabPage2.Controls.Add(this.label15);
            this.tabPage2.Controls.Add(this.rb_videoParamsCustom);
            this.tabPage2.Controls.Add(this.rb_videoParamsQuality);
            this.tabPage2.Controls.Add(this.rb_videoParamsAverage);
            this.tabPage2.Controls.Add(this.btn_subVideoParams);
            this.tabPage2.Controls.Add(this.label14);
            this.tabPage2.Location = new System.Drawing.Point(4, 26);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(338, 457);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "视频参数设置";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // nud_heightctrl
            // 
            this.nud_heightctrl.Location = new System.Drawing.Point(152, 372);
            this.nud_heightctrl.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.nud_heightctrl.Name = "nud_heightctrl";
            this.nud_heightctrl.Size = new System.Drawing.Size(60, 23);
            this.nud_heightctrl.TabIndex = 30;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(18, 374);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(132, 17);
            this.label21.TabIndex = 29;
            this.label21.Text = "本地视频采集的高度 ：";
            // 
            // nud_widthctrl
            // 
            this.nud_widthctrl.Location = new System.Drawing.Point(152, 343);
            this.nud_widthctrl.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.nud_widthctrl.Name = "nud_widthctrl";
            this.nud_widthctrl.Size = new System.Drawing.Size(60, 23);
            this.nud_widthctrl.TabIndex = 28;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(18, 345);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(128, 17);
            this.label18.TabIndex = 27;
            this.label18.Text = "本地视频采集的宽度：";
            // 
            // nud_presetctrl
            // 
            this.nud_presetctrl.Location = new System.Drawing.Point(176, 314);
            this.nud_presetctrl.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.nud_presetctrl.Name = "nud_presetctrl";
            this.nud_presetctrl.Size = new System.Drawing.Size(60, 23);
            this.nud_presetctrl.TabIndex = 26;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(18, 316);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(152, 17);
            this.label19.TabIndex = 25;
            this.label19.Text = "本地视频编码的预设参数：";
            // 
            // nud_fpsctrl
            // 
            this.nud_fpsctrl.Location = new System.Drawing.Point(152, 285);
            this.nud_fpsctrl.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.nud_fpsctrl.Name = "nud_fpsctrl";
            this.nud_fpsctrl.Size = new System.Drawing.Size(60, 23);
            this.nud_fpsctrl.TabIndex = 24;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(18, 287);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(128, 17);
            this.label20.TabIndex = 23;
            this.label20.Text = "本地视频编码的帧率：";
            // 
            // nud_gopctrl
            // 
            this.nud_gopctrl.Location = new System.Drawing.Point(188, 256);
            this.nud_gopctrl.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.nud_gopctrl.Name = "nud_gopctrl";
            this.nud_gopctrl.Size = new System.Drawing.Size(60, 23);
            this.nud_gopctrl.TabIndex = 22;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(18, 258);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(164, 17);
            this.label17.TabIndex = 21;
            this.label17.Text = "本地视频编码的关键帧间隔：";
            // 
            // nud_qualityctrl
            // 
            this.nud_qualityctrl.Location = new System.Drawing.Point(176, 227);
            this.nud_qualityctrl.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.nud_qualityctrl.Name = "nud_qualityctrl";
            this.nud_qualityctrl.Size = new System.Drawing.Size(60, 23);
            this.nud_qualityctrl.TabIndex = 20;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(18, 229);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(152, 17);
            this.label16.TabIndex = 19;
            this.label16.Text = "本地视频编码的质量因子：";
            // 
            // nud_bitratectrl
            // 
            this.nud_bitratectrl.Location = new System.Drawing.Point(152, 198);
            this.nud_bitratectrl.Maximum = new decimal(new int[] {
            900000,
            0,
            0,
            0});
            this.nud_bitratectrl.Name = "nud_bitratectrl";
            this.nud_bitratectrl.Size = new System.Drawing.Size(60, 23);
            this.nud_bitratectrl.TabIndex = 18;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(18, 200);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(128, 17);
            this.label15.TabIndex = 17;
            this.label15.Text = "本地视频编码的码率：";
            // 
            // rb_videoParamsCustom
            // 
            this.rb_videoParamsCustom.AutoSize = true;
            this.rb_videoParamsCustom.Location = new System.Drawing.Point(21, 125);
            this.rb_videoParamsCustom.MaximumSize = new System.Drawing.Size(300, 0);
            this.rb_videoParamsCustom.Name = "rb_videoParamsCustom";
            this.rb_videoParamsCustom.Size = new System.Drawing.Size(86, 21);
            this.rb_videoParamsCustom.TabIndex = 16;
            this.rb_videoParamsCustom.Text = "自定义模式";
            this.rb_videoParamsCustom.UseVisualStyleBackColor = true;
            this.rb_videoParamsCustom.CheckedChanged += new System.EventHandler(this.rb_videoParamsCustom_CheckedChanged);
            // 
            // rb_videoParamsQuality
            // 
            this.rb_videoParamsQuality.AutoSize = true;
            this.rb_videoParamsQuality.Location = new System.Drawing.Point(21, 89);
            this.rb_videoParamsQuality.MaximumSize = new System.Drawing.Size(300, 0);
            this.rb_videoParamsQuality.Name = "rb_videoParamsQuality";
            this.rb_videoParamsQuality.Size = new System.Drawing.Size(230, 21);
            this.rb_videoParamsQuality.TabIndex = 16;
            this.rb_videoParamsQuality.Text = "质量因子模式，适合网络允许的情况下";
            this.rb_videoParamsQuality.UseVisualStyleBackColor = true;
            // 
            // rb_videoParamsAverage
            // 
            this.rb_videoParamsAverage.AutoSize = true;
            this.rb_videoParamsAverage.Location = new System.Drawing.Point(21, 56);
            this.rb_videoParamsAverage.MaximumSize = new System.Drawing.Size(300, 0);
            this.rb_videoParamsAverage.Name = "rb_videoParamsAverage";
            this.rb_videoParamsAverage.Size = new System.Drawing.Size(146, 21);
            this.rb_videoParamsAverage.TabIndex = 16;
            this.rb_videoParamsAverage.Text = "平均模式，适合互联网";
            this.rb_videoParamsAverage.UseVisualStyleBackColor = true;
            // 
            // btn_subVideoParams
            // 
            this.btn_subVideoParams.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_subVideoParams.BackColor = System.Drawing.Color.Lime;
            this.btn_subVideoParams.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_subVideoParams.ForeColor = System.Drawing.Color.Black;
            this.btn_subVideoParams.Location = new System.Drawing.Point(116, 425);
            this.btn_subVideoParams.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btn_subVideoParams.Name = "btn_subVideoParams";
            this.btn_subVideoParams.Size = new System.Drawing.Size(123, 25);
            this.btn_subVideoParams.TabIndex = 15;
            this.btn_subVideoParams.Text = "应用设置";
            this.btn_subVideoParams.UseVisualStyleBackColor = false;
            this.btn_subVideoParams.Click += new System.EventHandler(this.btn_subVideoParams_Click);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(18, 15);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(164, 17);
            this.label14.TabIndex = 14;
            this.label14.Text = "请选择适用的视频参数设置。";
            // 
            // tabPage3
            // 
            this.tabPage3.Location = new System.Drawing.Point(4, 26);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(338, 457);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "网络参数设置";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(3, 8);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(56, 17);
            this.label9.TabIndex = 3;
            this.label9.Text = "高级设置";
            // 
            // btn_advancedSettingsClose
            // 
            this.btn_advancedSettingsClose.BackColor = System.Drawing.Color.Red;
            this.btn_advancedSettingsClose.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_advancedSettingsClose.ForeColor = System.Drawing.Color.Black;
            this.btn_advancedSettingsClose.Location = new System.Drawing.Point(287, 4);
            this.btn_advancedSettingsClose.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btn_advancedSettingsClose.Name = "btn_advancedSettingsClose";
            this.btn_advancedSettingsClose.Size = new System.Drawing.Size(65, 25);
            this.btn_advancedSettingsClose.TabIndex = 2;
            this.btn_advancedSettingsClose.Text = "关闭";
            this.btn_advancedSettingsClose.UseVisualStyleBackColor = false;
            this.btn_advancedSettingsClose.Click += new System.EventHandler(this.btn_advancedSettingsClose_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1370, 750);
            this.Controls.Add(this.pan_advancedSetting);
            this.Controls.Add(this.pan_createmeetings);
            this.Controls.Add(this.trackBar_nsound);
            this.Controls.Add(this.trackBar_wsound);
            this.Controls.Add(this.pgb_myVideo);
            this.Controls.Add(this.pgb_tempVideo);
            this.Controls.Add(this.pic_myvideo);
            this.Controls.Add(this.pic_tempvideo);
            this.Controls.Add(this.web_main);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Activated += new System.EventHandler(this.MainForm_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Load += new System.EventHandler(this.MainForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pic_tempvideo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_myvideo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_wsound)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_nsound)).EndInit();
            this.pan_createmeetings.ResumeLayout(false);
            this.pan_createmeetings.PerformLayout();
            this.pan_advancedSetting.ResumeLayout(false);
            this.pan_advancedSetting.PerformLayout();
            this.tbc_advancedSettings.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_heightctrl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_widthctrl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_presetctrl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_fpsctrl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_gopctrl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_qualityctrl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_bitratectrl)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
