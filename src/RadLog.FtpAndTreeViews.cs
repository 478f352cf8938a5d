/*
 * Uploads RadLog datapoints and station files to a shared SFTP server, builds the local and shared
 * tree views, checks donation status with a web service, and supplies FTP and SFTP helper methods.
 * Init_TreeView_Background runs the startup sequence on a worker thread: donation check, local log
 * tree, shared tree, then an optional autostart. Every tree change and control read from that
 * thread goes through Invoke. logftpUpload_Background holds one SftpClient open for the whole
 * upload and hands it to the "_nonew" helpers. The other helpers open and close their own
 * connection on each call. The helpers catch their exceptions and return false or null, and report
 * the error only when showerrors is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Microsoft.Win32;
using System.Security.Authentication;
using NAudio.Wave;
using RadLogProfessional.Properties;
using Renci.SshNet;
using Renci.SshNet.Common;

namespace RadLogProfessional
{
    public partial class RadLog : Form
    {
        /// <summary>
        /// DoWork handler. e.Argument is the local datapoint folder. Its files go into
        /// "&lt;user&gt;/RadLog &lt;stamp&gt;" on the shared server, and station-wide files from
        /// the path field go straight under "&lt;user&gt;/". Each file is optional, and one file
        /// failing does not stop the others.
        /// </summary>
        private void logftpUpload_Background(object sender, DoWorkEventArgs e)
        {
            SendMessage("Uploading shared datapoint...");
            // Detaches itself, so backgroundworker3 can be given a different DoWork job later.
            // This handler must be attached again before each run that should upload.
            backgroundworker3.DoWork -= logftpUpload_Background;
            // Polls every 500 ms, blocking only this worker thread, until backgroundworker and
            // then backgroundworker6 are both idle. Only then does the upload start.
            while (backgroundworker.IsBusy)
            {
                Thread.Sleep(500);
            }
            while (backgroundworker6.IsBusy)
            {
                Thread.Sleep(500);
            }
            string argument = (string)e.Argument;

            // Builds a 15-character stamp: a four-digit year, then two-digit month and day, a
            // space, and two-digit hour, minute and second. For example, hour 9, minute 5 and
            // second 2 give "090502" after the space. UpdateLogView and UpdateSharedView read
            // these same offsets back.
            string datastamp = lognow.Year.ToString("0000") + lognow.Month.ToString("00") + lognow.Day.ToString("00") + " " + lognow.Hour.ToString("00") + lognow.Minute.ToString("00") + lognow.Second.ToString("00");
            string datapointname = "RadLog " + datastamp;
            SftpClient sftp_client = null;

            try
            {
				// With an empty user name or password, sharing is switched off in the saved
				// settings and in checkBox11, and the method returns before any connection is
				// made. The non-short-circuit | evaluates both Equals calls, which makes no
				// difference here.
				if (textBox2.Text.Equals("") | textBox3.Text.Equals(""))
				{
					Settings.Default[ "sharedata" ] = false;
					Settings.Default.Save();
					// DoWork runs off the UI thread, so the checkbox is changed through Invoke.
					Invoke(new MethodInvoker(delegate { checkBox11.Checked = false; }));
					return;
				}
				// When the account check fails, the upload stops before the SFTP client is
				// created, so nothing is left to dispose.
				if (!CheckRadLogUser(textBox2.Text, textBox3.Text))
				{
					SendMessage("Network failed, server failed or bad user/pass prevented data sharing operation.");
					return;
				}

				// The host, user and password each pass through EncryptDecrypt with their own key
				// before use. The port is SFTP_port_shareddata, not the SFTP_port that the
				// standalone helpers use. If Connect fails, it throws to the catch below.
				sftp_client = new SftpClient(EncryptDecrypt(SharedDataHost(), 213893473), SFTP_port_shareddata, EncryptDecrypt(SharedDataUser(), 628974474), EncryptDecrypt(SharedDataPassword(), 829734296));
				sftp_client.Connect();

				// Runs on the connected client before any path under the user's folder is touched.
				CreateUserOnShared(sftp_client, textBox2.Text);


				// If a folder with this datapoint name already exists, it is used as is and the
				// files below are uploaded into it.
				if (sftp_client.Exists(textBox2.Text + "/" + datapointname))
				{
					SendMessage("Weird. There was a datapoint of the same name already there.");
				}
				else
				{
					CreateDatapointOnShared(sftp_client, datapointname);
				}

				// The four datapoint files come from the argument folder and go inside the
				// datapoint folder. The helper catches its own exceptions, so a failed file only
				// changes the message shown.
				if (File.Exists(argument + "\\graphdata.xml"))
				{
					if (ftpTransferSSH_nonew(sftp_client, argument + "\\graphdata.xml", textBox2.Text + "/" + datapointname + "/graphdata.xml", false))
					{
						SendMessage("Transferred graph data.");
					}
					else
					{
						SendMessage("Transfer of graph data failed!");
					}
				}



				if (File.Exists(argument + "\\distributionplotdata.xml"))
				{
					if (ftpTransferSSH_nonew(sftp_client, argument + "\\distributionplotdata.xml", textBox2.Text + "/" + datapointname + "/distributionplotdata.xml", false))
					{
						SendMessage("Transferred distribution plot data.");
					}
					else
					{
						SendMessage("Transfer of distribution plot data failed!");
					}
				}



				if (File.Exists(argument + "\\trendreport.txt"))
				{
					if (ftpTransferSSH_nonew(sftp_client, argument + "\\trendreport.txt", textBox2.Text + "/" + datapointname + "/trendreport.txt", false))
					{
						SendMessage("Transferred trend report.");
					}
					else
					{
						SendMessage("Transfer of trend report failed!");
					}
				}



				if (File.Exists(argument + "\\notes.txt"))
				{
					if (ftpTransferSSH_nonew(sftp_client, argument + "\\notes.txt", textBox2.Text + "/" + datapointname + "/notes.txt", false))
					{
						SendMessage("Transferred notes.");
					}
					else
					{
						SendMessage("Transfer of notes failed!");
					}
				}



				// The station-wide files come from the path field, not the argument. They go
				// directly under the user folder with fixed names, so each upload targets the same
				// remote file rather than adding one per datapoint.
				if (File.Exists(path + "\\alertsandwarnings.txt"))
				{
					if (ftpTransferSSH_nonew(sftp_client, path + "\\alertsandwarnings.txt", textBox2.Text + "/alertsandwarnings.txt", false))
					{
						SendMessage("Transferred alertsandwarnings.txt");
					}
					else
					{
						SendMessage("Transfer of alertsandwarnings.txt failed!");
					}
				}



				if (File.Exists(path + "\\coincidences.txt"))
				{
					if (ftpTransferSSH_nonew(sftp_client, path + "\\coincidences.txt", textBox2.Text + "/coincidences.txt", false))
					{
						SendMessage("Transferred coincidences.txt");
					}
					else
					{
						SendMessage("Transfer of coincidences.txt failed!");
					}
				}



				if (File.Exists(path + "\\stationsynopsis.txt"))
				{
					if (ftpTransferSSH_nonew(sftp_client, path + "\\stationsynopsis.txt", textBox2.Text + "/stationsynopsis.txt", false))
					{
						SendMessage("Transferred stationsynopsis.txt");
					}
					else
					{
						SendMessage("Transfer of stationsynopsis.txt failed!");
					}
				}



				if (File.Exists(path + "\\stationinfo.txt"))
				{
					if (ftpTransferSSH_nonew(sftp_client, path + "\\stationinfo.txt", textBox2.Text + "/stationinfo.txt", false))
					{
						SendMessage("Transferred stationinfo.txt");
					}
					else
					{
						SendMessage("Transfer of stationinfo.txt failed!");
					}
				}



				if (File.Exists(path + "\\trendreportsummary.txt"))
				{
					if (ftpTransferSSH_nonew(sftp_client, path + "\\trendreportsummary.txt", textBox2.Text + "/trendreportsummary.txt", false))
					{
						SendMessage("Transferred trendreportsummary.txt");
					}
					else
					{
						SendMessage("Transfer of trendreportsummary.txt failed!");
					}
				}


				if (File.Exists(path + "\\longtermtrenddata.xml"))
				{
					if (ftpTransferSSH_nonew(sftp_client, path + "\\longtermtrenddata.xml", textBox2.Text + "/longtermtrenddata.xml", false))
					{
						SendMessage("Transferred longtermtrenddata.xml");
					}
					else
					{
						SendMessage("Transfer of longtermtrenddata.xml failed!");
					}
				}


				// Disconnect and Dispose run only on the success path. The catch below disposes
				// the client if an exception came after it was created.
				sftp_client.Disconnect();
                sftp_client.Dispose();

                SendMessage("Creation of datapoint on shared complete.");
			}
            catch (Exception f)
            {
                // Exceptions from Connect, Exists or folder creation end the whole upload. Failed
                // file transfers do not reach this point, because ftpTransferSSH_nonew returns
                // false instead of throwing.
                SendMessage("Error in shared log upload: " + f.Message);
                if (sftp_client != null) sftp_client.Dispose();
            }
        }


        /// <summary>
        /// DoWork handler for startup. It detaches itself the way the upload handler does, then
        /// runs the donation check, the local tree and the shared tree in that order.
        /// donebackgroundinit is set last, so it only becomes true after every step has returned
        /// without throwing.
        /// </summary>
        private void Init_TreeView_Background(object sender, DoWorkEventArgs e)
        {
            backgroundworker2.DoWork -= Init_TreeView_Background;

            initialising = false;

            SendMessage("Starting background initialisation.");

            CheckDonation();
            UpdateLogView();

            UpdateSharedView();
            bool autostart = false;
            // Invoke is synchronous, so autostart holds the checkbox state before the test on the
            // next line.
            checkBox2.Invoke(new MethodInvoker(() => autostart = checkBox2.Checked));
            if (autostart) {
                // Runs the button1 click handler on the UI thread, with null sender and args, as
                // though the user had clicked it.
                checkBox2.Invoke(new MethodInvoker(() => button1_Click(null, null)));
            }

            SendMessage("Initialisation complete.");

            donebackgroundinit = true;
        }


        /// <summary>
        /// Sends the user name and password to the service with function=isdonator and a 10-second
        /// timeout, and reads the reply as Windows-1252 text. The reply must be exactly "Pro",
        /// "Lite" or "Incorrect", with no trimming. Any other text, including the empty string left
        /// when the request throws (the exception is swallowed), is reported as no server response
        /// and treated as not donated.
        /// </summary>
        private void CheckDonation()
        {
            SendMessage("Checking for donation status...");

            // EscapeDataString encodes characters such as & or spaces in the user name or
            // password, so they cannot break the query string.
            WebRequest req = WebRequest.Create("https://radiation-monitor.example/service.php?user=" + Uri.EscapeDataString(textBox2.Text) + "&password=" + Uri.EscapeDataString(textBox3.Text) + "&function=isdonator");
            req.Timeout = 10000;
            string s = "";
            try
            {
                using (WebResponse wrs = req.GetResponse())
                {
                    Encoding enc = Encoding.GetEncoding(1252);
                    StreamReader sr = new StreamReader(wrs.GetResponseStream(), enc);
                    s = sr.ReadToEnd();
                    sr.Close();
                    wrs.Close();
                }
            }
            catch (Exception)
            {
            }

            if (s == "Pro")
            {
                SendMessage("You donated! Thank you so much for your support.");
                SetDonated();
                return;
            }
            if (s == "Lite")
            {
                SendMessage("Please consider donating to support development.");
                SetNotDonated();
                return;
            }
            if (s == "Incorrect")
            {
                SendMessage("Bad user/password!");
                SetNotDonated();
                return;
            }
            SendMessage("No server response. Server down or no internet connection.");
            SetNotDonated();
            return;
        }


        /// <summary>
        /// SetDonated and SetNotDonated are mirror images. Each toggles the same three controls:
        /// label43 on one side, button6 and richTextBox1 on the other.
        /// </summary>
        private void SetDonated()
        {
            label43.Visible = true;
            button6.Visible = false;
            richTextBox1.Visible = false;
        }
        private void SetNotDonated()
        {
            label43.Visible = false;
            richTextBox1.Visible = true;
            button6.Visible = true;
        }




        /// <summary>
        /// Rebuilds treeView1 from scratch. It first adds the fixed top-level nodes, in this order,
        /// then one node for each "RadLog " folder found under path. Every change to the control
        /// goes through Invoke, because this runs on the background worker.
        /// </summary>
        private void UpdateLogView()
        {
            treeView1.Invoke(new MethodInvoker(() => treeView1.Nodes.Clear()));

            TreeNode tn_synopsis = new TreeNode("Station synopsis");
            treeView1.Invoke(new MethodInvoker(() => treeView1.Nodes.Add(tn_synopsis)));

            TreeNode tn_current = new TreeNode("Current graph");
            tn_current.ContextMenuStrip = contextMenuStrip2;
            treeView1.Invoke(new MethodInvoker(() => treeView1.Nodes.Add(tn_current)));

            TreeNode tn_alerts = new TreeNode("Alerts and warnings");
            tn_alerts.ContextMenuStrip = contextMenuStrip3;
            treeView1.Invoke(new MethodInvoker(() => treeView1.Nodes.Add(tn_alerts)));

            treeView1.Invoke(new MethodInvoker(() => treeView1.Nodes.Add(new TreeNode("Last FTP image"))));

            TreeNode tn_trendreport = new TreeNode("Trend report summary");
            tn_trendreport.ContextMenuStrip = contextMenuStrip8;
            treeView1.Invoke(new MethodInvoker(() => treeView1.Nodes.Add(tn_trendreport)));

            // The long-term trend node and its five period children share contextMenuStrip6. The
            // children are added before the parent goes into the tree, so the parent takes a
            // single Invoke.
            TreeNode tn_trendview = new TreeNode("Long term trend view");
            tn_trendview.ContextMenuStrip = contextMenuStrip6;
            TreeNode lastmonth = new TreeNode("Last month");
            lastmonth.ContextMenuStrip = contextMenuStrip6;
            TreeNode last3months = new TreeNode("Last 3 months");
            last3months.ContextMenuStrip = contextMenuStrip6;
            TreeNode last6months = new TreeNode("Last 6 months");
            last6months.ContextMenuStrip = contextMenuStrip6;
            TreeNode lastyear = new TreeNode("Last year");
            lastyear.ContextMenuStrip = contextMenuStrip6;
            TreeNode last2years = new TreeNode("Last 2 years");
            last2years.ContextMenuStrip = contextMenuStrip6;
            tn_trendview.Nodes.Add(lastmonth);
            tn_trendview.Nodes.Add(last3months);
            tn_trendview.Nodes.Add(last6months);
            tn_trendview.Nodes.Add(lastyear);
            tn_trendview.Nodes.Add(last2years);
            treeView1.Invoke(new MethodInvoker(() => treeView1.Nodes.Add(tn_trendview)));

            TreeNode tn_coincidences = new TreeNode("Coincidences");
            tn_coincidences.ContextMenuStrip = contextMenuStrip15;
            treeView1.Invoke(new MethodInvoker(() => treeView1.Nodes.Add(tn_coincidences)));

            // Kept in a field because datapoint nodes are inserted directly after this node, found
            // by its index.
            tn_messagelog = new TreeNode("Message log");
            tn_messagelog.ContextMenuStrip = contextMenuStrip9;
            treeView1.Invoke(new MethodInvoker(() => treeView1.Nodes.Add(tn_messagelog)));


            // GetDirectories returns full paths. GetFileName takes the last segment so it can be
            // tested for the "RadLog " prefix.
            string[] fileEntries = Directory.GetDirectories(path);
            foreach (string fileName in fileEntries)
            {
                string name = Path.GetFileName(fileName);
                if (name.StartsWith("RadLog ")) //its a folder containing datapoint data
                {
                    try
                    {
                        // Replace removes every occurrence of "RadLog ", not only the prefix. What
                        // remains should be the stamp built in logftpUpload_Background, read at
                        // offsets 0, 4, 6, 9, 11 and 13 (offset 8 is the space).
                        name = name.Replace("RadLog ", "");
                        string yrstring = name.Substring(0, 4);
                        string monstring = name.Substring(4, 2);
                        string dystring = name.Substring(6, 2);
                        string hrstring = name.Substring(9, 2);
                        string minstring = name.Substring(11, 2);
                        string secstring = name.Substring(13, 2);
                        // A name that is too short throws from Substring, non-digit text throws
                        // from int.Parse, and an impossible month or time throws from the DateTime
                        // constructor. Each of these is caught per folder, reported, and that
                        // folder is skipped.
                        DateTime datapointlogdate = new DateTime(int.Parse(yrstring), int.Parse(monstring), int.Parse(dystring), int.Parse(hrstring), int.Parse(minstring), int.Parse(secstring));

                        // The node text uses the current culture's DateTime format, so how it
                        // looks depends on the machine's regional settings.
                        TreeNode tn = new TreeNode(datapointlogdate.ToString());
                        tn.ContextMenuStrip = contextMenuStrip2;

                        TreeNode item = new TreeNode("Radiation data");
                        item.ContextMenuStrip = contextMenuStrip2;

                        TreeNode item1 = new TreeNode("Trend report");
                        item1.ContextMenuStrip = contextMenuStrip8;

                        TreeNode item2 = new TreeNode("Distribution plot");
                        item2.ContextMenuStrip = contextMenuStrip7;

                        TreeNode item3 = new TreeNode("Notes");
                        item3.ContextMenuStrip = contextMenuStrip17;

                        tn.Nodes.Add(item);
                        tn.Nodes.Add(item1);
                        tn.Nodes.Add(item2);
                        tn.Nodes.Add(item3);

                        tn.Collapse();

                        // Each datapoint goes in immediately after the message log node, so later
                        // folders end up above earlier ones. Folders enumerated as A, B, C appear
                        // below the message log as C, B, A.
                        treeView1.Invoke(new MethodInvoker(() => treeView1.Nodes.Insert(treeView1.Nodes.IndexOf(tn_messagelog) + 1, tn)));
                    }
                    catch (Exception z)
                    {
                        SendMessage("Error updating local log view! " + z.Message);
                    }
                }
            }
        }


        /// <summary>
        /// Rebuilds treeView2 from two plain-text listings downloaded over HTTPS: a user list, then
        /// each user's datapointlist.txt, both one entry per line. Each user node gets five fixed
        /// children followed by its datapoint nodes.
        /// </summary>
        private void UpdateSharedView()
        {
            string s3 = "";

            TreeNode selectednode = new TreeNode();
            treeView2.Invoke(new MethodInvoker(() => selectednode = treeView2.SelectedNode));

            treeView2.Invoke(new MethodInvoker(() => treeView2.Nodes.Clear()));

            //populate the user list
            List<string> userlist = new List<string>();
            try
            {
                HttpWebRequest webrequest1 = (HttpWebRequest)WebRequest.Create("https://radiation-monitor.example/Shared/userlist.txt");
                webrequest1.Method = "GET";
                HttpWebResponse webresponse1 = (HttpWebResponse)webrequest1.GetResponse();
                Stream datastream1 = webresponse1.GetResponseStream();
                StreamReader streamreader1 = new StreamReader(datastream1);
                while ((s3 = streamreader1.ReadLine()) != null)
                {
                    userlist.Add(s3);
                }
                streamreader1.Close();
                webresponse1.Close();
            }
            catch (Exception ex)
            {
                // If the user list cannot be read, treeView2 stays empty and the success message
                // is not sent.
                SendMessage("Shared view - Error reading userlist! " + ex.Message);
                return;
            }

            foreach (string s in userlist)
            {
                List<string> datapointlist = new List<string>();

                try
                {
                    HttpWebRequest webrequest2 = (HttpWebRequest)WebRequest.Create("https://radiation-monitor.example/Shared/" + s + "/datapointlist.txt");
                    webrequest2.Method = "GET";
                    HttpWebResponse webresponse2 = (HttpWebResponse)webrequest2.GetResponse();
                    Stream datastream2 = webresponse2.GetResponseStream();
                    StreamReader streamreader2 = new StreamReader(datastream2);
                    while ((s3 = streamreader2.ReadLine()) != null)
                    {
                        datapointlist.Add(s3);
                    }
                    streamreader2.Close();
                    webresponse2.Close();
                }
                catch (Exception x)
                {
                    // If one user's list fails, datapointlist stays empty. That user's node is
                    // still added, with only the fixed children.
                    SendMessage("Shared view - Error loading datapoints for user " + s + " : " + x.Message);
                }

                TreeNode tn = new TreeNode(s);

                if (datapointlist != null)
                {
                    TreeNode nextfolder = new TreeNode("Station synopsis");
                    nextfolder.ContextMenuStrip = contextMenuStrip18;
                    tn.Nodes.Add(nextfolder);

                    TreeNode nextfolder0 = new TreeNode("Alerts and warnings");
                    nextfolder0.ContextMenuStrip = contextMenuStrip5;
                    tn.Nodes.Add(nextfolder0);

                    TreeNode nextfolder1 = new TreeNode("Trend report summary");
                    nextfolder1.ContextMenuStrip = contextMenuStrip11;
                    tn.Nodes.Add(nextfolder1);

                    TreeNode nextfolder4 = new TreeNode("Long term trend");
                    nextfolder4.ContextMenuStrip = contextMenuStrip10;
                    TreeNode subfolder01 = new TreeNode("Last month");
                    subfolder01.ContextMenuStrip = contextMenuStrip10;
                    TreeNode subfolder02 = new TreeNode("Last 3 months");
                    subfolder02.ContextMenuStrip = contextMenuStrip10;
                    TreeNode subfolder03 = new TreeNode("Last 6 months");
                    subfolder03.ContextMenuStrip = contextMenuStrip10;
                    TreeNode subfolder04 = new TreeNode("Last year");
                    subfolder04.ContextMenuStrip = contextMenuStrip10;
                    TreeNode subfolder05 = new TreeNode("Last 2 years");
                    subfolder05.ContextMenuStrip = contextMenuStrip10;
                    nextfolder4.Nodes.Add(subfolder01);
                    nextfolder4.Nodes.Add(subfolder02);
                    nextfolder4.Nodes.Add(subfolder03);
                    nextfolder4.Nodes.Add(subfolder04);
                    nextfolder4.Nodes.Add(subfolder05);
                    tn.Nodes.Add(nextfolder4);

                    TreeNode nextfolder5 = new TreeNode("Coincidences");
                    nextfolder5.ContextMenuStrip = contextMenuStrip16;
                    tn.Nodes.Add(nextfolder5);

                    // s3 is reused here as scratch space for each listing line. Lines without the
                    // "RadLog " prefix are ignored.
                    foreach (string ss in datapointlist)
                    {
                        s3 = ss;
                        if (s3.StartsWith("RadLog ")) //its a folder containing datapoint data
                        {
                            try
                            {
                                // The stamp is parsed the same way as in UpdateLogView. Here a
                                // parse failure is swallowed silently rather than reported.
                                s3 = s3.Replace("RadLog ", "");
                                string yrstring = s3.Substring(0, 4);
                                string monstring = s3.Substring(4, 2);
                                string dystring = s3.Substring(6, 2);
                                string hrstring = s3.Substring(9, 2);
                                string minstring = s3.Substring(11, 2);
                                string secstring = s3.Substring(13, 2);
                                DateTime datapointlogdate = new DateTime(int.Parse(yrstring), int.Parse(monstring), int.Parse(dystring), int.Parse(hrstring), int.Parse(minstring), int.Parse(secstring));

                                TreeNode X1 = new TreeNode(datapointlogdate.ToString());

                                TreeNode item = new TreeNode("Radiation data");
                                item.ContextMenuStrip = contextMenuStrip4;
                                X1.ContextMenuStrip = contextMenuStrip4;

                                TreeNode item2 = new TreeNode("Distribution plot");
                                item2.ContextMenuStrip = contextMenuStrip13;
                                TreeNode item1 = new TreeNode("Trend report");
                                item1.ContextMenuStrip = contextMenuStrip12;

                                TreeNode item3 = new TreeNode("Notes");
                                item3.ContextMenuStrip = contextMenuStrip17;

                                // The children are added as radiation data, distribution plot,
                                // trend report, notes. The local tree puts the trend report before
                                // the distribution plot.
                                X1.Nodes.Add(item);
                                X1.Nodes.Add(item2);
                                X1.Nodes.Add(item1);
                                X1.Nodes.Add(item3);



                                // Index 5 is the position just after the five fixed children
                                // (synopsis, alerts, trend summary, long-term trend,
                                // coincidences). Each later datapoint pushes the earlier ones
                                // down, so listing lines A, B, C appear as C, B, A.
                                tn.Nodes.Insert(5, X1);
                            }
                            catch (Exception) { }
                        }
                    }
                }
                // The user node is fully built before it enters the tree, so each user costs one
                // Invoke.
                treeView2.Invoke(new MethodInvoker(() => treeView2.Nodes.Add(tn)));
                
            }

            treeView2.Invoke(new MethodInvoker(() => treeView2.SelectedNode = selectednode));
            SendMessage("Successfully updated shared data viewer");
        }


        /// <summary>
        /// Opens its own connection on SFTP_port and passes the password through EncryptDecrypt, so
        /// callers supply it in that encoded form. The using blocks close the file and dispose the
        /// client even when Connect or UploadFile throws. Returns true only after the upload call
        /// returns.
        /// </summary>
        private bool ftpTransferSSH(string filepathtoupload, string savefilename, string ftpAddress, string username, string password, bool showerrors)
        {
            try
            {
                using (Stream localFile = File.OpenRead(filepathtoupload))
                using (SftpClient client = new SftpClient(ftpAddress, SFTP_port, username, EncryptDecrypt(password, 829734296)))
                {
                    client.Connect();
                    client.UploadFile(localFile, savefilename);
                    client.Disconnect();
                }
                return true;
            }
            catch (Exception ex)
            {
                if (showerrors) { SendMessage("Error in SFTP transfer: " + ex.Message); }
                return false;
            }
        }


        /// <summary>
        /// The caller owns the connected client. This method neither connects nor disconnects and
        /// only closes the local file, so it can be called many times on one session.
        /// </summary>
        private bool ftpTransferSSH_nonew(SftpClient sftp_client, string filepathtoupload, string savefilename, bool showerrors)
        {
            try
            {
                using (Stream localFile = File.OpenRead(filepathtoupload))
                {
                    sftp_client.UploadFile(localFile, savefilename);
                }
                return true;
            }
            catch (Exception ex)
            {
                if (showerrors) { SendMessage("Error in SFTP transfer: " + ex.Message); }
                return false;
            }
        }



        private bool ftpTransfer(string filepathtoupload, string savefilename, string ftpAddress, string username, string password, bool showerrors)
        {
            try
            {
                byte[] fileBuffer;
                fileBuffer = File.ReadAllBytes(filepathtoupload);
                FtpWebRequest webrequest1 = (FtpWebRequest)WebRequest.Create("ftp://" + ftpAddress + "/" + savefilename);
                webrequest1.Method = WebRequestMethods.Ftp.UploadFile;
                webrequest1.Credentials = new NetworkCredential(username, password);
                Stream UploadStream = webrequest1.GetRequestStream();
                UploadStream.Write(fileBuffer, 0, fileBuffer.Length);
                UploadStream.Close();
                return true;
            }
            catch (Exception ex)
            {
                if (showerrors) { SendMessage("Error in FTP transfer: " + ex.Message); }
                return false;
            }
        }

        /// <summary>
        /// Same as ftpTransferSSH, except the password goes to the client exactly as given, without
        /// EncryptDecrypt.
        /// </summary>
        private bool sftpTransfer(string filepathtoupload, string savefilename, string ftpAddress, string username, string password, bool showerrors)
        {
            try
            {
                using (Stream localFile = File.OpenRead(filepathtoupload))
                using (SftpClient client = new SftpClient(ftpAddress, SFTP_port, username, password))
                {
                    client.Connect();
                    client.UploadFile(localFile, savefilename);
                    client.Disconnect();
                }
                return true;
            }
            catch (Exception ex)
            {
                if (showerrors) { SendMessage("Error in SFTP transfer: " + ex.Message); }
                return false;
            }
        }



        /// <summary>
        /// Uses the caller's connected client. Any exception from CreateDirectory, such as the
        /// server refusing the path, becomes false.
        /// </summary>
        private bool ftpCreateDirectorySSH_nonew(SftpClient sftp_client, string directoryname, bool showerrors)
        {
            try
            {
                sftp_client.CreateDirectory(directoryname);
                return true;
            }
            catch (Exception ex)
            {
                if (showerrors)
                {
                    SendMessage("Error creating SFTP directory: " + ex.Message);
                }
                return false;
            }
        }
        /// <summary>
        /// Opens its own connection, with the password passed through EncryptDecrypt, to create a
        /// single directory.
        /// </summary>
        private bool ftpCreateDirectorySSH(string directoryname, string ftpAddress, string username, string password, bool showerrors)
        {
            try
            {
                using (SftpClient client = new SftpClient(ftpAddress, SFTP_port, username, EncryptDecrypt(password, 829734296)))
                {
                    client.Connect();
                    client.CreateDirectory(directoryname);
                    client.Disconnect();
                }
                return true;
            }
            catch (Exception ex)
            {
                if (showerrors)
                {
                    SendMessage("Error creating FTP directory: " + ex.Message);
                }
                return false;
            }
        }

        /// <summary>
        /// Deletes a single remote file. Inside this method the parameter path hides the form's
        /// path field.
        /// </summary>
        private bool ftpDeleteFileSSH(string path, string ftpAddress, string username, string password, bool showerrors)
        {
            try
            {
                using (SftpClient client = new SftpClient(ftpAddress, SFTP_port, username, EncryptDecrypt(password, 829734296)))
                {
                    client.Connect();
                    client.DeleteFile(path);
                    client.Disconnect();
                }
                return true;
            }
            catch (Exception ex)
            {
                if (showerrors)
                {
                    SendMessage("Error deleting FTP directory: " + ex.Message);
                }
                return false;
            }
        }
        /// <summary>
        /// Removes a remote tree depth-first. Entries "." and ".." are skipped so the recursion
        /// stays inside the tree. Subdirectories are emptied and removed through recursive calls,
        /// files are deleted, and the directory itself goes last. A directory that does not exist
        /// returns quietly. Other exceptions propagate to the caller, and the wrappers below turn
        /// them into false.
        /// </summary>
        protected void DeleteDirectoryRecursive(SftpClient sftp_client, string remoteDirectory)
        {
            if (!sftp_client.Exists(remoteDirectory))
                return;

            foreach (var file in sftp_client.ListDirectory(remoteDirectory))
            {
                if (!file.Name.Equals(".") && !file.Name.Equals(".."))
                {
                    if (file.IsDirectory)
                    {
                        SendMessage("Deleting subdirectory " + file.Name);
                        DeleteDirectoryRecursive(sftp_client, file.FullName);
                    }
                    else
                    {
                        SendMessage("Deleting file " + file.Name);
                        sftp_client.DeleteFile(file.FullName);
                    }
                }

            }
            SendMessage("Deleting directory " + remoteDirectory);
            // This comes after the loop because the directory has to be emptied before
            // DeleteDirectory can remove it.
            sftp_client.DeleteDirectory(remoteDirectory);
        }


        /// <summary>
        /// Wrapper over DeleteDirectoryRecursive that uses the caller's client. A failure partway
        /// through leaves whatever was already deleted still deleted.
        /// </summary>
        private bool ftpDeleteDirectorySSH_nonew(SftpClient sftp_client, string directoryname, bool showerrors)
        {
            try
            {
                DeleteDirectoryRecursive(sftp_client, directoryname);
                return true;
            }
            catch (Exception ex)
            {
                if (showerrors)
                {
                    SendMessage("Error deleting FTP directory: " + ex.Message);
                }
                return false;
            }
        }

        /// <summary>
        /// Opens its own connection for the recursive delete, with the password passed through
        /// EncryptDecrypt.
        /// </summary>
        private bool ftpDeleteDirectorySSH(string directoryname, string ftpAddress, string username, string password, bool showerrors)
        {
            try
            {
                using (SftpClient client = new SftpClient(ftpAddress, SFTP_port, username, EncryptDecrypt(password, 829734296)))
                {
                    client.Connect();

                    DeleteDirectoryRecursive(client, directoryname);

                    client.Disconnect();
                }
                return true;
            }
            catch (Exception ex)
            {
                if (showerrors)
                {
                    SendMessage("Error deleting FTP directory: " + ex.Message);
                }
                return false;
            }
        }

        /// <summary>
        /// Returns bare entry names, not full paths, including any "." and ".." entries the server
        /// lists. On failure it returns null, which callers can tell apart from an empty folder.
        /// The names are read after Disconnect, so this depends on ListDirectory having already
        /// returned the full listing.
        /// </summary>
        private List<string> ftpListSSH(string ftpAddress, string folderpath, string username, string password, bool showerrors)
        {
            try
            {
                List<string> lst = new List<string>();
                using (SftpClient client = new SftpClient(ftpAddress, SFTP_port, username, EncryptDecrypt(password, 829734296)))
                {
                    client.Connect();
                    var files = client.ListDirectory(folderpath);
                    client.Disconnect();
                    foreach (var file in files)
                    {
                        lst.Add(file.Name);
                    }
                }

                return lst;
            }
            catch (Exception ex)
            {
                if (showerrors)
                {
                    SendMessage("Error getting directory list: " + ex.Message);
                }
                return null;
            }
        }

        /// <summary>
        /// Same listing, using the caller's connected client, which stays open afterward.
        /// </summary>
        private List<string> ftpListSSH_nonew(SftpClient sftp_client, string folderpath, bool showerrors)
        {
            try
            {
                List<string> lst = new List<string>();
                var files = sftp_client.ListDirectory(folderpath);
                foreach (var file in files)
                {
                    lst.Add(file.Name);
                }

                return lst;
            }
            catch (Exception ex)
            {
                if (showerrors)
                {
                    SendMessage("Error getting directory list: " + ex.Message);
                }
                return null;
            }
        }



        /// <summary>
        /// Sends an FTP MakeDirectory request in passive, binary mode. KeepAlive false closes the
        /// control connection after the reply. Errors appear in a modal MessageBox rather than
        /// through SendMessage.
        /// </summary>
        private bool ftpCreateDirectory(string directoryname, string ftpAddress, string username, string password, bool showerrors)
        {
            try
            {
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create("ftp://" + ftpAddress + "/" + directoryname);
                request.Method = WebRequestMethods.Ftp.MakeDirectory;
                request.UsePassive = true;
                request.UseBinary = true;
                request.KeepAlive = false;
                request.Credentials = new NetworkCredential(username, password);
                FtpWebResponse response = (FtpWebResponse)request.GetResponse();
                response.Close();
                return true;
            }
            catch (Exception ex)
            {
                if (showerrors)
                {
                    MessageBox.Show("Error creating FTP directory: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return false;
            }
        }


        /// <summary>
        /// Lists only the server's root directory, one name per line. Returns null on failure, and
        /// reports the error through a MessageBox when showerrors is set.
        /// </summary>
        private List<string> ftpList(string ftpAddress, string username, string password, bool showerrors)
        {
            try
            {
                FtpWebRequest reqFTP = (FtpWebRequest)WebRequest.Create("ftp://" + ftpAddress + "/");
                reqFTP.Method = WebRequestMethods.Ftp.ListDirectory;
                reqFTP.Credentials = new NetworkCredential(username, password);
                reqFTP.UsePassive = true;
                reqFTP.UseBinary = true;
                reqFTP.KeepAlive = false;
                FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();
                Stream responseStream = response.GetResponseStream();
                StreamReader reader = new StreamReader(responseStream);
                List<string> lst = new List<string>();
                while (!reader.EndOfStream)
                {
                    lst.Add(reader.ReadLine());
                }
                reader.Close();
                responseStream.Close();
                response.Close();
                return lst;
            }
            catch (Exception ex)
            {
                if (showerrors)
                {
                    MessageBox.Show("Error getting directory list: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return null;
            }
        }
        /// <summary>
        /// Saves the averaging sample count right away and redraws the graph so the new value takes
        /// effect.
        /// </summary>
        private void numericUpDown12_ValueChanged(object sender, EventArgs e)
        {
            Settings.Default[ "averagesamples" ] = (int)numericUpDown12.Value;
            Settings.Default.Save();
            Redraw_Graph();
        }

        private void numericUpDown13_ValueChanged(object sender, EventArgs e)
        {
            Settings.Default[ "submissionperiod" ] = (int)numericUpDown13.Value;
            Settings.Default.Save();
            // The setting is in seconds and the timer interval in milliseconds, so a value of 30
            // gives 30000. The cast to int drops any fraction of the control's value.
            timer30s.Interval = (int)numericUpDown13.Value * 1000;
        }
    }
}
