/*
 * Shows, in Panel2 of splitContainer1, the view that matches the node selected in treeView1, and
 * does this work on a background worker thread. The selected node is read through
 * treeView1.Invoke, and its text picks a branch. Fixed names load text files or saved charts from
 * the folder in path. The long term trend entries build a chart through Do_LongTermTrendChart.
 * Per-run entries turn their own or their parent's text into a date and read from the matching
 * "RadLog" subfolder. Each branch builds its control first and then uses splitContainer1.Invoke to
 * clear Panel2 and add it; most branches pass failures to SendMessage as text.
 */
using System;
using System.IO;
using System.Drawing;
using System.Net.Sockets;
using System.ComponentModel;
using System.Windows.Forms;
using System.Media;
using System.Drawing.Drawing2D;
using System.Windows.Forms.DataVisualization.Charting;
using NAudio.Wave;
using Renci.SshNet;

namespace RadLogProfessional
{
    public partial class RadLog : Form
    {
        #region Functions

        #region Display...

        /// <summary>
        /// Runs as a DoWork handler of backgroundworker2, so every touch of treeView1, comboBox3
        /// and Panel2's control list goes through Invoke onto the UI thread. Node text is compared
        /// with exact, case-sensitive strings. A node that matches none of the named views falls
        /// through to the last branch, which treats the node as a log run whose text is a date.
        /// </summary>
        private void LogTreeDisplay_Background(object sender, DoWorkEventArgs e)
        {
            // The handler removes itself from DoWork before doing any work, so a later run of
            // backgroundworker2 calls it only if it has been added back. Because the removal comes
            // first, it still happens when a later step throws.
            backgroundworker2.DoWork -= new DoWorkEventHandler(LogTreeDisplay_Background);

            //
            // Get the selected item
            //
            TreeNode selectednode = new TreeNode();
            // Invoke blocks until the delegate has run on the UI thread, so selectednode holds the
            // real selection before the comparisons below. The TreeNode created above is only a
            // placeholder that this assignment replaces.
            treeView1.Invoke((MethodInvoker)delegate
            {
                selectednode = treeView1.SelectedNode;
            });

            // Fixed view names are checked first; the per-run views further down depend on the
            // parent node's text instead. This branch has no try block, so a missing or unreadable
            // ftpchart.png escapes DoWork. BackgroundWorker then catches it and reports it as the
            // Error of its completed event, not through SendMessage.
            if (selectednode.Text == "Last FTP image")
            {
                //
                // Display the last FTP image
                //
                PictureBox thegraph = new PictureBox();

                // Read through a stream: Mono's Image.FromFile does not map the backslash path.
                thegraph.Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(path + "\\ftpchart.png")));
                // Dock Fill stretches the picture box over Panel2 once it is added, so the
                // Location and Size given here are only starting values.
                thegraph.Location = new System.Drawing.Point(0, 0);
                thegraph.Size = this.splitContainer1.Panel2.Size;
                thegraph.SizeMode = PictureBoxSizeMode.AutoSize;
                thegraph.Dock = DockStyle.Fill;

                // Clearing and adding are two separate Invoke calls, so Panel2 is briefly empty
                // between them. Clear comes first so that the panel ends up holding only the new
                // view.
                splitContainer1.Invoke((MethodInvoker)delegate { splitContainer1.Panel2.Controls.Clear(); });

