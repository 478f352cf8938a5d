/*
 * Checks the settings: values written through their handlers survive a restart, and intervals, the
 * map tab, tray minimising, clearing graph data, and saving, loading and resetting settings act as
 * set. Restart closes the form, reloads Settings.Default and starts a new form with files kept.
 * ClickAsync, Answer, Done and Export drive modal dialogs and are shared with ChartTests. They
 * must run in order: ClickAsync first, then Answer while the click blocks, then Done.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;
using S = RadLogProfessional.Properties.Settings;

namespace RadLog.Tests
{
    public class SettingsTests
    {
        // Clicks a handler that opens a modal dialog: the click runs on another thread and returns
        // when the dialog is answered (the UI thread's modal loop still runs Ui.Run's calls).
        internal static Task ClickAsync(object form, string handler)
        {
            // Task.Run frees the test thread to find and answer the dialog while the handler
            // blocks in its modal loop.
            return Task.Run(() => Ui.Click(form, handler));
        }

        internal static bool Done(Task click)
        {
            // Waits up to 10 seconds; false means the handler is still blocked.
            return click.Wait(10000);
        }

        // Answers the open dialog as a user would (under Mono a MessageBox and the file and colour
        // dialogs are forms): types the file name if one is given, then clicks the button.
        internal static void Answer(string button, string file = null)
        {
            Form dialog = null;
            // The dialog is the first visible open form that is not a RadLog, captured by
            // assignment inside the polled lambda.
            Assert.True(Ui.WaitFor(() => (dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !(f is RadLogProfessional.RadLog) && f.Visible)) != null, 10), "no dialog for " + button);
            Ui.Run(() =>
            {
                var controls = All(dialog).ToList();
                if (file != null)
                    controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown && c.GetType() == typeof(ComboBox)).Text = file;
                controls.OfType<Button>().First(b => b.Text == button && b.Visible).PerformClick();
            });
            // Waiting until the dialog hides keeps a following Answer from finding the same one
            // again.
            Assert.True(Ui.WaitFor(() => !dialog.Visible, 10), "dialog still open after " + button);
        }

        // Clicks an export menu item, saves to a new file as the dialog asks and gives what it holds.
        internal static string Export(object form, string handler)
        {
            // A GUID gives each export a new file, deleted in finally whether or not the asserts
            // pass.
            string file = Path.Combine(Path.GetTempPath(), "radlog-export-" + Guid.NewGuid().ToString("N") + ".txt");
            try
            {
                var click = ClickAsync(form, handler);
                Answer("Save", file);
                Assert.True(Done(click));
                return File.ReadAllText(file);
            }
            finally { File.Delete(file); }
        }

        /// <summary>
        /// Yields every descendant depth-first, each control before its own children.
        /// </summary>
        static System.Collections.Generic.IEnumerable<Control> All(Control c)
        {
            foreach (Control k in c.Controls)
            {
                yield return k;
                foreach (Control d in All(k)) yield return d;
            }
        }

        // A restart: the settings file is read again and a new window loads it.
        static RadLogProfessional.RadLog Restart(RadLogProfessional.RadLog form)
        {
            Ui.Close(form);
            // Reload runs after the form closes, so the new form reads the values the old one
            // saved.
            Ui.Run(() => S.Default.Reload());
            return Ui.Start(keepFiles: true);
        }

        [Fact]
        public void ValuesSavedByTheirHandlersAreBackInTheirControlsAfterARestart()
        {
            // A random user name, so a value left from an earlier run cannot pass the test.
            string user = "user-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var form = Ui.Start();
            try
            {
                Ui.Run(() =>
                {
                    Ui.Get<TextBox>(form, "textBox2").Text = user;
                    Ui.Get<CheckBox>(form, "checkBox2").Checked = true;
                    Ui.Get<NumericUpDown>(form, "numericUpDown10").Value = 1234;
                    // The many decimal places check that NumericUpDown values come back exactly as
                    // decimals.
                    Ui.Get<NumericUpDown>(form, "numericUpDown15").Value = 0.0123m;
                    Ui.Get<NumericUpDown>(form, "numericUpDown29").Value = 51.12345678m;
                    Ui.Get<ComboBox>(form, "comboBox1").SelectedItem = "µSv/hr";
                    Ui.Get<Button>(form, "button23").BackColor = Color.Orchid;
                });
                // The colour dialog opens on the swatch's colour; OK keeps it.
                var click = ClickAsync(form, "button23_Click");
                Answer("OK");
                Assert.True(Done(click));

                form = Restart(form);
                Ui.Run(() =>
                {
                    Assert.Equal(user, Ui.Get<TextBox>(form, "textBox2").Text);
                    Assert.True(Ui.Get<CheckBox>(form, "checkBox2").Checked);
                    Assert.Equal(1234m, Ui.Get<NumericUpDown>(form, "numericUpDown10").Value);
                    Assert.Equal(0.0123m, Ui.Get<NumericUpDown>(form, "numericUpDown15").Value);
                    Assert.Equal(51.12345678m, Ui.Get<NumericUpDown>(form, "numericUpDown29").Value);
                    Assert.Equal("µSv/hr", Ui.Get<ComboBox>(form, "comboBox1").SelectedItem);
                    Assert.Equal(Color.Orchid.ToArgb(), Ui.Get<Button>(form, "button23").BackColor.ToArgb());
                    // After the restart the saved swatch colour also colours chart1's CPM series.
                    Assert.Equal(Color.Orchid.ToArgb(), Ui.Get<Chart>(form, "chart1").Series["CPM"].Color.ToArgb());
                    // Settings never changed keep their defaults through the saves (Mono wrote them
                    // empty): the beacon text, the average colour, the log unit.
                    Assert.Equal("<CALL> <LOCATION> 500MW <CPM> CPM TALVOVEX.ORG", Ui.Get<TextBox>(form, "textBox23").Text);
                    Assert.Equal(Color.Blue.ToArgb(), Ui.Get<Button>(form, "button24").BackColor.ToArgb());
                    Assert.Equal("CPM", Ui.Get<ComboBox>(form, "comboBox3").SelectedItem);
                });
            }
            finally { Ui.Close(form); }
        }

        [Fact]
        public void LogAndFtpIntervalsSetTheirTimersAndTheLogIntervalIsNeverZero()
        {
            var form = Ui.Start();
            try
            {
                Ui.Run(() =>
                {
                    // The designer's 3 h 30 min fires no handler: the loader sets the timer.
                    var timerLog = Ui.Get<Timer>(form, "timerLog");
                    Assert.Equal(210 * 60000, timerLog.Interval);
                    Ui.Get<NumericUpDown>(form, "numericUpDown5").Value = 1;
                    Ui.Get<NumericUpDown>(form, "numericUpDown6").Value = 15;
                    // 1 h 15 min gives 75 × 60000 ms.
                    Assert.Equal(75 * 60000, timerLog.Interval);
                    Ui.Get<NumericUpDown>(form, "numericUpDown5").Value = 0;
                    Ui.Get<NumericUpDown>(form, "numericUpDown6").Value = 0;
                    Assert.Equal(60000, timerLog.Interval);

                    var timerFTP = Ui.Get<Timer>(form, "timerFTP");
                    Ui.Get<NumericUpDown>(form, "numericUpDown9").Value = 7;
                    Assert.Equal(7 * 60000, timerFTP.Interval);
                    // checkBox5 turns timerFTP on and off, and numericUpDown9 sets its interval in
                    // minutes.
                    Ui.Get<CheckBox>(form, "checkBox5").Checked = true;
                    Assert.True(timerFTP.Enabled);
                    Ui.Get<CheckBox>(form, "checkBox5").Checked = false;
                    Assert.False(timerFTP.Enabled);
                });
            }
            finally { Ui.Close(form); }
        }

        [Fact]
        public void UnBloatRemovesTheMapTabAndPutsItBack()
        {
            var form = Ui.Start();
            try
            {
                Func<TabPage> map = () => Ui.Get<TabPage>(form, "tabPage7");
                Func<TabControl> tabs = () => Ui.Get<TabControl>(form, "tabControl1");
                Ui.Run(() =>
                {
                    // The map tab starts third in tabControl1, filled by webBrowser1.
                    Assert.Equal(2, tabs().TabPages.IndexOf(map()));
                    Assert.Same(map(), Ui.Get<WebBrowser>(form, "webBrowser1").Parent);
                    Assert.Equal(DockStyle.Fill, Ui.Get<WebBrowser>(form, "webBrowser1").Dock);
                    Ui.Get<CheckBox>(form, "checkBox4").Checked = true;
                    Assert.False(tabs().TabPages.Contains(map()));
                });
                // Ticked, the next start has no map tab.
                form = Restart(form);
                Ui.Run(() =>
                {
                    Assert.True(Ui.Get<CheckBox>(form, "checkBox4").Checked);
                    Assert.False(tabs().TabPages.Contains(map()));
                    Ui.Get<CheckBox>(form, "checkBox4").Checked = false;
                    // Unticking puts the map tab back at the same index, 2.
                    Assert.Equal(2, tabs().TabPages.IndexOf(map()));
                });
            }
            finally { Ui.Close(form); }
        }

        /// <summary>
        /// Xlib entry points that WindowManagerSetsHidden uses to set and clear the window state.
        /// </summary>
        [DllImport("libX11")] static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11")] static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);
        [DllImport("libX11")] static extern int XChangeProperty(IntPtr display, IntPtr window, IntPtr property, IntPtr type, int format, int mode, IntPtr[] data, int count);
        [DllImport("libX11")] static extern int XDeleteProperty(IntPtr display, IntPtr window, IntPtr property);
        [DllImport("libX11")] static extern int XCloseDisplay(IntPtr display);

        // Xvfb has no window manager to iconify or restore a window: this does its part, marking
        // the window hidden (or not) in _NET_WM_STATE, which Mono reads as WindowState.
        static void WindowManagerSetsHidden(Form form, bool hidden)
        {
            // Reflection reaches Mono's internal Hwnd type, whose ObjectFromHandle maps the form's
            // handle, read on the UI thread, to the object holding whole_window, the X window id.
            var hwndType = typeof(Form).Assembly.GetType("System.Windows.Forms.Hwnd");
            var hwnd = Ui.Run(() => hwndType.GetMethod("ObjectFromHandle", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, new object[] { form.Handle }));
            var window = (IntPtr)hwndType.GetField("whole_window", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(hwnd);
            // A separate display connection, opened on the default display and closed when done.
            IntPtr display = XOpenDisplay(IntPtr.Zero);
            IntPtr state = XInternAtom(display, "_NET_WM_STATE", false);
            if (hidden)
                XChangeProperty(display, window, state, (IntPtr)4, 32, 0, new[] { XInternAtom(display, "_NET_WM_STATE_HIDDEN", false) }, 1);
            else
                XDeleteProperty(display, window, state);
            XCloseDisplay(display);
        }

        [Fact]
        public void MinimisedTheWindowGoesToTheTrayAndAClickBringsItBack()
        {
            var form = Ui.Start();
            try
            {
                // The tray state: the form hidden, the notify icon shown, and the form off the
                // taskbar.
                Func<bool> inTray = () => !form.Visible && Ui.Get<NotifyIcon>(form, "notifyIcon1").Visible && !form.ShowInTaskbar;
                Ui.Run(() => { form.WindowState = FormWindowState.Minimized; });
                WindowManagerSetsHidden(form, true);
                Assert.True(Ui.WaitFor(inTray, 10));
                // The tray click restores the form, but the state only reads Normal once the
                // hidden flag is cleared as well.
                Ui.Call(form, "notifyIcon1_Click", null, EventArgs.Empty);
                WindowManagerSetsHidden(form, false);
                Assert.True(Ui.WaitFor(() => form.Visible && form.ShowInTaskbar && form.WindowState == FormWindowState.Normal, 10));
                Assert.False(Ui.Run(() => Ui.Get<NotifyIcon>(form, "notifyIcon1").Visible));
                // "Start minimised" ticked: the next start asks to be minimised and goes to the tray.
                Ui.Run(() => { Ui.Get<CheckBox>(form, "checkBox3").Checked = true; });
                form = Restart(form);
                // With "Start minimised" ticked, the icon and taskbar state are set at load; the
                // hidden flag then finishes the move to the tray.
                Assert.True(Ui.Run(() => Ui.Get<NotifyIcon>(form, "notifyIcon1").Visible && !form.ShowInTaskbar));
                WindowManagerSetsHidden(form, true);
                Assert.True(Ui.WaitFor(inTray, 10));
            }
            finally { Ui.Close(form); }
        }

        [Fact]
        public void ClearGraphDataEmptiesChart1AndItsSavedData()
        {
            var form = Ui.Start();
            try
            {
                // AddToChart also saves chart1's data to graphdata.xml under "Current graph" in
                // the log path.
                Ui.Call(form, "AddToChart", DateTime.UtcNow, 42f);
                string saved = Path.Combine(Ui.LogPath, "Current graph", "graphdata.xml");
                Assert.True(File.Exists(saved));
                Assert.True(Ui.Run(() => Ui.Get<Chart>(form, "chart1").Series["CPM"].Points.Count) > 0);
                // Clearing asks for confirmation; afterwards every series must be empty and the
                // saved file gone.
                var click = ClickAsync(form, "clearGraphDataToolStripMenuItem_Click");
                Answer("OK");
                Assert.True(Done(click));
                Assert.True(Ui.Run(() => Ui.Get<Chart>(form, "chart1").Series.All(s => s.Points.Count == 0)));
                Assert.False(File.Exists(saved));
            }
            finally { Ui.Close(form); }
        }

        [Fact]
        public void SettingsSavedToAFileLoadFromItAndResetToDefaults()
        {
            string file = Path.Combine(Path.GetTempPath(), "radlog-settings-" + Guid.NewGuid().ToString("N") + ".xml");
            var form = Ui.Start();
            try
            {
                Ui.Run(() => { Ui.Get<TextBox>(form, "textBox2").Text = "exported"; });
                // button34 saves the settings through a save dialog; the file must hold the text
                // just entered.
                var click = ClickAsync(form, "button34_Click");
                Answer("Save", file);
                Assert.True(Done(click));
                Assert.Contains("exported", File.ReadAllText(file));

                // Loading the file replaces the settings and closes the window.
                Ui.Run(() => { Ui.Get<TextBox>(form, "textBox2").Text = "changed"; });
                click = ClickAsync(form, "button35_Click");
                // Loading asks for the file, then shows a message answered OK, and disposes the
                // form.
                Answer("Open", file);
                Answer("OK");
                Assert.True(Done(click));
                Assert.True(Ui.Run(() => form.IsDisposed));
                form = Restart(form);
                Assert.Equal("exported", Ui.Run(() => Ui.Get<TextBox>(form, "textBox2").Text));

                // Reset asks, resets every setting, says so and closes.
                click = ClickAsync(form, "button33_Click");
                Answer("OK");
                Answer("OK");
                Assert.True(Done(click));
                Assert.True(Ui.Run(() => form.IsDisposed));
                form = Restart(form);
                // After the reset textBox2 reads empty on the next start.
                Assert.Equal("", Ui.Run(() => Ui.Get<TextBox>(form, "textBox2").Text));
            }
            finally
            {
                Ui.Close(form);
                File.Delete(file);
            }
        }
    }
}
