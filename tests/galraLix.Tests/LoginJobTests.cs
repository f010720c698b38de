using System.IO;
using System.Linq;
using Xunit;

namespace galraLix.Tests
{
    /// <summary>Job: log in, server address, remembered and automatic login, contact lists, log out.</summary>
    public class LoginJobTests
    {
        [Fact]
        public void LoginListsSearchAndLogout()
        {
            using (Server server = new Server())
            using (Client c = Client.LoggedIn(server, "1002", "222"))
            using (Client a = Client.Start(server))
            using (Client b = Client.Start(server))
            {
                // Start writes the server's port into the copied settings. The login page
                // therefore shows loopback and that port, with an empty user field.
                a.Expect("SCRIPT initlogin(, 127.0.0.1, " + server.Port + ")");
                a.Send("LoginSystem 1001 999 false false");
                a.Expect("SCRIPT loginmessage(", "密码错误");
                a.Send("LoginSystem 1999 111 false false");
                a.Expect("SCRIPT loginmessage(", "用户不存在");
                a.Login("1001", "111");
                // friends: 1002 online, 1003 offline; 1002 has none
                Assert.Equal(new[] { "SCRIPT adduseriteminfo(1002, 1, 李四, 内科, 1, 2)", "SCRIPT adduseriteminfo(1003, 2, 王五, 外科, 0, 3)" },
                    a.Run("ShowMyFriends").Where(l => l.StartsWith("SCRIPT adduseriteminfo(")));
                // c is logged in as 1002, whose friend list yields no users.
                Assert.Empty(Users(c.Run("ShowMyFriends")));

                b.Login("1003", "333");
                // a is told live that 1003 came online: the fifth field changes from 0 in the
                // earlier line to 1.
                a.Expect("SCRIPT adduseriteminfo(1003, 2, 王五, 外科, 1, 3)");
                Assert.Equal(new[] { "1001", "1002", "1003" }, Users(a.Run("ShowOnlineUsers")));
                Assert.Equal(new[] { "1003" }, Users(a.Run("ShowGroupList 2")));
                // The search with 0 finds 1003 by name. With 1 its results stay within what
                // ShowGroupList 1 lists, and an empty text with 1 returns that whole group.
                Assert.Equal(new[] { "1003" }, Users(a.Run("AllOnlinesSearch 王 0")));
                Assert.Equal(new[] { "1001", "1002" }, Users(a.Run("ShowGroupList 1")));
                Assert.Empty(Users(a.Run("AllOnlinesSearch 王 1")));
                Assert.Equal(new[] { "1001", "1002" }, Users(a.Run("AllOnlinesSearch \"\" 1")));

                // closeButton exits b's program. The server then logs 1003 out, and a clears its
                // list and no longer shows 1003 online.
                b.Send("closeButton");
                Assert.True(b.WaitExit(20000));
                server.Expect("LOGOUT 1003");
                a.Expect("SCRIPT clearuseritems()");
                Assert.Equal(new[] { "1001", "1002" }, Users(a.Run("ShowOnlineUsers")));
                Assert.DoesNotContain("错误", a.Log());

                // Disposing the server kills its process. a must fall back to the login page with
                // a disconnection message.
                server.Dispose();
                a.Expect("COMPLETE", "login.htm");
                a.Expect("SCRIPT loginmessage(与服务器的连接已断开");
            }
        }

        [Fact]
        public void ServerAddressPasswordAndAutomaticLoginAreKept()
        {
            using (Server first = new Server())
            using (Server second = new Server())
            using (Client a = Client.Start(first))
            {
                // ipSet saves the second server's port to the settings file, so a restart in the
                // same folder connects there rather than to the first server.
                a.Send("ipSet 127.0.0.1 " + second.Port);
                a.Expect("SCRIPT loginmessage(服务器设置已保存");
                a.Send("closeButton");
                Assert.True(a.WaitExit(20000));

                using (Client again = Client.Restart(a))
                {
                    again.Expect("SCRIPT initlogin(, 127.0.0.1, " + second.Port + ")");
                    // Both true flags take effect on the next start: the password comes back with
                    // true, true, and login happens with no action.
                    again.Send("LoginSystem 1002 222 true true");
                    second.Expect("LOGIN 1002");
                    again.Expect("COMPLETE", "mainweb.htm");
                    again.Send("closeButton");
                    Assert.True(again.WaitExit(20000));
                }
                using (Client third = Client.Restart(a))
                {
                    third.Expect("SCRIPT initlogin(1002, 127.0.0.1, " + second.Port + ")");
                    // Typing the remembered number on the login page brings back its password and
                    // both flags.
                    third.Send("tbnametextchanged 1002");
                    third.Expect("SCRIPT setloginpwd(222, true, true)");
                    // the automatic login, with no page action
                    second.Expect("LOGIN 1002");
                    third.Expect("COMPLETE", "mainweb.htm");
                }
            }
        }

        /// <summary>The user ids of the adduseriteminfo scripts.</summary>
        static string[] Users(System.Collections.Generic.List<string> scripts)
        {
            // Substring(23) skips the 23 characters of "SCRIPT adduseriteminfo(", and the id is
            // the text before the next comma. For example, "SCRIPT adduseriteminfo(1003, 2, ..."
            // gives "1003".
            return scripts.Where(l => l.StartsWith("SCRIPT adduseriteminfo(")).Select(l => l.Substring(23).Split(',')[0]).ToArray();
        }
    }
}
