/*
 * Drives a logged-in client in a call through the advanced settings panel. It checks that device
 * choices and video modes survive a reopen, that the panel can be dragged and closed, and that the
 * help message opens its link. Every Apply waits for the panel to close, so each following Open
 * starts from a closed panel.
 */
using Xunit;

namespace galraLix.Tests
{
    /// <summary>Job: advanced settings (devices, video parameters) and the help link.</summary>
    public class SettingsJobTests
    {
        /// <summary>Opens the panel as the page's button does, on the video parameter tab if asked.</summary>
        static void Open(Client a, bool videoTab)
        {
            a.Send("UpdateEquipment");
            Desktop.Raise("高级设置");
            if (videoTab)
            {
                // The click offset inside the panel selects the second tab, and waiting for the
                // custom mode label confirms that the tab has loaded.
                Desktop.ClickAt(Desktop.WaitWindow("高级设置"), 130, 22);
                Desktop.WaitWindow("自定义模式");
            }
        }

        /// <summary>
        /// Passes only if the client emits a success script beginning with the given message and
        /// the panel then disappears.
        /// </summary>
        static void Apply(Client a, string message)
        {
            Desktop.Click("应用设置");
            a.Expect("SCRIPT temmessagesuccess(" + message);
            Desktop.WaitGone("高级设置");
        }

        [Fact]
        public void DevicesVideoParametersDragCloseAndHelp()
        {
            using (Server server = new Server())
            using (Client a = Client.LoggedIn(server, "1001", "111"))
            using (Client b = Client.LoggedIn(server, "1002", "222"))
            {
                // Settings are changed while a call from a to b is established.
                Client.InCall(a, b, "1002");

                Open(a, false);
                Desktop.Click("Stand-in Camera 1");
                Desktop.Type("Stand-in Camera 2");
                Desktop.Click("Stand-in Speakers 1");
                Desktop.Type("Stand-in Speakers 2");
                Apply(a, "本地设备设置成功");
                Open(a, false);
                // Reopening shows that the typed device names were kept, while the microphone,
                // which was left alone, keeps its first entry.
                Desktop.WaitWindow("Stand-in Camera 2");
                Desktop.WaitWindow("Stand-in Microphone 1");
                Desktop.WaitWindow("Stand-in Speakers 2");

                Open(a, true);
                Desktop.Click("质量因子模式，适合网络允许的情况下");
                Apply(a, "视频参数设置成功，当前为质量因子模式");
                Open(a, true);
                // Once the quality preset is applied, the bitrate field reads 0.
                Assert.Equal("0", Desktop.Read(Desktop.RightOf("本地视频编码的码率：")));
                Desktop.Click("自定义模式");
                Desktop.ClickAt(Desktop.RightOf("本地视频编码的码率："), 5, 5);
                Desktop.Type("50000");
                Apply(a, "视频参数设置成功，当前为自定义模式");
                Open(a, true);
                Assert.Equal("50000", Desktop.Read(Desktop.RightOf("本地视频编码的码率：")));
                // the custom choice is back: the panel shows all the fields again, with the quality preset's frame rate
                Assert.Equal("8", Desktop.Read(Desktop.RightOf("本地视频编码的帧率：")));

                string title = Desktop.WaitWindow("高级设置");
                int[] before = Desktop.Position(title);
                Desktop.Drag(title, 200, 10, 40, 30);
                // A drag of (40, 30) from the title must move the window by exactly that offset.
                Assert.Equal(new[] { before[0] + 40, before[1] + 30 }, Desktop.Position(title));
                Desktop.Click("关闭");
                Desktop.WaitGone("高级设置");

                a.Send("wwwanychatcn http://localhost/help");
                a.Expect("SHELL32 ShellExecute open http://localhost/help");
                // The client log must hold no error entry after the whole sequence.
                Assert.DoesNotContain("错误", a.Log());
            }
        }
    }
}
