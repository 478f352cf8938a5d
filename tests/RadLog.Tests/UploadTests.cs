/*
 * Tests the Network tab's uploads to an FTP or SFTP server whose files land under
 * /srv/radlog/ftp/ftpuser, and the Shared data tab's jobs against /srv/radlog/shared. Timer ticks,
 * tree clicks and jobs are called through reflection. The test then polls the named background
 * workers until idle before reading files, so each check follows a finished job. Random ids in
 * file names and a new station per test keep each test's files apart. Tests that share data end
 * with DeleteSharedData_Background, which removes the station's shared folder again.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;

namespace RadLog.Tests
{
    // Uploads to the user's FTP/SFTP server (Network tab) and sharing on the shared-data server
    // (Shared data tab), against the stand-ins.
    public class UploadTests
    {
        /// <summary>
        /// FtpRoot is where files uploaded with login ftpuser land. Shared holds userlist.txt and,
        /// per station, datapointlist.txt, stationsynopsis.txt and one folder per datapoint.
        /// </summary>
        const string FtpRoot = "/srv/radlog/ftp/ftpuser", Shared = "/srv/radlog/shared";

        // A station of its own on the monitoring stand-in, so its shared folder and list lines are
        // this test's alone.
        static string NewStation()
        {
            // "i8st" plus 8 hex digits. The password pw8 is the one StartAs types.
            string user = "i8st" + Guid.NewGuid().ToString("N").Substring(0, 8);
            File.AppendAllText("/srv/radlog/web/accounts.txt", user + ":pw8\n");
            return user;
        }

        static RadLogProfessional.RadLog StartAs(string user)
        {
            var form = Ui.Start();
            Ui.Run(() => { Ui.Get<TextBox>(form, "textBox2").Text = user; Ui.Get<TextBox>(form, "textBox3").Text = "pw8"; });
            return form;
        }

        static void UserFtp(RadLogProfessional.RadLog form, string address, bool sftp)
        {
            Ui.Run(() =>
            {
                Ui.Get<TextBox>(form, "textBox5").Text = address;
                Ui.Get<TextBox>(form, "textBox8").Text = "ftpuser";
                Ui.Get<TextBox>(form, "textBox9").Text = "ftppass";
                // checkBox35 selects SFTP instead of plain FTP for the same address and login.
                Ui.Get<CheckBox>(form, "checkBox35").Checked = sftp;
                Ui.Get<CheckBox>(form, "checkBox6").Checked = false;   // errors shown
            });
        }

        static bool Idle(RadLogProfessional.RadLog form, string worker, int seconds = 60)
        {
            // Unlike WaitIdle in the submission tests, this returns false on timeout instead of
            // failing, so callers assert the result.
            return Ui.WaitFor(() => !Ui.Get<BackgroundWorker>(form, worker).IsBusy, seconds);
        }

        // Readings on the live chart.
        static void Readings(RadLogProfessional.RadLog form, int count)
        {
            // Adds count readings, one per minute, ending a minute ago, oldest first, with value
            // 20 + i. For example, count 3 adds 23, 22 and 21 at -3, -2 and -1 minutes.
            for (int i = count; i > 0; i--) Ui.Call(form, "AddToChart", DateTime.UtcNow.AddMinutes(-i), 20f + i);
        }

        // A log tick as timerLog fires it, with a few readings on the live chart; returns lognow.
        static DateTime LogTick(RadLogProfessional.RadLog form)
        {
            Readings(form, 3);
            Ui.Click(form, "timerLog_Tick");
            // Waits for backgroundworker6 first and then up to 90 s for backgroundworker3. Because
            // of &&, the second wait is skipped if the first times out.
            Assert.True(Idle(form, "backgroundworker6") && Idle(form, "backgroundworker3", 90));
            // lognow names the datapoint: nodes in the trees show lognow.ToString(), and the
            // shared server uses Stamp(lognow).
            return Ui.Get<DateTime>(form, "lognow");
        }

        // What the Shared data tab's menu items and buttons do after their confirmation dialog:
        // the job on backgroundworker2, then the refresh of the shared tree.
        static void RunSharedJob(RadLogProfessional.RadLog form, string job)
        {
            Ui.Run(() =>
            {
                var bw = Ui.Get<BackgroundWorker>(form, "backgroundworker2");
                // CreateDelegate binds the form's non-public method named by job. The completion
                // handler also refreshes the shared tree, so the test waits for backgroundworker4
                // as well.
                bw.DoWork += (DoWorkEventHandler)Delegate.CreateDelegate(typeof(DoWorkEventHandler), form, job);
                bw.RunWorkerCompleted += (RunWorkerCompletedEventHandler)Delegate.CreateDelegate(typeof(RunWorkerCompletedEventHandler), form, "backgroundworker2_RunWorkerCompletedAndRefresh");
                bw.RunWorkerAsync();
            });
            Assert.True(Idle(form, "backgroundworker2") && Idle(form, "backgroundworker4"));
        }

        /// <summary>
        /// "RadLog " plus the time as yyyyMMdd HHmmss is the datapoint's line in datapointlist.txt
        /// and its folder name on shared.
        /// </summary>
        static string Stamp(DateTime t) { return "RadLog " + t.ToString("yyyyMMdd HHmmss"); }

        /// <summary>
        /// A missing file counts as no lines, so checks on a list that was never written read as
        /// empty.
        /// </summary>
        static string[] Lines(string file) { return File.Exists(file) ? File.ReadAllLines(file) : new string[0]; }

        static string Messages(RadLogProfessional.RadLog form)
        {
            return Ui.Run(() => Ui.Get<RichTextBox>(form, "richTextBox2").Text);
        }

        [Fact]
        public void LiveChartReachesFtpAndSftpUnderTagExpandedName()
        {
            var form = Ui.Start();
            try
            {
                string id = Guid.NewGuid().ToString("N").Substring(0, 8);
                Readings(form, 1);
                foreach (bool sftp in new[] { false, true })
                {
                    UserFtp(form, "localhost", sftp);
                    Ui.Run(() => Ui.Get<TextBox>(form, "textBox1").Text = "i8live " + id + " " + sftp + " <date> <version>.png");
                    Ui.Click(form, "timerFTP_Tick");
                    Assert.True(Idle(form, "backgroundworker"));
                    string remote = Path.Combine(FtpRoot, "i8live " + id + " " + sftp + " " + DateTime.UtcNow.ToString("yyyyMMdd") + " 0.43.png");
                    Assert.True(File.Exists(remote), Messages(form));
                    // The uploaded file must match the local ftpchart.png byte for byte. It is
                    // then deleted so the next pass and later runs start clean.
                    Assert.Equal(File.ReadAllBytes(Path.Combine(Ui.LogPath, "ftpchart.png")), File.ReadAllBytes(remote));
                    File.Delete(remote);
                }
            }
            finally { Ui.Close(form); }
        }

        [Fact]
        public void LogTickUploadsTheFourLogFiles()
        {
            var form = Ui.Start();
            try
            {
                string id = Guid.NewGuid().ToString("N").Substring(0, 8);
                string[] names = { "i8main " + id + ".png", "i8long " + id + ".png", "i8dist " + id + ".png", "i8raw " + id + ".txt" };
                UserFtp(form, "localhost", true);
                Ui.Run(() =>
                {
                    for (int i = 0; i < 4; i++)
                    {
                        // checkBox22 to 25 turn on, and textBox16 to 19 name, the four log
                        // uploads, in the order of names and local.
                        Ui.Get<CheckBox>(form, "checkBox" + (22 + i)).Checked = true;
                        Ui.Get<TextBox>(form, "textBox" + (16 + i)).Text = names[i];
                    }
                });
                LogTick(form);
                string[] local = { "maingraph.png", "longtermgraph.png", "distributiongraph.png", "intervaldata.txt" };
                for (int i = 0; i < 4; i++)
                {
                    // Each local file is paired with the remote name at the same index.
                    Assert.Equal(File.ReadAllBytes(Path.Combine(Ui.LogPath, local[i])), File.ReadAllBytes(Path.Combine(FtpRoot, names[i])));
                    File.Delete(Path.Combine(FtpRoot, names[i]));
                }
            }
            finally { Ui.Close(form); }
        }

        [Fact]
        public void FailedUploadIsReportedOnTheUiThreadWithTheToolsTabNeverOpened()
        {
            var form = Ui.Start();
            try
            {
                UserFtp(form, "localhost", false);
                // The wrong FTP password makes the upload fail.
                Ui.Run(() => { Ui.Get<TextBox>(form, "textBox9").Text = "wrong"; Ui.Get<TextBox>(form, "textBox1").Text = "i8fail.png"; });
                // Records the UI thread's id. Every change to richTextBox2 then records its
                // thread, and all of them must match this id.
                int ui = Ui.Run(() => System.Threading.Thread.CurrentThread.ManagedThreadId);
                var writers = new System.Collections.Concurrent.ConcurrentBag<int>();
                Ui.Run(() => Ui.Get<RichTextBox>(form, "richTextBox2").TextChanged += (s, e) => writers.Add(System.Threading.Thread.CurrentThread.ManagedThreadId));
                Readings(form, 1);
                Ui.Click(form, "timerFTP_Tick");
                Assert.True(Idle(form, "backgroundworker"));
                Assert.Contains("Error in FTP transfer", Messages(form));
                Assert.Contains("Error in FTP transfer", File.ReadAllText(Path.Combine(Ui.LogPath, "messagelog.txt")));
                Assert.All(writers, id => Assert.Equal(ui, id));
            }
            finally { Ui.Close(form); }
        }

        [Fact]
        public void NoFtpAddressUploadsNothingQuietly()
        {
            var form = Ui.Start();
            try
            {
                string name = "i8none " + Guid.NewGuid().ToString("N").Substring(0, 8);
                UserFtp(form, "", false);
                // checkBox22 and textBox16 are set as well, so the log tick's upload is also tried
                // with the empty address.
                Ui.Run(() => { Ui.Get<TextBox>(form, "textBox1").Text = name; Ui.Get<CheckBox>(form, "checkBox22").Checked = true; Ui.Get<TextBox>(form, "textBox16").Text = name + "b"; });
                Readings(form, 1);
                Ui.Click(form, "timerFTP_Tick");
                Assert.True(Idle(form, "backgroundworker"));
                LogTick(form);
                Assert.Empty(Directory.GetFiles(FtpRoot, name + "*"));
                // No file with the name prefix and no "transfer" text means nothing was uploaded
                // and no error was reported.
                Assert.DoesNotContain("transfer", Messages(form));
            }
            finally { Ui.Close(form); }
        }

        [Fact]
        public void DatapointSharedOnLogTickAppearsInSharedTreeAndItsGraphOpens()
        {
            string user = NewStation();
            var form = StartAs(user);
            try
            {
                // The station synopsis as edited on the Log tab reaches shared with the datapoint.
                string synopsis = "Synopsis of " + user;
                // Selects treeView1's first node and calls its click handler, which fills
                // splitContainer1's second panel. The first control there then takes the synopsis
                // text.
                Ui.Run(() => { var t = Ui.Get<TreeView>(form, "treeView1"); t.SelectedNode = t.Nodes[0]; });
                Ui.Call(form, "treeView1_MouseClick", null, null);
                Assert.True(Idle(form, "backgroundworker2"));
                Ui.Run(() => Ui.Get<SplitContainer>(form, "splitContainer1").Panel2.Controls[0].Text = synopsis);
                Ui.Run(() => Ui.Get<CheckBox>(form, "checkBox11").Checked = true);
                // Checks that checkBox11 stayed on, so sharing is active for the log tick. On
                // failure the messages box text becomes the failure message.
                Assert.True(Ui.Run(() => Ui.Get<CheckBox>(form, "checkBox11").Checked), Messages(form));
                DateTime lognow = LogTick(form);

                // The predicate form of Single requires exactly one line equal to this user.
                Assert.Single(Lines(Path.Combine(Shared, "userlist.txt")), l => l == user);
                Assert.Equal(new[] { Stamp(lognow) }, Lines(Path.Combine(Shared, user, "datapointlist.txt")));
                Assert.True(File.Exists(Path.Combine(Shared, user, Stamp(lognow), "graphdata.xml")));
                Assert.Contains(synopsis, File.ReadAllText(Path.Combine(Shared, user, "stationsynopsis.txt")));

                Ui.Click(form, "refreshTimer_Tick");
                Assert.True(Idle(form, "backgroundworker4"));
                TreeNode station = Ui.Run(() => Ui.Get<TreeView>(form, "treeView2").Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == user));
                Assert.NotNull(station);
                TreeNode datapoint = Ui.Run(() => station.Nodes.Cast<TreeNode>().Single(n => n.Text == lognow.ToString()));

                // Open returns null unless the panel holds exactly one control, so the "is Chart"
                // check also fails when nothing opened.
                Control view = Open(form, Ui.Run(() => datapoint.Nodes[0]));   // "Radiation data"
                Assert.True(view is Chart, Messages(form));
                Assert.NotEmpty(Ui.Run(() => ((Chart)view).Series["CPM"].Points.Cast<DataPoint>().ToList()));
                Control synopsisview = Open(form, Ui.Run(() => station.Nodes[0]));   // "Station synopsis"
                Assert.Contains(synopsis, Ui.Run(() => synopsisview.Text));
                RunSharedJob(form, "DeleteSharedData_Background");   // leaves the shared server as it was
            }
            finally { Ui.Close(form); }
        }

        // A click on a shared tree node; returns what the view panel then shows.
        static Control Open(RadLogProfessional.RadLog form, TreeNode node)
        {
            var panel = Ui.Run(() => Ui.Get<SplitContainer>(form, "splitContainer2").Panel2);
            // Selects the node and calls the click handler directly; the view is filled by
            // backgroundworker2, hence the wait.
            Ui.Run(() => Ui.Get<TreeView>(form, "treeView2").SelectedNode = node);
            Ui.Call(form, "treeView2_MouseClick", null, null);
            Assert.True(Idle(form, "backgroundworker2"));
            return Ui.Run(() => panel.Controls.Count == 1 ? panel.Controls[0] : null);
        }

        [Fact]
        public void CopyDeleteAndClearOnSharedChangeTheListsAsTheirReadersExpect()
        {
            string user = NewStation();
            var form = StartAs(user);
            string datapoints = Path.Combine(Shared, user, "datapointlist.txt");
            try
            {
                DateTime lognow = LogTick(form);   // a local datapoint, not shared
                // Without checkBox11 the log tick shares nothing, so this station has no shared
                // folder yet.
                Assert.False(Directory.Exists(Path.Combine(Shared, user)));

                // "Copy datapoint to shared data", twice: one line each, all four files.
                Ui.Run(() => { var t = Ui.Get<TreeView>(form, "treeView1"); t.SelectedNode = t.Nodes.Cast<TreeNode>().Single(n => n.Text == lognow.ToString()); });
                RunSharedJob(form, "MoveDatapoint_Background");
                // Running the copy twice must still leave one user line, one datapoint line and
                // four files in the datapoint's folder.
                RunSharedJob(form, "MoveDatapoint_Background");
                Assert.Single(Lines(Path.Combine(Shared, "userlist.txt")), l => l == user);
                Assert.Equal(new[] { Stamp(lognow) }, Lines(datapoints));
                Assert.Equal(4, Directory.GetFiles(Path.Combine(Shared, user, Stamp(lognow))).Length);

                // "Delete datapoint on shared" on the datapoint's node in the shared tree.
                Ui.Run(() =>
                {
                    var t = Ui.Get<TreeView>(form, "treeView2");
                    t.SelectedNode = t.Nodes.Cast<TreeNode>().Single(n => n.Text == user).Nodes.Cast<TreeNode>().Single(n => n.Text == lognow.ToString());
                });
                RunSharedJob(form, "DeleteDatapoint_Background");
                Assert.Empty(Lines(datapoints));
                Assert.False(Directory.Exists(Path.Combine(Shared, user, Stamp(lognow))));

                // "Copy log to shared data" (button15) lists it again, once.
                RunSharedJob(form, "SynchroniseSharedWithLog_Background");
                // Synchronising twice lists the datapoint again, but only once.
                RunSharedJob(form, "SynchroniseSharedWithLog_Background");
                Assert.Equal(new[] { Stamp(lognow) }, Lines(datapoints));

                // "Clear shared data" (button14) removes this station only; the tree follows.
                var others = Lines(Path.Combine(Shared, "userlist.txt")).Where(l => l != user).ToList();
                RunSharedJob(form, "DeleteSharedData_Background");
                Assert.False(Directory.Exists(Path.Combine(Shared, user)));
                Assert.Equal(others, Lines(Path.Combine(Shared, "userlist.txt")).ToList());
                Assert.DoesNotContain(user, Ui.Run(() => Ui.Get<TreeView>(form, "treeView2").Nodes.Cast<TreeNode>().Select(n => n.Text).ToList()));
            }
            finally { Ui.Close(form); }
        }

        [Fact]
        public void SharedActionConfirmedWhileTheWorkerIsBusyIsNotRunLater()
        {
            string user = NewStation();
            var form = StartAs(user);
            try
            {
                DateTime lognow = LogTick(form);
                Ui.Run(() => { var t = Ui.Get<TreeView>(form, "treeView1"); t.SelectedNode = t.Nodes.Cast<TreeNode>().Single(n => n.Text == lognow.ToString()); });
                RunSharedJob(form, "MoveDatapoint_Background");
                Assert.True(Directory.Exists(Path.Combine(Shared, user)));

                // "Clear shared data" confirmed while backgroundworker2 is busy.
                var bw = Ui.Get<BackgroundWorker>(form, "backgroundworker2");
                var release = new System.Threading.ManualResetEvent(false);
                DoWorkEventHandler busy = null;
                busy = (s, e) => { bw.DoWork -= busy; release.WaitOne(); };
                Ui.Run(() => { bw.DoWork += busy; bw.RunWorkerAsync(); });
                var click = SettingsTests.ClickAsync(form, "button14_Click");
                SettingsTests.Answer("OK");
                // The click must return while the worker is still busy, and only then is the
                // worker released.
                Assert.True(SettingsTests.Done(click));
                release.Set();
                Assert.True(Idle(form, "backgroundworker2") && Idle(form, "backgroundworker4"));

                // The worker's next run leaves the shared data as it was.
                Ui.Run(() => bw.RunWorkerAsync());
                Assert.True(Idle(form, "backgroundworker2") && Idle(form, "backgroundworker4"));
                Assert.Equal(new[] { Stamp(lognow) }, Lines(Path.Combine(Shared, user, "datapointlist.txt")));
                RunSharedJob(form, "DeleteSharedData_Background");
            }
            finally { Ui.Close(form); }
        }
    }
}
