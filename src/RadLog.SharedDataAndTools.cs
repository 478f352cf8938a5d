/*
 * Runs the form's log upkeep, shared-data uploads and deletions, and display-setting handlers. The
 * shared-data click handlers first confirm with the user. They then check the name in textBox2 and
 * the password in textBox3, first for blanks and then through CheckRadLogUser. Next they attach
 * one background method and backgroundworker2_RunWorkerCompletedAndRefresh to backgroundworker2
 * and start it. Each of the four background methods removes itself from DoWork on entry, opens its
 * own SftpClient with credentials passed through EncryptDecrypt, and reports progress through
 * SendMessage. The completion handler removes itself and reloads the log view through
 * refreshTimer_Tick. The other handlers save settings and redraw the graph, manage messagelog.txt,
 * or add or remove a startup shortcut.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Media;
using NAudio.Wave;
using System.Data.OleDb;
using Renci.SshNet;
using Renci.SshNet.Sftp;
using RadLogProfessional.Properties;
using System.Windows.Forms.DataVisualization.Charting;
using System.Diagnostics;

namespace RadLogProfessional
{
    public partial class RadLog : Form
    {
        /// <summary>
        /// After the user confirms, the local log folder is deleted with everything in it and then
        /// rebuilt. The rebuilt folder holds empty alertsandwarnings, coincidences and messagelog
        /// files, plus a stationsynopsis file with three placeholder lines. Any exception from the
        /// delete or the rebuild goes to SendMessage. A failure partway can leave the folder
        /// missing or only partly rebuilt.
        /// </summary>
        private void button11_Click(object sender, EventArgs e) //Deletes the local data and clears the log tree
        {
            DialogResult answer = MessageBox.Show("Are you sure you want to delete the local log data?", "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

            if (answer == DialogResult.OK)
            {
                SendMessage("Clearing local log data...");
                try
                {
                    // The recursive delete also removes every datapoint subfolder, so all local
                    // datapoints are gone after this line.
                    Directory.Delete(this.path, true); //true means it deletes all files and subdirectories
                    Directory.CreateDirectory(this.path); //still need to re-create the top directory
                    // File.Create returns an open FileStream, and Close releases the handle at
                    // once so later writes to these files are not blocked.
                    File.Create(this.path + "\\alertsandwarnings.txt").Close();
                    File.Create(this.path + "\\coincidences.txt").Close();
                    // WriteAllLines creates the synopsis file and writes the three strings, one
                    // per line.
                    File.WriteAllLines(this.path + "\\stationsynopsis.txt", new[] { @"Enter your detailed station information here.", @"Tell us about yourself.", @"Use this file to point out anything interesting about your data." });
                    File.Create(this.path + "\\messagelog.txt").Close();
                }
                catch (Exception ex)
                {
                    SendMessage("Error clearing local log: " + ex.Message);
                }
            }
        }

        private void button14_Click(object sender, EventArgs e) //Deletes your shared data.
        {
            DialogResult answer = MessageBox.Show("Are you sure you want to delete all of your shared data?", "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (answer == DialogResult.OK)
            {
                // Blank fields are rejected here, so CheckRadLogUser is only called with a
                // non-empty name and password.
                if (textBox2.Text.Equals("") || textBox3.Text.Equals(""))
                {
                    MessageBox.Show("You cannot do this without a valid username and password!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                if (!CheckRadLogUser(textBox2.Text, textBox3.Text))
                {
                    MessageBox.Show("You cannot do this without a valid username and password!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                // A request made while the worker is busy is dropped without any message. The
                // handlers are attached only when a run will actually start, because handlers
                // attached during a busy run would fire on the next run instead.
                if (!backgroundworker2.IsBusy)
                {
                    backgroundworker2.DoWork += DeleteSharedData_Background;
                    backgroundworker2.RunWorkerCompleted += backgroundworker2_RunWorkerCompletedAndRefresh;
                    backgroundworker2.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Shared completion handler for the four shared-data actions. It unsubscribes itself first
        /// so that a later run does not call it twice. It runs whether or not the work succeeded,
        /// because every background method catches its own exceptions.
        /// </summary>
        private void backgroundworker2_RunWorkerCompletedAndRefresh(object sender, RunWorkerCompletedEventArgs e)
        {
            backgroundworker2.RunWorkerCompleted -= backgroundworker2_RunWorkerCompletedAndRefresh;

            // Passes null sender and args, the same way button18_Click triggers a manual refresh.
            refreshTimer_Tick(null, null);
        }

        /// <summary>
        /// Runs on the worker thread. It deletes the user's whole folder on the server, then
        /// removes the user's name from the shared userlist.txt. The list is downloaded over HTTPS,
        /// edited in memory and written back over SFTP. It reads textBox2.Text directly rather than
        /// through Invoke.
        /// </summary>
        private void DeleteSharedData_Background(object sender, DoWorkEventArgs e)
        {
            //Clear the continuation event
            backgroundworker2.DoWork -= DeleteSharedData_Background;

            SendMessage("Deleting shared data...");
            List<string> temp = new List<string>();

            try
            {
                // Host, user name and password are stored encoded, and each is passed through
                // EncryptDecrypt with its own fixed key before use. The same construction appears
                // in all four background methods.
                var sftp = new SftpClient(EncryptDecrypt(this.SharedDataHost(), 213893473), this.SFTP_port_shareddata, EncryptDecrypt(this.SharedDataUser(), 628974474), EncryptDecrypt(this.SharedDataPassword(), 829734296));
                sftp.Connect();

                // The remote directory is named after the user name, so the user's datapoints and
                // station files are removed along with it.
                ftpDeleteDirectorySSH_nonew(sftp, textBox2.Text, true);

                SendMessage("Removing user from shared data userlist...");

                //Read userlist and remove the user from it.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(@"https://shared-data.example/Shared/userlist.txt");
                request.Method = "GET";
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                Stream responsestream = response.GetResponseStream();
                StreamReader responsestreamreader = new StreamReader(responsestream);
                string temp2;

                // Collects one entry per line until end of stream; an empty file gives an empty
                // list.
                while ((temp2 = responsestreamreader.ReadLine()) != null)
                {
                    temp.Add(temp2);
                }

                responsestreamreader.Close();
                response.Close();

                // List.Remove drops only the first exact, case-sensitive match. A name listed
                // twice keeps one copy, and a name that is absent leaves the list unchanged.
                temp.Remove(textBox2.Text);

                // The old list is deleted and an empty file is created and closed. The remaining
                // names are then appended, each followed by a line break. An exception between
                // these steps leaves the server list empty or missing.
                sftp.DeleteFile("userlist.txt");
                var file = sftp.Create("userlist.txt");
                file.Close();
                sftp.AppendAllLines("userlist.txt", temp.ToArray());
                sftp.Disconnect();
                sftp.Dispose();
                SendMessage("Clearing shared data completed.");
            }
            catch (Exception ex)
            {
                // Any exception from connecting onward lands here. It is shown in a MessageBox
                // raised from the worker thread rather than sent through SendMessage.
                MessageBox.Show("Error removing user from userlist: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Same confirmation and credential checks as the delete button, then starts
        /// SynchroniseSharedWithLog_Background on backgroundworker2.
        /// </summary>
        private void button15_Click(object sender, EventArgs e) //Synchronise your shared data with your current log.
        {
            DialogResult answer = MessageBox.Show("Are you sure you want to copy your local log datapoints to shared data?", "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (answer == DialogResult.OK)
            {
                if (textBox2.Text.Equals("") || textBox3.Text.Equals(""))
                {
                    MessageBox.Show("You cannot do this without a valid username and password!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                if (!CheckRadLogUser(textBox2.Text, textBox3.Text))
                {
                    MessageBox.Show("You cannot do this without a valid username and password!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                if (!backgroundworker2.IsBusy)
                {
                    backgroundworker2.DoWork += SynchroniseSharedWithLog_Background;
                    backgroundworker2.RunWorkerCompleted += backgroundworker2_RunWorkerCompletedAndRefresh;
                    backgroundworker2.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Makes sure the user exists on the server and uploads three station files. It then walks
        /// the local subfolders, and for each folder whose name starts with "RadLog " it uploads
        /// graphdata.xml only. A folder that is new on the server is created and registered with
        /// CreateDatapointOnShared. A folder already there just has its graph data overwritten.
        /// Other datapoint files are not sent by this path.
        /// </summary>
        private void SynchroniseSharedWithLog_Background(object sender, DoWorkEventArgs e)
        {
            //Clear the continuation event
            backgroundworker2.DoWork -= SynchroniseSharedWithLog_Background;

            SendMessage("Copying local log to shared data...");

            try
            {
                var sftp = new SftpClient(EncryptDecrypt(this.SharedDataHost(), 213893473), this.SFTP_port_shareddata, EncryptDecrypt(this.SharedDataUser(), 628974474), EncryptDecrypt(this.SharedDataPassword(), 829734296));

                sftp.Connect();

                // Runs before any upload, the same order MoveDatapoint_Background uses.
                CreateUserOnShared(sftp, textBox2.Text);
                List<String> taglist = new List<string>(Directory.EnumerateDirectories(path));

                taglist.Remove(@"Current graph");

                SendMessage("Transferring alertsandwarnings and stationinfo...");
                // Local paths are built with backslashes under this.path. Remote paths use forward
                // slashes and are relative, starting with the user name. Every transfer in this
                // file passes false as the last argument.
                ftpTransferSSH_nonew(sftp, this.path + @"\alertsandwarnings.txt", this.textBox2.Text + @"/alertsandwarnings.txt", false); //Transfer alerts and warnings
                ftpTransferSSH_nonew(sftp, this.path + @"\stationinfo.txt", this.textBox2.Text + @"/stationinfo.txt", false);
                ftpTransferSSH_nonew(sftp, this.path + @"\trendreportsummary.txt", this.textBox2.Text + @"/trendreportsummary.txt", false); //Transfer trend report summary
                foreach (String temp in taglist)
                {
                    // Directory entries are full paths. GetFileName keeps only the last segment,
                    // so the prefix test sees a name such as "RadLog " followed by the timestamp
                    // digits.
                    String temp2 = Path.GetFileName(temp);
                    // The prefix test is case-sensitive, and any folder without the "RadLog "
                    // prefix is skipped.
                    if (temp2.StartsWith("RadLog "))
                    {
                        SendMessage("Creating and transferring datapoint " + temp);
                        // Exists chooses the branch. Only a folder that is new on the server is
                        // passed to CreateDatapointOnShared, so an existing datapoint is not
                        // registered again.
                        if (sftp.Exists(this.textBox2.Text + @"/" + temp2) == false)
                        {
                            sftp.CreateDirectory(this.textBox2.Text + @"/" + temp2);
                            ftpTransferSSH_nonew(sftp, this.path + @"\" + temp2 + @"\graphdata.xml", this.textBox2.Text + @"/" + temp2 + @"/graphdata.xml", false); //Transfer graph data only
                            // Registration comes after the upload, so an exception in the transfer
                            // skips it and jumps to the catch.
                            CreateDatapointOnShared(sftp, temp2);
                        }
                        else
                        {
                            SendMessage("Datapoint was already there. Rewriting data anyway.");
                            ftpTransferSSH_nonew(sftp, this.path + @"\" + temp2 + @"\graphdata.xml", this.textBox2.Text + @"/" + temp2 + @"/graphdata.xml", false); //Transfer graph data only
                        }
                    }

                }
                sftp.Disconnect();
                sftp.Dispose();
                SendMessage("Completed copying local log to shared data.");
            }
            catch (Exception ex)
            {
                // Unlike the other handlers in this file, the error message also includes the
                // stack trace.
                SendMessage("Error copying log to shared data: " + ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// A manual refresh reuses the timer's handler with null arguments.
        /// </summary>
        private void button18_Click(object sender, EventArgs e) //Refresh log button
        {
            refreshTimer_Tick(null, null);
        }

        /// <summary>
        /// Turns the selected treeView2 node's text into a datapoint folder name. It removes that
        /// name from the user's datapointlist.txt, which is read over HTTPS and rewritten over
        /// SFTP, and then deletes the folder on the server.
        /// </summary>
        private void DeleteDatapoint_Background(object sender, DoWorkEventArgs e)
        {
            //Clear the continuation event
            backgroundworker2.DoWork -= DeleteDatapoint_Background;

            try
            {
                SendMessage("Deleting datapoint from shared data...");
                var sftp = new SftpClient(EncryptDecrypt(this.SharedDataHost(), 213893473), this.SFTP_port_shareddata, EncryptDecrypt(this.SharedDataUser(), 628974474), EncryptDecrypt(this.SharedDataPassword(), 829734296));

                sftp.Connect();

                //Get text of treenode as datetime to append RadLog to.
                TreeNode temp = new TreeNode();
                // SelectedNode is read on the UI thread through a synchronous Invoke, which
                // replaces the placeholder TreeNode before the next line runs.
                treeView2.Invoke((MethodInvoker)(() => temp = treeView2.SelectedNode));
                // DateTime.Parse uses the current culture. Node text that is not a date throws,
                // and the catch below reports it.
                DateTime dt = DateTime.Parse(temp.Text);
                // Builds a zero-padded four-digit year, month and day, a space, then hour, minute
                // and second. For example, a time of 9:05:03 becomes "090503" after the space.
                String directory = dt.Year.ToString("0000") + dt.Month.ToString("00") + dt.Day.ToString("00") + " " + dt.Hour.ToString("00") + dt.Minute.ToString("00") + dt.Second.ToString("00");

                //Read datapoint list, remove datapoint name from it and reupload updated list. Then delete directory.
                List<String> dpointlist = new List<String>();
                SendMessage("Getting datapoint list...");
                // The list is fetched from the user's own folder, named by textBox2.Text.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(@"https://shared-data.example/Shared/" + textBox2.Text + @"/datapointlist.txt");
                request.Method = "GET";
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                Stream responsestream = response.GetResponseStream();
                StreamReader responsestreamreader = new StreamReader(responsestream);
                string temp2;

                while ((temp2 = responsestreamreader.ReadLine()) != null)
                {
                    dpointlist.Add(temp2);
                }

                responsestreamreader.Close();
                response.Close();

                // The entry must match exactly, including the "RadLog " prefix, and only its first
                // occurrence is removed.
                dpointlist.Remove(@"RadLog " + directory);
                SendMessage("Updating datapoint list...");
                // These paths begin with a slash, so they resolve from the SFTP root rather than
                // from the working directory used by the relative paths elsewhere.
                sftp.DeleteFile(@"/" + textBox2.Text + @"/datapointlist.txt");
                var file = sftp.Create(@"/" + textBox2.Text + @"/datapointlist.txt");
                file.Close();
                sftp.AppendAllLines(@"/" + textBox2.Text + @"/datapointlist.txt", dpointlist.ToArray());

                SendMessage("Removing datapoint data...");
                // The folder is deleted after the list is rewritten, so a failure here leaves the
                // list already without the entry.
                ftpDeleteDirectorySSH_nonew(sftp, textBox2.Text + @"/RadLog " + directory, true);
                sftp.Disconnect();
                sftp.Dispose();

                SendMessage("Deleting datapoint complete.");
            }
            catch (Exception ex)
            {
                SendMessage("Error deleting datapoint from shared data: " + ex.Message);
            }
        }

        private void deleteDatapointOnSharedToolStripMenuItem_Click(object sender, EventArgs e) //Delete datapoint from shared data.
        {
            // Nodes with no parent are ignored; the parent's text is what gets compared with the
            // user name below.
            if (treeView2.SelectedNode == null || treeView2.SelectedNode.Parent == null) return;

            if ((treeView2.SelectedNode.Parent.Text != textBox2.Text) && CheckRadLogUser(textBox2.Text, textBox3.Text))
            {
                MessageBox.Show("You cannot delete datapoints from other users.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            DialogResult answer = MessageBox.Show("Are you sure you want to delete the datapoint from the shared data?", "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (answer == DialogResult.OK)
            {
                if (textBox2.Text.Equals("") || textBox3.Text.Equals(""))
                {
                    MessageBox.Show("You cannot do this without a valid username and password!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                if (!CheckRadLogUser(textBox2.Text, textBox3.Text))
                {
                    MessageBox.Show("You cannot do this without a valid username and password!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                if (!backgroundworker2.IsBusy)
                {
                    backgroundworker2.DoWork += DeleteDatapoint_Background;
                    backgroundworker2.RunWorkerCompleted += backgroundworker2_RunWorkerCompletedAndRefresh;
                    backgroundworker2.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Uploads the selected treeView1 datapoint and the five station files to the user's server
        /// folder, then registers the datapoint. The local copies are left in place.
        /// </summary>
        private void MoveDatapoint_Background(object sender, DoWorkEventArgs e)
        {
            //Clear the continuation event
            backgroundworker2.DoWork -= MoveDatapoint_Background;

            try
            {
                SendMessage("Moving local log datapoint to shared data...");

                var sftp = new SftpClient(EncryptDecrypt(this.SharedDataHost(), 213893473), this.SFTP_port_shareddata, EncryptDecrypt(this.SharedDataUser(), 628974474), EncryptDecrypt(this.SharedDataPassword(), 829734296));

                sftp.Connect();
                CreateUserOnShared(sftp, this.textBox2.Text); // a station's first datapoint needs its folder and userlist line

                //Get text of treenode as datetime to append RadLog to.
                TreeNode temp = new TreeNode();
                // As in DeleteDatapoint_Background, the selection is read on the UI thread, and
                // its text must parse as a date.
                treeView1.Invoke((MethodInvoker)(() => temp = treeView1.SelectedNode));
                DateTime dt = DateTime.Parse(temp.Text);
                String directory = dt.Year.ToString("0000") + dt.Month.ToString("00") + dt.Day.ToString("00") + " " + dt.Hour.ToString("00") + dt.Minute.ToString("00") + dt.Second.ToString("00");
                String directoryXTAG = @"RadLog " + directory;

                SendMessage("Creating datapoint directory...");
                // The folder is created only when absent, so repeating the action overwrites the
                // files already there.
                if (sftp.Exists(this.textBox2.Text + @"/" + directoryXTAG) == false)
                {
                    sftp.CreateDirectory(this.textBox2.Text + @"/" + directoryXTAG);
                }

                SendMessage("Transferring data...");
                // The station-level files go to the user's folder before the per-datapoint files.
                ftpTransferSSH_nonew(sftp, this.path + @"\alertsandwarnings.txt", this.textBox2.Text + @"/alertsandwarnings.txt", false); //Transfer alerts and warnings
                ftpTransferSSH_nonew(sftp, this.path + @"\coincidences.txt", this.textBox2.Text + @"/coincidences.txt", false);
                ftpTransferSSH_nonew(sftp, this.path + @"\stationinfo.txt", this.textBox2.Text + @"/stationinfo.txt", false);
                ftpTransferSSH_nonew(sftp, this.path + @"\stationsynopsis.txt", this.textBox2.Text + @"/stationsynopsis.txt", false);
                ftpTransferSSH_nonew(sftp, this.path + @"\trendreportsummary.txt", this.textBox2.Text + @"/trendreportsummary.txt", false);

                // Four per-datapoint files are sent from the local datapoint folder into the
                // matching remote one.
                ftpTransferSSH_nonew(sftp, this.path + @"\" + directoryXTAG + @"\graphdata.xml", this.textBox2.Text + @"/" + directoryXTAG + @"/graphdata.xml", false);
                ftpTransferSSH_nonew(sftp, this.path + @"\" + directoryXTAG + @"\distributionplotdata.xml", this.textBox2.Text + @"/" + directoryXTAG + @"/distributionplotdata.xml", false);
                ftpTransferSSH_nonew(sftp, this.path + @"\" + directoryXTAG + @"\notes.txt", this.textBox2.Text + @"/" + directoryXTAG + @"/notes.txt", false);
                ftpTransferSSH_nonew(sftp, this.path + @"\" + directoryXTAG + @"\trendreport.txt", this.textBox2.Text + @"/" + directoryXTAG + @"/trendreport.txt", false);

                SendMessage("Updating datapoint list...");
                // Registration runs only after every transfer above has returned without an
                // exception.
                CreateDatapointOnShared(sftp, directoryXTAG);

                sftp.Disconnect();
                sftp.Dispose();
                SendMessage("Moving local log datapoint to shared data completed.");
            }
            catch (Exception ex)
            {
                SendMessage("Error moving datapoint to shared data: " + ex.Message);
            }
        }

        /// <summary>
        /// Only a null selection and the "Current graph" node are refused here; any other node text
        /// must parse as a date in the background method.
        /// </summary>
        private void copyDataToSharedDataToolStripMenuItem_Click(object sender, EventArgs e) //Copy datapoint to shared data.
        {
            //Establish that only current log datapoints can be moved.
            if (treeView1.SelectedNode == null) return;
            if (treeView1.SelectedNode.Text == "Current graph")
            {
                MessageBox.Show("You cannot move the current graph to shared data.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            DialogResult answer = MessageBox.Show("Are you sure you want to copy this datapoint to the shared data?", "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (answer == DialogResult.OK)
            {
                if (textBox2.Text.Equals("") || textBox3.Text.Equals(""))
                {
                    MessageBox.Show("You cannot do this without a valid username and password!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                if (!CheckRadLogUser(textBox2.Text, textBox3.Text))
                {
                    MessageBox.Show("You cannot do this without a valid username and password!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                if (!backgroundworker2.IsBusy)
                {
                    backgroundworker2.DoWork += MoveDatapoint_Background;
                    backgroundworker2.RunWorkerCompleted += backgroundworker2_RunWorkerCompletedAndRefresh;
                    backgroundworker2.RunWorkerAsync();
                }
            }
        }

        private void button16_Click(object sender, EventArgs e) //Map refresh button
        {
            // Reloads the page that the browser control currently shows.
            webBrowser1.Refresh();
        }

        /// <summary>
        /// The setting is saved on every text change, so each keystroke writes the settings file.
        /// </summary>
        private void richTextBox4_TextChanged(object sender, EventArgs e) //Savedata for custom email text
        {
            Settings.Default["customemailtext"] = this.richTextBox4.Text;
            Settings.Default.Save();
        }

        /// <summary>
        /// Stores the check state as a bool, saves it, then redraws the graph so the new value
        /// takes effect at once.
        /// </summary>
        private void checkBox12_CheckedChanged(object sender, EventArgs e) //Mean drawer
        {
            if (checkBox12.Checked)
            {
                Settings.Default["drawmean"] = true;
                Settings.Default.Save();
            }
            else
            {
                Settings.Default["drawmean"] = false;
                Settings.Default.Save();
            }

            Redraw_Graph();
        }

        /// <summary>
        /// Same store, save and redraw sequence, for the grid line setting.
        /// </summary>
        private void checkBox13_CheckedChanged(object sender, EventArgs e) //Gridline drawer
        {
            if (checkBox13.Checked)
            {
                Settings.Default["drawgridlines"] = true;
                Settings.Default.Save();
            }
            else
            {
                Settings.Default["drawgridlines"] = false;
                Settings.Default.Save();
            }

            Redraw_Graph();
        }

        /// <summary>
        /// Same store, save and redraw sequence, for the moving average setting.
        /// </summary>
        private void checkBox16_CheckedChanged(object sender, EventArgs e) //Moving average drawer
        {
            if (checkBox16.Checked)
            {
                Settings.Default["drawmovingavg"] = true;
                Settings.Default.Save();
            }
            else
            {
                Settings.Default["drawmovingavg"] = false;
                Settings.Default.Save();
            }

            Redraw_Graph();
        }

        /// <summary>
        /// Same store, save and redraw sequence, for the subtitle visibility setting.
        /// </summary>
        private void checkBox15_CheckedChanged(object sender, EventArgs e) //Subtitle drawer
        {
            if (checkBox15.Checked)
            {
                Settings.Default["drawsubtitletext"] = true;
                Settings.Default.Save();
            }
            else
            {
                Settings.Default["drawsubtitletext"] = false;
                Settings.Default.Save();
            }

            Redraw_Graph();
        }

        /// <summary>
        /// Same store, save and redraw sequence, for the title setting.
        /// </summary>
        private void checkBox14_CheckedChanged(object sender, EventArgs e) //Title drawer
        {
            if (checkBox14.Checked)
            {
                Settings.Default["drawtitle"] = true;
                Settings.Default.Save();
            }
            else
            {
                Settings.Default["drawtitle"] = false;
                Settings.Default.Save();
            }

            Redraw_Graph();
        }

        /// <summary>
        /// Subtitle text is saved and the graph redrawn on every change, so typing redraws once per
        /// keystroke.
        /// </summary>
        private void textBox10_TextChanged(object sender, EventArgs e)
        {
            Settings.Default["subtitletext"] = this.textBox10.Text;
            Settings.Default.Save();

            Redraw_Graph();
        }

        /// <summary>
        /// Only the message window is cleared; messagelog.txt is left as it is.
        /// </summary>
        private void button19_Click(object sender, EventArgs e) // Clears the message log
        {
            richTextBox2.Clear();
            SendMessage("Cleared message window.");
        }

        /// <summary>
        /// LoadFile with PlainText replaces the window's contents with the whole message log file.
        /// If loading fails, the window stays cleared.
        /// </summary>
        private void button20_Click(object sender, EventArgs e) // Loads entire message history
        {
            richTextBox2.Clear();
            try
            {
                richTextBox2.LoadFile(this.path + @"\messagelog.txt", RichTextBoxStreamType.PlainText);
            }
            catch (Exception ex)
            {
                SendMessage("Error loading message log: " + ex.Message);
            }

        }

        private void button21_Click(object sender, EventArgs e)  // Clears the entire message history
        {
            // The SendMessage below runs before the file is deleted and recreated.
            DialogResult answer = MessageBox.Show("Are you sure you want to delete the entire message history?", "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (answer == DialogResult.OK)
            {
                richTextBox2.Clear();
                SendMessage("Cleared entire message history");
                try
                {
                    // Deleting and then creating the file leaves an empty messagelog.txt at the
                    // same path.
                    File.Delete(this.path + @"\messagelog.txt");
                    FileStream temp = File.Create(this.path + @"\messagelog.txt");
                    temp.Close();
                }
                catch (Exception ex)
                {
                    SendMessage("Error deleting message log history." + ex.Message);
                }
            }
        }

        /// <summary>
        /// Nothing happens while initialising is true, so neither the shortcut nor the setting is
        /// touched then.
        /// </summary>
        private void checkBox17_CheckedChanged(object sender, EventArgs e) //Run at windows startup
        {
            if (!initialising)
            {
                if (checkBox17.Checked)
                {
                    try
                    {
                        // The shell object is created from its CLSID and used through dynamic, so
                        // CreateShortcut and the shortcut's properties are resolved only at run
                        // time.
                        Type t = Type.GetTypeFromCLSID(new Guid("72C24DD5-D70A-438B-8A42-98424B88AFB8")); //Windows shell type
                        dynamic shell = Activator.CreateInstance(t);

                        try
                        {
                            // The .lnk file goes in the current user's Startup folder under a
                            // fixed name, and the removal branch deletes that same name.
                            var lnk = shell.CreateShortcut(Environment.GetFolderPath(Environment.SpecialFolder.Startup) + @"\RadLogProfessional.lnk");
                            try
                            {
                                lnk.TargetPath = Application.ExecutablePath;
                                // The ", 0" suffix selects the first icon stored in the
                                // executable.
                                lnk.IconLocation = Application.ExecutablePath + ", 0";
                                lnk.Save();
                            }
                            finally
                            {
                                // The nested finally blocks release the shortcut and then the
                                // shell COM object even when Save throws.
                                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(lnk);
                            }
                        }
                        finally
                        {
                            System.Runtime.InteropServices.Marshal.FinalReleaseComObject(shell);
                        }
                        // The setting is saved only after the shortcut has been written, so a
                        // failure leaves the stored value unchanged.
                        Settings.Default["startwithwindows"] = true;
                        Settings.Default.Save();

                        SendMessage("Sucessfully added RadLog to startup programs");
                    }
                    catch (Exception ex)
                    {
                        SendMessage("Error adding RadLog to startup programs: " + ex.Message);
                    }
                }
                else
                {
                    try
                    {
                        // File.Delete raises no error when the shortcut file does not exist.
                        File.Delete(Environment.GetFolderPath(Environment.SpecialFolder.Startup) + @"\RadLogProfessional.lnk");
                        SendMessage("Sucessfully removed RadLog to startup programs");
                    }
                    catch (Exception ex)
                    {
                        SendMessage("Error removing RadLog from startup programs: " + ex.Message);
                    }

                    // In this branch the setting is cleared even if the delete threw, unlike the
                    // add branch.
                    Settings.Default["startwithwindows"] = false;
                    Settings.Default.Save();
                }
            }
        }

        /// <summary>
        /// Stores the check state as the reportftpsuccess setting; no redraw is needed for this
        /// one.
        /// </summary>
        private void checkBox18_CheckedChanged(object sender, EventArgs e) //Report successful FTP transfer
        {
            if (checkBox18.Checked)
            {
                Settings.Default["reportftpsuccess"] = true;
                Settings.Default.Save();
            }
            else
            {
                Settings.Default["reportftpsuccess"] = false;
                Settings.Default.Save();
            }
        }
    }
}
