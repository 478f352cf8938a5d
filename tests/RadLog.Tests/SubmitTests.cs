/*
 * Drives the main window's reading submission and its delete and settings buttons through Ui's
 * reflection helpers, then checks the results in files under /srv/radlog: the web folder's
 * accounts, requests.log and per-user files, the .eml mails and the APRS packets file. Each test
 * makes its own account, address or callsign with Unique, so it can pick out its own lines from
 * those left by other tests and runs. Submit calls SubmitReading and then polls backgroundworker5
 * until it is idle, so the assertions read files only after the submission has finished.
 * ClickAnswering runs a handler on a thread of its own, so the test thread stays free to answer
 * the message boxes the handler waits on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace RadLog.Tests
{
    // Submission of readings (backgroundworker5 → Submit_Background) and the delete buttons,
    // against the web, mail and APRS-IS stand-ins.
    public class SubmitTests
    {
        /// <summary>
        /// Root of the web server's files: accounts.txt, requests.log and one folder per user
        /// holding readings.txt and settings.txt.
        /// </summary>
        const string Web = "/srv/radlog/web";

        static string Unique(string prefix)
        {
            // Format "N" gives 32 hex digits with no hyphens. The first 10 keep names short while
            // still making a clash between runs unlikely.
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        // A station account of its own on the web stand-in.
        static string NewAccount(string password)
        {
            string user = Unique("sub");
            // Each account is one "user:password" line. A new user per test keeps earlier tests'
            // readings and requests out of this test's checks.
            File.AppendAllText(Path.Combine(Web, "accounts.txt"), user + ":" + password + "\n");
            return user;
        }

        static void SetText(object form, string box, string text)
        {
            // Control properties have to be set on the UI thread, so the assignment goes through
            // Ui.Run.
            Ui.Run(() => Ui.Get<Control>(form, box).Text = text);
        }

        static void SetChecked(object form, string box, bool value)
        {
            Ui.Run(() => Ui.Get<CheckBox>(form, box).Checked = value);
        }

        // Submits as the program does and waits for backgroundworker5 to finish.
        static void Submit(object form, float cpm)
        {
            // Passes the reading and its unit to SubmitReading by reflection on the UI thread. The
            // upload then runs on backgroundworker5, so WaitIdle must come before any check.
            Ui.Call(form, "SubmitReading", cpm, "CPM");
            WaitIdle(form);
        }

        static void WaitIdle(object form)
        {
            // Polls IsBusy on the UI thread every 50 ms for up to 30 s. If the worker is still
            // busy after that, the test fails with this message.
            Assert.True(Ui.WaitFor(() => !Ui.Get<BackgroundWorker>(form, "backgroundworker5").IsBusy, 30), "submission finished");
        }

        static string[] Mails(string to)
        {
            // Each mail is an .eml file. The X-Envelope-To header picks out those sent to one
            // address, so other tests' mails are ignored.
            return Directory.GetFiles("/srv/radlog/mail", "*.eml").Select(File.ReadAllText)
                .Where(m => m.Contains("X-Envelope-To: " + to)).ToArray();
        }

        // Calls a handler as its button does and answers each MessageBox it shows: under Mono the
        // box's modal loop runs on the UI thread and still takes Ui.Run's calls. Returns the
        // boxes' texts.
        static string[] ClickAnswering(object form, string handler, DialogResult answer)
        {
            var boxes = new List<Form>();
            var texts = new List<string>();
            Exception error = null;
            // The handler cannot run through Ui.Run on this thread, because this thread must keep
            // polling for boxes while the handler waits. Its exception is caught so it can be
            // asserted after the join instead of being lost on the worker thread. IsBackground
            // keeps a stuck handler from holding the process open.
            var t = new Thread(() => { try { Ui.Click(form, handler); } catch (Exception ex) { error = ex; } }) { IsBackground = true };
            t.Start();
            DateTime end = DateTime.Now.AddSeconds(30);
            // Join(50) also serves as the 50 ms polling interval. The loop ends when the handler
            // returns or after 30 s.
            while (!t.Join(50) && DateTime.Now < end)
            {
                Ui.Run(() =>
                {
                    // Boxes are found by the type name MessageBoxForm. The boxes list stops the
                    // same box from being read and answered again on a later poll. ToList copies
                    // the open forms first, because setting DialogResult closes a box and would
                    // change the collection being walked.
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && !boxes.Contains(f)).ToList())
                    {
                        boxes.Add(box);
                        // The box's text is read from its non-public field msgbox_text by
                        // reflection.
                        texts.Add((string)box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(box));
                        box.DialogResult = answer;
                    }
                });
            }
            // Join(0) only tests whether the thread has ended. False means the handler was still
            // running after 30 s.
            Assert.True(t.Join(0), handler + " returned");
            Assert.Null(error);
            return texts.ToArray();
        }

        static string Messages(object form)
        {
            return Ui.Run(() => Ui.Get<RichTextBox>(form, "richTextBox2").Text);
        }

        [Fact]
        public void ReadingAveragedByTimerReachesServerAndBeacon_NotWithoutUser()
        {
            string user = NewAccount("pw");
            var form = Ui.Start();
            try
            {
                SetText(form, "textBox2", user);
                SetText(form, "textBox3", "pw");
                // cpmtotal 86 over cpm_acnt 2 is the timer's average 86 / 2 = 43. That value must
                // reach the server as ", 43, CPM" and the beacon's TXString as "43 CPM".
                Ui.Set(form, "cpmtotal", 42f + 44f);
                Ui.Set(form, "cpm_acnt", 2);
                Ui.Click(form, "timer30s_Tick");
                WaitIdle(form);
                string readings = Path.Combine(Web, user, "readings.txt");
                Assert.True(File.Exists(readings) && File.ReadAllText(readings).Contains(", 43, CPM"), "reading on the server");
                Assert.Contains("43 CPM", Ui.Get<RadLogProfessional.CWProvider32>(form, "cw_provider").TXString);

                // an empty user submits nothing
                string password = Unique("pw");
                // A fresh random password marks this request, so its absence from requests.log
                // shows that an empty user sends nothing at all.
                SetText(form, "textBox2", "");
                SetText(form, "textBox3", password);
                Submit(form, 12);
                Assert.DoesNotContain(File.ReadAllLines(Path.Combine(Web, "requests.log")), l => l.Contains(password));
            }
            finally { Ui.Close(form); }
        }

        // The check button37 makes, reached through checkBox10 ("Send results to"), whose
        // handler shows no box when user and password are given.
        [Fact]
        public void UserCheckPassesAndFails()
        {
            string user = NewAccount("right");
            var form = Ui.Start();
            try
            {
                SetText(form, "textBox2", user);
                SetText(form, "textBox3", "right");
                // Clearing the box first makes the next set a real change, so its handler runs and
                // performs the user check.
                SetChecked(form, "checkBox10", false);
                SetChecked(form, "checkBox10", true);
                Assert.Contains("Valid user/password - data submission enabled.", Messages(form));
                Assert.True(Ui.Run(() => Ui.Get<CheckBox>(form, "checkBox10").Checked));

                SetText(form, "textBox3", "wrong");
                // With the wrong password the handler clears checkBox10 itself, which the last
                // assertion checks.
                SetChecked(form, "checkBox10", false);
                SetChecked(form, "checkBox10", true);
                Assert.Contains("Invalid user/password - data submission disabled.", Messages(form));
                Assert.False(Ui.Run(() => Ui.Get<CheckBox>(form, "checkBox10").Checked));
            }
            finally { Ui.Close(form); }
        }

        [Fact]
        public void WarningAndAlertGoToFileAndMail_NotInExperimentMode()
        {
            string to = Unique("alert") + "@example.org";
            var form = Ui.Start();
            try
            {
                SetChecked(form, "checkBox10", false);
                SetText(form, "textBox11", to + ";");   // a list that ends with its separator
                string file = Path.Combine(Ui.LogPath, "alertsandwarnings.txt");
                // A 70 CPM reading is logged as a Warning with three decimals and sends one
                // warning mail.
                Submit(form, 70);
                Assert.Contains(", Warning, 70.000 CPM", File.ReadAllText(file));
                Assert.True(Ui.WaitFor(() => Mails(to).Length == 1, 20), "warning mail");
                Assert.Contains("Subject: Warning from radmon.org RadLog!", Mails(to)[0]);

                // Resetting thisalert keeps the alert mail from being held back by the spacing
                // that follows the warning mail.
                Ui.Set(form, "thisalert", DateTime.MinValue);
                Submit(form, 150);
                Assert.Contains(", Alert, 150.000 CPM", File.ReadAllText(file));
                Assert.True(Ui.WaitFor(() => Mails(to).Any(m => m.Contains("Subject: Alert from radmon.org RadLog!")), 20), "alert mail");

                // Clearing checkBox1 is the experiment mode of the test's name: the 160 CPM
                // reading must then write no line to the file.
                SetChecked(form, "checkBox1", false);
                Submit(form, 160);
                Assert.DoesNotContain("160.000", File.ReadAllText(file));
            }
            finally { Ui.Close(form); }
        }

        [Fact]
        public void FiveZeroReadingsSendOneFailureMail_AReadingRearms()
        {
            string to = Unique("failure") + "@example.org";
            var form = Ui.Start();
            try
            {
                SetChecked(form, "checkBox10", false);
                SetText(form, "textBox11", to);
                // each call of sendAlertEmail may send: its 9 s spacing would hide extra mails
                foreach (float cpm in new float[] { 0, 0, 0, 0, 0, 0, 10, 0, 0, 0, 0, 0 })
                {
                    Ui.Set(form, "thisalert", DateTime.MinValue);
                    Submit(form, cpm);
                }
                // Six zeros send one mail, because the sixth adds nothing. The 10 CPM reading
                // rearms the check, and the last five zeros send the second mail.
                Assert.True(Ui.WaitFor(() => Mails(to).Length >= 2, 20), "two failure mails");
                // The two-second pause gives a late third mail time to appear, so the exact count
                // of 2 is meaningful.
                Thread.Sleep(2000);
                Assert.Equal(2, Mails(to).Length);
                Assert.All(Mails(to), m => Assert.Contains("Subject: Counter failure from radmon.org RadLog!", m));
            }
            finally { Ui.Close(form); }
        }

        [Fact]
        public void AprsPacketReachesServerOncePerInterval_GpsPositionWhenGpsOn()
        {
            // "T" plus the first 5 of Unique's 10 hex digits, upper-cased. It is typed in lower
            // case at textBox20, so the expected packets show that the program upper-cases it.
            string call = "T" + Unique("").Substring(0, 5).ToUpper();
            string text = Unique("radlog ");
            string packets = "/srv/radlog/aprs/packets.txt";
            // Only lines that begin with this callsign and "-7>" count; before the packets file
            // exists this returns an empty array.
            Func<string[]> mine = () => File.Exists(packets) ? File.ReadAllLines(packets).Where(l => l.StartsWith(call + "-7>")).ToArray() : new string[0];
            var form = Ui.Start();
            try
            {
                SetChecked(form, "checkBox10", false);
                SetText(form, "textBox24", "localhost:14580");
                SetText(form, "textBox20", call.ToLower());
                SetText(form, "textBox21", "-1");
                SetText(form, "textBox22", text);
                Ui.Run(() =>
                {
                    Ui.Get<NumericUpDown>(form, "numericUpDown27").Value = 7;
                    // 51.5 is 51 degrees and 0.5 × 60 = 30.00 minutes, giving "5130.00N". -0.25 is
                    // 0 degrees and 15.00 minutes west, giving "00015.00W".
                    Ui.Get<NumericUpDown>(form, "numericUpDown29").Value = 51.5m;
                    Ui.Get<NumericUpDown>(form, "numericUpDown30").Value = -0.25m;
                });
                SetChecked(form, "checkBox27", true);
                // Setting lastaprstime an hour back lets the first submission send a packet. The
                // second, 34 CPM, falls within the interval, so only the 33 CPM packet is
                // expected.
                Ui.Set(form, "lastaprstime", DateTime.UtcNow.AddHours(-1));
                Submit(form, 33);
                Submit(form, 34);
                Assert.True(Ui.WaitFor(() => mine().Length > 0, 10), "packet");
                Assert.Equal(new[] { call + "-7>APRS,TCPIP*:!5130.00N/00015.00W-" + text + " 33 CPM" }, mine());

                // With checkBox33 on, the position comes from latitude_store and longitude_store.
                // -10.5 gives "1030.00S" and 120.125 gives 120 degrees and 0.125 × 60 = 7.50
                // minutes, "12007.50E".
                SetChecked(form, "checkBox33", true);
                Ui.Set(form, "latitude_store", -10.5);
                Ui.Set(form, "longitude_store", 120.125);
                Ui.Set(form, "lastaprstime", DateTime.UtcNow.AddHours(-1));
                Submit(form, 35);
                Assert.True(Ui.WaitFor(() => mine().Length == 2, 10), "GPS packet");
                Assert.Equal(call + "-7>APRS,TCPIP*:!1030.00S/12007.50E-" + text + " 35 CPM", mine()[1]);
            }
            finally { Ui.Close(form); }
        }
    
        [Fact]
        public void DeleteButtonsSendTheirRequests_EmptyUserRefused()
        {
            string user = NewAccount("pw");
            var form = Ui.Start();
            try
            {
                foreach (string button in new[] { "button4_Click", "button8_Click", "button12_Click" })
                    Assert.Equal(new[] { "You cannot delete data with an empty username or password." }, ClickAnswering(form, button, DialogResult.OK));

                SetText(form, "textBox2", user);
                SetText(form, "textBox3", "pw");
                Ui.Run(() =>
                {
                    Ui.Get<NumericUpDown>(form, "numericUpDown3").Value = 5;
                    Ui.Get<NumericUpDown>(form, "numericUpDown4").Value = 6;
                    Ui.Get<NumericUpDown>(form, "numericUpDown7").Value = 7;
                    // These values appear in the requests as hours=5, hours=6, and hours=7 with
                    // cpm=250, in button order.
                    Ui.Get<NumericUpDown>(form, "numericUpDown8").Value = 250;
                });
                foreach (string button in new[] { "button4_Click", "button8_Click", "button12_Click" })
                    Assert.Single(ClickAnswering(form, button, DialogResult.OK));
                string prefix = "user=" + user + "&password=pw&function=";
                // Only lines with this account's prefix are compared, and in click order, so
                // requests from other tests do not matter.
                Assert.Equal(new[] { prefix + "deleteuserdatahours&hours=5", prefix + "deleteuseralerthours&hours=6", prefix + "deleteuserdatahoursabove&hours=7&cpm=250" },
                    File.ReadAllLines(Path.Combine(Web, "requests.log")).Where(l => l.StartsWith(prefix)).ToArray());
                Assert.DoesNotContain("Error deleting", Messages(form));
            }
            finally { Ui.Close(form); }
        }

        [Fact]
        public void DescriptionAndLocationReachTheServerAsTyped()
        {
            string user = NewAccount("pw");
            var form = Ui.Start();
            try
            {
                SetText(form, "textBox2", user);
                SetText(form, "textBox3", "pw");
                // The &, # and + characters have special meanings in a URL query, so the settings
                // file shows them unchanged only if the request encodes them.
                SetText(form, "textBox6", "GM tube #2 & SBM-20 + lead");
                SetText(form, "textBox7", "Hill & Dale #4 + shed");
                Assert.Single(ClickAnswering(form, "button5_Click", DialogResult.OK));
                Assert.Single(ClickAnswering(form, "button9_Click", DialogResult.OK));
                var settings = File.ReadAllLines(Path.Combine(Web, user, "settings.txt"));
                Assert.Contains("description=GM tube #2 & SBM-20 + lead", settings);
                Assert.Contains("location=Hill & Dale #4 + shed", settings);
            }
            finally { Ui.Close(form); }
        }
    }
}
