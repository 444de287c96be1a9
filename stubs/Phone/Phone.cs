// Stand-in for the Android head (003: MainActivity, Forms.Init, LoadApplication) and the
// Xamarin.Forms renderer's part on a device: one UI thread, the app's start/sleep/resume, pages'
// Appearing/Disappearing, the page dialogs, and a text screen that takes typed commands.
// Usable in-process by tests: Start, Launch, Run, Show, Command, Answers.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Welritec.Stubs.Phone
{
    public static class Phone
    {
        internal static UiThread Ui;

        /// <summary>The folder the app's files live in (PHONE_DATA_DIR).</summary>
        public static string DataDir { get; private set; }

        /// <summary>Answers for the next dialogs, taken before anything is read from stdin.</summary>
        public static readonly ConcurrentQueue<string> Answers = new ConcurrentQueue<string>();

        /// <summary>Every dialog shown, as printed.</summary>
        public static readonly List<string> DialogsShown = new List<string>();

        /// <summary>Exceptions that reached the UI thread's loop (on a device the app would close).</summary>
        public static readonly List<Exception> Crashes = new List<Exception>();

        /// <summary>Where the phone prints its screen (Console.Out unless set).</summary>
        public static TextWriter Out { get => _out ?? Console.Out; set => _out = value; }
        static TextWriter _out;

        static readonly List<Dialog> Dialogs = new List<Dialog>();
        static volatile bool _busy;

        /// <summary>--data DIR, else env PHONE_DATA_DIR, else LocalApplicationData/WelritecPhone.</summary>
        public static string DataDirFrom(string[] args)
        {
            int i = Array.IndexOf(args, "--data");
            if (i >= 0 && i + 1 < args.Length)
                return args[i + 1];
            string env = Environment.GetEnvironmentVariable("PHONE_DATA_DIR");
            if (!String.IsNullOrEmpty(env))
                return env;
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WelritecPhone");
        }

        /// <summary>Runs the app from the command line: start, launch, then commands from stdin.</summary>
        public static void RunApp(string[] args, Func<Application> createApp)
        {
            Start(DataDirFrom(args));
            Launch(createApp);
            Repl(Console.In);
        }

        /// <summary>Installs the platform (as Forms.Init does) and starts the UI thread.</summary>
        public static void Start(string dataDir)
        {
            DataDir = Path.GetFullPath(dataDir);
            Directory.CreateDirectory(DataDir);
            Environment.SetEnvironmentVariable("PHONE_DATA_DIR", DataDir);
            if (Ui != null)
                return;
            Ui = new UiThread(Renderer.Sync);
            Device.PlatformServices = new PhonePlatformServices();
            Device.Info = new PhoneDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, PhoneSystemResources>();
            MessagingCenter.Subscribe<Page, AlertArguments>(Ui, Page.AlertSignalName, (p, a) => ShowDialog(Dialog.Alert(a)));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(Ui, Page.ActionSheetSignalName, (p, a) => ShowDialog(Dialog.ActionSheet(a)));
            MessagingCenter.Subscribe<Page, PromptArguments>(Ui, Page.PromptSignalName, (p, a) => ShowDialog(Dialog.Prompt(a)));
        }

        /// <summary>Creates the app on the UI thread and sends start, as the OS does when the app opens.</summary>
        public static Application Launch(Func<Application> createApp)
        {
            return Run(() =>
            {
                Application app = createApp();
                app.SendStart();
                return app;
            });
        }

        /// <summary>The app goes to the background (home button, or quit).</summary>
        public static void Sleep() => Run(() => Application.Current?.SendSleep());

        /// <summary>The app comes back to the foreground.</summary>
        public static void Resume() => Run(() => Application.Current?.SendResume());

        internal static void Quit()
        {
            Sleep();
            Environment.Exit(0);
        }

        /// <summary>Runs code on the UI thread, then waits for the UI to go idle.</summary>
        public static void Run(Action action) => Run(() => { action(); return true; });

        public static T Run<T>(Func<T> func)
        {
            T result = Invoke(func);
            WaitIdle();
            return result;
        }

        /// <summary>Runs async code on the UI thread, waits for its task, then for the UI to go idle.</summary>
        public static void Run(Func<Task> func) => Run(async () => { await func(); return true; });

        public static T Run<T>(Func<Task<T>> func)
        {
            if (Ui.IsCurrentThread)
                throw new InvalidOperationException("Phone.Run(async) can't wait on the UI thread");
            Task<T> task = Invoke(func);
            if (!task.Wait(TimeSpan.FromSeconds(30)))
                throw new TimeoutException("the UI task did not finish in 30 s" + (Dialogs.Count > 0 ? " (a dialog waits for an answer)" : ""));
            WaitIdle();
            return task.Result;
        }

        static T Invoke<T>(Func<T> func)
        {
            if (Ui.IsCurrentThread)
                return func();
            T result = default;
            ExceptionDispatchInfo error = null;
            using (var done = new ManualResetEventSlim())
            {
                Ui.Post(() =>
                {
                    try { result = func(); }
                    catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            error?.Throw();
            return result;
        }

        /// <summary>
        /// Waits until the UI queue is empty and nothing was posted for a short while; while async
        /// void handlers (event handlers, commands, OnAppearing) are still under way, waits up to a
        /// few seconds of quiet for them. Returns at once when a dialog waits for an answer.
        /// </summary>
        public static void WaitIdle()
        {
            if (Ui.IsCurrentThread)
                return;
            var sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < 15000)
            {
                long quiet = Ui.QuietMilliseconds;
                if (Ui.Pending == 0 && (HasDialog || (quiet >= 100 && (Ui.Operations == 0 || quiet >= 3000))))
                    return;
                Thread.Sleep(10);
            }
        }

        static bool HasDialog { get { lock (Dialogs) return Dialogs.Count > 0; } }

        /// <summary>The current screen as text (the page, its elements numbered, a dialog on top).</summary>
        public static string Show()
        {
            string screen = Invoke(() => Renderer.Render());
            lock (Dialogs)
                if (Dialogs.Count > 0)
                    screen += Dialogs[Dialogs.Count - 1].Text;
            return screen;
        }

        /// <summary>Runs one typed line (a command, or the answer to a dialog) and returns the screen after it.</summary>
        public static string Command(string line)
        {
            _busy = true;
            try
            {
                string note = Execute(line.Trim());
                WaitIdle();
                return (note != null ? note + "\n" : "") + Show();
            }
            finally
            {
                _busy = false;
            }
        }

        /// <summary>Reads lines until end of input or `quit`, printing the screen after each; then the app sleeps.</summary>
        public static void Repl(TextReader input)
        {
            WaitIdle();
            Out.Write(Show());
            string line;
            while ((line = input.ReadLine()) != null)
            {
                if (Console.IsInputRedirected)
                    Out.WriteLine("> " + line);
                if (line.Trim() == "quit" && !HasDialog)
                    break;
                Out.Write(Command(line));
            }
            Sleep();
        }

        static string Execute(string line)
        {
            Dialog dialog;
            lock (Dialogs)
                dialog = Dialogs.LastOrDefault();
            if (dialog != null && line == "back")
            {
                // Android's back button cancels a dialog.
                Ui.Post(dialog.Cancel);
                lock (Dialogs)
                    Dialogs.Remove(dialog);
                return null;
            }
            if (dialog != null)
                return Answer(dialog, line);

            string[] w = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0)
                return null;
            int n = 0;
            bool hasN = w.Length > 1 && Int32.TryParse(w[1], out n);
            try
            {
                switch (w[0])
                {
                    case "show":
                        return null;
                    case "tap" when hasN:
                        return Invoke(() => Renderer.Tap(n));
                    case "type" when hasN:
                        return Invoke(() => Renderer.Type(n, w.Length > 2 ? w[2] : ""));
                    case "pick" when hasN && w.Length > 2 && Int32.TryParse(w[2], out int index):
                        return Invoke(() => Renderer.Pick(n, index));
                    case "go" when w.Length > 1:
                        string route = line.Substring(2).Trim();
                        return Invoke(() =>
                        {
                            if (Shell.Current == null)
                                return "no shell to go in";
                            Shell.Current.GoToAsync(route).ContinueWith(t => Out.WriteLine($"[go] {route}: {t.Exception.GetBaseException().Message}"), TaskContinuationOptions.OnlyOnFaulted);
                            return null;
                        });
                    case "back":
                        return Invoke(() => Renderer.Back());
                    case "flyout":
                        if (hasN)
                            return Invoke(() => Renderer.OpenFlyoutItem(n));
                        return Invoke(() => Renderer.Flyout());
                    case "sleep":
                        Sleep();
                        return "[sleep] the app is in the background";
                    case "resume":
                        Resume();
                        return "[resume] the app is in the foreground";
                }
            }
            catch (Exception e)
            {
                return $"[error] {e.GetBaseException().GetType().Name}: {e.GetBaseException().Message}";
            }
            return "commands: show | type N text | tap N | pick N index | go route | back | flyout [N] | sleep | resume | quit";
        }

        static void ShowDialog(Dialog dialog)
        {
            lock (DialogsShown)
                DialogsShown.Add(dialog.Text);
            if (Answers.TryDequeue(out string answer))
            {
                Out.Write(dialog.Text);
                Out.WriteLine("> " + answer);
                lock (Dialogs)
                    Dialogs.Add(dialog);
                string note = Answer(dialog, answer);
                if (note != null)
                    Out.WriteLine(note);
                return;
            }
            lock (Dialogs)
                Dialogs.Add(dialog);
            if (!_busy)
                Out.Write(dialog.Text);
        }

        static string Answer(Dialog dialog, string line)
        {
            if (!dialog.Answer(line))
                return $"[{dialog.Kind}] answer with {dialog.Hint}; back cancels";
            lock (Dialogs)
                Dialogs.Remove(dialog);
            return null;
        }

        internal static void Crash(Exception e)
        {
            lock (Crashes)
                Crashes.Add(e);
            Out.WriteLine($"[crash] unhandled on the UI thread (a device would close the app): {e}");
        }

        // A page dialog as the platform shows it; Answer takes the typed line and says whether it fit.
        sealed class Dialog
        {
            public string Kind, Text, Hint;
            public Func<string, bool> Answer;
            public Action Cancel;

            public static Dialog Alert(AlertArguments a)
            {
                var text = new StringBuilder($"** alert: {a.Title}\n");
                if (!String.IsNullOrEmpty(a.Message))
                    text.Append($"   {a.Message}\n");
                text.Append($"   [{a.Accept ?? a.Cancel}]" + (a.Accept != null ? $" [{a.Cancel}]" : "") + "\n");
                return new Dialog
                {
                    Kind = "alert",
                    Text = text.ToString(),
                    Hint = a.Accept != null ? $"'{a.Accept}' or '{a.Cancel}' (y/n)" : $"'{a.Cancel}' (or an empty line)",
                    Cancel = () => a.SetResult(false),
                    Answer = line =>
                    {
                        string l = line.Trim();
                        bool yes = l.Equals(a.Accept, StringComparison.OrdinalIgnoreCase) || l == "y" || l == "yes";
                        bool no = l.Equals(a.Cancel, StringComparison.OrdinalIgnoreCase) || l == "n" || l == "no";
                        if (a.Accept == null && (yes || no || l == "" || l.Equals("ok", StringComparison.OrdinalIgnoreCase)))
                            return Set(() => a.SetResult(false));
                        if (a.Accept != null && (yes || no))
                            return Set(() => a.SetResult(yes));
                        return false;
                    }
                };
            }

            public static Dialog ActionSheet(ActionSheetArguments a)
            {
                var choices = new List<string>();
                if (a.Destruction != null)
                    choices.Add(a.Destruction);
                choices.AddRange(a.Buttons ?? Enumerable.Empty<string>());
                if (a.Cancel != null)
                    choices.Add(a.Cancel);
                var text = new StringBuilder($"** action sheet: {a.Title}\n");
                for (int i = 0; i < choices.Count; i++)
                    text.Append($"   {i + 1}. {choices[i]}\n");
                return new Dialog
                {
                    Kind = "action sheet",
                    Text = text.ToString(),
                    Hint = "a choice's text or number (an empty line dismisses)",
                    Cancel = () => a.SetResult(null),
                    Answer = line =>
                    {
                        string l = line.Trim();
                        if (l == "")
                            return Set(() => a.SetResult(null));
                        string choice = Int32.TryParse(l, out int k) && k >= 1 && k <= choices.Count
                            ? choices[k - 1]
                            : choices.FirstOrDefault(c => c.Equals(l, StringComparison.OrdinalIgnoreCase));
                        return choice != null && Set(() => a.SetResult(choice));
                    }
                };
            }

            public static Dialog Prompt(PromptArguments a)
            {
                var text = new StringBuilder($"** prompt: {a.Title}\n");
                if (!String.IsNullOrEmpty(a.Message))
                    text.Append($"   {a.Message}\n");
                text.Append($"   input: {a.InitialValue}{(String.IsNullOrEmpty(a.Placeholder) ? "" : $" ({a.Placeholder})")}   [{a.Accept}] [{a.Cancel}]\n");
                return new Dialog
                {
                    Kind = "prompt",
                    Text = text.ToString(),
                    Hint = "the text (an empty line cancels)",
                    Cancel = () => a.SetResult(null),
                    Answer = line =>
                    {
                        if (line == "")
                            return Set(() => a.SetResult(null));
                        if (a.MaxLength >= 0 && line.Length > a.MaxLength)
                            line = line.Substring(0, a.MaxLength);
                        return Set(() => a.SetResult(line));
                    }
                };
            }

            // The answer completes the dialog's task on the UI thread, as a tap on its button would.
            static bool Set(Action set)
            {
                Ui.Post(set);
                return true;
            }
        }
    }

    // The UI thread: one thread running posted actions in order, as Android's main looper does.
    // It is the SynchronizationContext there, so awaits come back to it, and it counts the async
    // void methods under way so that WaitIdle can wait for them.
    internal sealed class UiThread : SynchronizationContext
    {
        readonly BlockingCollection<(Action action, bool activity)> _queue = new BlockingCollection<(Action, bool)>();
        readonly Thread _thread;
        readonly Action _drained;
        readonly Stopwatch _clock = Stopwatch.StartNew();
        int _pending, _operations;
        long _lastActivity;

        public UiThread(Action drained)
        {
            _drained = drained;
            _thread = new Thread(Loop) { IsBackground = true, Name = "UI" };
            _thread.Start();
        }

        public bool IsCurrentThread => Thread.CurrentThread == _thread;
        public int Pending => Volatile.Read(ref _pending);
        public int Operations => Volatile.Read(ref _operations);
        public long QuietMilliseconds => _clock.ElapsedMilliseconds - Interlocked.Read(ref _lastActivity);

        // activity: false for timer ticks and animation frames, which come by themselves.
        public void Post(Action action, bool activity = true)
        {
            Interlocked.Increment(ref _pending);
            if (activity)
                Touch();
            _queue.Add((action, activity));
        }

        public override void Post(SendOrPostCallback d, object state) => Post(() => d(state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsCurrentThread)
            {
                d(state);
                return;
            }
            using (var done = new ManualResetEventSlim())
            {
                Post(() => { try { d(state); } finally { done.Set(); } });
                done.Wait();
            }
        }

        public override SynchronizationContext CreateCopy() => this;
        public override void OperationStarted() => Interlocked.Increment(ref _operations);
        public override void OperationCompleted() => Interlocked.Decrement(ref _operations);

        void Touch() => Interlocked.Exchange(ref _lastActivity, _clock.ElapsedMilliseconds);

        void Loop()
        {
            SetSynchronizationContext(this);
            foreach (var (action, activity) in _queue.GetConsumingEnumerable())
            {
                try { action(); }
                catch (Exception e) { Phone.Crash(e); }
                if (Pending == 1)
                {
                    try { _drained(); }
                    catch (Exception e) { Phone.Crash(e); }
                }
                if (activity)
                    Touch();
                Interlocked.Decrement(ref _pending);
            }
        }
    }
}
