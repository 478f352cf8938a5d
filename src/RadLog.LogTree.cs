namespace RadLogProfessional
{
    using System;
    using System.Drawing;
    using System.Windows.Forms.DataVisualization.Charting;

    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.IO;
    using System.Net;
    using System.Security.Cryptography.X509Certificates;
    using System.Security.Cryptography;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;

    using NAudio.Wave;
    using RadLogProfessional.Properties;
    using Renci.SshNet;
    using Renci.SshNet.Common;

    /// <summary>
    /// Provides data logging capability and analysis tools for a Geiger counter.
    /// </summary>
    public partial class RadLog : Form
    {
        /// <summary>
        /// Exports alert and warning log to txt file on local host.
        /// </summary>
        void exportLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog savefiledialog = new SaveFileDialog();
            savefiledialog.Filter = "Text file|*.txt";
            savefiledialog.Title = "Save a text file";
            // ShowDialog's result is not checked. A cancelled dialog leaves FileName empty, which
            // the next test catches.
            savefiledialog.ShowDialog();

            // If the file name is not an empty string
            if (savefiledialog.FileName != "")
            {
                // Saves the file via a FileStream created by the OpenFile method.
                System.IO.FileStream fs = (System.IO.FileStream)savefiledialog.OpenFile();

                // Checks the file extension for the file type required
                switch (savefiledialog.FilterIndex)
                {
                    // FilterIndex is 1-based and the filter has one entry, so case 1 is the only
                    // reachable case.
                    case 1:
                        try
                        {
                            // This works only while the panel's first control is the log
                            // RichTextBox. With a chart or label shown, the cast throws and is
                            // reported.
                            RichTextBox tmp = (RichTextBox)this.splitContainer1.Panel2.Controls[0];
                            tmp.SaveFile(fs, RichTextBoxStreamType.PlainText);
                            SendMessage("Exported alert and warnings log file");
                        }
                        catch (Exception ex)
                        {
                            SendMessage("Error saving alert text: " + ex.Message);
                        }

                        break;
                }

                // Closes the file stream
                fs.Close();
            }
        }

        /// <summary>
        /// Saves the graph image.
        /// </summary>
        void exportGraphToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog savefiledialog = new SaveFileDialog();
            // The filter order fixes FilterIndex: 1 is JPEG, 2 is BMP and 3 is GIF. An extension
            // typed by the user does not change the format written.
            savefiledialog.Filter = "JPeg Image|*.jpg|Bitmap Image|*.bmp|Gif Image|*.gif";
            savefiledialog.Title = "Save an Image File";
            savefiledialog.ShowDialog();

            // If the file name is not an empty string
            if (savefiledialog.FileName != "")
            {
                // Saves the Image via a FileStream created by the OpenFile method.
                System.IO.FileStream fs = (System.IO.FileStream)savefiledialog.OpenFile();

                // Checks the file extension for the file type required
                try
                {
                    // This works only while a Chart fills the panel. The loading label or log text
                    // makes the cast throw, and the catch below reports it.
                    Chart tmp = (Chart)this.splitContainer1.Panel2.Controls[0];

                    switch (savefiledialog.FilterIndex)
                    {
                        case 1:
                            tmp.SaveImage(fs, System.Drawing.Imaging.ImageFormat.Jpeg);
                            break;

                        case 2:
                            tmp.SaveImage(fs, System.Drawing.Imaging.ImageFormat.Bmp);
                            break;

                        case 3:
                            tmp.SaveImage(fs, System.Drawing.Imaging.ImageFormat.Gif);
                            break;
                    }

                    SendMessage("Saved image of log datapoint graph");
                }
                catch (Exception ex)
                {
                    SendMessage("Error saving graph image of log datapoint: " + ex.Message);
                }

                // Closes the file stream
                fs.Close();
            }
        }

        /// <summary>
        /// Deletes a log node.
        /// </summary>
        void deleteLogNodeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to delete this datapoint?", "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                try
                {
                    // A null SelectedNode throws here and is reported by the catch below. For
                    // "Current graph" only its data file is removed; its folder and tree node
                    // remain.
                    if (treeView1.SelectedNode.Text == "Current graph")
                    {
                        // Delete the data file so it isnt loaded next time
                        System.IO.File.Delete(path + "\\Current graph\\graphdata.xml");

                        // Clear the graph
                        splitContainer1.Panel2.Controls.Clear();
                    }
                    else
                    {
                        // DateTime.Parse uses the current culture, so the node text has to be in a
                        // form that culture reads. Text that fails to parse throws
                        // FormatException, which is caught below, and nothing is deleted.
                        DateTime dt = DateTime.Parse(treeView1.SelectedNode.Text);
                        // Rebuilds the folder stamp as yyyyMMdd HHmmss with zero padding. A node
                        // that parses to 5 March 2014, 07:08:09 gives "20140305 070809", so the
                        // folder is "RadLog 20140305 070809".
                        String file = dt.Year.ToString("0000") + dt.Month.ToString("00") + dt.Day.ToString("00") + " " + dt.Hour.ToString("00") + dt.Minute.ToString("00") + dt.Second.ToString("00");

                        if (System.IO.File.Exists(path + "\\RadLog " + file + "\\graphdata.xml"))
                        {
                            System.IO.File.Delete(path + "\\RadLog " + file + "\\graphdata.xml");
                        }
                        if (System.IO.File.Exists(path + "\\RadLog " + file + "\\distributionplotdata.xml"))
                        {
                            System.IO.File.Delete(path + "\\RadLog " + file + "\\distributionplotdata.xml");
                        }
                        if (System.IO.File.Exists(path + "\\RadLog " + file + "\\trendreport.txt"))
                        {
                            System.IO.File.Delete(path + "\\RadLog " + file + "\\trendreport.txt");
                        }
                        if (System.IO.File.Exists(path + "\\RadLog " + file + "\\notes.txt"))
                        {
                            System.IO.File.Delete(path + "\\RadLog " + file + "\\notes.txt");
                        }

                        // Without the recursive flag, Directory.Delete only removes an empty
                        // folder, so the four known files are deleted first. Any other file left
                        // in the folder makes this throw, and the node stays in the tree.
                        System.IO.Directory.Delete(path + "\\RadLog " + file);

                        // Clear the graph
                        splitContainer1.Panel2.Controls.Clear();
                        // The node is removed only after the folder is gone, so a failed delete
                        // leaves the tree still matching the disk.
                        treeView1.SelectedNode.Remove();
                        SendMessage("Deleted datapoint " + file + " OK.");
                    }
                }
                catch (Exception ex)
                {
                    SendMessage("Error deleting datapoint: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Exports the graph raw data as xml file.
        /// </summary>
        void exportDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog savefiledialog = new SaveFileDialog();
            savefiledialog.Filter = "XML file|*.xml";
            savefiledialog.Title = "Save an xml file";
            savefiledialog.ShowDialog();

            // If the file name is not an empty string
            if (savefiledialog.FileName != "")
            {
                // Saves the data via a FileStream created by the OpenFile method.
                System.IO.FileStream fs = (System.IO.FileStream)savefiledialog.OpenFile();

                // Checks the file extension for the file type required
                switch (savefiledialog.FilterIndex)
                {
                    case 1:
                        try
                        {
                            // create a reference to the chart object on the splitcontainer
                            Chart tmp = (Chart)this.splitContainer1.Panel2.Controls[0];
                            // The exported series is named after the unit chosen in comboBox3, for
                            // example "CPM".
                            DataSet ds = tmp.DataManipulator.ExportSeriesValues(comboBox3.SelectedItem.ToString());
                            ds.WriteXml(fs, System.Data.XmlWriteMode.WriteSchema);

                            SendMessage("Exported graph data to xml file");
                        }
                        catch (Exception ex)
                        {
                            SendMessage("Error saving graph data: " + ex.Message);
                        }

                        break;
                }

                // Closes the file stream
                fs.Close();
            }
        }

        /// <summary>
        /// Exports the graph moving average data as xml file.
        /// </summary>
        void exportMovingAverageDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog savefiledialog = new SaveFileDialog();
            savefiledialog.Filter = "XML file|*.xml";
            savefiledialog.Title = "Save an xml file";
            savefiledialog.ShowDialog();

            // If the file name is not an empty string
            if (savefiledialog.FileName != "")
            {
                // Saves the data via a FileStream created by the OpenFile method.
                System.IO.FileStream fs = (System.IO.FileStream)savefiledialog.OpenFile();

                // create a reference to the chart object on the splitcontainer
                Chart chart1;

                // Checks the file extension for the file type required
                switch (savefiledialog.FilterIndex)
                {
                    case 1:
                        try
                        {
                            chart1 = (Chart)this.splitContainer1.Panel2.Controls[0];

                            // Average series are named by unit plus " average", for example "CPM
                            // average".
                            DataSet ds = chart1.DataManipulator.ExportSeriesValues(comboBox3.SelectedItem.ToString() + " average");
                            ds.WriteXml(fs, System.Data.XmlWriteMode.WriteSchema);
                            
                            SendMessage("Exported graph average data to xml file");
                        }
                        catch (Exception ex)
                        {
                            SendMessage("Error saving average graph data to xml file: " + ex.Message);
                        }

                        break;
                }

                // Closes the file stream
                fs.Close();
            }
        }

        /// <summary>
        /// Exports the trend graph cpm data to an xml file.
        /// </summary>
        void exportCPMDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog savefiledialog = new SaveFileDialog();
            savefiledialog.Filter = "XML file|*.xml";
            savefiledialog.Title = "Save an xml file";
            savefiledialog.ShowDialog();

            // If the file name is not an empty string
            if (savefiledialog.FileName != "")
            {
                // Saves the data via a FileStream created by the OpenFile method.
                System.IO.FileStream fs = (System.IO.FileStream)savefiledialog.OpenFile();

                // Checks the file extension for the file type required
                switch (savefiledialog.FilterIndex)
                {
                    case 1:
                        try
                        {
                            // This uses the chart1 field and comboBox1, not the panel's control,
                            // so it exports the trend graph whatever the panel shows.
                            DataSet ds = chart1.DataManipulator.ExportSeriesValues(comboBox1.SelectedItem.ToString());
                            ds.WriteXml(fs, System.Data.XmlWriteMode.WriteSchema);
                            
                            SendMessage("Exported graph data to xml file");
                        }
                        catch (Exception ex)
                        {
                            SendMessage("Error saving graph data: " + ex.Message);
                        }

                        break;
                }

                // Closes the file stream
                fs.Close();
            }
        }

        /// <summary>
        /// Exports the trend graph moving average data to an xml file.
        /// </summary>
        void exportMovingAverageDataToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            SaveFileDialog savefiledialog = new SaveFileDialog();
            savefiledialog.Filter = "XML file|*.xml";
            savefiledialog.Title = "Save an xml file";
            savefiledialog.ShowDialog();

            // If the file name is not an empty string
            if (savefiledialog.FileName != "")
            {
                // Saves the data via a FileStream created by the OpenFile method.
                System.IO.FileStream fs = (System.IO.FileStream)savefiledialog.OpenFile();

                // Checks the file extension for the file type required
                switch (savefiledialog.FilterIndex)
                {
                    case 1:
                        try
                        {
                            // The name is built the same way as the series above, for example
                            // "µSv/hr average".
                            DataSet ds = chart1.DataManipulator.ExportSeriesValues(comboBox1.SelectedItem.ToString() + " average");
                            ds.WriteXml(fs, System.Data.XmlWriteMode.WriteSchema);
                            
                            SendMessage("Exported average graph data to xml file");
                        }
                        catch (Exception ex)
                        {
                            SendMessage("Error saving average graph data: " + ex.Message);
                        }

                        break;

                }
                // Closes the file stream
                fs.Close();
            }
        }

        /// <summary>
        /// Test email.
        /// </summary>
        void button10_Click(object sender, EventArgs e)
        {
            // This uses the label "Test" and a value of 0, so the mail path can be checked without
            // a real alarm.
            sendAlertEmail("Test", 0.0f);
            SendMessage("Sent test email");
        }

        /// <summary>
        /// Checks for a valid user.
        /// </summary>
        /// <param name="user">
        /// User.
        /// </param>
        /// <param name="password">
        /// Password.
        /// </param>
        /// <returns>
        /// Boolean true if valid user.
        /// </returns>
        private bool CheckRadLogUser(string user, string password)
        {
            // Credentials are escaped into the query string, and nulls become empty strings. The
            // call runs synchronously, and the 5000 ms timeout bounds how long GetResponse waits.
            SendMessage("Checking for valid user...");

            // Create a request for the URL. 
            WebRequest request = WebRequest.Create(@"https://radmon.org/radmon.php?user=" + Uri.EscapeDataString(user ?? "") + "&password=" + Uri.EscapeDataString(password ?? "") + "&function=checkuser");

            // Set the timeout of the request.
            request.Timeout = 5000;

            // Get the response.
            String Result = "";

            try
            {
                using (WebResponse response = request.GetResponse())
                {
                    // The reply is decoded as code page 1252 whatever charset the server declares.
                    Encoding enc = System.Text.Encoding.GetEncoding(1252);    // Windows default Code Page
                    StreamReader loResponseStream = new StreamReader(response.GetResponseStream(), enc);
                    Result = loResponseStream.ReadToEnd();
                    loResponseStream.Close();
                    response.Close();
                }
            }
            catch (Exception ex)
            {
                // Any network, TLS or HTTP error status ends up here and counts as an invalid
                // user.
                SendMessage("User validation failed, sever error: " + ex.Message);
                return false;
            }

            // Check the response
            if (Result == "OK")
            {
                // Only the exact reply "OK" is accepted. The comparison is ordinal and
                // case-sensitive, so a trailing newline or extra text counts as invalid.
                SendMessage("Valid user/password.");
                return true;
            }
            else
            {
                SendMessage("Invalid user/password!");
                return false;
            }
        }

        /// <summary>
        /// Enable or disable data sharing.
        /// </summary>
        void checkBox11_CheckedChanged(object sender, EventArgs e)
        {
            // This skips the check while stored settings are being loaded into the controls.
            // Setting Checked during start-up then neither calls the server nor rewrites the
            // setting.
            if(initialising)
            {
                return;
            }

            if (checkBox11.Checked)
            {
                // Check that we are trying to save data and if so check that user has provided us with a username and a password
                if(textBox2.Text.Equals("") | textBox3.Text.Equals(""))
                {
                    MessageBox.Show("You cannot share data with other users without a username or password.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // The remote check runs even after the empty-field warning. The server's reply
                // alone decides the stored setting.
                if (CheckRadLogUser(textBox2.Text, textBox3.Text))
                {
                    // Each branch saves at once, so the choice persists without any later explicit
                    // save.
                    Settings.Default["sharedata"] = true;
                    Settings.Default.Save();

                    SendMessage("Valid user/password - shared data system enabled.");
                }
                else
                {
                    Settings.Default["sharedata"] = false;
                    Settings.Default.Save();

                    // Unticking raises CheckedChanged again. That nested call takes the else
                    // branch and writes false a second time without a server request.
                    checkBox11.Checked = false;

                    SendMessage("Invalid user/password - shared data system disabled.");
                }
            }
            else
            {
                Settings.Default["sharedata"] = false;
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// Gets the expanded state of each node on the tree.
        /// </summary>
        private Dictionary<string, bool> SaveTreeState(TreeView tree)
        {
            // Only top-level nodes that have children are recorded, keyed by Name. Add throws
            // ArgumentException if two such nodes share a Name, including two empty names.
            Dictionary<string, bool> treeViewStates = new Dictionary<string, bool>();
            for (int i = 0; i < tree.Nodes.Count; i++)
            {
                if (tree.Nodes[i].Nodes.Count > 0)
                {
                    treeViewStates.Add(tree.Nodes[i].Name, tree.Nodes[i].IsExpanded);
                }
            }

            return treeViewStates;
        }

        /// <summary>
        /// Restores the state of the tree from Dictionaty.
        /// </summary>
        private void RestoreTreeState(TreeView tree, Dictionary<string, bool> treeState)
        {
            // Nodes absent from the saved state, and all nested nodes, keep their current
            // expansion.
            for (int i = 0; i < tree.Nodes.Count; i++)
            {
                if (treeState.ContainsKey(tree.Nodes[i].Name))
                {
                    if (treeState[tree.Nodes[i].Name])
                    {
                        tree.Nodes[i].Expand();
                    }
                    else
                    {
                        tree.Nodes[i].Collapse();
                    }
                }
            }
        }

        /// <summary>
        /// trigger on treeview left and right click to get the selected node, then run graph only
        /// </summary>
        void treeView2_MouseClick(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // ensure a node has been clicked when the button used was the right button
            if (e != null)
            {
                // select node we've clicked on
                this.treeView2.SelectedNode = this.treeView2.GetNodeAt(e.X, e.Y);
            }
            // GetNodeAt returns null for a click on empty space, and a null e keeps the existing
            // selection. Either way nothing is loaded without a node.
            if (this.treeView2.SelectedNode == null)
            {
                // no node selected
                return;
            }

            // show loading label
            Label lbl = new Label();
            lbl.Text = "Downloading...";
            lbl.ForeColor = Color.Gray;

            // add control to panels
            splitContainer2.Panel2.Controls.Clear();
            // While the label fills the panel, export handlers that cast Controls[0] to Chart fail
            // and report the error until the worker puts the result in place.
            splitContainer2.Panel2.Controls.Add(lbl);

            // if the background worker is not active then run it
            if (!this.backgroundworker2.IsBusy)
            {
                // The handler is added only for a run that starts, so a click while the worker
                // is busy leaves nothing attached for its next start.
                this.backgroundworker2.DoWork += this.SharedTreeDisplay_Background;
                // backgroundworker2 is shared by both trees and by the start-up sync, so a click
                // while it runs only reports a message. donebackgroundinit tells which of the two
                // messages applies.
                this.backgroundworker2.RunWorkerAsync();
            }
            else
            {
                // if the background worker has finished its initialisation process it
                if (this.donebackgroundinit)
                {
                    // send message selection is overiden when background worker running
                    this.SendMessage("Still busy with last UI command.");
                }
                else
                {
                    // send message that selection is overridden when background worker running
                    this.SendMessage("Initialising process still busy. Please wait.");
                }
            }
        }

        /// <summary>
        /// trigger on treeview left and right click to get the selected node, then run graph only
        /// </summary>
        void treeView1_MouseClick(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // ensure a node has been clicked when the button used was the right button
            if (e != null)
            {
                // select node we've clicked on
                this.treeView1.SelectedNode = this.treeView1.GetNodeAt(e.X, e.Y);
            }
            if (this.treeView1.SelectedNode == null)
            {
                // no node selected
                return;
            }

            // show loading label
            Label lbl = new Label();
            lbl.Text = "Loading...";
            lbl.ForeColor = Color.Gray;

            // add control to panels
            splitContainer1.Panel2.Controls.Clear();
            splitContainer1.Panel2.Controls.Add(lbl);

            // The local tree uses the same worker as the shared tree, so a local load cannot start
            // while a shared download is running.
            // if the background worker is not active then run it
            if (!this.backgroundworker2.IsBusy)
            {
                this.backgroundworker2.DoWork += this.LogTreeDisplay_Background;
                this.backgroundworker2.RunWorkerAsync();
            }
            else
            {
                // if the background worker has finished its initialisation process it
                if (this.donebackgroundinit)
                {
                    // send message selection is overiden when background worker running
                    this.SendMessage("Still busy with last UI command.");
                }
                else
                {
                    // send message that selection is overridden when background worker running
                    this.SendMessage("Initialising process still busy. Please wait.");
                }
            }
        }

        /// <summary>
        /// Check for updates.
        /// </summary>
        void refreshTimer_Tick(object sender, EventArgs e)
        {
            // Check if download process is busy and if so dont do another refresh until its done
            if (!this.backgroundworker4.IsBusy && !this.backgroundworker2.IsBusy)
            {
                // UpdateView_Background and restoreTreeView2State each detach themselves when they
                // run, so every refresh consumes one subscription of each.
                backgroundworker4.DoWork += this.UpdateView_Background;
                backgroundworker4.RunWorkerCompleted += this.restoreTreeView2State;
                // The tick is skipped while either worker runs, so a refresh never overlaps the
                // start-up sync or a tree download.
                this.backgroundworker4.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Restores the tree view2 state.
        /// </summary>
        void restoreTreeView2State(object sender, RunWorkerCompletedEventArgs e)
        {
            this.backgroundworker4.RunWorkerCompleted -= this.restoreTreeView2State;
        }

        /// <summary>
        /// Updates the shared tree and sendsa message if something has changed.
        /// </summary>
        void UpdateView_Background(object sender, DoWorkEventArgs e)
        {
            this.backgroundworker4.DoWork -= this.UpdateView_Background;
            // This runs on the worker thread, so UpdateSharedView has to marshal any control
            // access to the UI thread.
            this.UpdateSharedView();
        }

        /// <summary>
        /// Triggers initial shared data sync process.
        /// </summary>
        void RadLog_Shown(object sender, EventArgs e)
        {
            // The first sync starts only once the form is visible. path is passed as the worker
            // argument.
            this.backgroundworker2.RunWorkerAsync(this.path);
        }

        /// <summary>
        /// Exports the graph as an image.
        /// </summary>
        void exportGraphAsImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog savefiledialog = new SaveFileDialog();
            savefiledialog.Filter = "JPeg Image|*.jpg|Bitmap Image|*.bmp|Gif Image|*.gif";
            savefiledialog.Title = "Save an Image File";
            savefiledialog.ShowDialog();

            // If the file name is not an empty string
            if (savefiledialog.FileName != "")
            {
                // Saves the Image via a FileStream created by the OpenFile method.
                System.IO.FileStream fs = (System.IO.FileStream)savefiledialog.OpenFile();

                // Checks the file extension for the file type required
                try
                {
                    // This is the shared view, so it reads splitContainer2 rather than
                    // splitContainer1.
                    Chart tmp = (Chart)this.splitContainer2.Panel2.Controls[0];

                    switch (savefiledialog.FilterIndex)
                    {
                        case 1:
                            tmp.SaveImage(fs, System.Drawing.Imaging.ImageFormat.Jpeg);
                            break;

                        case 2:
                            tmp.SaveImage(fs, System.Drawing.Imaging.ImageFormat.Bmp);
                            break;

                        case 3:
                            tmp.SaveImage(fs, System.Drawing.Imaging.ImageFormat.Gif);
                            break;
                    }

                    SendMessage("Exported image of graph from shared log");
                }
                catch (Exception ex)
                {
                    SendMessage("Error saving graph image from shared log: " + ex.Message);
                }

                // Closes the file stream
                fs.Close();
            }
        }

        /// <summary>
        /// Exports the graph cpm data as xml.
        /// </summary>
        void exportCPMDataToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            SaveFileDialog savefiledialog = new SaveFileDialog();
            savefiledialog.Filter = "XML file|*.xml";
            savefiledialog.Title = "Save an xml file";
            savefiledialog.ShowDialog();

            // If the file name is not an empty string
            if (savefiledialog.FileName != "")
            {
                // Saves the data via a FileStream created by the OpenFile method.
                System.IO.FileStream fs = (System.IO.FileStream)savefiledialog.OpenFile();

                // Checks the file extension for the file type required
                switch (savefiledialog.FilterIndex)
                {
                    case 1:
                        try
                        {
                            // create a reference to the chart object on the splitcontainer
                            Chart tmp = (Chart)this.splitContainer2.Panel2.Controls[0];
                            // The series name comes from comboBox2, the shared-view unit selector.
                            DataSet ds = tmp.DataManipulator.ExportSeriesValues(comboBox2.SelectedItem.ToString());
                            ds.WriteXml(fs, System.Data.XmlWriteMode.WriteSchema);

                            SendMessage("Exported graph data to xml file from shared log");
                        }
                        catch (Exception ex)
                        {
                            SendMessage("Error saving graph data from shared log: " + ex.Message);
                        }

                        break;
                }

                // Closes the file stream
                fs.Close();
            }
        }

        /// <summary>
        /// Exports the graph moving average data as xml file.
        /// </summary>
        void exportMovingAverageDataToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            SaveFileDialog savefiledialog = new SaveFileDialog();
            savefiledialog.Filter = "XML file|*.xml";
            savefiledialog.Title = "Save an xml file";
            savefiledialog.ShowDialog();

            // If the file name is not an empty string
            if (savefiledialog.FileName != "")
            {
                // Saves the data via a FileStream created by the OpenFile method.
                System.IO.FileStream fs = (System.IO.FileStream)savefiledialog.OpenFile();

                // Checks the file extension for the file type required
                switch (savefiledialog.FilterIndex)
                {
                    case 1:
                        try
                        {
                            // create a reference to the chart object on the splitcontainer
                            Chart tmp = (Chart)this.splitContainer2.Panel2.Controls[0];
                            // The shared average series has the same naming, for example "mR/hr
                            // average".
                            DataSet ds = tmp.DataManipulator.ExportSeriesValues(comboBox2.SelectedItem.ToString() + " average");
                            ds.WriteXml(fs, System.Data.XmlWriteMode.WriteSchema);

                            SendMessage("Exported average graph data to xml file from shared log");
                        }
                        catch (Exception ex)
                        {
                            SendMessage("Error saving average graph data from shared log: " + ex.Message);
                        }

                        break;
                }

                // Closes the file stream
                fs.Close();
            }
        }

        /// <summary>
        /// Exports the alarmn log as a text file.
        /// </summary>
        void exportLogToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            SaveFileDialog savefiledialog = new SaveFileDialog();
            savefiledialog.Filter = "Text file|*.txt";
            savefiledialog.Title = "Save an text file";
            savefiledialog.ShowDialog();

            // If the file name is not an empty string
            if (savefiledialog.FileName != "")
            {
                // Saves the file via a FileStream created by the OpenFile method.
                System.IO.FileStream fs = (System.IO.FileStream)savefiledialog.OpenFile();

                // Checks the file extension for the file type required
                switch (savefiledialog.FilterIndex)
                {
                    case 1:
                        try
                        {
                            // This works only while the shared panel's first control is a
                            // RichTextBox; otherwise the cast throws and is reported.
                            RichTextBox tmp = (RichTextBox)this.splitContainer2.Panel2.Controls[0];
                            tmp.SaveFile(fs, RichTextBoxStreamType.PlainText);
                            SendMessage("Exported alerts and warnings log file");
                        }
                        catch (Exception ex)
                        {
                            SendMessage("Error saving alert and warnings log file: " + ex.Message);
                        }

                        break;
                }

                // Closes the file stream
                fs.Close();
            }
        }

        /// <summary>
        /// Does long term trend chart.
        /// </summary>
        private void Do_LongTermTrendChart(Chart chart)
        {
            // The loaded file must define all nine mean/max/min series for CPM, µSv/hr and mR/hr,
            // and a "Main graph" chart area, because the name lookups below throw if any is
            // missing.
            chart.Serializer.Load(this.path + @"\longtermtrenddata.xml");

            // Depending on the selected unit change the graph to visualise that data
            string unit = "CPM";
            // This method runs off the UI thread, so the combo box is read through Invoke. Invoke
            // blocks until the delegate has run, so unit is set before the switch.
            this.splitContainer2.Invoke((MethodInvoker)(() =>
            {
                unit = this.comboBox3.SelectedItem.ToString();
            }));

            // A unit outside the three cases leaves series visibility and the axis title as they
            // were loaded from the file.
            switch (unit)
            {
                case "CPM":
                    chart.Series["CPM mean"].Enabled = true;
                    chart.Series["CPM max"].Enabled = true;
                    chart.Series["CPM min"].Enabled = true;

                    chart.Series["µSv/hr mean"].Enabled = false;
                    chart.Series["µSv/hr max"].Enabled = false;
                    chart.Series["µSv/hr min"].Enabled = false;

                    chart.Series["mR/hr mean"].Enabled = false;
                    chart.Series["mR/hr max"].Enabled = false;
                    chart.Series["mR/hr min"].Enabled = false;

                    chart.ChartAreas["Main graph"].AxisY.Title = "CPM (Counts Per Minute)";

                    break;

                case "µSv/hr":
                    chart.Series["µSv/hr mean"].Enabled = true;
                    chart.Series["µSv/hr max"].Enabled = true;
                    chart.Series["µSv/hr min"].Enabled = true;

                    chart.Series["CPM mean"].Enabled = false;
                    chart.Series["CPM max"].Enabled = false;
                    chart.Series["CPM min"].Enabled = false;

                    chart.Series["mR/hr mean"].Enabled = false;
                    chart.Series["mR/hr max"].Enabled = false;
                    chart.Series["mR/hr min"].Enabled = false;

                    chart.ChartAreas["Main graph"].AxisY.Title = "µSv/hr (microSieverts per hour)";

                    break;

                case "mR/hr":
                    chart.Series["mR/hr mean"].Enabled = true;
                    chart.Series["mR/hr max"].Enabled = true;
                    chart.Series["mR/hr min"].Enabled = true;

                    chart.Series["CPM mean"].Enabled = false;
                    chart.Series["CPM max"].Enabled = false;
                    chart.Series["CPM min"].Enabled = false;

                    chart.Series["µSv/hr mean"].Enabled = false;
                    chart.Series["µSv/hr max"].Enabled = false;
                    chart.Series["µSv/hr min"].Enabled = false;

                    chart.ChartAreas["Main graph"].AxisY.Title = "mR/hr (milliRems per hour)";

                    break;
            }
        }

        /// <summary>
        /// Carry out the web request
        /// </summary>
        private Chart Do_LongTermTrendChart2(TreeNode selectednode)
        {
            // selectednode must be a child node, because its parent's text becomes the folder
            // under Shared. A top-level node has a null Parent and throws here. The text is
            // inserted without escaping.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create("https://radmon.org/Shared/" + selectednode.Parent.Text + @"/longtermtrenddata.xml");
            request.Method = "GET";
            // No timeout is set, so the HttpWebRequest default of 100 seconds applies. Network and
            // HTTP errors propagate to the caller.
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            StreamReader reader;
            Stream responseStream = response.GetResponseStream();
            reader = new StreamReader(responseStream);
            // The chart is built on the calling thread and is not attached to any form here; the
            // caller places it.
            Chart chart = new Chart();
            XmlReaderSettings settings = new XmlReaderSettings();
            // With DtdProcessing.Ignore, a DOCTYPE in the download is skipped rather than making
            // the reader throw as the default Prohibit setting does.
            settings.DtdProcessing = DtdProcessing.Ignore;
            XmlReader xmlreader = XmlReader.Create(reader, settings);
            chart.Serializer.Load(xmlreader);
            reader.Close();
            response.Close();

            string unit = "CPM";
            // This is the same unit switch as Do_LongTermTrendChart, but driven by comboBox2, the
            // shared-view unit selector.
            this.splitContainer2.Invoke((MethodInvoker)(() =>
            {
                unit = this.comboBox2.SelectedItem.ToString();
            }));
            
            switch (unit)
            {
                case "CPM":
                    chart.Series["CPM mean"].Enabled = true;
                    chart.Series["CPM max"].Enabled = true;
                    chart.Series["CPM min"].Enabled = true;

                    chart.Series["µSv/hr mean"].Enabled = false;
                    chart.Series["µSv/hr max"].Enabled = false;
                    chart.Series["µSv/hr min"].Enabled = false;

                    chart.Series["mR/hr mean"].Enabled = false;
                    chart.Series["mR/hr max"].Enabled = false;
                    chart.Series["mR/hr min"].Enabled = false;

                    chart.ChartAreas["Main graph"].AxisY.Title = "CPM (Counts Per Minute)";

                    break;

                case "µSv/hr":
                    chart.Series["µSv/hr mean"].Enabled = true;
                    chart.Series["µSv/hr max"].Enabled = true;
                    chart.Series["µSv/hr min"].Enabled = true;

                    chart.Series["CPM mean"].Enabled = false;
                    chart.Series["CPM max"].Enabled = false;
                    chart.Series["CPM min"].Enabled = false;

                    chart.Series["mR/hr mean"].Enabled = false;
                    chart.Series["mR/hr max"].Enabled = false;
                    chart.Series["mR/hr min"].Enabled = false;

                    chart.ChartAreas["Main graph"].AxisY.Title = "µSv/hr (microSieverts per hour)";

                    break;

                case "mR/hr":
                    chart.Series["mR/hr mean"].Enabled = true;
                    chart.Series["mR/hr max"].Enabled = true;
                    chart.Series["mR/hr min"].Enabled = true;

                    chart.Series["CPM mean"].Enabled = false;
                    chart.Series["CPM max"].Enabled = false;
                    chart.Series["CPM min"].Enabled = false;

                    chart.Series["µSv/hr mean"].Enabled = false;
                    chart.Series["µSv/hr max"].Enabled = false;
                    chart.Series["µSv/hr min"].Enabled = false;

                    chart.ChartAreas["Main graph"].AxisY.Title = "mR/hr (milliRems per hour)";

                    break;
            }
            return chart;
        }
    }
}
