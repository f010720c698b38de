using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace galraLix.Tests
{
    /// <summary>Where the built program and the server stand-in are (same configuration as the tests).</summary>
    public static class Paths
    {
        public static readonly string Root = FindRoot();
        static readonly string Config = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar)).Parent.Name;
        public static readonly string App = Path.Combine(Root, "src", "bin", Config, "net48");
        public static readonly string ServerExe = Path.Combine(Root, "stubs", "server", "bin", Config, "net48", "AnyChatServer.exe");

        static string FindRoot()
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "galraLix.slnx")))
                dir = dir.Parent;
            return dir.FullName;
        }

        public static string NewTempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "galraLix-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }

    /// <summary>A process whose output lines are kept; Expect reads forward from a cursor.</summary>
    public class ProcessLines : IDisposable
    {
        protected readonly Process process;
        readonly List<string> lines = new List<string>();
        int cursor;

        public ProcessLines(string args, string dir, params string[] env)
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono", args);
            psi.WorkingDirectory = dir;
            psi.UseShellExecute = false;
            psi.RedirectStandardInput = true;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            psi.StandardOutputEncoding = Encoding.UTF8;
            for (int i = 0; i < env.Length; i += 2)
                psi.EnvironmentVariables[env[i]] = env[i + 1];
            process = Process.Start(psi);
            process.OutputDataReceived += (s, e) => Add(e.Data);
            process.ErrorDataReceived += (s, e) => Add(e.Data == null ? null : "STDERR " + e.Data);
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
        }

        void Add(string line)
        {
            if (line == null)
                return;
            lock (lines)
            {
                lines.Add(line);
                Monitor.PulseAll(lines);
            }
        }

        /// <summary>Waits for the next line after the cursor that contains every part, and moves past it.</summary>
        public string Expect(params string[] parts)
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            lock (lines)
            {
                while (true)
                {
                    for (; cursor < lines.Count; cursor++)
                        if (parts.All(p => lines[cursor].Contains(p)))
                            return lines[cursor++];
                    TimeSpan left = end - DateTime.Now;
                    if (left <= TimeSpan.Zero)
                        throw new Exception("no line with [" + string.Join("][", parts) + "]; last lines:\n" + string.Join("\n", lines.Skip(Math.Max(0, lines.Count - 30))));
                    Monitor.Wait(lines, left);
                }
            }
        }

        /// <summary>The lines after the cursor so far (the cursor moves to the end).</summary>
        public List<string> Take()
        {
            lock (lines)
            {
                List<string> got = lines.Skip(cursor).ToList();
                cursor = lines.Count;
                return got;
            }
        }

        public bool WaitExit(int ms)
        {
            return process.WaitForExit(ms);
        }

        public virtual void Dispose()
        {
            if (!process.HasExited)
                process.Kill();
            process.WaitForExit(5000);
        }
    }

    /// <summary>The server stand-in on a free port of this machine.</summary>
    public class Server : ProcessLines
    {
        public readonly int Port;

        public Server() : this(FreePort())
        {
        }

        Server(int port) : base("\"" + Paths.ServerExe + "\" " + port, Path.GetTempPath())
        {
            Port = port;
            Expect("LISTEN");
        }

        static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }
    }

    /// <summary>The real program in its own copy of the build folder; the test plays the page through the browser stand-in.</summary>
    public class Client : ProcessLines
    {
        public readonly string Dir;
        readonly StreamWriter input;

        Client(string dir) : base("galraLix.exe", dir, "MONO_IOMAP", "all", "MONO_BROWSER_ENGINE", "webkit")
        {
            Dir = dir;
            input = new StreamWriter(process.StandardInput.BaseStream, new UTF8Encoding(false));
            input.AutoFlush = true;
            Expect("COMPLETE", "login.htm");
        }

        /// <summary>A fresh copy of the program whose setting points at the server.</summary>
        public static Client Start(Server server)
        {
            string dir = Paths.NewTempDir();
            foreach (string file in Directory.GetFiles(Paths.App, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(dir, file.Substring(Paths.App.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            // the tracked settings, not the build folder's, which a run started there may have changed
            string settings = Path.Combine(dir, "Settings.xml");
            XDocument doc = XDocument.Load(Path.Combine(Paths.Root, "src", "Settings.xml"));
            doc.Root.Element("server").SetAttributeValue("port", server.Port);
            doc.Save(settings);
            return new Client(dir);
        }

        /// <summary>A fresh copy of the program, logged in as the user.</summary>
        public static Client LoggedIn(Server server, string number, string pwd)
        {
            Client c = Start(server);
            try
            {
                c.Login(number, pwd);
            }
            catch
            {
                c.Dispose();
                throw;
            }
            return c;
        }

        /// <summary>The program started again in the same folder (its settings kept).</summary>
        public static Client Restart(Client old)
        {
            return new Client(old.Dir);
        }

        public void Send(string line)
        {
            input.WriteLine(line);
        }

        /// <summary>Runs a page action and returns the page scripts it caused (up to the next action).</summary>
        public List<string> Run(string line)
        {
            Take();
            Send(line);
            Send("ScrollSet");
            Expect("CALL " + line);
            List<string> got = new List<string>();
            while (true)
            {
                string l = Expect("");
                if (l == "CALL ScrollSet")
                    return got;
                got.Add(l);
            }
        }

        public void Login(string number, string pwd)
        {
            Send("LoginSystem " + number + " " + pwd + " false false");
            Expect("COMPLETE", "mainweb.htm");
            Expect("SCRIPT adduseriteminfo(" + number);
        }

        /// <summary>The program's own log file.</summary>
        public string Log()
        {
            string path = Path.Combine(Dir, "weltaNex Version 1.0.4Client.log");
            return File.Exists(path) ? File.ReadAllText(path) : "";
        }

        /// <summary>Two users logged in, a calling b, b accepting: both in the chat screen.</summary>
        public static void InCall(Client a, Client b, string bId)
        {
            a.Send("Call " + bId);
            b.Expect("SCRIPT passivecall(");
            b.Send("AcceptCall");
            a.Expect("COMPLETE", "chatform.htm");
            b.Expect("COMPLETE", "chatform.htm");
            a.Expect("SetNowTime(");
            b.Expect("SetNowTime(");
        }
    }

    /// <summary>The X display shared with the programs (xvfb-run); the program's own windows and dialogs used as a user would.</summary>
    public static class Desktop
    {
        public static string Xdo(params string[] args)
        {
            return Run("xdotool", string.Join(" ", args.Select(a => "\"" + a + "\"")));
        }

        static string Run(string file, string args)
        {
            ProcessStartInfo psi = new ProcessStartInfo(file, args);
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.StandardOutputEncoding = Encoding.UTF8;
            using (Process p = Process.Start(psi))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output.EndsWith("\n") ? output.Substring(0, output.Length - 1) : output;
            }
        }

        /// <summary>Visible windows by id with their names.</summary>
        public static List<KeyValuePair<string, string>> Windows()
        {
            while (true)
            {
                string[] ids = Xdo("search", "--onlyvisible", "--name", "").Split('\n');
                string[] names = Xdo("search", "--onlyvisible", "--name", "", "getwindowname", "%@").Split('\n');
                if (ids.Length == names.Length)
                    return ids.Select((id, i) => new KeyValuePair<string, string>(id, names[i])).ToList();
            }
        }

        public static string FindWindow(string name)
        {
            return Windows().Where(w => w.Value == name).Select(w => w.Key).FirstOrDefault();
        }

        public static string WaitWindow(string name)
        {
            for (int i = 0; i < 150; i++)
            {
                string id = FindWindow(name);
                if (id != null)
                    return id;
                Thread.Sleep(200);
            }
            throw new Exception("no window " + name);
        }

        public static void WaitGone(string name)
        {
            for (int i = 0; i < 150 && FindWindow(name) != null; i++)
                Thread.Sleep(200);
        }

        public static void ClickAt(string id, int x, int y)
        {
            Xdo("mousemove", "--window", id, x.ToString(), y.ToString(), "click", "1");
            Thread.Sleep(300);
        }

        public static void Click(string name)
        {
            ClickAt(WaitWindow(name), 5, 5);
        }

        /// <summary>Replaces the text of the focused field.</summary>
        public static void Type(string text)
        {
            Xdo("key", "ctrl+a");
            Xdo("type", "--delay", "20", text);
            Thread.Sleep(300);
        }

        /// <summary>The text of a field, copied as a user would (select all, copy) and read from the clipboard.</summary>
        public static string Read(string id)
        {
            ClickAt(id, 5, 5);
            Xdo("key", "ctrl+a", "ctrl+c");
            Thread.Sleep(300);
            return Run("xclip", "-o -selection clipboard");
        }

        /// <summary>Answers an open or save dialog with a path, typed into its file name field.</summary>
        public static void AnswerFileDialog(string title, string path)
        {
            WaitWindow(title);
            for (int attempt = 0; attempt < 3 && FindWindow(title) != null; attempt++)
            {
                ClickAt(RightOf("File name:"), 5, 5);
                Type(path);
                Xdo("key", "Return");
                for (int i = 0; i < 25 && FindWindow(title) != null; i++)
                    Thread.Sleep(200);
            }
        }

        /// <summary>The screen position of each visible window (xwininfo gives the true absolute corners).</summary>
        public static Dictionary<string, int[]> Positions()
        {
            HashSet<string> visible = new HashSet<string>(Xdo("search", "--onlyvisible", "--name", "").Split('\n'));
            Dictionary<string, int[]> at = new Dictionary<string, int[]>();
            foreach (string line in Run("xwininfo", "-root -tree").Split('\n'))
            {
                string[] words = line.Trim().Split(' ');
                if (!words[0].StartsWith("0x"))
                    continue;
                string id = Convert.ToInt64(words[0], 16).ToString();
                string[] abs = words[words.Length - 1].Split('+');
                if (visible.Contains(id) && abs.Length == 3)
                    at[id] = new[] { int.Parse(abs[1]), int.Parse(abs[2]) };
            }
            return at;
        }

        public static int[] Position(string id)
        {
            return Positions()[id];
        }

        /// <summary>Brings the top-level window that holds the named window above the others.</summary>
        public static void Raise(string name)
        {
            string id = WaitWindow(name);
            while (true)
            {
                string tree = Run("xwininfo", "-tree -id " + id);
                string root = tree.Split(new[] { "Root window id: " }, StringSplitOptions.None)[1].Split(' ')[0];
                string parent = tree.Split(new[] { "Parent window id: " }, StringSplitOptions.None)[1].Split(' ')[0];
                if (parent == root)
                {
                    Xdo("windowraise", id);
                    Thread.Sleep(300);
                    return;
                }
                id = parent;
            }
        }

        /// <summary>Drags from a point of a window by (dx, dy).</summary>
        public static void Drag(string id, int x, int y, int dx, int dy)
        {
            Xdo("mousemove", "--window", id, x.ToString(), y.ToString());
            Xdo("mousedown", "1");
            Xdo("mousemove_relative", "--", (dx / 2).ToString(), (dy / 2).ToString());
            Xdo("mousemove_relative", "--", (dx - dx / 2).ToString(), (dy - dy / 2).ToString());
            Xdo("mouseup", "1");
            Thread.Sleep(300);
        }

        /// <summary>The field to the right of a label, on the label's line.</summary>
        public static string RightOf(string label)
        {
            string id = WaitWindow(label);
            Dictionary<string, int[]> at = Positions();
            return at.Where(w => w.Key != id && w.Value[0] > at[id][0] && Math.Abs(w.Value[1] - at[id][1]) < 10)
                .OrderBy(w => w.Value[0]).First().Key;
        }
    }
}