                splitContainer1.Invoke((MethodInvoker)delegate
                {
                    splitContainer1.Panel2.Controls.Add(thegraph);
                });

            }
            else if (selectednode.Text == "Current graph")
            {
                //
                // Try to load in the graph and present it on the screen.
                //
                try
                {
                    Chart thegraph_copy = new Chart();
                    // Serializer.Load rebuilds the chart, with its series and areas, from the
                    // saved XML in the Current graph folder. A missing or malformed file throws
                    // and lands in the catch below.
                    thegraph_copy.Serializer.Load(path + "\\Current graph\\graphdata.xml");
                    thegraph_copy.Size = this.splitContainer1.Panel2.Size;
                    // contextMenuStrip2 is shared with the per-run radiation graph at the end of
                    // the method.
                    thegraph_copy.ContextMenuStrip = contextMenuStrip2;
                    thegraph_copy.Dock = System.Windows.Forms.DockStyle.Fill;

                    splitContainer1.Invoke((MethodInvoker)delegate { splitContainer1.Panel2.Controls.Clear(); });

                    splitContainer1.Invoke((MethodInvoker)delegate
                   {
                       splitContainer1.Panel2.Controls.Add(thegraph_copy);
                   });
                }
                catch (Exception p)
                {
                    // Only the exception message is passed on. The panel keeps the view it showed
                    // before, because in this branch and the ones below Clear runs only after
                    // loading has succeeded.
                    SendMessage("Error loading log current graph: " + p.Message);
                }
            }
            else if (selectednode.Text == "Alerts and warnings")
            {
                // The text views below all follow one pattern: build a RichTextBox, fill it from a
                // file, then swap it into Panel2. They differ in read-only state, context menu and
                // event handlers.
                try
                {
                    // Present the text in the file named "alertsandwarnings" in the Logs folder in a textbox.
                    RichTextBox thetextbox = new RichTextBox();

                    thetextbox.Location = new System.Drawing.Point(0, 0);
                    thetextbox.Size = this.splitContainer1.Panel2.Size;
                    // ReadOnly stops the alerts text from being edited in place; contextMenuStrip3
                    // is shared with the station synopsis view.
                    thetextbox.ReadOnly = true;
                    thetextbox.BackColor = System.Drawing.Color.White;
                    thetextbox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedBoth;
                    thetextbox.Dock = System.Windows.Forms.DockStyle.Fill;
                    thetextbox.ContextMenuStrip = contextMenuStrip3;
                    // WordWrap off together with a fixed-width font keeps columns in the log text
                    // lined up. ForcedBoth keeps both scroll bars visible even when the text fits.
                    thetextbox.WordWrap = false;
                    thetextbox.Font = new Font("Courier New", 10);

                    // ReadAllText loads the whole file in one call, and the ToString after it
                    // returns the same string. A missing file throws FileNotFoundException, which
                    // the catch reports.
                    thetextbox.Text = File.ReadAllText(path + "\\alertsandwarnings.txt").ToString();

                    this.splitContainer1.Invoke((MethodInvoker)delegate { splitContainer1.Panel2.Controls.Clear(); });

                    splitContainer1.Invoke((MethodInvoker)delegate
                    {
                        splitContainer1.Panel2.Controls.Add(thetextbox);
                    });
                }
                catch (Exception p)
                {
                    SendMessage("Error loading log alerts and warnings: " + p.Message);
                }
            }
            else if (selectednode.Text == "Station synopsis")
            {
                //
                // Present the text in the file named "stationsynopsis" in the Logs folder in a textbox.
                //
                try
                {
                    RichTextBox thetextbox = new RichTextBox();

                    thetextbox.Location = new System.Drawing.Point(0, 0);
                    thetextbox.Size = this.splitContainer1.Panel2.Size;
                    // Unlike the other fixed text views, this box is editable, so the synopsis can
                    // be changed in place.
                    thetextbox.ReadOnly = false;
                    thetextbox.BackColor = System.Drawing.Color.White;
                    thetextbox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedBoth;
                    thetextbox.Dock = System.Windows.Forms.DockStyle.Fill;
                    thetextbox.ContextMenuStrip = contextMenuStrip3;
                    thetextbox.WordWrap = false;
                    thetextbox.Font = new Font("Courier New", 10);

                    thetextbox.Text = File.ReadAllText(path + "\\stationsynopsis.txt").ToString();
                    // The handler is attached only after Text is set, so filling the box from the
                    // file does not raise rtb_stationsynopsis_TextChanged; only later edits do.
                    thetextbox.TextChanged += new System.EventHandler(rtb_stationsynopsis_TextChanged);

                    this.splitContainer1.Invoke((MethodInvoker)delegate { splitContainer1.Panel2.Controls.Clear(); });

                    splitContainer1.Invoke((MethodInvoker)delegate
                    {
                        splitContainer1.Panel2.Controls.Add(thetextbox);
                    });
                }
                catch (Exception p)
                {
                    SendMessage("Error loading the station synopsis: " + p.Message);
                }
            }
            else if (selectednode.Text == "Coincidences")
            {
                //
                // Present the text in the file named "coincidences" in the Logs folder in a textbox.
                //
                try
                {
                    // Coincidences are shown read-only, like the alerts view, but with their own
                    // menu.
                    RichTextBox thetextbox = new RichTextBox();

                    thetextbox.Location = new System.Drawing.Point(0, 0);
                    thetextbox.Size = this.splitContainer1.Panel2.Size;
                    thetextbox.ReadOnly = true;
                    thetextbox.BackColor = System.Drawing.Color.White;
                    thetextbox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedBoth;
                    thetextbox.Dock = System.Windows.Forms.DockStyle.Fill;
                    // contextMenuStrip15 is used only by this view within the method.
                    thetextbox.ContextMenuStrip = contextMenuStrip15;
                    thetextbox.WordWrap = false;
                    thetextbox.Font = new Font("Courier New", 10);

                    thetextbox.Text = File.ReadAllText(path + "\\coincidences.txt").ToString();

                    this.splitContainer1.Invoke((MethodInvoker)delegate { splitContainer1.Panel2.Controls.Clear(); });

                    splitContainer1.Invoke((MethodInvoker)delegate
                    {
                        splitContainer1.Panel2.Controls.Add(thetextbox);
                    });
                }
                catch (Exception p)
                {
                    SendMessage("Error loading coincidence log: " + p.Message);
                }
            }
            else if (selectednode.Text == "Message log")
            {
                //
                // Present the text in the file named "messagelog" in the Logs folder in a textbox.
                //
                try
                {
                    // The message log is read-only and gets contextMenuStrip9, which no other view
                    // here uses.
                    RichTextBox thetextbox = new RichTextBox();

                    thetextbox.Location = new System.Drawing.Point(0, 0);
                    thetextbox.Size = this.splitContainer1.Panel2.Size;
                    thetextbox.ReadOnly = true;
                    thetextbox.BackColor = System.Drawing.Color.White;
                    thetextbox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedBoth;
                    thetextbox.Dock = System.Windows.Forms.DockStyle.Fill;
                    thetextbox.WordWrap = false;
                    thetextbox.ContextMenuStrip = contextMenuStrip9;
                    thetextbox.Font = new Font("Courier New", 10);

                    thetextbox.Text = File.ReadAllText(path + "\\messagelog.txt").ToString();

                    this.splitContainer1.Invoke((MethodInvoker)delegate { splitContainer1.Panel2.Controls.Clear(); });

                    splitContainer1.Invoke((MethodInvoker)delegate
                    {
                        splitContainer1.Panel2.Controls.Add(thetextbox);
                    });
                }
                catch (Exception p)
                {
                    SendMessage("Error loading message log: " + p.Message);
                }
            }
            else if (selectednode.Text == "Long term trend view")
            {
                //
                // Display the long term trend data
                //
                try
                {
                    // Do_LongTermTrendChart fills the chart it is handed. This view shows the
                    // chart's whole range, while the child nodes below make the same call and then
                    // narrow the X axis.
                    Chart thegraphfinal = new Chart();

                    Do_LongTermTrendChart(thegraphfinal);

                    thegraphfinal.Dock = DockStyle.Fill;
                    thegraphfinal.ContextMenuStrip = contextMenuStrip6;
                    splitContainer1.Invoke((MethodInvoker)delegate { splitContainer1.Panel2.Controls.Clear(); });

                    splitContainer1.Invoke((MethodInvoker)delegate
                    {
                        splitContainer1.Panel2.Controls.Add(thegraphfinal);
                    });
                }
                catch (Exception p)
                {
                    SendMessage("Error loading long term trend data: " + p.Message);
                }
            }
            #region Remaining views
            else
            {
                #region Long term trend view 1 month
                // Here & binds tighter than &&, so the test is (text match & parent not null) &&
                // parent text match. Both sides of & are evaluated, but neither reads Parent.Text,
                // and && still stops before Parent.Text when Parent is null. Requiring this parent
                // keeps a same-named node elsewhere in the tree from matching.
                if (selectednode.Text == "Last month" & selectednode.Parent != null && selectednode.Parent.Text == "Long term trend view")
                {
                    try
                    {
                        // A fresh chart is built for each selection, so narrowing the axis here
                        // never changes the full long term trend view.
                        Chart thegraphfinal = new Chart();

                        Do_LongTermTrendChart(thegraphfinal);

                        // The X value of the last point in the CPM mean series, stored as an OLE
                        // Automation date, becomes the right edge of the axis. This is the last
                        // point in series order, not the largest X. An empty series makes Count -
                        // 1 equal -1, so the index throws and the catch reports it.
                        DateTime lastdate = DateTime.FromOADate(thegraphfinal.Series["CPM mean"].Points[thegraphfinal.Series["CPM mean"].Points.Count - 1].XValue);
                        thegraphfinal.ChartAreas[0].AxisX.Maximum = lastdate.ToOADate();
                        // 30.42 days is about a twelfth of 365 (365 / 12 = 30.4167). With the
                        // maximum fixed at the last point, the axis shows only the final month,
                        // while points before the minimum stay in the series.
                        DateTime firstdate = lastdate.Subtract(TimeSpan.FromDays(30.42));
                        thegraphfinal.ChartAreas[0].AxisX.Minimum = firstdate.ToOADate();

                        thegraphfinal.Dock = System.Windows.Forms.DockStyle.Fill;
                        thegraphfinal.ContextMenuStrip = contextMenuStrip6;
                        splitContainer1.Invoke((MethodInvoker)delegate { splitContainer1.Panel2.Controls.Clear(); });

                        splitContainer1.Invoke((MethodInvoker)delegate
                        {
                            splitContainer1.Panel2.Controls.Add(thegraphfinal);
                        });
                    }
                    catch (Exception p)
                    {
                        SendMessage("Error loading long term trend data, 1 month: " + p.Message);
                    }
                }
                #endregion 1 month
                #region Long term trend view 3 months
                else if (selectednode.Text == "Last 3 months" & selectednode.Parent != null && selectednode.Parent.Text == "Long term trend view")
                {
                    try
                    {
                        // Same steps as the one month view; only the length of the window differs.
                        Chart thegraphfinal = new Chart();

                        Do_LongTermTrendChart(thegraphfinal);

                        DateTime lastdate = DateTime.FromOADate(thegraphfinal.Series["CPM mean"].Points[thegraphfinal.Series["CPM mean"].Points.Count - 1].XValue);
                        thegraphfinal.ChartAreas[0].AxisX.Maximum = lastdate.ToOADate();
                        // 91.25 is exactly 365 / 4, so the window covers a quarter of a 365-day
                        // year back from the last point.
                        DateTime firstdate = lastdate.Subtract(TimeSpan.FromDays(91.25));
                        thegraphfinal.ChartAreas[0].AxisX.Minimum = firstdate.ToOADate();

                        thegraphfinal.Dock = System.Windows.Forms.DockStyle.Fill;
                        thegraphfinal.ContextMenuStrip = contextMenuStrip6;
                        splitContainer1.Invoke((MethodInvoker)delegate { splitContainer1.Panel2.Controls.Clear(); });

                        splitContainer1.Invoke((MethodInvoker)delegate
                        {
                            splitContainer1.Panel2.Controls.Add(thegraphfinal);
                        });
                    }
                    catch (Exception p)
                    {
                        SendMessage("Error loading long term trend data, 3 month: " + p.Message);
                    }
                }
                #endregion 3 month
                #region Long term trend view 6 month
                else if (selectednode.Text == "Last 6 months" & selectednode.Parent != null && selectednode.Parent.Text == "Long term trend view")
                {
                    try
                    {
                        // Same steps again, with a half-year window.
                        Chart thegraphfinal = new Chart();

                        Do_LongTermTrendChart(thegraphfinal);

                        DateTime lastdate = DateTime.FromOADate(thegraphfinal.Series["CPM mean"].Points[thegraphfinal.Series["CPM mean"].Points.Count - 1].XValue);
                        thegraphfinal.ChartAreas[0].AxisX.Maximum = lastdate.ToOADate();
                        // 182.5 is 365 / 2, half of a 365-day year.
                        DateTime firstdate = lastdate.Subtract(TimeSpan.FromDays(182.5));
                        thegraphfinal.ChartAreas[0].AxisX.Minimum = firstdate.ToOADate();

                        thegraphfinal.Dock = System.Windows.Forms.DockStyle.Fill;
                        thegraphfinal.ContextMenuStrip = contextMenuStrip6;
                        splitContainer1.Invoke((MethodInvoker)delegate { splitContainer1.Panel2.Controls.Clear(); });

                        splitContainer1.Invoke((MethodInvoker)delegate
                        {
                            splitContainer1.Panel2.Controls.Add(thegraphfinal);
                        });
                    }
                    catch (Exception p)
                    {
                        SendMessage("Error loading long term trend data, 6 month: " + p.Message);
                    }
                }
                #endregion 6 month
                #region Long term trend view 1 year
                else if (selectednode.Text == "Last year" & selectednode.Parent != null && selectednode.Parent.Text == "Long term trend view")
                {
                    try
                    {
                        // Same steps, with a one-year window.
                        Chart thegraphfinal = new Chart();

                        Do_LongTermTrendChart(thegraphfinal);

                        DateTime lastdate = DateTime.FromOADate(thegraphfinal.Series["CPM mean"].Points[thegraphfinal.Series["CPM mean"].Points.Count - 1].XValue);
                        thegraphfinal.ChartAreas[0].AxisX.Maximum = lastdate.ToOADate();
                        // A year is taken as 365 days here, so a leap day inside the window moves
                        // the left edge one day later in the calendar.
                        DateTime firstdate = lastdate.Subtract(TimeSpan.FromDays(365));
                        thegraphfinal.ChartAreas[0].AxisX.Minimum = firstdate.ToOADate();

                        thegraphfinal.Dock = System.Windows.Forms.DockStyle.Fill;
                        thegraphfinal.ContextMenuStrip = contextMenuStrip6;
                        splitContainer1.Invoke((MethodInvoker)delegate { splitContainer1.Panel2.Controls.Clear(); });

                        splitContainer1.Invoke((MethodInvoker)delegate
                        {
                            splitContainer1.Panel2.Controls.Add(thegraphfinal);
                        });
                    }
                    catch (Exception p)
                    {
                        SendMessage("Error loading long term trend data, 1 year: " + p.Message);
                    }
                }
                #endregion 1 year
                #region Long term trend view 2 year
                else if (selectednode.Text == "Last 2 years" & selectednode.Parent != null && selectednode.Parent.Text == "Long term trend view")
                {
                    try
                    {
                        // Same steps, with a two-year window.
                        Chart thegraphfinal = new Chart();

                        Do_LongTermTrendChart(thegraphfinal);

                        DateTime lastdate = DateTime.FromOADate(thegraphfinal.Series["CPM mean"].Points[thegraphfinal.Series["CPM mean"].Points.Count - 1].XValue);
                        thegraphfinal.ChartAreas[0].AxisX.Maximum = lastdate.ToOADate();
                        // 730 days is two 365-day years. As in the other ranges, only the axis
                        // limits change; the data are the same as in the full view.
                        DateTime firstdate = lastdate.Subtract(TimeSpan.FromDays(730));
                        thegraphfinal.ChartAreas[0].AxisX.Minimum = firstdate.ToOADate();

                        thegraphfinal.Dock = System.Windows.Forms.DockStyle.Fill;
                        thegraphfinal.ContextMenuStrip = contextMenuStrip6;
                        splitContainer1.Invoke((MethodInvoker)delegate { splitContainer1.Panel2.Controls.Clear(); });

                        splitContainer1.Invoke((MethodInvoker)delegate
                        {
                            splitContainer1.Panel2.Controls.Add(thegraphfinal);
                        });
                    }
                    catch (Exception p)
                    {
                        SendMessage("Error loading long term trend data, 2 year: " + p.Message);
                    }
                }
                #endregion 2 year
                else if (selectednode.Text == "Trend report summary")
                {
                    //
                    // Present the text in the file named "trendreportsummary" in the Logs folder in a textbox.
                    try
                    {
                        // The trend report summary sits at a fixed path in the folder, not in a
                        // run subfolder, so it needs no date from the tree.
                        RichTextBox thetextbox = new RichTextBox();

                        thetextbox.Location = new System.Drawing.Point(0, 0);
                        thetextbox.Size = this.splitContainer1.Panel2.Size;
                        thetextbox.ReadOnly = true;
                        thetextbox.BackColor = System.Drawing.Color.White;
                        thetextbox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedBoth;
                        thetextbox.Dock = System.Windows.Forms.DockStyle.Fill;
                        thetextbox.Font = new Font("Courier New", 10);

                        thetextbox.Text = File.ReadAllText(path + "\\trendreportsummary.txt").ToString();
                        thetextbox.WordWrap = false;
                        thetextbox.ContextMenuStrip = contextMenuStrip8;
                        // This replaces the ForcedBoth value set above, so the scroll bars appear
                        // only when the text overflows.
                        thetextbox.ScrollBars = RichTextBoxScrollBars.Both;
                        splitContainer1.Invoke((MethodInvoker)delegate { splitContainer1.Panel2.Controls.Clear(); });

                        splitContainer1.Invoke((MethodInvoker)delegate
                        {
                            splitContainer1.Panel2.Controls.Add(thetextbox);
                        });
                    }
                    catch (Exception p)
                    {
                        SendMessage("Error loading trend report summary: " + p.Message);
                    }

                }
                else if (selectednode.Text == "Distribution plot")
                {
                    //
                    // Load the distribution plot data
                    //
                    try
                    {
                        //
                        // Load the correct log graph into a chart object and then load that into the gui
                        //
                        DateTime thedate = DateTime.Parse(selectednode.Parent.Text);
                        // The parent node's text is parsed as a date in the current culture. Its
                        // parts are joined as a four-digit year, then two-digit month, day, hour,
                        // minute and second, with one space between date and time; for example,
                        // month 3 becomes 03 and hour 9 becomes 09. The result names the run
                        // folder "RadLog " + gettime. Text that does not parse, or a missing
                        // parent, throws and is caught below.
                        string gettime = thedate.Year.ToString("0000") +
                            thedate.Month.ToString("00") + thedate.Day.ToString("00") + " " +
                            thedate.Hour.ToString("00") +
                            thedate.Minute.ToString("00") +
                            thedate.Second.ToString("00");

                        // A saved distribution chart is reused when present; otherwise one is
                        // built from the run's graph data.
                        if (File.Exists(path + "\\RadLog " + gettime + "\\distributionplotdata.xml"))
                        {
                            // Loading replaces the chart's contents with the saved one, including
                            // its series names, which the unit switch below relies on.
                            Chart dosecpmdistribution = new Chart();
                            dosecpmdistribution.Serializer.Load(path + "\\RadLog " + gettime + "\\distributionplotdata.xml");

                            // Dock is set here, so no explicit size is needed for this chart.
                            dosecpmdistribution.Dock = System.Windows.Forms.DockStyle.Fill;

                            //
                            // Determine the unit to represent
                            //
                            string unit = "CPM";
                            splitContainer2.Invoke((MethodInvoker)delegate
                            {
                                // Invoke runs this on the UI thread and waits for it, so unit
                                // holds the combo box value before the switch. A null SelectedItem
                                // throws here and ends in the outer catch.
                                unit = this.comboBox3.SelectedItem.ToString();
                            });
                            // Each case leaves exactly one of the three unit series enabled. A
                            // unit with no case leaves each series as the saved file had it. A
                            // series name missing from the saved chart throws and is reported.
                            switch (unit)
                            {
                                case "CPM":
                                    dosecpmdistribution.Series["CPM"].Enabled = true;
                                    dosecpmdistribution.Series["µSv/hr"].Enabled = false;
                                    dosecpmdistribution.Series["mR/hr"].Enabled = false;
                                    break;

                                case "µSv/hr":
                                    dosecpmdistribution.Series["CPM"].Enabled = false;
                                    dosecpmdistribution.Series["µSv/hr"].Enabled = true;
                                    dosecpmdistribution.Series["mR/hr"].Enabled = false;
                                    break;

                                case "mR/hr":
                                    dosecpmdistribution.Series["CPM"].Enabled = false;
                                    dosecpmdistribution.Series["µSv/hr"].Enabled = false;
                                    dosecpmdistribution.Series["mR/hr"].Enabled = true;
                                    break;

                                default:
                                    break;
                            }

                            dosecpmdistribution.ContextMenuStrip = contextMenuStrip7;

                            splitContainer1.Invoke((MethodInvoker)delegate { splitContainer1.Panel2.Controls.Clear(); });

                            splitContainer1.Invoke((MethodInvoker)delegate
                            {
                                splitContainer1.Panel2.Controls.Add(dosecpmdistribution);
                            });
                        }
                        //
                        // If it doesn't exist, then make it and load it
                        //
                        else
                        {
                            Chart thegraph = new Chart();
                            thegraph.Serializer.Load(path + "\\RadLog " + gettime + "\\graphdata.xml");

                            // In this path no unit switch is applied, so the series shown are the
                            // ones CreateDistributionChart leaves enabled. A missing graphdata.xml
                            // throws from Load before the chart is built.
                            Chart dosecpmdistribution = CreateDistributionChart(thegraph);

                            dosecpmdistribution.Dock = System.Windows.Forms.DockStyle.Fill;
                            dosecpmdistribution.ContextMenuStrip = contextMenuStrip7;

                            splitContainer1.Invoke((MethodInvoker)delegate { splitContainer1.Panel2.Controls.Clear(); });

                            splitContainer1.Invoke((MethodInvoker)delegate
                            {
                                splitContainer1.Panel2.Controls.Add(dosecpmdistribution);
                            });
                        }
                    }
                    catch (Exception p)
                    {
                        SendMessage("Error loading distribution plot: " + p.Message);
                    }
                }
                else if (selectednode.Text == "Trend report")
                {
                    try
                    {
                        //
                        // Load the correct trend report file
                        //
                        DateTime thedate = DateTime.Parse(selectednode.Parent.Text);
                        // The run folder name is built the same way as for the distribution plot.
                        string gettime = thedate.Year.ToString("0000") +
                            thedate.Month.ToString("00") + thedate.Day.ToString("00") + " " +
                            thedate.Hour.ToString("00") +
                            thedate.Minute.ToString("00") +
                            thedate.Second.ToString("00");

                        // The trend report is read-only and, unlike the summary view, has no
                        // context menu.
                        RichTextBox thereportreport = new RichTextBox();

                        thereportreport.Location = new System.Drawing.Point(0, 0);
                        thereportreport.Size = this.splitContainer1.Panel2.Size;
                        thereportreport.ReadOnly = true;
                        thereportreport.BackColor = System.Drawing.Color.White;
                        thereportreport.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedBoth;
                        thereportreport.Dock = System.Windows.Forms.DockStyle.Fill;
                        thereportreport.WordWrap = false;
                        // Both replaces ForcedBoth from above, so the scroll bars show only when
                        // needed.
                        thereportreport.ScrollBars = RichTextBoxScrollBars.Both;
                        thereportreport.Font = new Font("Courier New", 10);

                        // The report is read from the run folder; a run without trendreport.txt
                        // throws and is reported as a trend report error.
                        thereportreport.Text = File.ReadAllText(path + "\\RadLog " + gettime + "\\trendreport.txt").ToString();

                        splitContainer1.Invoke((MethodInvoker)delegate { splitContainer1.Panel2.Controls.Clear(); });

                        splitContainer1.Invoke((MethodInvoker)delegate
                        {
                            splitContainer1.Panel2.Controls.Add(thereportreport);
                        });
                    }
                    catch (Exception p)
                    {
                        SendMessage("Error loading trend report: " + p.Message);
                    }
                }
                else if (selectednode.Text == "Notes")
                {
                    //
                    // Load the notes file
                    //
                    try
                    {
                        // The notes belong to the run named by the parent node, so the date comes
                        // from the parent's text.
                        DateTime thedate = DateTime.Parse(selectednode.Parent.Text);
                        string gettime = thedate.Year.ToString("0000") +
                            thedate.Month.ToString("00") + thedate.Day.ToString("00") + " " +
                            thedate.Hour.ToString("00") +
                            thedate.Minute.ToString("00") +
                            thedate.Second.ToString("00");

                        RichTextBox thenote = new RichTextBox();

                        thenote.Location = new System.Drawing.Point(0, 0);
                        thenote.Size = this.splitContainer1.Panel2.Size;
                        // Notes are editable, making this the one per-run view the user can
                        // change.
                        thenote.ReadOnly = false;
                        thenote.BackColor = System.Drawing.Color.White;
                        thenote.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedBoth;
                        thenote.Dock = System.Windows.Forms.DockStyle.Fill;
                        thenote.WordWrap = false;
                        thenote.ScrollBars = RichTextBoxScrollBars.Both;
                        thenote.Font = new Font("Courier New", 10);
                        // Here the handler is attached before the file text is assigned. Loading
                        // an existing notes file therefore raises TextChanged and calls
                        // rtb_notes_TextChanged once, whereas the station synopsis view attaches
                        // its handler after loading.
                        thenote.TextChanged += new System.EventHandler(this.rtb_notes_TextChanged);

                        // When notes.txt is missing, an empty one is created and the box starts
                        // blank, so the run folder holds a notes.txt after the first view.
                        if (File.Exists(path + "\\RadLog " + gettime + "\\notes.txt")) thenote.Text = File.ReadAllText(path + "\\RadLog " + gettime + "\\notes.txt").ToString();
                        else
                        {
                            // File.Create throws if the run folder does not exist, and the catch
                            // reports it as a notes error.
                            FileStream fstr = File.Create(path + "\\RadLog " + gettime + "\\notes.txt");
                            // Close releases the handle that File.Create returns, so the new file
                            // is not left open.
                            fstr.Close();
                        }

                        splitContainer1.Invoke((MethodInvoker)delegate { splitContainer1.Panel2.Controls.Clear(); });

                        splitContainer1.Invoke((MethodInvoker)delegate
                        {
                            splitContainer1.Panel2.Controls.Add(thenote);
                        });
                    }
                    catch (Exception p)
                    {
                        SendMessage("Error loading notes: " + p.Message);
                    }
                }
                else
                {
                    try
                    {
                        //
                        // Load up and view the radiation data.
                        //
                        DateTime thedate;
                        // A Radiation data node takes its date from its parent. Any other
                        // unmatched node is taken to be the run node itself, whose text is the
                        // date. Text that is not a date throws FormatException and ends in the
                        // outer catch as a log graph error.
                        if (selectednode.Text == "Radiation data") thedate = DateTime.Parse(selectednode.Parent.Text);
                        else thedate = DateTime.Parse(selectednode.Text);
                        string gettime = thedate.Year.ToString("0000") +
                            thedate.Month.ToString("00") + thedate.Day.ToString("00") + " " +
                            thedate.Hour.ToString("00") +
                            thedate.Minute.ToString("00") +
                            thedate.Second.ToString("00");

                        //
                        // Set some graph parameters
                        //
                        Chart thegraphfinal = new Chart();
                        // The run's saved chart is loaded before anything else; if the file is
                        // missing, the whole view is skipped and the error reported.
                        thegraphfinal.Serializer.Load(path + "\\RadLog " + gettime + "\\graphdata.xml");
                        thegraphfinal.Dock = DockStyle.Fill;
                        //
                        // Draw the mean, max, and min data for the selected unit
                        //

                        try
                        {
                            // The unit this view shows is the one comboBox3 selects.
                            string target = "CPM";
                            // The unit is read on the UI thread, as in the distribution plot; a
                            // failure here falls to the inner catch, and the graph is still shown.
                            splitContainer2.Invoke((MethodInvoker)delegate
                            {
                                target = comboBox3.SelectedItem.ToString();
                            });

                            // A value matching none of the three names changes no series or axis
                            // title.
                            switch (target)
                            {
                                case "CPM":
                                    thegraphfinal.Series["CPM"].Enabled = true;
                                    thegraphfinal.Series["µSv/hr"].Enabled = false;
                                    thegraphfinal.Series["mR/hr"].Enabled = false;

                                    thegraphfinal.Series["CPM average"].Enabled = true;
                                    thegraphfinal.Series["µSv/hr average"].Enabled = false;
                                    thegraphfinal.Series["mR/hr average"].Enabled = false;

                                    thegraphfinal.ChartAreas[0].AxisY.Title = "Counts per minute (CPM)";
                                    // target is set to the name it already matched, so the
                                    // statistics below use the chosen unit's raw series name.
                                    target = "CPM";

                                    break;

                                case "µSv/hr":
                                    thegraphfinal.Series["CPM"].Enabled = false;
                                    thegraphfinal.Series["µSv/hr"].Enabled = true;
                                    thegraphfinal.Series["mR/hr"].Enabled = false;

                                    thegraphfinal.Series["CPM average"].Enabled = false;
                                    thegraphfinal.Series["µSv/hr average"].Enabled = true;
                                    thegraphfinal.Series["mR/hr average"].Enabled = false;

                                    thegraphfinal.ChartAreas[0].AxisY.Title = "microSieverts per hour (µSv/hr)";
                                    target = "µSv/hr";

                                    break;

                                case "mR/hr":
                                    thegraphfinal.Series["CPM"].Enabled = false;
                                    thegraphfinal.Series["µSv/hr"].Enabled = false;
                                    thegraphfinal.Series["mR/hr"].Enabled = true;

                                    thegraphfinal.Series["CPM average"].Enabled = false;
                                    thegraphfinal.Series["µSv/hr average"].Enabled = false;
                                    thegraphfinal.Series["mR/hr average"].Enabled = true;

                                    thegraphfinal.ChartAreas[0].AxisY.Title = "milliRoentgens per hour (mR/hr)";
                                    target = "mR/hr";
                                    break;
                            }


                            // Mean
                            double themean = thegraphfinal.DataManipulator.Statistics.Mean(target);
                            // Max
                            DataPoint max = thegraphfinal.Series[target].Points.FindMaxByValue();
                            // Min
                            DataPoint min = thegraphfinal.Series[target].Points.FindMinByValue();

                            // Mean, FindMaxByValue and FindMinByValue all work on the chosen
                            // unit's raw series, not on its average series, and compare each
                            // point's first Y value. Any failure in these steps, such as a series
                            // name the chart lacks, is swallowed by the empty catch below, and the
                            // chart is shown without updated strip lines.
                            double maxvalue = max.YValues[0];
                            double minvalue = min.YValues[0];

                            // Draw the 3 new strip lines
                            thegraphfinal.ChartAreas[0].AxisY.StripLines[0].IntervalOffset = themean;
                            // The three strip lines must already exist in the saved chart at
                            // indexes 0, 1 and 2; IntervalOffset moves each one to its value on
                            // the Y axis. The format 0.### keeps up to three decimals and drops
                            // trailing zeros, so 12.5 shows as Mean 12.5 and 0.12345 as Mean
                            // 0.123.
                            thegraphfinal.ChartAreas[0].AxisY.StripLines[0].Text = "Mean " + themean.ToString("0.###");

                            thegraphfinal.ChartAreas[0].AxisY.StripLines[1].IntervalOffset = maxvalue;
                            thegraphfinal.ChartAreas[0].AxisY.StripLines[1].Text = "Max " + maxvalue.ToString("0.###");

                            thegraphfinal.ChartAreas[0].AxisY.StripLines[2].IntervalOffset = minvalue;
                            thegraphfinal.ChartAreas[0].AxisY.StripLines[2].Text = "Min " + minvalue.ToString("0.###");
                        }
                        catch (Exception) { }

                        // Here the panel size is read on the UI thread through Invoke; Dock Fill
                        // then keeps the chart sized to the panel.
                        splitContainer1.Invoke((MethodInvoker)delegate { thegraphfinal.Size = this.splitContainer1.Panel2.Size; });

                        // contextMenuStrip2 is the same menu the Current graph view uses.
                        thegraphfinal.ContextMenuStrip = contextMenuStrip2;

                        splitContainer1.Invoke((MethodInvoker)delegate { splitContainer1.Panel2.Controls.Clear(); });

                        splitContainer1.Invoke((MethodInvoker)delegate
                        {
                            splitContainer1.Panel2.Controls.Add(thegraphfinal);
                        });
                    }
                    catch (Exception p)
                    {
                        // This covers parse, load and layout failures; errors from unit selection
                        // and statistics were already absorbed by the inner catch.
                        SendMessage("Error loading log graph: " + p.Message);
                    }
                }
            }
                #endregion
        }

        #endregion Display...

        #endregion Functions
    }
}
