// Stand-in for the browser engine (Internet Explorer on Windows, Mono's Gecko engine on Linux).
// Part of stubs/, not the product: it lets the WinForms WebBrowser run on machines that have no
// browser engine. It renders no HTML and runs no script. Instead it prints what the page is told
// (NAVIGATE, COMPLETE, SCRIPT lines on standard output) and plays the page's part by reading
// `Method arg1 arg2 ...` lines from standard input and calling window.external (ObjectForScripting).
//
// Mono's System.Windows.Forms loads it through Mono.WebBrowser.Manager.GetNewInstance() when the
// environment variable MONO_BROWSER_ENGINE=webkit is set: Assembly.LoadWithPartialName("mono-webkit")
// then CreateInstance("Mono.WebKit.WebBrowser"), so mono-webkit.dll must sit beside the exe.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
#pragma warning disable 67 // events the wrappers subscribe to but a stand-in never raises

    public class WebBrowser : IWebBrowser, INavigation
    {
        static readonly object outLock = new object();
        static readonly StreamWriter stdout =
            new StreamWriter(Console.OpenStandardOutput(), new UTF8Encoding(false)) { AutoFlush = true };
        static readonly object inLock = new object();
        static Thread stdinThread;
        static volatile WebBrowser current;                         // the browser the stdin lines go to
        static readonly ManualResetEvent pageLoaded = new ManualResetEvent(false);

        IntPtr handle;
        SynchronizationContext ui;
        Node document;
        bool initialized;

        /// <summary>Writes one line to standard output (UTF-8, flushed at once).</summary>
        internal static void Print(string line)
        {
            lock (outLock)
                stdout.Write(line + "\n");
        }

        // ---- IWebBrowser ----

        public bool Load(IntPtr handle, int width, int height)
        {
            this.handle = handle;
            ui = SynchronizationContext.Current;
            initialized = true;
            current = this;
            lock (inLock)
            {
                if (stdinThread == null)
                {
                    stdinThread = new Thread(ReadStdin) { IsBackground = true, Name = "mono-webkit stdin" };
                    stdinThread.Start();
                }
            }
            return true;
        }

        public void Shutdown() { initialized = false; }
        public void FocusIn(FocusOption focus) { }
        public void FocusOut() { }
        public void Activate() { }
        public void Deactivate() { }
        public void Resize(int width, int height) { }
        public void Render(byte[] data) { }
        public void Render(string html) { }
        public void Render(string html, string uri, string contentType) { }
        public void ExecuteScript(string script) { PrintScript(script); }

        public bool Initialized { get { return initialized; } }
        public IWindow Window { get { return null; } }
        public IDocument Document { get { return document; } }
        public bool Offline { get; set; }
        public INavigation Navigation { get { return this; } }

        public event NodeEventHandler KeyDown, KeyPress, KeyUp, MouseClick, MouseDoubleClick,
            MouseDown, MouseEnter, MouseLeave, MouseMove, MouseUp;
        public event EventHandler Focus;
        public event CreateNewWindowEventHandler CreateNewWindow;
        public event AlertEventHandler Alert;
        public event LoadStartedEventHandler LoadStarted;
        public event LoadCommitedEventHandler LoadCommited;
        public event ProgressChangedEventHandler ProgressChanged;
        public event LoadFinishedEventHandler LoadFinished;
        public event StatusChangedEventHandler StatusChanged;
        public event SecurityChangedEventHandler SecurityChanged;
        public event ContextMenuEventHandler ContextMenuShown;
        public event NavigationRequestedEventHandler NavigationRequested;

        // ---- INavigation ----

        public void Go(string url)
        {
            if (string.IsNullOrEmpty(url))
                url = "about:blank";
            Uri uri;
            if (Uri.TryCreate(url, UriKind.Absolute, out uri))
                url = uri.AbsoluteUri;
            Print("NAVIGATE " + url);
            pageLoaded.Reset();                               // no stdin calls until the new page is "loaded"
            OnUi(delegate
            {
                try
                {
                    var started = new LoadStartedEventArgs(url, "");
                    if (LoadStarted != null) LoadStarted(this, started);
                    if (started.Cancel)
                        return;                               // the old page stays
                    document = new Node(null, url);
                    if (LoadCommited != null) LoadCommited(this, new LoadCommitedEventArgs(url));
                    if (ProgressChanged != null) ProgressChanged(this, new ProgressChangedEventArgs(100, 100));
                    Print("COMPLETE " + url);
                    if (LoadFinished != null) LoadFinished(this, new LoadFinishedEventArgs(url));
                }
                finally
                {
                    pageLoaded.Set();                         // even if the app's handlers threw
                }
            });
        }

        public void Go(string url, LoadFlags flags) { Go(url); }
        public void Go(int index) { }
        public void Go(int index, bool relative) { }
        public bool Back() { return false; }
        public bool Forward() { return false; }
        public void Home() { }
        // Mono's WebBrowser calls Refresh whenever its form is disabled or enabled again (around every
        // modal dialog) and drops its document until LoadFinished comes. The stand-in finishes the
        // reload of the same page at once, so the program finds its document when the dialog returns.
        public void Reload()
        {
            if (document == null)
                return;
            Print("RELOAD " + document.Url);
            if (LoadFinished != null) LoadFinished(this, new LoadFinishedEventArgs(document.Url));
        }
        public void Reload(ReloadOption option) { Reload(); }
        public void Stop() { }
        public bool CanGoBack { get { return false; } }
        public bool CanGoForward { get { return false; } }
        public int HistoryCount { get { return 0; } }

        // ---- helpers ----

        void OnUi(Action action)
        {
            if (ui != null)
                ui.Post(delegate { action(); }, null);
            else
                action();
        }

        /// <summary>
        /// Prints a script the app runs. Mono's HtmlDocument.InvokeScript(name, args) hands the engine
        /// "eval ('name(\"str\",5,True)');" (strings quoted, not escaped); this prints it back as
        /// "SCRIPT name(str, 5, True)". Any other script is printed whole.
        /// </summary>
        internal static void PrintScript(string script)
        {
            const string head = "eval ('", tail = "');";
            if (script != null && script.StartsWith(head, StringComparison.Ordinal) && script.EndsWith(tail, StringComparison.Ordinal))
            {
                string call = script.Substring(head.Length, script.Length - head.Length - tail.Length);
                int open = call.IndexOf('(');
                if (open > 0 && call.EndsWith(")", StringComparison.Ordinal))
                {
                    string args = call.Substring(open + 1, call.Length - open - 2);
                    Print("SCRIPT " + call.Substring(0, open) + "(" + string.Join(", ", SplitScriptArgs(args)) + ")");
                    return;
                }
            }
            Print("SCRIPT " + script);
        }

        // Splits "\"a, b\",5,True" into a, b | 5 | True. A quoted argument ends at a quote followed by
        // a comma or the end, so commas and quotes inside strings survive (except the pair `",`).
        static List<string> SplitScriptArgs(string s)
        {
            var list = new List<string>();
            int i = 0;
            while (i < s.Length)
            {
                int end;
                if (s[i] == '"')
                {
                    end = i + 1;
                    while (end < s.Length && !(s[end] == '"' && (end + 1 == s.Length || s[end + 1] == ',')))
                        end++;
                    list.Add(s.Substring(i + 1, Math.Min(end, s.Length) - i - 1));
                    end++;                                    // past the closing quote
                }
                else
                {
                    end = s.IndexOf(',', i);
                    if (end < 0) end = s.Length;
                    list.Add(s.Substring(i, end - i));
                }
                i = end + 1;                                  // past the comma
                if (end + 1 == s.Length && s[end] == ',')     // trailing comma: one more, empty argument
                    list.Add("");
            }
            return list;
        }

        // ---- the page's part: standard input -> window.external.Method(args) ----

        static void ReadStdin()
        {
            try
            {
                var reader = new StreamReader(Console.OpenStandardInput(), new UTF8Encoding(false));
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    line = line.TrimEnd('\r');
                    if (line.Trim().Length == 0)
                        continue;
                    pageLoaded.WaitOne();                     // a page calls window.external only once it is loaded
                    var browser = current;
                    string text = line;
                    // Like the page's script, wait for each call to return before making the next one.
                    using (var done = new ManualResetEvent(false))
                    {
                        browser.OnUi(delegate
                        {
                            try { browser.CallExternal(text); }
                            finally { done.Set(); }
                        });
                        done.WaitOne();
                    }
                }
            }
            catch (ThreadAbortException)
            {
            }
            catch (System.Exception e)
            {
                Print("ERROR stdin: " + e.Message);
            }
        }

        void CallExternal(string line)
        {
            List<string> args = ParseLine(line);
            string name = args[0];
            args.RemoveAt(0);
            Print("CALL " + line);
            try
            {
                object target = FindObjectForScripting();
                if (target == null)
                {
                    Print("ERROR " + name + ": no ObjectForScripting");
                    return;
                }
                MethodInfo method = FindMethod(target.GetType(), name, args.Count, StringComparison.Ordinal)
                    ?? FindMethod(target.GetType(), name, args.Count, StringComparison.OrdinalIgnoreCase);
                if (method == null)
                {
                    Print("ERROR " + name + ": no such method");
                    return;
                }
                ParameterInfo[] ps = method.GetParameters();
                if (ps.Length != args.Count)
                {
                    Print("ERROR " + name + ": takes " + ps.Length + " argument(s), got " + args.Count);
                    return;
                }
                var values = new object[ps.Length];
                for (int i = 0; i < ps.Length; i++)
                    values[i] = Convert.ChangeType(args[i], ps[i].ParameterType, CultureInfo.InvariantCulture);
                method.Invoke(target, values);
            }
            catch (System.Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null)
                    e = e.InnerException;
                Print("ERROR " + name + ": " + e.Message);
            }
        }

        // A public instance method by name, preferring one with the given number of parameters.
        static MethodInfo FindMethod(Type type, string name, int argc, StringComparison cmp)
        {
            MethodInfo any = null;
            foreach (MethodInfo m in type.GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!string.Equals(m.Name, name, cmp))
                    continue;
                if (m.GetParameters().Length == argc)
                    return m;
                any = any ?? m;
            }
            return any;
        }

        // The WinForms control that owns this engine holds ObjectForScripting.
        object FindObjectForScripting()
        {
            for (Control c = Control.FromHandle(handle); c != null; c = c.Parent)
            {
                var wb = c as System.Windows.Forms.WebBrowser;
                if (wb != null)
                    return wb.ObjectForScripting;
            }
            // The control subscribes its own methods to our events: find it through them.
            if (LoadFinished != null)
                foreach (Delegate d in LoadFinished.GetInvocationList())
                {
                    var wb = d.Target as System.Windows.Forms.WebBrowser;
                    if (wb != null)
                        return wb.ObjectForScripting;
                }
            return null;
        }

        // `Method arg1 "arg with spaces" "" "say \"hi\""` -> Method | arg1 | arg with spaces | (empty) | say "hi"
        internal static List<string> ParseLine(string line)
        {
            var parts = new List<string>();
            int i = 0;
            while (true)
            {
                while (i < line.Length && (line[i] == ' ' || line[i] == '\t'))
                    i++;
                if (i >= line.Length)
                    break;
                var sb = new StringBuilder();
                if (line[i] == '"')
                {
                    i++;
                    while (i < line.Length && line[i] != '"')
                    {
                        if (line[i] == '\\' && i + 1 < line.Length && line[i + 1] == '"')
                            i++;
                        sb.Append(line[i++]);
                    }
                    i++;                                      // past the closing quote
                }
                else
                {
                    while (i < line.Length && line[i] != ' ' && line[i] != '\t')
                        sb.Append(line[i++]);
                }
                parts.Add(sb.ToString());
            }
            return parts;
        }
    }

#pragma warning restore 67
}
