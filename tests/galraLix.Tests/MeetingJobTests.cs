/*
 * Drives the create-meeting dialog through desktop clicks and typing. It covers a submit with
 * empty fields, a non-integer video count, and a valid submit seen by the server and by both
 * clients' meeting lists. It then drags the dialog by its title area and closes it.
 */
using System.Linq;
using Xunit;

namespace galraLix.Tests
{
    /// <summary>Job: meetings: list them, create one.</summary>
    public class MeetingJobTests
    {
        /// <summary>
        /// Clicks the field to the right of the label on the label's line, then replaces that
        /// field's text.
        /// </summary>
        static void Fill(string label, string text)
        {
            Desktop.ClickAt(Desktop.RightOf(label), 5, 5);
            Desktop.Type(text);
        }

        [Fact]
        public void ListCreateDragAndClose()
        {
            using (Server server = new Server())
            using (Client a = Client.LoggedIn(server, "1001", "111"))
            using (Client b = Client.LoggedIn(server, "1003", "333"))
            {
                Assert.Equal(new[] { "SCRIPT clearmeetingitems()", "SCRIPT addmeetingitem(1, 晨会, 每日交班, 0, 4, 08:30:00)" }, a.Run("ShowMeetings"));

                a.Send("CreateMeetings");
                Desktop.Raise("创建会议");
                Desktop.Click("确认提交");
                Desktop.WaitWindow("不能为空");
                // After the empty submit, exactly two windows carry that message.
                Assert.Equal(2, Desktop.Windows().Count(w => w.Value == "不能为空"));
                Fill("会议名称：", "Weekly");
                Fill("会议主题：", "Review");
                Fill("会议视频窗口数：", "abc");
                Desktop.WaitWindow("只能输入正整数");
                Desktop.Click("确认提交");
                Fill("会议视频窗口数：", "3");
                Desktop.WaitGone("只能输入正整数");
                // The submit made with the non-integer count must have left no server line
                // containing "->0 10".
                Assert.DoesNotContain(server.Take(), l => l.Contains("->0 10"));
                Desktop.Click("确认提交");
                server.Expect("MEETING 2 Weekly by 1001");
                a.Expect("SCRIPT mainmessage(会议“Weekly”创建成功");
                Desktop.WaitGone("创建会议");
                Assert.Contains("SCRIPT addmeetingitem(2, Weekly, Review, 0, 3, ", a.Run("ShowMeetings").Last());
                Assert.Contains("SCRIPT addmeetingitem(2, Weekly, Review, 0, 3, ", b.Run("ShowMeetings").Last());

                a.Send("CreateMeetings");
                Desktop.Raise("创建会议");
                string title = Desktop.WaitWindow("创建会议");
                int[] before = Desktop.Position(title);
                // Dragging from (250, 10) inside the window by (40, 30) must move its absolute
                // corner by exactly that amount.
                Desktop.Drag(title, 250, 10, 40, 30);
                int[] after = Desktop.Position(title);
                Assert.Equal(new[] { before[0] + 40, before[1] + 30 }, after);
                Desktop.Click("关闭");
                Desktop.WaitGone("创建会议");
                Assert.DoesNotContain("错误", a.Log());
            }
        }
    }
}
