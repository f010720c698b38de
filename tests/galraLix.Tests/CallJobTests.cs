using System.Linq;
using Xunit;

namespace galraLix.Tests
{
    /// <summary>Job: call a user, answer or refuse, talk in the text and video screens, hang up.</summary>
    public class CallJobTests
    {
        [Fact]
        public void CallRefuseCallAgainAcceptAndHangUp()
        {
            using (Server server = new Server())
            using (Client a = Client.LoggedIn(server, "1001", "111"))
            using (Client b = Client.LoggedIn(server, "1002", "222"))
            {
                // The caller gets its confirmation script, and the callee's window is raised
                // before the incoming-call script appears.
                a.Send("Call 1002");
                a.Expect("SCRIPT callmessage(已呼叫李四");
                b.Expect("USER32 SetForegroundWindow");
                b.Expect("SCRIPT passivecall(张三, 内科)");
                b.Send("RejectCall");
                a.Expect("SCRIPT recallmessage(对方拒绝了您的视频请求");
                // After the refusal, CanCall rings again. b's cursor has already passed the first
                // incoming-call script, so this wait can only match the second one.
                a.Send("CanCall");
                b.Expect("SCRIPT passivecall(张三, 内科)");
                b.Send("AcceptCall");
                // Each side must load the chat page first, then show the connection timer at one
                // second, then a ping update, in that order.
                foreach (Client c in new[] { a, b })
                {
                    c.Expect("COMPLETE", "chatform.htm");
                    c.Expect("SCRIPT SetNowTime(连接时间：00:00:01)");
                    c.Expect("SCRIPT SetPing(");
                }

                a.Send("CloseSession");
                // CloseSession opens a desktop confirmation. Only after the window named Yes is
                // clicked do both clients return to the main page.
                Desktop.Click("Yes");
                a.Expect("COMPLETE", "mainweb.htm");
                b.Expect("COMPLETE", "mainweb.htm");
                b.Expect("SCRIPT mainmessage(对方已结束视频通讯");
                // The server prints one room leave line per client, so the same pattern is awaited
                // twice.
                server.Expect("ROOM", "leave");
                server.Expect("ROOM", "leave");
                // Neither program's own log file may contain the error word.
                Assert.DoesNotContain("错误", a.Log() + b.Log());
            }
        }

        [Fact]
        public void ChatInTheTextAndVideoScreens()
        {
            using (Server server = new Server())
            using (Client a = Client.LoggedIn(server, "1001", "111"))
            using (Client b = Client.LoggedIn(server, "1002", "222"))
            {
                // InCall leaves both clients on the chat page with the timer running before
                // anything is typed.
                Client.InCall(a, b, "1002");

                a.Send("SendTextMessage \"你好 world\"");
                b.Expect("SCRIPT sendtextmessage(张三, 内科, ", "你好 world</div>, False)");
                b.Send("FontStyleChange B");
                b.Expect("SCRIPT InitFontInfo(微软雅黑, 12px, #000000, font-weight:bold;)");
                b.Send("SendTextMessage hi");
                a.Expect("SCRIPT sendtextmessage(李四, 内科, ", "font-weight:bold;'>hi</div>, False)");
                // Markup characters arrive HTML-escaped in the receiver's script: < becomes &lt;,
                // & becomes &amp; and > becomes &gt;.
                b.Send("SendTextMessage \"1 < 2 & 3 > 2\"");
                a.Expect("SCRIPT sendtextmessage(李四, 内科, ", "'>1 &lt; 2 &amp; 3 &gt; 2</div>, False)");
                // An empty message produces no page script at all. A 1000-character message
                // produces a system message on the sender.
                Assert.Empty(a.Run("SendTextMessage \"\""));
                Assert.Contains(a.Run("SendTextMessage " + new string('x', 1000)), l => l.StartsWith("SCRIPT systemmessage(发送消息内容超长"));

                a.Send("VideoUI");
                a.Expect("COMPLETE", "doublevideoform.htm");
                // Apart from ping updates, VideoExchange makes no page script on a.
                Assert.Equal(new string[0], a.Run("VideoExchange").Where(l => !l.Contains("SetPing")));
                Assert.Contains("SCRIPT settempvideosrc(False)", a.Run("TempVideoSwitch"));
                Assert.Contains("SCRIPT setmyvideosrc(False)", a.Run("MyVideoSwitch"));
                b.Send("SendTextMessage again");
                // A message that arrives while a shows the video page only toggles a news
                // indicator there.
                a.Expect("SCRIPT togglenewsmessage()");
                a.Send("TextUI");
                a.Expect("COMPLETE", "chatform.htm");
                Assert.DoesNotContain("错误", a.Log() + b.Log());
            }
        }
    }
}
