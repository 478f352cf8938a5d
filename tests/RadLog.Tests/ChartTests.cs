/*
 * Drives the RadLog form through its private handlers to check what chart1 shows for a run of
 * readings, the graph image a log tick saves, and the views reopened from the log tree. The
 * helpers build on one another. AddReadings feeds readings through AddToChart. LogDatapoint adds
 * three readings, runs a log tick and finds the new node by the text of lognow. Open selects one
 * of that node's children and waits for the view to appear in the log panel. Each test starts a
 * form with Ui.Start and closes it in finally, and control access is marshalled through Ui.Run.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;

namespace RadLog.Tests
{
    public class ChartTests
    {
        // Three readings a minute apart through AddToChart, as timer30s_Tick adds them.
        internal static void AddReadings(RadLogProfessional.RadLog form, params float[] cpm)
        {
            // The first reading is placed cpm.Length minutes back, so the newest lands a minute
            // before now; three readings fall at now−3, now−2 and now−1 minutes.
            DateTime start = DateTime.UtcNow.AddMinutes(-cpm.Length);
            for (int i = 0; i < cpm.Length; i++)
                Ui.Call(form, "AddToChart", start.AddMinutes(i), cpm[i]);
        }

        // Selects the node as a click on it does, calls the tree's click handler (or, given a unit,
        // picks it in the log's unit box, which calls it) and waits for the view the background
        // worker puts in the log panel.
        internal static Control Open(RadLogProfessional.RadLog form, TreeNode node, string unit = null)
        {
            // Waits, with a limit of 30, for backgroundworker2 to go idle, so a view still loading
            // from an earlier Open cannot take the panel after this one asks.
            Ui.WaitFor(() => !Ui.Get<System.ComponentModel.BackgroundWorker>(form, "backgroundworker2").IsBusy, 30);
            // Panel2 is fetched once; the wait below polls its Controls collection.
            var panel = Ui.Run(() => Ui.Get<SplitContainer>(form, "splitContainer1").Panel2);
            Ui.Run(() => { Ui.Get<TreeView>(form, "treeView1").SelectedNode = node; });
            // Only one path runs, because setting the unit box already reaches the click handler;
            // calling both would load the view twice.
            if (unit != null) Ui.Run(() => { Ui.Get<ComboBox>(form, "comboBox3").SelectedItem = unit; });
            else Ui.Call(form, "treeView1_MouseClick", Ui.Get<TreeView>(form, "treeView1"), null);
            // A panel holding just a Label is not taken as the view: the wait ends only when
            // exactly one non-Label control is there, with a limit of 15.
            Ui.WaitFor(() => panel.Controls.Count == 1 && !(panel.Controls[0] is Label), 15);
            // Reads the panel again on the UI thread and gives null if it no longer holds exactly
            // one control.
            return Ui.Run(() => panel.Controls.Count == 1 ? panel.Controls[0] : null);
        }

        // Readings 10, 20, 30 CPM on chart1 (the default units, CPM), then a log tick; gives the
        // datapoint's node in the log tree.
        internal static TreeNode LogDatapoint(RadLogProfessional.RadLog form)
        {
            AddReadings(form, 10f, 20f, 30f);
            // A log tick with a null sender writes a datapoint, and lognow holds its time; that
            // time's default ToString text is the node's text.
            Ui.Call(form, "timerLog_Tick", null, EventArgs.Empty);
            return Node(form, Ui.Get<DateTime>(form, "lognow").ToString());
        }

        /// <summary>
        /// Matches only top-level nodes, by exact text; First throws when none matches, which fails
        /// the calling test.
        /// </summary>
        internal static TreeNode Node(RadLogProfessional.RadLog form, string text) =>
            Ui.Run(() => Ui.Get<TreeView>(form, "treeView1").Nodes.Cast<TreeNode>().First(n => n.Text == text));

        /// <summary>
        /// The three check boxes turn on the strip lines and the title, and textBox12 is the title
        /// template. With readings 10, 20 and 30 its tags fill in as unit CPM, mean 20, max 30, min
        /// 10 and last 30.
        /// </summary>
        [Fact]
        public void ReadingsGiveStripLinesAndTitleTagsAndLogTickSavesThatGraph()
        {
            var form = Ui.Start();
            try
            {
                Ui.Run(() =>
                {
                    Ui.Get<CheckBox>(form, "checkBox12").Checked = true;
                    Ui.Get<CheckBox>(form, "checkBox7").Checked = true;
                    Ui.Get<CheckBox>(form, "checkBox14").Checked = true;
                    Ui.Get<TextBox>(form, "textBox12").Text = "<unit> mean <mean> max <max> min <min> last <cpm>";
                });
                AddReadings(form, 10f, 20f, 30f);
                var chart = Ui.Get<Chart>(form, "chart1");
                Ui.Run(() =>
                {
                    var strips = chart.ChartAreas[0].AxisY.StripLines;
                    // The first three strip lines must come in the order mean, max, min, each
                    // placed at its value through IntervalOffset.
                    Assert.Equal(new[] { 20.0, 30.0, 10.0 }, strips.Take(3).Select(s => s.IntervalOffset));
                    Assert.Equal(new[] { "Mean 20", "Max 30", "Min 10" }, strips.Take(3).Select(s => s.Text));
                    Assert.True(chart.Titles[0].Visible);
                    Assert.Equal("CPM mean 20 max 30 min 10 last 30", chart.Titles[0].Text);
                });

                // The log tick writes maingraph.png into the log path, sized by numericUpDown10
                // (width) and numericUpDown11 (height).
                string png = Path.Combine(Ui.LogPath, "maingraph.png");
                Ui.Call(form, "timerLog_Tick", null, EventArgs.Empty);
                Assert.True(File.Exists(png));
                using (var image = new Bitmap(png))
                {
                    var size = Ui.Run(() => new Size((int)Ui.Get<NumericUpDown>(form, "numericUpDown10").Value, (int)Ui.Get<NumericUpDown>(form, "numericUpDown11").Value));
                    Assert.Equal(size, image.Size);
                    // The CPM line climbs from 10 to 30 across many rows; the legend's swatch has a few.
                    int rows = Enumerable.Range(0, image.Height).Count(y => Enumerable.Range(0, image.Width).Any(x => image.GetPixel(x, y).ToArgb() == Color.Red.ToArgb()));
                    // More than 100 rows holding pure red separates the plotted line from the
                    // legend swatch alone.
                    Assert.True(rows > 100, rows + " rows with pixels in the CPM series colour");
                }
            }
            finally { Ui.Close(form); }
        }

        [Fact]
        public void LogDatapointOpensAgainInTheLogTreeViews()
        {
            var form = Ui.Start();
            try
            {
                var datapoint = LogDatapoint(form);

                // Child 0 of a datapoint is its graph, which must carry the three readings and the
                // mean strip line in first place.
                var graph = (Chart)Open(form, Ui.Run(() => datapoint.Nodes[0]));
                Ui.Run(() =>
                {
                    Assert.Equal(new[] { 10.0, 20.0, 30.0 }, graph.Series["CPM"].Points.Select(p => p.YValues[0]));
                    Assert.Equal("Mean 20", graph.ChartAreas[0].AxisY.StripLines[0].Text);
                });
                // Child 2 is the distribution, whose counts must add up to the three readings
                // logged.
                var distribution = (Chart)Open(form, Ui.Run(() => datapoint.Nodes[2]));
                Ui.Run(() =>
                {
                    Assert.Equal(3.0, distribution.Series["CPM"].Points.Sum(p => p.YValues[0]));
                });
                // The long-term trend gains one mean point per datapoint: (10 + 20 + 30) / 3 = 20.
                var trend = (Chart)Open(form, Node(form, "Long term trend view"));
                Ui.Run(() =>
                {
                    Assert.Equal(new[] { 20.0 }, trend.Series["CPM mean"].Points.Select(p => p.YValues[0]));
                });

                // After a restart the datapoint's node comes from its folder (UpdateLogView).
                string text = Ui.Run(() => datapoint.Text);
                Ui.Close(form);
                // keepFiles keeps the log folder, so the new form rebuilds the node, which is
                // found again by its old text.
                form = Ui.Start(keepFiles: true);
                graph = (Chart)Open(form, Ui.Run(() => Node(form, text).Nodes[0]));
                // Three points show the datapoint's graph data was read back from its folder.
                Assert.Equal(3, Ui.Run(() => graph.Series["CPM"].Points.Count));
            }
            finally { Ui.Close(form); }
        }

        [Fact]
        public void MovingAverageTakesTheSamplesBeforeTheNewestReading()
        {
            var form = Ui.Start();
            try
            {
                // numericUpDown12 = 2 sets how many earlier samples join the newest one in the
                // average.
                Ui.Run(() => Ui.Get<NumericUpDown>(form, "numericUpDown12").Value = 2);
                // The oldest 24 falls outside the window, so the last average covers 24, 150 and
                // 60 only.
                AddReadings(form, 24f, 60f, 150f, 24f);
                // (24 + 150 + 60) / 3: the newest reading and the two before it.
                Assert.Equal(78.0, Ui.Run(() => Ui.Get<Chart>(form, "chart1").Series["CPM average"].Points.Last().YValues[0]), 3);
            }
            finally { Ui.Close(form); }
        }

        [Fact]
        public void NewDatapointsViewsHaveTheirMenus()
        {
            var form = Ui.Start();
            try
            {
                var datapoint = LogDatapoint(form);
                // Children in order are graph, the node holding contextMenuStrip8, distribution
                // and notes; a child with no menu gives null through ?. and fails the match.
                Assert.Equal(new[] { "contextMenuStrip2", "contextMenuStrip8", "contextMenuStrip7", "contextMenuStrip17" },
                    Ui.Run(() => datapoint.Nodes.Cast<TreeNode>().Select(n => n.ContextMenuStrip?.Name).ToArray()));
            }
            finally { Ui.Close(form); }
        }

        [Fact]
        public void LoggedDatapointDeletesWithItsFolderAndNode()
        {
            var form = Ui.Start();
            try
            {
                var datapoint = LogDatapoint(form);
                // The datapoint's folder is named "RadLog " plus lognow as yyyyMMdd HHmmss, the
                // same pattern used below.
                string folder = Path.Combine(Ui.LogPath, "RadLog " + Ui.Get<DateTime>(form, "lognow").ToString("yyyyMMdd HHmmss"));
                Assert.True(File.Exists(Path.Combine(folder, "notes.txt")));
                Ui.Run(() => { Ui.Get<TreeView>(form, "treeView1").SelectedNode = datapoint; });
                // The delete handler asks for confirmation in a modal dialog, so it runs through
                // ClickAsync while Answer presses OK.
                var click = SettingsTests.ClickAsync(form, "deleteLogNodeToolStripMenuItem_Click");
                SettingsTests.Answer("OK");
                Assert.True(SettingsTests.Done(click));
                Assert.False(Directory.Exists(folder));
                // A TreeNode's TreeView is null once it is removed from its tree.
                Assert.Null(Ui.Run(() => datapoint.TreeView));
            }
            finally { Ui.Close(form); }
        }

        [Fact]
        public void NotesAndCoincidenceLogExportFromTheLogView()
        {
            var form = Ui.Start();
            try
            {
                // tabPage3 is selected before the datapoint is logged, so the handlers below act
                // with that tab on show.
                Ui.Run(() => { Ui.Get<TabControl>(form, "tabControl1").SelectedTab = Ui.Get<TabPage>(form, "tabPage3"); });
                var datapoint = LogDatapoint(form);
                // Child 3 is the notes view, a RichTextBox whose text the notes export must write
                // out.
                var notes = (RichTextBox)Open(form, Ui.Run(() => datapoint.Nodes[3]));
                Ui.Run(() => { notes.Text = "seen a spike at noon"; });
                Assert.Contains("seen a spike at noon", SettingsTests.Export(form, "exportNotesAsToolStripMenuItem_Click"));

                // coincidences.txt in the log path is what the Coincidences view loads, so a line
                // appended here must reach its export.
                File.AppendAllText(Path.Combine(Ui.LogPath, "coincidences.txt"), "a coincidence within 1ms\n");
                Open(form, Node(form, "Coincidences"));
                Assert.Contains("a coincidence within 1ms", SettingsTests.Export(form, "exportCoincidenceLogToolStripMenuItem1_Click"));
            }
            finally { Ui.Close(form); }
        }

        [Fact]
        public void ReadingsShownInLocalTimeStayForTheWholeWindow()
        {
            var form = Ui.Start();
            // In POSIX notation Etc/GMT+5 is five hours behind UTC. ClearCachedData makes
            // TimeZoneInfo.Local read TZ again rather than the zone cached at start.
            Environment.SetEnvironmentVariable("TZ", "Etc/GMT+5");
            TimeZoneInfo.ClearCachedData();
            try
            {
                Ui.Run(() =>
                {
                    Ui.Get<CheckBox>(form, "checkBox19").Checked = false;            // local time axis
                    // A log interval of 1 h 0 min, the pair that sets timerLog in SettingsTests;
                    // all six readings, from the last six minutes, must stay plotted in local
                    // time.
                    Ui.Get<NumericUpDown>(form, "numericUpDown5").Value = 1;
                    Ui.Get<NumericUpDown>(form, "numericUpDown6").Value = 0;
                });
                AddReadings(form, 10f, 11f, 12f, 13f, 14f, 15f);
                Assert.Equal(6, Ui.Run(() => Ui.Get<Chart>(form, "chart1").Series["CPM"].Points.Count));
            }
            finally
            {
                // TZ is cleared and the cache dropped again, so later tests run in the usual zone.
                Environment.SetEnvironmentVariable("TZ", null);
                TimeZoneInfo.ClearCachedData();
                Ui.Close(form);
            }
        }

        [Fact]
        public void DataExportsOfViewsWithoutAChartCancelQuietly()
        {
            var form = Ui.Start();
            try
            {
                // The log view shows a datapoint's notes; the shared view shows no chart.
                Ui.Run(() => { Ui.Get<TabControl>(form, "tabControl1").SelectedTab = Ui.Get<TabPage>(form, "tabPage3"); });
                var datapoint = LogDatapoint(form);
                Assert.IsType<RichTextBox>(Open(form, Ui.Run(() => datapoint.Nodes[3])));
                // With no chart on show, each data export must still open a dialog that Cancel
                // closes, with the click returning within Done's limit.
                foreach (string handler in new[] { "exportDataToolStripMenuItem_Click", "exportCPMDataToolStripMenuItem1_Click", "exportMovingAverageDataToolStripMenuItem2_Click" })
                {
                    var click = SettingsTests.ClickAsync(form, handler);
                    SettingsTests.Answer("Cancel");
                    Assert.True(SettingsTests.Done(click), handler);
                }
            }
            finally { Ui.Close(form); }
        }

        [Fact]
        public void DatapointViewFollowsTheLogUnitBox()
        {
            var form = Ui.Start();
            try
            {
                var datapoint = LogDatapoint(form);
                // Passing a unit picks it in comboBox3, and the reloaded graph switches series,
                // axis title and strip-line text to that unit.
                var graph = (Chart)Open(form, Ui.Run(() => datapoint.Nodes[0]), "µSv/hr");
                Ui.Run(() =>
                {
                    Assert.True(graph.Series["µSv/hr"].Enabled);
                    Assert.False(graph.Series["CPM"].Enabled);
                    Assert.Equal("microSieverts per hour (µSv/hr)", graph.ChartAreas[0].AxisY.Title);
                    Assert.Equal("Mean 0.114", graph.ChartAreas[0].AxisY.StripLines[0].Text);
                });
            }
            finally { Ui.Close(form); }
        }

        [Fact]
        public void DistributionAndCoincidenceViewsCarryTheirOwnMenus()
        {
            var form = Ui.Start();
            try
            {
                var datapoint = LogDatapoint(form);
                // Without a saved distribution plot the view builds one from the datapoint's graph.
                File.Delete(Path.Combine(Ui.LogPath, "RadLog " + Ui.Get<DateTime>(form, "lognow").ToString("yyyyMMdd HHmmss"), "distributionplotdata.xml"));
                var distribution = (Chart)Open(form, Ui.Run(() => datapoint.Nodes[2]));
                // Both views must carry the form's own menu instances, checked by reference.
                Assert.Same(Ui.Get<ContextMenuStrip>(form, "contextMenuStrip7"), Ui.Run(() => distribution.ContextMenuStrip));
                var coincidences = Open(form, Node(form, "Coincidences"));
                Assert.Same(Ui.Get<ContextMenuStrip>(form, "contextMenuStrip15"), Ui.Run(() => coincidences.ContextMenuStrip));
            }
            finally { Ui.Close(form); }
        }
    }
}
