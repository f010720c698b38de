/*
 * Exercises file transfer during a call. A helper offers a file from a through the desktop open
 * dialog and reads the transfer guid from b's listing. One test then covers accepting, saving
 * elsewhere, refusal and cancellation by either side, accept-all, opening a received file or its
 * folder, and offers that arrive while b shows the video page. Received bytes are compared with
 * generated source files, and both program logs are checked for the error word at the end.
 */
using System;
using System.IO;
using System.Threading;
using Xunit;

namespace galraLix.Tests
{
    /// <summary>Job: send and receive files during a call.</summary>
    public class FileJobTests
    {
        /// <summary>A sends a file through the open dialog; returns its guid as B's page lists the offer.</summary>
        static string Offer(Client a, Client b, string path)
        {
            // TranFile opens a desktop open dialog, and a lists the item only after that dialog is
            // answered.
            a.Send("TranFile");
            Desktop.AnswerFileDialog("Open", path);
            a.Expect("SCRIPT tranfileadditem(True, ", Path.GetFileName(path));
            string line = b.Expect("SCRIPT tranfileadditem(False, ", Path.GetFileName(path) + ", 2, ");
            // The guid is the second comma-separated field of b's line. For "SCRIPT
            // tranfileadditem(False, g, ...", Split(',')[1] gives " g" and Trim gives "g".
            return line.Split(',')[1].Trim();
        }

        [Fact]
        public void SendAcceptSaveAsRefuseCancelAndOpen()
        {
            string dir = Paths.NewTempDir();
            // A fixed seed gives the same file contents on every run.
            Random random = new Random(1);
            string[] files = new string[7];
            for (int i = 0; i < files.Length; i++)
            {
                // File 0 is 300000 bytes, shown below as 292.97KB (300000/1024). The others are
                // 20000+i bytes: f2 is 20002 bytes, or 19.53KB, and f6 is 20006 bytes, or 19.54KB.
                byte[] data = new byte[i == 0 ? 300000 : 20000 + i];
                random.NextBytes(data);
                // Only file 0 has spaces in its name; the name must come through unchanged in both
                // sides' scripts and on disk.
                files[i] = Path.Combine(dir, i == 0 ? "my file 1.bin" : "f" + i + ".bin");
                File.WriteAllBytes(files[i], data);
            }
            string saveDir = Path.Combine(dir, "saved");
            Directory.CreateDirectory(saveDir);

            using (Server server = new Server())
            using (Client a = Client.LoggedIn(server, "1001", "111"))
            using (Client b = Client.LoggedIn(server, "1002", "222"))
            {
                Client.InCall(a, b, "1002");

                string g0 = Offer(a, b, files[0]);
                // Accepting stores the file under b's RecvFiles folder with its original name.
                // Both sides then report it finished, b with False and a with True.
                b.Send("AcceptTheCall " + g0);
                b.Expect("SCRIPT tranfileover(" + g0 + ", False, my file 1.bin, 292.97KB)");
                a.Expect("SCRIPT tranfileover(" + g0 + ", True, my file 1.bin, 292.97KB)");
                string received = Path.Combine(b.Dir, "RecvFiles", "my file 1.bin");
                Assert.Equal(File.ReadAllBytes(files[0]), File.ReadAllBytes(received));
                // The sender also writes a png named by the guid into its web temporary image
                // folder.
                Assert.True(File.Exists(Path.Combine(a.Dir, "web", "img", "temporary", g0 + ".png")));

                string g1 = Offer(a, b, files[1]);
                // Saveas opens a desktop save dialog, and the received bytes must land at the path
                // typed there.
                b.Send("Saveas " + g1);
                Desktop.AnswerFileDialog("Save As", Path.Combine(saveDir, "kept.bin"));
                b.Expect("SCRIPT tranfileover(" + g1 + ", False, f1.bin, ");
                Assert.Equal(File.ReadAllBytes(files[1]), File.ReadAllBytes(Path.Combine(saveDir, "kept.bin")));

                string g2 = Offer(a, b, files[2]);
                // A refusal by b shows a failure message on a, naming the file with its size.
                b.Send("CancelTranFile " + g2);
                a.Expect("SCRIPT systemmessage(对方拒绝了\"f2.bin\"(19.53KB)的发送，文件传输失败");

                string g3 = Offer(a, b, files[3]);
                // A cancel by the sender removes the item from b's list.
                a.Send("CancelTranFile " + g3);
                b.Expect("SCRIPT removetranfileitem(" + g3 + ")");

                string g4 = Offer(a, b, files[4]);
                string g5 = Offer(a, b, files[5]);
                // One accept-all takes both pending offers, and b reports f4 and then f5.
                b.Send("TransFileAllAccepted");
                b.Expect("SCRIPT tranfileover(", "f4.bin");
                b.Expect("SCRIPT tranfileover(", "f5.bin");
                Assert.Equal(File.ReadAllBytes(files[5]), File.ReadAllBytes(Path.Combine(b.Dir, "RecvFiles", "f5.bin")));

                // Opening the finished transfer g0 runs ShellExecute on the received path; opening
                // its folder runs it on that path's directory.
                b.Send("TransFileOverOperatingOpenfile " + g0);
                b.Expect("SHELL32 ShellExecute open " + received);
                b.Send("TransFileOverOperatingOpendir " + g0);
                b.Expect("SHELL32 ShellExecute open " + Path.GetDirectoryName(received));

                // a message and an offer that arrive on the video screen wait for the text screen, shown once
                b.Run("VideoUI");
                // While b shows the video page, a sends a message and then a file offer.
                a.Send("SendTextMessage \"message one\"");
                a.Send("TranFile");
                Desktop.AnswerFileDialog("Open", files[6]);
                string g6 = a.Expect("SCRIPT tranfileadditem(True, ", "f6.bin").Split(',')[1].Trim();
                // Waits up to 100 × 100 ms, about ten seconds, for b's temporary png of the offer,
                // so the offer has reached b before b returns to the text page.
                for (int i = 0; i < 100 && !File.Exists(Path.Combine(b.Dir, "web", "img", "temporary", g6 + ".png")); i++)
                    Thread.Sleep(100);
                // Returning to the text page replays the waiting message and the waiting offer
                // exactly once each, and runs divtranfileallvisible(True).
                var back = b.Run("TextUI");
                Assert.Single(back, l => l.StartsWith("SCRIPT sendtextmessage(张三, 内科, ") && l.EndsWith("message one</div>, False)"));
                Assert.Single(back, l => l.StartsWith("SCRIPT tranfileadditem(False, " + g6 + ", " + g6 + ".png, f6.bin, 2, 19.54KB)"));
                Assert.Contains("SCRIPT divtranfileallvisible(True)", back);
                b.Send("AcceptTheCall " + g6);
                b.Expect("SCRIPT tranfileover(" + g6 + ", False, f6.bin, ");
                Assert.Equal(File.ReadAllBytes(files[6]), File.ReadAllBytes(Path.Combine(b.Dir, "RecvFiles", "f6.bin")));
                // A second round trip to the video page and back replays neither item, so waiting
                // items are shown only once.
                b.Run("VideoUI");
                Assert.DoesNotContain(b.Run("TextUI"), l => l.StartsWith("SCRIPT sendtextmessage(") || l.StartsWith("SCRIPT tranfileadditem("));
                Assert.DoesNotContain("错误", a.Log() + b.Log());
            }
        }
    }
}
