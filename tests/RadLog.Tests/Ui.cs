using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using RadLogProfessional;

namespace RadLog.Tests
{
    // Runs every Windows Forms call of the tests on one thread with a message loop, as the program does.
    public static class Ui
    {
        static Control marshal;
        static readonly object gate = new object();

        // Started on first use, not in a static constructor: the UI thread reads this class's fields.
        static void Begin()
        {
            var ready = new ManualResetEvent(false);
            var t = new Thread(() =>
            {
                UseProgramConfig();
                marshal = new Control();
                marshal.CreateControl();
                var h = marshal.Handle;
                ready.Set();
                Application.Run();
            });
            t.SetApartmentState(ApartmentState.STA);
            t.IsBackground = true;
            t.Start();
            ready.WaitOne();
        }

        // Mono's settings provider reads and saves against the entry program's .exe.config: point it
        // at RadLog.exe.config, as when RadLog.exe runs, not at the test host's.
        static void UseProgramConfig()
        {
            var settings = RadLogProfessional.Properties.Settings.Default;
            var flags = BindingFlags.Instance | BindingFlags.NonPublic;
            var provider = settings.Properties.Cast<SettingsProperty>().First().Provider;
            var impl = provider.GetType().GetField("impl", flags).GetValue(provider);
            impl.GetType().GetMethod("CreateExeMap", flags).Invoke(impl, null);
            var map = (ExeConfigurationFileMap)impl.GetType().GetField("exeMapCurrent", flags).GetValue(impl);
            map.ExeConfigFilename = Path.Combine(Path.GetDirectoryName(typeof(Ui).Assembly.Location), "RadLog.exe.config");
        }

        public static void Run(Action a)
        {
            lock (gate) { if (marshal == null) Begin(); }
            Exception error = null;
            marshal.Invoke(new MethodInvoker(() => { try { a(); } catch (Exception ex) { error = ex; } }));
            if (error != null) throw new Exception("On the UI thread: " + error.Message, error);
        }

        public static T Run<T>(Func<T> f)
        {
            T r = default(T);
            Run(() => { r = f(); });
            return r;
        }

        // Lets the message loop run until the condition holds.
        public static bool WaitFor(Func<bool> cond, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                if (Run(cond)) return true;
                Thread.Sleep(50);
            }
            return Run(cond);
        }

        public static string LogPath
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/RadLog"; }
        }

        // A new main window as the program starts it, after its background initialisation.
        // keepFiles false starts from an empty RadLog folder and default settings.
        public static RadLogProfessional.RadLog Start(bool keepFiles = false)
        {
            if (!keepFiles)
            {
                if (Directory.Exists(LogPath)) Directory.Delete(LogPath, true);
                Run(() => { RadLogProfessional.Properties.Settings.Default.Reset(); });
            }
            var form = Run(() => { var f = new RadLogProfessional.RadLog(); f.Show(); return f; });
            WaitFor(() => Get<bool>(form, "donebackgroundinit"), 60);
            return form;
        }

        public static void Close(RadLogProfessional.RadLog form)
        {
            Run(() => { form.Dispose(); });
        }

        public static object Call(object form, string method, params object[] args)
        {
            var m = form.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return Run(() => m.Invoke(form, args));
        }

        public static void Click(object form, string handler)
        {
            Call(form, handler, null, EventArgs.Empty);
        }

        public static T Get<T>(object form, string field)
        {
            var f = form.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return Run(() => (T)f.GetValue(form));
        }

        public static void Set(object form, string field, object value)
        {
            var f = form.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            Run(() => f.SetValue(form, value));
        }
    }
}
