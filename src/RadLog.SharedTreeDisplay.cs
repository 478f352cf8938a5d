/*
 * Runs as the DoWork handler of backgroundworker2 and shows the file behind the node selected in
 * treeView2 in Panel2 of splitContainer2. It builds each download address under the radmon.org
 * Shared area from the text of the selected node and of its parent and grandparent. Plain text
 * files go into a read-only, monospaced RichTextBox. Chart XML is loaded into a new Chart, and
 * long term trend charts come from Do_LongTermTrendChart2 and may be cut to a recent window. Every
 * read or change of the form's controls goes through Invoke, and load failures are passed to
 * SendMessage.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using NAudio.Wave;
using System.Reflection;
using System.Net.NetworkInformation;
using System.Windows.Forms.DataVisualization.Charting;

namespace RadLogProfessional
{
    public partial class RadLog : System.Windows.Forms.Form
    {

        /// <summary>
        /// Picks the view by testing the selected node in this order. A root node loads its station
        /// information. Named children load the synopsis, the alerts log, the trend report summary
        /// or the coincidences log, and "Long term trend" or one of its range children loads a
        /// trend chart. Any other node is read as part of a data set, whose date folder comes from
        /// a node's text. Each branch downloads one file, builds a new control, clears Panel2 and
        /// then adds the control, so a failed download leaves the previous view in place.
        /// </summary>
        private void SharedTreeDisplay_Background(object sender, System.ComponentModel.DoWorkEventArgs e)
        {

            // Removing itself from DoWork means a later run of backgroundworker2 calls this method
            // only if whoever starts the worker adds the handler again first. Without this, each
            // extra += would make one run call the method once more per added copy.
            backgroundworker2.DoWork -= new System.ComponentModel.DoWorkEventHandler(SharedTreeDisplay_Background);


            // These locals are shared by all branches, and each branch assigns them before use.
            HttpWebRequest webrequest;
            HttpWebResponse webresponse;
            Stream datastream;
            StreamReader reader;


            // The placeholder node is replaced by the Invoke below. If nothing is selected,
            // SelectedNode gives null, and the Parent access that follows throws outside any try
            // block, so the exception leaves DoWork.
            System.Windows.Forms.TreeNode selectednode = new TreeNode();
            // Invoke runs the lambda on the thread that owns treeView2 and waits for it, so
            // selectednode is set before the test below reads it.
            this.treeView2.Invoke((System.Windows.Forms.MethodInvoker)(() => selectednode = treeView2.SelectedNode));

            // Root nodes are stations: their text is the folder name under Shared, and child nodes
            // reach that name through Parent.Text.
            if (selectednode.Parent == null)
            {
                //This node selected is a root node.
                //station information


                try
                {
                    //Get station information from shared drive
                    webrequest = (HttpWebRequest)WebRequest.Create("https://radmon.org/Shared/" + selectednode.Text + "/stationinfo.txt");
                    // GetResponse throws a WebException for an error status such as a missing
                    // file, so the catch below handles it before Panel2 is cleared.
                    webrequest.Method = "GET";
                    webresponse = (HttpWebResponse)webrequest.GetResponse();
                    datastream = webresponse.GetResponseStream();
                    reader = new System.IO.StreamReader(datastream);

                    // Clearing only after the response arrived keeps the old view when the
                    // download fails.
                    splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => splitContainer2.Panel2.Controls.Clear()));
                    RichTextBox rtb = new RichTextBox();
                    rtb.Location = new Point(0, 0);
                    // Panel2.Size belongs to a UI control, so it is read through Invoke. The Dock
                    // setting below then makes the box fill the panel once it is added.
                    splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => rtb.Size = splitContainer2.Panel2.Size));
                    rtb.ReadOnly = true;
                    rtb.BackColor = Color.White;

                    rtb.ScrollBars = RichTextBoxScrollBars.ForcedBoth;
                    rtb.WordWrap = false;
                    rtb.Dock = DockStyle.Fill;
                    rtb.Font = new Font("Courier New", 10);
                    // ReadToEnd pulls the whole body into memory as one string. The StreamReader
                    // was built without an encoding, so it decodes as UTF-8 unless the body starts
                    // with a byte order mark.
                    rtb.Text = reader.ReadToEnd().ToString();
                    // contextMenuStrip5 is also attached to the alerts and coincidences views, so
                    // changes to that menu affect all three.
                    rtb.ContextMenuStrip = contextMenuStrip5;



                    splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => splitContainer2.Panel2.Controls.Add(rtb)));
                    // The reader and response are closed only after the box is in the panel, and
                    // only when no exception came first.
                    reader.Close();
                    webresponse.Close();
                }
                catch (Exception returnstationinformationexception)
                {
                    // Only the exception message reaches the user. The handler then goes on to the
                    // final return and completes normally.
                    SendMessage("Error loading shared station information log: " + returnstationinformationexception.Message);
                }



            }
            else if (selectednode.Text == "Station synopsis")
            {
                // The parent of this node is the station root, so Parent.Text names the folder,
                // and the file requested is stationsynopsis.txt.
                try
                {

                    //Get station synopsis from shared drive
                    webrequest = (HttpWebRequest)WebRequest.Create("https://radmon.org/Shared/" + selectednode.Parent.Text + "/stationsynopsis.txt");
                    // As with station information, an error status throws here and the panel is
                    // not yet cleared.
                    webrequest.Method = "GET";
                    webresponse = (HttpWebResponse)webrequest.GetResponse();
                    datastream = webresponse.GetResponseStream();
                    reader = new System.IO.StreamReader(datastream);

                    // Same display sequence as the other text views: clear, build the box, size it
                    // through Invoke, fill it, then add it.
                    splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => splitContainer2.Panel2.Controls.Clear()));
                    RichTextBox rtb = new RichTextBox();
                    rtb.Location = new Point(0, 0);
                    splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => rtb.Size = splitContainer2.Panel2.Size));
                    rtb.ReadOnly = true;
                    rtb.BackColor = Color.White;

                    rtb.ScrollBars = RichTextBoxScrollBars.ForcedBoth;
                    rtb.WordWrap = false;
                    rtb.Dock = DockStyle.Fill;
                    rtb.Font = new Font("Courier New", 10);
                    rtb.Text = reader.ReadToEnd().ToString();
                    // The synopsis is the only view that uses contextMenuStrip18.
                    rtb.ContextMenuStrip = contextMenuStrip18;

                    splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => splitContainer2.Panel2.Controls.Add(rtb)));
                    reader.Close();
                    webresponse.Close();
                }

                catch (Exception returnstationsynopsisexception)
                {
                    // The message is the only sign of failure, and Panel2 still shows whatever was
                    // there before.
                    SendMessage("Error loading station synopsis: " + returnstationsynopsisexception.Message);
                }
            }

            else if (selectednode.Text == "Alerts and warnings")
            {
                //Alerts and warnings logs for this station



                try
                {
                    //Get alerts and warnings from shared drive
                    webrequest = (HttpWebRequest)WebRequest.Create("https://radmon.org/Shared/" + selectednode.Parent.Text + "/alertsandwarnings.txt");
                    // The request above asks for alertsandwarnings.txt in the folder named by the
                    // parent node, which is the station.
                    webrequest.Method = "GET";
                    webresponse = (HttpWebResponse)webrequest.GetResponse();
                    datastream = webresponse.GetResponseStream();
                    reader = new System.IO.StreamReader(datastream);

                    // Clearing waits until GetResponse has succeeded, so a missing alerts file
                    // leaves the previous view on screen.
                    splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => splitContainer2.Panel2.Controls.Clear()));
                    RichTextBox rtb = new RichTextBox();
                    rtb.Location = new Point(0, 0);
                    splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => rtb.Size = splitContainer2.Panel2.Size));
                    rtb.ReadOnly = true;
                    rtb.BackColor = Color.White;

                    rtb.ScrollBars = RichTextBoxScrollBars.ForcedBoth;
                    rtb.WordWrap = false;
                    rtb.Dock = DockStyle.Fill;
                    rtb.Font = new Font("Courier New", 10);
                    rtb.Text = reader.ReadToEnd().ToString();
                    // The alerts log shares contextMenuStrip5 with station information and
                    // coincidences.
                    rtb.ContextMenuStrip = contextMenuStrip5;

                    splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => splitContainer2.Panel2.Controls.Add(rtb)));
                    reader.Close();
                    webresponse.Close();
                }
                catch (Exception returnalertsandwarningsexception)
                {
                    // Any failure is reported only through SendMessage, including a read error
                    // part way through the body.
                    SendMessage("Error loading shared alerts and warnings log: " + returnalertsandwarningsexception.Message);
                }




            }


            else if (selectednode.Text == "Trend report summary")
            {
                // Loads trendreportsummary.txt from the parent station's folder and shows it like
                // the other text files.
                try
                {
                    //Get trend report summary from shared drive
                    webrequest = (HttpWebRequest)WebRequest.Create("https://radmon.org/Shared/" + selectednode.Parent.Text + "/trendreportsummary.txt");
                    // An error status from the server throws at GetResponse, before anything in
                    // the panel changes.
                    webrequest.Method = "GET";
                    webresponse = (HttpWebResponse)webrequest.GetResponse();
                    datastream = webresponse.GetResponseStream();
                    reader = new System.IO.StreamReader(datastream);

                    // Panel2 is emptied here, and the summary box is added only after its text has
                    // been read in full.
                    splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => splitContainer2.Panel2.Controls.Clear()));
                    RichTextBox rtb = new RichTextBox();
                    rtb.Location = new Point(0, 0);
                    splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => rtb.Size = splitContainer2.Panel2.Size));
                    rtb.ReadOnly = true;
                    rtb.BackColor = Color.White;

                    rtb.ScrollBars = RichTextBoxScrollBars.ForcedBoth;
                    rtb.WordWrap = false;
                    rtb.Dock = DockStyle.Fill;
                    rtb.Font = new Font("Courier New", 10);
                    rtb.Text = reader.ReadToEnd().ToString();
                    // contextMenuStrip11 is attached only to the trend report summary view.
                    rtb.ContextMenuStrip = contextMenuStrip11;

                    splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => splitContainer2.Panel2.Controls.Add(rtb)));
                    reader.Close();
                    webresponse.Close();
                }
                catch (Exception returntrendreportsummaryexception)
                {
                    // Failures are reported by message, and the previous view stays in Panel2 if
                    // the download failed.
                    SendMessage("Error loading shared trend report summary: " + returntrendreportsummaryexception.Message);
                }
                

            }

            else
            {

                // These three locals are filled only by the data set branches further down, where
                // the folder stamp is built from returndatetimeutc.
                string returndatetext = "";

                string returnsitename = "";

                // This is assigned from DateTime.Parse on a node's text before any use.
                DateTime returndatetimeutc;

                // This branch passes the "Long term trend" node itself to Do_LongTermTrendChart2,
                // while the range branches below pass their parent, which is that same node. So
                // the function always gets the "Long term trend" node.
                if (selectednode.Text == "Long term trend")
                {
                    //Draw the long term trend graph
                    try
                    {
                        //Get long term trend data from shared drive
                        Chart graphdata;
                        // Do_LongTermTrendChart2 returns the chart, and this branch only docks it,
                        // sizes it, attaches a menu and puts it in the panel.
                        graphdata = Do_LongTermTrendChart2(selectednode);
                        graphdata.Dock = DockStyle.Fill;
                        // The size is copied from Panel2 on the UI thread. Dock = Fill, set just
                        // before, keeps it matching the panel after it is added.
                        splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => graphdata.Size = splitContainer2.Panel2.Size));
                        // contextMenuStrip10 is shared by this chart and all five range charts
                        // below.
                        graphdata.ContextMenuStrip = contextMenuStrip10;

                        // Clear and Add are two separate Invoke calls, so Panel2 is briefly empty
                        // between them.
                        splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => splitContainer2.Panel2.Controls.Clear()));
                        splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => splitContainer2.Panel2.Controls.Add(graphdata)));
                    }
                    catch (Exception returnlongtermtrendexception)
                    {
                        // A failure here comes from Do_LongTermTrendChart2 or from the Invoke
                        // calls, and the old view stays if it came before the Clear.
                        SendMessage("Error loading long term trend graph: " + returnlongtermtrendexception.Message);
                    }
                }
                else
                {
                    // The single & evaluates both comparisons. That is harmless here because only
                    // root nodes have a null Parent, and those were handled first. The parent
                    // check keeps a node named "Last month" elsewhere in the tree from matching.
                    if ((selectednode.Text == "Last month") & (selectednode.Parent.Text == "Long term trend"))
                    {



                        //Draw the long term trend graph for this month

                        try
                        {
                            //Get long term trend data from shared drive
                            Chart graphdata;
                            // The full chart is built from the parent "Long term trend" node. Only
                            // the visible X range is narrowed afterwards; the series keeps all its
                            // points.
                            graphdata = Do_LongTermTrendChart2(selectednode.Parent);

                            //cutoff the graph at 1 month
                            System.DateTime axismaxdate = System.DateTime.FromOADate(graphdata.Series["CPM mean"].Points[graphdata.Series["CPM mean"].Points.Count - 1].XValue);
                            // The window ends at the X value of the last point in the "CPM mean"
                            // series, and that series must exist in the chart. If it has no
                            // points, the index is -1 and the lookup throws, which the catch below
                            // reports.
                            graphdata.ChartAreas[0].AxisX.Maximum = axismaxdate.ToOADate();
                            // 30.42 days is about a twelfth of a year. For example, a last point
                            // at OADate 45000.0 gives a Minimum of 44969.58.
                            System.DateTime axisstartdate = axismaxdate.Subtract(System.TimeSpan.FromDays(30.42));
                            graphdata.ChartAreas[0].AxisX.Minimum = axisstartdate.ToOADate();

                            // The trimmed chart is then shown exactly like the full trend chart.
                            graphdata.Dock = DockStyle.Fill;
                            splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => graphdata.Size = splitContainer2.Panel2.Size));
                            graphdata.ContextMenuStrip = contextMenuStrip10;

                            splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => splitContainer2.Panel2.Controls.Clear()));
                            splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => splitContainer2.Panel2.Controls.Add(graphdata)));
                        }
                        catch (Exception returnlastmonthtrendexception)
                        {
                            // The message uses the same wording as the full trend chart, so the
                            // user cannot tell which range failed.
                            SendMessage("Error loading long term trend graph: " + returnlastmonthtrendexception.Message);
                        }
                    }
                    else if ((selectednode.Text == "Last 3 months") & (selectednode.Parent.Text == "Long term trend"))
                    {
                        //Draw the long term trend graph for the last 3 months

                        try
                        {
                            //Get long term trend data from shared drive
                            Chart graphdata;
                            // Same approach as "Last month": the full chart is built from the
                            // parent, and then the X axis is limited.
                            graphdata = Do_LongTermTrendChart2(selectednode.Parent);

                            //cutoff the graph at 3 months
                            System.DateTime axismaxdate = System.DateTime.FromOADate(graphdata.Series["CPM mean"].Points[graphdata.Series["CPM mean"].Points.Count - 1].XValue);
                            // Maximum is the last point of "CPM mean", just as in the one month
                            // view.
                            graphdata.ChartAreas[0].AxisX.Maximum = axismaxdate.ToOADate();
                            // 91.32 days is about three months. With a last point at 45000.0,
                            // Minimum becomes 44908.68.
                            System.DateTime axisstartdate = axismaxdate.Subtract(System.TimeSpan.FromDays(91.32));
                            graphdata.ChartAreas[0].AxisX.Minimum = axisstartdate.ToOADate();

                            // Docked and sized like the other trend charts, and given the same
                            // menu.
                            graphdata.Dock = DockStyle.Fill;
                            splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => graphdata.Size = splitContainer2.Panel2.Size));
                            graphdata.ContextMenuStrip = contextMenuStrip10;

                            splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => splitContainer2.Panel2.Controls.Clear()));
                            splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => splitContainer2.Panel2.Controls.Add(graphdata)));

                        }
                        catch (Exception returnlast3monthstrenderror)
                        {
                            // Failures here include a missing "CPM mean" series, which makes the
                            // name lookup throw.
                            SendMessage("Error loading long term trend 3 month graph: " + returnlast3monthstrenderror.Message);
                        }

                    }
                    else if ((selectednode.Text == "Last 6 months") & (selectednode.Parent.Text == "Long term trend"))
                    {

                        //Draw the long term trend graph for the last 6 months


                        try
                        {
                            //Get long term trend data from shared drive
                            Chart graphdata;
                            // The chart is rebuilt from the "Long term trend" parent node each
                            // time a range node is selected.
                            graphdata = Do_LongTermTrendChart2(selectednode.Parent);

                            //cutoff the graph at 6 months
                            System.DateTime axismaxdate = System.DateTime.FromOADate(graphdata.Series["CPM mean"].Points[graphdata.Series["CPM mean"].Points.Count - 1].XValue);
                            // The right edge of the axis is pinned to the last "CPM mean" point.
                            graphdata.ChartAreas[0].AxisX.Maximum = axismaxdate.ToOADate();
                            // 182.63 days is about half of 365.25. A last point at 45000.0 gives a
                            // Minimum of 44817.37.
                            System.DateTime axisstartdate = axismaxdate.Subtract(System.TimeSpan.FromDays(182.63));
                            graphdata.ChartAreas[0].AxisX.Minimum = axisstartdate.ToOADate();

                            // The display steps match the other range views.
                            graphdata.Dock = DockStyle.Fill;
                            splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => graphdata.Size = splitContainer2.Panel2.Size));
                            graphdata.ContextMenuStrip = contextMenuStrip10;

                            splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => splitContainer2.Panel2.Controls.Clear()));
                            splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => splitContainer2.Panel2.Controls.Add(graphdata)));
                        }
                        catch (Exception returnlast6monthstrenderror)
                        {
                            // Reported with the six month wording, and Panel2 is unchanged if the
                            // failure came before the Clear.
                            SendMessage("Error loading long term trend 6 month graph: " + returnlast6monthstrenderror.Message);
                        }

                    }
                    else if ((selectednode.Text == "Last year") & (selectednode.Parent.Text == "Long term trend"))
                    {
                        //Draw the long term trend graph for the last year



                        try
                        {
                            //Get long term trend data from shared drive
                            Chart graphdata;
                            // Built from the parent node like the other ranges, and then cut to
                            // one year.
                            graphdata = Do_LongTermTrendChart2(selectednode.Parent);

                            //cutoff the graph at 1 year
                            System.DateTime axismaxdate = System.DateTime.FromOADate(graphdata.Series["CPM mean"].Points[graphdata.Series["CPM mean"].Points.Count - 1].XValue);
                            // The axis ends at the last "CPM mean" point, which is not necessarily
                            // the largest X value if the points are out of order.
                            graphdata.ChartAreas[0].AxisX.Maximum = axismaxdate.ToOADate();
                            // 365.25 days times 1. A last point at 45000.0 gives a Minimum of
                            // 44634.75.
                            System.DateTime axisstartdate = axismaxdate.Subtract(System.TimeSpan.FromDays(365.25 * 1));
                            graphdata.ChartAreas[0].AxisX.Minimum = axisstartdate.ToOADate();

                            // Shown the same way as the other trend charts.
                            graphdata.Dock = DockStyle.Fill;
                            splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => graphdata.Size = splitContainer2.Panel2.Size));
                            graphdata.ContextMenuStrip = contextMenuStrip10;

                            splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => splitContainer2.Panel2.Controls.Clear()));
                            splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => splitContainer2.Panel2.Controls.Add(graphdata)));
                        }
                        catch (Exception returnlastyeartrendexception)
                        {
                            // Errors are reported with the one year wording.
                            SendMessage("Error loading long term trend 1 year graph: " + returnlastyeartrendexception.Message);
                        }


                    }
                    else if ((selectednode.Text == "Last 2 years") & (selectednode.Parent.Text == "Long term trend"))
                    {
                        //Draw the long term trend graph for the last 2 years




                        try
                        {
                            //Get long term trend data from shared drive
                            Chart graphdata;
                            // Again the full chart is built from the "Long term trend" parent.
                            graphdata = Do_LongTermTrendChart2(selectednode.Parent);

                            //cutoff the graph at 2 years
                            System.DateTime axismaxdate = System.DateTime.FromOADate(graphdata.Series["CPM mean"].Points[graphdata.Series["CPM mean"].Points.Count - 1].XValue);
                            // Maximum is the X value of the last "CPM mean" point.
                            graphdata.ChartAreas[0].AxisX.Maximum = axismaxdate.ToOADate();
                            // 365.25 times 2 is 730.5 days, so a last point at 45000.0 gives a
                            // Minimum of 44269.5.
                            System.DateTime axisstartdate = axismaxdate.Subtract(System.TimeSpan.FromDays(365.25 * 2));
                            graphdata.ChartAreas[0].AxisX.Minimum = axisstartdate.ToOADate();

                            // Docked, sized and given contextMenuStrip10 like the other range
                            // charts.
                            graphdata.Dock = DockStyle.Fill;
                            splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => graphdata.Size = splitContainer2.Panel2.Size));
                            graphdata.ContextMenuStrip = contextMenuStrip10;

                            splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => splitContainer2.Panel2.Controls.Clear()));
                            splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => splitContainer2.Panel2.Controls.Add(graphdata)));
                        }
                        catch (Exception returnlast2yearstrendexception)
                        {
                            // Errors are reported with the two year wording.
                            SendMessage("Error loading long term trend 2 year graph: " + returnlast2yearstrendexception.Message);
                        }




                    }
                    else if (selectednode.Text == "Coincidences")
                    {

                        //Get coincidences data from shared drive
                        try
                        {
                            // Any node named "Coincidences" uses its parent's text as the station
                            // folder, with no check that the parent is a root node.
                            webrequest = (HttpWebRequest)WebRequest.Create("https://radmon.org/Shared/" + selectednode.Parent.Text + "/coincidences.txt");
                            // As in the other text branches, an error status throws at GetResponse
                            // before Panel2 is touched.
                            webrequest.Method = "GET";
                            webresponse = (HttpWebResponse)webrequest.GetResponse();
                            datastream = webresponse.GetResponseStream();
                            reader = new System.IO.StreamReader(datastream);

                            // The old view is cleared only after the response is in hand.
                            splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => splitContainer2.Panel2.Controls.Clear()));
                            RichTextBox rtb = new RichTextBox();
                            rtb.Location = new Point(0, 0);
                            splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => rtb.Size = splitContainer2.Panel2.Size));
                            rtb.ReadOnly = true;
                            rtb.BackColor = Color.White;

                            rtb.ScrollBars = RichTextBoxScrollBars.ForcedBoth;
                            rtb.WordWrap = false;
                            rtb.Dock = DockStyle.Fill;
                            rtb.Font = new Font("Courier New", 10);
                            rtb.Text = reader.ReadToEnd().ToString();
                            // Shares contextMenuStrip5 with station information and the alerts
                            // log.
                            rtb.ContextMenuStrip = contextMenuStrip5;

                            splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => splitContainer2.Panel2.Controls.Add(rtb)));
                            reader.Close();
                            webresponse.Close();
                        }
                        catch (Exception returncoincidenceerror)
                        {
                            // Only the message is shown, and the handler then runs on to the final
                            // return.
                            SendMessage("Error loading coincidences log: " + returncoincidenceerror.Message);
                        }


                    }
                    else
                    {
                        // All nodes not matched so far end up here. "Distribution plot", "Trend
                        // report" and "Notes" each return after their own view. "Radiation data"
                        // and every other node fall through to the data chart at the end. Any
                        // exception not caught inside, such as a failed parse or a missing
                        // grandparent, is reported by the outer catch.
                        try
                        {
                            //Plot charts here for distribution (if the user selected a data set), trend report (if a user selected a data set) and the Notes.txt file

                            //Clicked node is the distribution plot one

                            if (selectednode.Text == "Distribution plot")
                            {

                                // For these leaf nodes the parent holds the data set date, and the
                                // grandparent is the station root.
                                returndatetext = selectednode.Parent.Text;

                                // If the parent is itself a root, Parent.Parent is null and this
                                // throws NullReferenceException, which the outer catch reports.
                                returnsitename = selectednode.Parent.Parent.Text;

                                // DateTime.Parse follows the current culture's date format, and
                                // text it cannot read throws a FormatException that the outer
                                // catch reports.
                                returndatetimeutc = System.DateTime.Parse(returndatetext);

                                // The folder stamp is a four-digit year, then two-digit month and
                                // day, a space, and two-digit hour, minute and second. For
                                // example, month 3, day 5 at 14:07:09 gives a stamp ending in
                                // "0305 140709".
                                string distributionplotdatafolderdatetimetext = returndatetimeutc.Year.ToString("0000") + returndatetimeutc.Month.ToString("00") + returndatetimeutc.Day.ToString("00") + " " + returndatetimeutc.Hour.ToString("00") + returndatetimeutc.Minute.ToString("00") + returndatetimeutc.Second.ToString("00");

                                // The data set lives in a folder named "RadLog " plus the stamp
                                // inside the station folder, and this file holds serialized chart
                                // XML.
                                string sitedirectory = "/RadLog " + distributionplotdatafolderdatetimetext + "/distributionplotdata.xml";

                                webrequest = (HttpWebRequest)WebRequest.Create("https://radmon.org/Shared/" + returnsitename + sitedirectory);
                                webrequest.Method = "GET";
                                // A missing data set folder or file throws here, before anything
                                // in the panel changes.
                                webresponse = (HttpWebResponse)webrequest.GetResponse();
                                datastream = webresponse.GetResponseStream();
                                reader = new System.IO.StreamReader(datastream);

                                Chart distributiongraph = new Chart();
                                // Serializer.Load rebuilds the chart's series, axes and settings
                                // from the downloaded XML. The switch below expects series named
                                // "CPM", "µSv/hr" and "mR/hr" to be among them.
                                distributiongraph.Serializer.Load(reader);
                                reader.Close();
                                webresponse.Close();

                                try
                                {
                                    // The default only stands if the Invoke does not overwrite it.
                                    // If the combo box has no selected item, ToString throws
                                    // inside the Invoke, that exception reaches the empty catch,
                                    // and the chart keeps its serialized series state.
                                    string selectedcomboboxitem = "CPM";

                                    splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)delegate ()
                                    {
                                        selectedcomboboxitem = comboBox2.SelectedItem.ToString();
                                    }
                                    );

                                    // Each known unit turns on just its own series and retitles
                                    // the X axis. An unrecognized item leaves the chart exactly as
                                    // it was loaded.
                                    switch (selectedcomboboxitem)
                                    {
                                        case "CPM":
                                            distributiongraph.Series["CPM"].Enabled = true;
                                            distributiongraph.Series["µSv/hr"].Enabled = false;
                                            distributiongraph.Series["mR/hr"].Enabled = false;
                                            distributiongraph.ChartAreas[0].AxisX.Title = "Counts per minute (CPM)";
                                            selectedcomboboxitem = "CPM";
                                            break;
                                        case "µSv/hr":
                                            distributiongraph.Series["CPM"].Enabled = false;
                                            distributiongraph.Series["µSv/hr"].Enabled = true;
                                            distributiongraph.Series["mR/hr"].Enabled = false;
                                            distributiongraph.ChartAreas[0].AxisX.Title = "microSieverts per hour (µSv/hr)";
                                            selectedcomboboxitem = "µSv/hr";
                                            break;
                                        case "mR/hr":
                                            distributiongraph.Series["CPM"].Enabled = false;
                                            distributiongraph.Series["µSv/hr"].Enabled = false;
                                            distributiongraph.Series["mR/hr"].Enabled = true;
                                            distributiongraph.ChartAreas[0].AxisX.Title = "milliRoentgens per hour (mR/hr)";
                                            selectedcomboboxitem = "mR/hr";
                                            break;
                                        default:
                                            break;
                                    }
                                }
                                catch (Exception)
                                {
                                }

                                // Shown whether or not the unit switch succeeded, because the
                                // inner catch swallows its errors.
                                distributiongraph.Dock = DockStyle.Fill;
                                splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => distributiongraph.Size = splitContainer2.Panel2.Size));
                                // contextMenuStrip13 is attached only to distribution plots.
                                distributiongraph.ContextMenuStrip = contextMenuStrip13;

                                // Cleared and filled in two Invoke calls, as in the other chart
                                // branches.
                                splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => splitContainer2.Panel2.Controls.Clear()));
                                splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => splitContainer2.Panel2.Controls.Add(distributiongraph)));



                                // Returning here is needed. Without it, the code would go on to
                                // the data chart path, try to parse "Distribution plot" as a date,
                                // and report a load error after the plot had been shown.
                                return;

                            }


                            if (selectednode.Text == "Trend report")
                            {

                                // The date comes from the parent and the station from the
                                // grandparent, just as for the distribution plot.
                                returndatetext = selectednode.Parent.Text;

                                returnsitename = selectednode.Parent.Parent.Text;

                                // A parent text that is not a date throws here, and the outer
                                // catch reports it as a shared chart error.
                                returndatetimeutc = System.DateTime.Parse(returndatetext);

                                // Same stamp layout as for the distribution plot, so both files
                                // resolve to the same data set folder.
                                string trendreportfolderdatetimetext = returndatetimeutc.Year.ToString("0000") + returndatetimeutc.Month.ToString("00") + returndatetimeutc.Day.ToString("00") + " " + returndatetimeutc.Hour.ToString("00") + returndatetimeutc.Minute.ToString("00") + returndatetimeutc.Second.ToString("00");

                                // The trend report is plain text, so it goes into a RichTextBox
                                // instead of a Chart.
                                string sitedirectory = "/RadLog " + trendreportfolderdatetimetext + "/trendreport.txt";

                                //Make paths using details from the tree

                                webrequest = (HttpWebRequest)WebRequest.Create("https://radmon.org/Shared/" + returnsitename + sitedirectory);
                                webrequest.Method = "GET";
                                // An error status throws before the panel is cleared.
                                webresponse = (HttpWebResponse)webrequest.GetResponse();
                                datastream = webresponse.GetResponseStream();
                                reader = new System.IO.StreamReader(datastream);

                                splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => splitContainer2.Panel2.Controls.Clear()));
                                RichTextBox rtb = new RichTextBox();
                                rtb.Location = new Point(0, 0);
                                splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => rtb.Size = splitContainer2.Panel2.Size));
                                rtb.ReadOnly = true;
                                rtb.BackColor = Color.White;

                                rtb.ScrollBars = RichTextBoxScrollBars.ForcedBoth;
                                rtb.Dock = DockStyle.Fill;
                                rtb.Font = new Font("Courier New", 10);
                                // Here WordWrap is set after Text, while the other text branches
                                // set it before. In both orders the box ends up unwrapped.
                                rtb.Text = reader.ReadToEnd().ToString();
                                rtb.WordWrap = false;
                                // contextMenuStrip12 is attached only to trend reports.
                                rtb.ContextMenuStrip = contextMenuStrip12;

                                splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => splitContainer2.Panel2.Controls.Add(rtb)));
                                reader.Close();
                                webresponse.Close();

                                // Returning stops the code from reaching the data chart path,
                                // which would try to parse "Trend report" as a date.
                                return;
                            }


                            if (selectednode.Text == "Notes")
                            {

                                // Notes belong to a data set node in the same way: the date is in
                                // the parent and the station in the grandparent.
                                returndatetext = selectednode.Parent.Text;

                                returnsitename = selectednode.Parent.Parent.Text;

                                // A parent text that does not parse throws, and the outer catch
                                // reports it.
                                returndatetimeutc = System.DateTime.Parse(returndatetext);

                                string trendreportfolderdatetimetext = returndatetimeutc.Year.ToString("0000") + returndatetimeutc.Month.ToString("00") + returndatetimeutc.Day.ToString("00") + " " + returndatetimeutc.Hour.ToString("00") + returndatetimeutc.Minute.ToString("00") + returndatetimeutc.Second.ToString("00");

                                // Reads notes.txt from the same "RadLog" stamp folder as the other
                                // files of the data set.
                                string sitedirectory = "/RadLog " + trendreportfolderdatetimetext + "/notes.txt";

                                //Make paths using details from the tree

                                webrequest = (HttpWebRequest)WebRequest.Create("https://radmon.org/Shared/" + returnsitename + sitedirectory);
                                webrequest.Method = "GET";
                                // Throws on an error status before the old view is cleared.
                                webresponse = (HttpWebResponse)webrequest.GetResponse();
                                datastream = webresponse.GetResponseStream();
                                reader = new System.IO.StreamReader(datastream);

                                splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => splitContainer2.Panel2.Controls.Clear()));
                                RichTextBox rtb = new RichTextBox();
                                rtb.Location = new Point(0, 0);
                                splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => rtb.Size = splitContainer2.Panel2.Size));
                                rtb.ReadOnly = true;
                                rtb.BackColor = Color.White;

                                rtb.ScrollBars = RichTextBoxScrollBars.ForcedBoth;
                                rtb.Dock = DockStyle.Fill;
                                rtb.Font = new Font("Courier New", 10);
                                rtb.Text = reader.ReadToEnd().ToString();
                                rtb.WordWrap = false;
                                // contextMenuStrip17 is attached only to the notes view.
                                rtb.ContextMenuStrip = contextMenuStrip17;

                                splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => splitContainer2.Panel2.Controls.Add(rtb)));
                                reader.Close();
                                webresponse.Close();

                                // Returns so that "Notes" is not treated as a data set date below.
                                return;

                            }



                            //Graph data (if the user selected a data set)

                            if (selectednode.Text == "Radiation data")
                            {

                                // "Radiation data" is a child of the data set node, so the date
                                // and station are one and two levels up.
                                returndatetext = selectednode.Parent.Text;

                                returnsitename = selectednode.Parent.Parent.Text;
                            }
                            else
                            {
                                // Any other node is taken to be the data set node itself: its text
                                // is the date and its parent is the station. A node whose text is
                                // not a date fails the parse below and is reported as a shared
                                // chart error.
                                returndatetext = selectednode.Text;

                                returnsitename = selectednode.Parent.Text;
                            }

                            // Parsing follows the current culture, as in the branches above.
                            returndatetimeutc = System.DateTime.Parse(returndatetext);

                            // Same yyyyMMdd HHmmss stamp, so this chart comes from the same folder
                            // as that data set's report, notes and distribution plot.
                            string datafolderdatetimetext = returndatetimeutc.Year.ToString("0000") + returndatetimeutc.Month.ToString("00") + returndatetimeutc.Day.ToString("00") + " " + returndatetimeutc.Hour.ToString("00") + returndatetimeutc.Minute.ToString("00") + returndatetimeutc.Second.ToString("00");

                            // graphdata.xml holds the serialized time series chart for this data
                            // set.
                            string graphsitedirectory = "/RadLog " + datafolderdatetimetext + "/graphdata.xml";


                            //Make paths using details from the tree

                            webrequest = (HttpWebRequest)WebRequest.Create("https://radmon.org/Shared/" + returnsitename + graphsitedirectory);
                            webrequest.Method = "GET";
                            // A missing file throws here, and the outer catch reports it.
                            webresponse = (HttpWebResponse)webrequest.GetResponse();
                            datastream = webresponse.GetResponseStream();
                            reader = new System.IO.StreamReader(datastream);

                            Chart graph = new Chart();
                            // Loading replaces the new chart's settings with those in the XML,
                            // including its series, chart area and strip lines.
                            graph.Serializer.Load(reader);
                            reader.Close();
                            webresponse.Close();

                            try
                            {
                                // The unit comes from comboBox2 on the UI thread. A null selection
                                // throws inside the Invoke and skips everything down to the empty
                                // catch, including the statistics lines.
                                string selectedcomboboxitem = "CPM";

                                splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)delegate ()
                                {
                                    selectedcomboboxitem = comboBox2.SelectedItem.ToString();
                                }
                                );

                                // Each known unit turns on its raw series and its "average" series
                                // and hides the other two pairs, and it retitles the Y axis. The
                                // series name chosen here is the one used for the statistics
                                // below.
                                switch (selectedcomboboxitem)
                                {
                                    case "CPM":
                                        graph.Series["CPM"].Enabled = true;
                                        graph.Series["µSv/hr"].Enabled = false;
                                        graph.Series["mR/hr"].Enabled = false;
                                        graph.Series["CPM average"].Enabled = true;
                                        graph.Series["µSv/hr average"].Enabled = false;
                                        graph.Series["mR/hr average"].Enabled = false;
                                        graph.ChartAreas[0].AxisY.Title = "Counts per minute (CPM)";
                                        selectedcomboboxitem = "CPM";
                                        break;
                                    case "µSv/hr":
                                        graph.Series["CPM"].Enabled = false;
                                        graph.Series["µSv/hr"].Enabled = true;
                                        graph.Series["mR/hr"].Enabled = false;
                                        graph.Series["CPM average"].Enabled = false;
                                        graph.Series["µSv/hr average"].Enabled = true;
                                        graph.Series["mR/hr average"].Enabled = false;
                                        graph.ChartAreas[0].AxisY.Title = "microSieverts per hour (µSv/hr)";
                                        selectedcomboboxitem = "µSv/hr";
                                        break;
                                    case "mR/hr":
                                        graph.Series["CPM"].Enabled = false;
                                        graph.Series["µSv/hr"].Enabled = false;
                                        graph.Series["mR/hr"].Enabled = true;
                                        graph.Series["CPM average"].Enabled = false;
                                        graph.Series["µSv/hr average"].Enabled = false;
                                        graph.Series["mR/hr average"].Enabled = true;
                                        graph.ChartAreas[0].AxisY.Title = "milliRoentgens per hour (mR/hr)";
                                        selectedcomboboxitem = "mR/hr";
                                        break;
                                    default:
                                        break;
                                }

                                // Statistics.Mean averages the Y values of the named series. If
                                // the switch took the default branch, the name is the unrecognized
                                // combo text, the lookup throws, and the strip lines keep their
                                // saved positions.
                                double meanseriesvalue = graph.DataManipulator.Statistics.Mean(selectedcomboboxitem);

                                // FindMaxByValue and FindMinByValue compare the first Y value by
                                // default, and YValues[0] reads that same value. An empty series
                                // gives no point, and the catch then skips the strip updates.
                                DataPoint maxseriespoint = graph.Series[selectedcomboboxitem].Points.FindMaxByValue();
                                DataPoint minseriespoint = graph.Series[selectedcomboboxitem].Points.FindMinByValue();

                                double maxseriesvalue = maxseriespoint.YValues[0];
                                double minseriesvalue = minseriespoint.YValues[0];

                                // The chart XML must already have at least three strip lines on
                                // the Y axis: index 0 for the mean, 1 for the maximum and 2 for
                                // the minimum. Each is moved to its value and labelled. With
                                // "0.###", a mean of 18.23456 shows as "Mean 18.235" and a maximum
                                // of 20 shows as "Max 20".
                                graph.ChartAreas[0].AxisY.StripLines[0].IntervalOffset = meanseriesvalue;
                                graph.ChartAreas[0].AxisY.StripLines[0].Text = "Mean " + meanseriesvalue.ToString("0.###");
                                graph.ChartAreas[0].AxisY.StripLines[1].IntervalOffset = maxseriesvalue;
                                graph.ChartAreas[0].AxisY.StripLines[1].Text = "Max " + maxseriesvalue.ToString("0.###");
                                graph.ChartAreas[0].AxisY.StripLines[2].IntervalOffset = minseriesvalue;
                                graph.ChartAreas[0].AxisY.StripLines[2].Text = "Min " + minseriesvalue.ToString("0.###");
                            }
                            catch (Exception)
                            {
                            }

                            // Any failure in the block above is ignored, and the chart is still
                            // shown as far as it was set up.
                            graph.Dock = DockStyle.Fill;
                            splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => graph.Size = splitContainer2.Panel2.Size));
                            // contextMenuStrip4 is attached only to the data set time series
                            // chart.
                            graph.ContextMenuStrip = contextMenuStrip4;

                            // Clear and Add run as two Invoke calls, as in the other chart views.
                            splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => splitContainer2.Panel2.Controls.Clear()));
                            splitContainer2.Invoke((System.Windows.Forms.MethodInvoker)(() => splitContainer2.Panel2.Controls.Add(graph)));

                        }
                        catch (Exception eloadsharedtream)
                        {
                            // Catches download, parse and tree shape errors from all of the data
                            // set branches and reports them with one message prefix.
                            SendMessage("Error loading shared chart: " + eloadsharedtream.Message);
                        }

                    }
                }
            }


            // e.Result is never set, so anything reading the worker's result after completion gets
            // null.
            return;
        }



    }



}
