/*
 * Runs the form against serial devices started by device.py. The tests check that each kit's
 * readings reach label5, chart1 and log.txt, that GPS fixes are stored, and how Start and Stop
 * behave with a missing port, a second Start and a restart. Device starts the script for one link
 * path and waits until the path exists. Setup fills the form the way a user would, and each test
 * ends by clicking Stop, closing the form and ending its device processes in finally. The script's
 * path comes from the directory of LD_PRELOAD, so that variable must be set.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace RadLog.Tests
{
    public class SerialTests
    {
        // The serial stand-in (beside libptyioctl.so, which test.sh preloads) on its own link;
        // returns once the link exists.
        static Process Device(string link, params string[] args)
        {
            string script = Path.Combine(Path.GetDirectoryName(Environment.GetEnvironmentVariable("LD_PRELOAD")), "device.py");
            // The arguments are joined with single spaces into one command line, so no argument
            // may contain a space.
            var p = Process.Start(new ProcessStartInfo("/usr/bin/python3", script + " " + link + " " + string.Join(" ", args))
            { UseShellExecute = false, RedirectStandardOutput = true });
            // ReadLine blocks until the script prints its first line, which must be the link path.
            Assert.Equal(link, p.StandardOutput.ReadLine());
            return p;
        }

        static void End(Process p, string link)
        {
            // Kill throws once the process has exited; that is swallowed so the link is still
            // deleted.
            try { p.Kill(); p.WaitForExit(); } catch (Exception) { }
            File.Delete(link);
        }

        // The form as a user sets it up: readout template, kit, port; the counting period at its minimum.
        static RadLogProfessional.RadLog Setup(string kit, string baud, string port)
        {
            var form = Ui.Start();
            Ui.Run(() =>
            {
                // With "<cpm> CPM" as the readout template, label5 reads like "77.0 CPM", and
                // tests parse its first word.
                Ui.Get<TextBox>(form, "textBox13").Text = "<cpm> CPM";
                Ui.Get<TextBox>(form, "textBox4").Text = baud;
                Ui.Get<RadioButton>(form, kit).Checked = true;
                Ui.Get<ComboBox>(form, "comboBox4").Text = port;
                Ui.Get<NumericUpDown>(form, "numericUpDown14").Value = 1;
            });
            return form;
        }

        static string Messages(RadLogProfessional.RadLog form)
        {
            return Ui.Run(() => Ui.Get<RichTextBox>(form, "richTextBox2").Text);
        }

        [Theory]
        [InlineData("kitButton", "MyGeiger, BroHogan, NetIO", "/dev/ttyUSB91", "mygeiger 123 0.2", 123, 0)]
        [InlineData("kitButton", "MightyOhm", "/dev/ttyUSB92", "mightyohm 234 0.2", 234, 0)]
        [InlineData("gqserialButton", null, "/dev/ttyUSB93", "gq 345", 345, 0)]
        [InlineData("gqaudioButton", null, "/dev/ttyUSB94", "pulses 10", 600, 120)]
        [InlineData("usbaudioButton", null, "/dev/ttyUSB95", "pulses 10", 600, 120)]
        public void EachKitsReadingsReachLastReadingGraphAndLog(string kit, string format, string link, string device, float cpm, float tolerance)
        {
            var dev = Device(link, device.Split(' '));
            // The baud rate depends on the kit: 38400 for gqaudioButton, 57600 for gqserialButton,
            // otherwise 9600.
            var form = Setup(kit, kit == "gqaudioButton" ? "38400" : kit == "gqserialButton" ? "57600" : "9600", link);
            try
            {
                // Only the kitButton rows choose a line format, by the item's exact text in
                // comboBox6.
                if (format != null) Ui.Run(() => Ui.Get<ComboBox>(form, "comboBox6").SelectedItem = format);
                Ui.Click(form, "button1_Click");
                Assert.True(Ui.Get<bool>(form, "portopen"));
                Assert.True(Ui.Run(() => Ui.Get<Timer>(form, "timer30s").Enabled && Ui.Get<Timer>(form, "timerLog").Enabled));
                // Setup leaves the log interval at the designer's 3 h 30 min, so timerLog runs at
                // 210 minutes.
                Assert.Equal(210 * 60000, Ui.Run(() => Ui.Get<Timer>(form, "timerLog").Interval));

                // the serial-audio leads count pulses, lighting the LED, until timerSerialAudio makes them CPM
                bool lit = false;
                // Polls up to 10 until cpm_acnt reaches 2, recording whether pictureBox1 was ever
                // Lime along the way.
                Assert.True(Ui.WaitFor(() =>
                {
                    lit |= Ui.Get<PictureBox>(form, "pictureBox1").BackColor == Color.Lime;
                    return Ui.Get<int>(form, "cpm_acnt") >= 2;
                }, 10));
                // Only the rows with a tolerance, the two audio kits, must light the LED; the
                // others must never turn it Lime.
                Assert.Equal(tolerance > 0, lit);
                float shown = float.Parse(Ui.Run(() => Ui.Get<Label>(form, "label5").Text).Split(' ')[0]);
                Assert.InRange(shown, cpm - tolerance, cpm + tolerance);

                // timer30s's average goes to the graph and log.txt
                Ui.Call(form, "timer30s_Tick", null, EventArgs.Empty);
                var chart = Ui.Get<System.Windows.Forms.DataVisualization.Charting.Chart>(form, "chart1");
                double plotted = Ui.Run(() => chart.Series["CPM"].Points.Last().YValues[0]);
                Assert.InRange(plotted, cpm - tolerance, cpm + tolerance);
                string last = File.ReadAllLines(Path.Combine(Ui.LogPath, "log.txt")).Last();
                // log.txt's last line holds the plotted value with three decimals followed by "
                // CPM".
                Assert.Contains(((float)plotted).ToString("0.000") + " CPM", last);

                Ui.Click(form, "button2_Click");
                Assert.False(Ui.Get<bool>(form, "portopen"));
                Assert.False(Ui.Run(() => Ui.Get<Timer>(form, "timer30s").Enabled || Ui.Get<Timer>(form, "timerSerialAudio").Enabled));
                // a pulse read as Stop was clicked may light it once more; timerLED puts it out
                Assert.True(Ui.WaitFor(() => Ui.Get<PictureBox>(form, "pictureBox1").BackColor != Color.Lime, 5));
            }
            finally { Ui.Click(form, "button2_Click"); Ui.Close(form); End(dev, link); }
        }

        [Fact]
        public void GpsFixesAreAveraged()
        {
            // The GPS device takes the latitude, the longitude and a further value; only latitude
            // and longitude are checked.
            var dev = Device("/dev/ttyUSB96", "mygeiger", "50");
            var gps = Device("/dev/ttyUSB97", "nmea", "52.123456", "-1.234567", "0.05");
            var form = Setup("kitButton", "9600", "/dev/ttyUSB96");
            try
            {
                Ui.Run(() =>
                {
                    // checkBox33 turns the GPS input on and comboBox8 names its port.
                    Ui.Get<CheckBox>(form, "checkBox33").Checked = true;
                    Ui.Get<ComboBox>(form, "comboBox8").Text = "/dev/ttyUSB97";
                });
                Ui.Click(form, "button1_Click");
                // latitude_store stays 0 until a fix arrives, so non-zero marks the first fix; it
                // is compared to five decimal places.
                Assert.True(Ui.WaitFor(() => Ui.Get<double>(form, "latitude_store") != 0, 10));
                Assert.Equal(52.123456, Ui.Get<double>(form, "latitude_store"), 5);
                Assert.Equal(-1.234567, Ui.Get<double>(form, "longitude_store"), 5);
                // gpstime must fall within the last 10 seconds, showing the stored time comes from
                // a current fix.
                Assert.True(DateTime.UtcNow - Ui.Get<DateTime>(form, "gpstime") < TimeSpan.FromSeconds(10));
            }
            finally { Ui.Click(form, "button2_Click"); Ui.Close(form); End(dev, "/dev/ttyUSB96"); End(gps, "/dev/ttyUSB97"); }
        }

        [Fact]
        public void StartOnAMissingPortReportsAndLeavesThePortClosed()
        {
            // No device is started, so the path /dev/ttyUSBnone does not exist.
            var form = Setup("kitButton", "9600", "/dev/ttyUSBnone");
            try
            {
                Ui.Click(form, "button1_Click");
                Assert.False(Ui.Get<bool>(form, "portopen"));
                Assert.False(Ui.Run(() => Ui.Get<Timer>(form, "timer30s").Enabled));
                // The open error goes to the messages box, richTextBox2.
                Assert.Contains("Error opening COM port", Messages(form));
            }
            finally { Ui.Close(form); }
        }

        // Start twice (autostart and a click), Stop, then Start again, with a log interval of 0:0.
        [Fact]
        public void StopThenStartAgainReadsAgain()
        {
            var dev = Device("/dev/ttyUSB91", "mygeiger", "77", "0.2");
            var form = Setup("kitButton", "9600", "/dev/ttyUSB91");
            try
            {
                Ui.Click(form, "button1_Click");
                // The second Start, with the port already open, must only report "Already
                // logging".
                Ui.Click(form, "button1_Click");
                Assert.Contains("Already logging", Messages(form));
                Assert.True(Ui.WaitFor(() => Ui.Get<int>(form, "cpm_acnt") > 0, 10));
                Ui.Click(form, "button2_Click");
                Assert.False(Ui.Get<bool>(form, "portopen"));
                Assert.Equal("Stopped", Ui.Run(() => Ui.Get<ToolStripStatusLabel>(form, "toolStripStatusLabel1").Text));

                Ui.Run(() =>
                {
                    // A log interval of 0:0 is raised to one minute, the 60000 ms checked below.
                    Ui.Get<NumericUpDown>(form, "numericUpDown5").Value = 0;
                    Ui.Get<NumericUpDown>(form, "numericUpDown6").Value = 0;
                });
                Ui.Click(form, "button1_Click");
                Assert.True(Ui.Get<bool>(form, "portopen"));
                Assert.Equal(60000, Ui.Run(() => Ui.Get<Timer>(form, "timerLog").Interval));
                Assert.True(Ui.WaitFor(() => Ui.Get<int>(form, "cpm_acnt") > 0, 10));
                // The restarted reading is the device's 77, shown with one decimal through the
                // template.
                Assert.Equal("77.0 CPM", Ui.Run(() => Ui.Get<Label>(form, "label5").Text));
            }
            finally { Ui.Click(form, "button2_Click"); Ui.Close(form); End(dev, "/dev/ttyUSB91"); }
        }
    }
}
