/*
 * Checks the rules of the program's own classes inside the test process. Each test gets a fresh
 * MainForm, reaches private methods and fields by reflection, and feeds channel commands to the
 * form's helper callback as the SDK would. The tests cover command text round trips, dispatch into
 * the shared ParamStatic lists, file transfer replies, time and size formats, font style toggling
 * and the create-meeting form's checks. ParamStatic is static, so tests that rely on it clear or
 * reinitialise it first, and the assembly runs tests one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using weltaNexHelp;
using Xunit;

namespace galraLix.Tests
{
    /// <summary>The rules the jobs rest on, through the program's own classes in this process.</summary>
    public class RulesTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of this class for each test, so each test has its own form,
        /// released in Dispose.
        /// </summary>
        readonly MainForm form = new MainForm();

        public void Dispose()
        {
            form.Dispose();
        }

        /// <summary>
        /// Invokes an instance method by name, public or not. An unknown name makes GetMethod
        /// return null, and the call then throws.
        /// </summary>
        object Call(string method, params object[] args)
        {
            return typeof(MainForm).GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(form, args);
        }

        T Field<T>(string name)
        {
            // Reads a non-public instance field and casts it to T; a wrong T throws on the cast.
            return (T)typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        /// <summary>A command arriving on the transparent channel, as the SDK hands it over.</summary>
        void Receive(int cmd, params string[] nameValues)
        {
            // The strings alternate name and value, and integer halving drops an odd trailing
            // name: five strings give two parameters.
            ParamInfo[] ps = new ParamInfo[nameValues.Length / 2];
            for (int i = 0; i < ps.Length; i++)
                ps[i] = new ParamInfo(nameValues[2 * i], nameValues[2 * i + 1]);
            // The text is encoded with the system default encoding plus a trailing zero byte. The
            // length passed below excludes that byte.
            byte[] bytes = System.Text.Encoding.Default.GetBytes(AnyChatTransBufferHelp.GenerateCommand(cmd, ps) + "\0");
            IntPtr buf = Marshal.AllocHGlobal(bytes.Length);
            Marshal.Copy(bytes, 0, buf, bytes.Length);
            try
            {
                // Hands the unmanaged buffer to the helper's callback. The buffer is freed in
                // finally, even if the handler throws.
                form.anychatHelp.TransBuffer_CallBack(0, buf, bytes.Length - 1, 0);
            }
            finally
            {
                Marshal.FreeHGlobal(buf);
            }
        }

        [Fact]
        public void CommandTextCarriesAnyValue()
        {
            // The value mixes spaces, a pipe, =, &, % and non-ASCII text, so the command format
            // must carry each of them through unchanged.
            string value = "my file | a=b&c%20 会议.txt";
            string text = AnyChatTransBufferHelp.GenerateCommand(8, new ParamInfo("FileName", value), new ParamInfo("指令", "1"), new ParamInfo("UserID", ""));
            // The one-argument ResolveCommand returns the command number, and the two-argument
            // form returns the parameter list.
            Assert.Equal(8, Convert.ToInt32(AnyChatTransBufferHelp.ResolveCommand(text)));
            List<ParamInfo> list = AnyChatTransBufferHelp.ResolveCommand(8, text);
            Assert.Equal(value, AnyChatTransBufferHelp.GetParamInfoByParams(list, "FileName").Value);
            Assert.Equal("1", AnyChatTransBufferHelp.GetParamInfoByParams(list, "指令").Value);
            Assert.Equal("", AnyChatTransBufferHelp.GetParamInfoByParams(list, "UserID").Value);
            // A missing parameter name gives null, while a present empty value gives an empty
            // string.
            Assert.Null(AnyChatTransBufferHelp.GetParamInfoByParams(list, "Guid"));
        }

        [Fact]
        public void CommandsReachTheirHandlersByCommandAndParameters()
        {
            // Resets the shared static state and makes 1001 the current user before any command is
            // fed in.
            ParamStatic.ParamStaticInit();
            ParamStatic.tranfiles.Clear();
            ParamStatic.m_userMode = new UserInfo { ServicesId = 1001 };

            // Command 1 with 指令 4 registers the name of group 2, and 指令 2 adds meeting 5.
            Receive(1, "指令", "4", "GroupId", "2", "Name", "外科");
            Assert.Equal("外科", ParamStatic.GetUserGroupNameByGroupId(2));
            Receive(1, "指令", "2", "MeetingId", "5", "Name", "晨会", "Theme", "t", "Type", "0", "VideoCount", "4", "SpeakMode", "0", "StartTime", "08:30:00");
            Assert.Equal(5, Assert.Single(ParamStatic.conferences).Id);
            string[] user = { "UserID", "1002", "Name", "李四", "GroupId", "2", "ImgId", "2", "Identity", "1", "OnlineStatus", "1" };
            // The same user is sent twice but is kept only once.
            Receive(1, new[] { "指令", "1" }.Concat(user).ToArray());
            Receive(1, new[] { "指令", "1" }.Concat(user).ToArray());
            Assert.Equal(1002, Assert.Single(ParamStatic.users).ServicesId);
            // After 指令 3 with the same fields, the group list still holds exactly one entry.
            Receive(1, new[] { "指令", "3" }.Concat(user).ToArray());
            Assert.Single(ParamStatic.groups);

            // Command 2 with 操作类型 1 keeps 1002 listed, and with 0 it removes 1002.
            Receive(2, "指令", "1", "操作类型", "1", "UserID", "1002");
            Assert.Single(ParamStatic.users);
            Receive(2, "指令", "1", "操作类型", "0", "UserID", "1002");
            Assert.Empty(ParamStatic.users);

            // Command 10 with 状态 0 for meeting 6 adds nothing. 状态 1 adds meeting 6 after meeting
            // 5.
            Receive(10, "状态", "0", "MeetingId", "6", "Name", "m");
            Assert.Single(ParamStatic.conferences);
            Receive(10, "状态", "1", "MeetingId", "6", "Name", "m", "Theme", "t", "Type", "1", "VideoCount", "2", "SpeakMode", "1", "StartTime", "09:00:00");
            Assert.Equal(6, ParamStatic.conferences[1].Id);
        }

        [Fact]
        public void FileRepliesAcceptedRefusedOrDropped()
        {
            // Starts from an empty transfer list, so only the offer below is in play.
            ParamStatic.tranfiles.Clear();
            ParamStatic.tranfiles.Add(new TranFileInfo { Guid = "g", Name = "a.txt", FileName = "/nonexistent/a.txt", TranFileStatus = 1, Aspect = true, Tuserid = 1002 });
            // accepted, but the file cannot be sent: the offer stays as it was
            Receive(9, "Type", "1", "Guid", "g", "Taskid", "0");
            Assert.Equal(1, Assert.Single(ParamStatic.tranfiles).TranFileStatus);
            // a reply of another type is dropped
            Receive(9, "Type", "3", "Guid", "g", "Taskid", "100201");
            Assert.Single(ParamStatic.tranfiles);
            // refused
            Receive(9, "Type", "1", "Guid", "g", "Taskid", "100201");
            Assert.Empty(ParamStatic.tranfiles);
        }

        [Fact]
        public void SessionTimeIsHoursMinutesSeconds()
        {
            // Seconds are split into hours, minutes and seconds, each shown with at least two
            // digits. 3725 = 3600 + 120 + 5 gives 01:02:05. Hours are not capped, so 360000 gives
            // 100:00:00.
            Assert.Equal("00:00:00", Call("GetTimerstring", 0));
            Assert.Equal("00:00:59", Call("GetTimerstring", 59));
            Assert.Equal("00:01:00", Call("GetTimerstring", 60));
            Assert.Equal("00:59:59", Call("GetTimerstring", 3599));
            Assert.Equal("01:02:05", Call("GetTimerstring", 3725));
            Assert.Equal("100:00:00", Call("GetTimerstring", 360000));
        }

        [Fact]
        public void FontStylesToggleInTheOrderChosen()
        {
            form.FontStyleChange("B");
            form.FontStyleChange("U");
            form.FontStyleChange("B");
            form.FontStyleChange("I");
            Assert.Equal("text-decoration:underline;font-style:italic;", Call("GetFontStyleString"));
        }

        [Fact]
        public void SizesAreShownInTheLargestUnit()
        {
            // Below 1024 the size stays in bytes; above that it is divided by 1024 per unit, with
            // up to two decimals. 300000/1024 gives 292.97KB, and int.MaxValue (2147483647) is
            // just under 2 GB and is shown as 2GB.
            Assert.Equal("1023B", form.BytsToStrSize(1023));
            Assert.Equal("1KB", form.BytsToStrSize(1024));
            Assert.Equal("292.97KB", form.BytsToStrSize(300000));
            Assert.Equal("1MB", form.BytsToStrSize(1048576));
            Assert.Equal("2GB", form.BytsToStrSize(int.MaxValue));
        }

        [Fact]
        public void MeetingFormChecksNameThemeAndVideoCount()
        {
            ParamStatic.applicationmeetings.Clear();
            // The form is shown and its meeting panel opened before its controls are driven
            // through reflection.
            form.Show();
            form.CreateMeetings();
            // Calls the submit button's private click handler directly, with a null sender.
            Action submit = () => Call("btn_createmeetingsub_Click", null, EventArgs.Empty);
            Func<string, bool> shown = name => Field<Label>(name).Visible;

            // A blank name, with the theme and the count untouched, shows all three messages.
            Field<TextBox>("tb_createmeetingname").Text = "  ";
            submit();
            Assert.True(shown("lb_createmeetingnamemsg") && shown("lb_createmeetingthememsg") && shown("lb_videcountmessage"));

            Field<TextBox>("tb_createmeetingname").Text = "Weekly";
            Field<TextBox>("tb_createmeetingtheme").Text = "Review";
            // None of abc, 0 or -1 is a positive integer, so each one keeps the count message
            // shown and its submit adds no meeting.
            foreach (string count in new[] { "abc", "0", "-1" })
            {
                Field<ComboBox>("cb_createmeetingvideocount").Text = count;
                Assert.True(shown("lb_videcountmessage"), count);
                submit();
            }
            // A filled name clears the name message, and no success message has appeared.
            Assert.False(shown("lb_createmeetingnamemsg") || shown("lb_createmeetingsubmsg"));
            Assert.Empty(ParamStatic.applicationmeetings);

            // A valid count hides the message before any submit. The submit then adds the meeting
            // name to the shared list exactly once.
            Field<ComboBox>("cb_createmeetingvideocount").Text = "3";
            Assert.False(shown("lb_videcountmessage"));
            submit();
            Assert.True(shown("lb_createmeetingsubmsg"));
            Assert.Equal("Weekly", Assert.Single(ParamStatic.applicationmeetings));
        }
    }
}
