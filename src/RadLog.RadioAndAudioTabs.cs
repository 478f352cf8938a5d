using System;
using System.Data;
using System.IO.Ports;
using System.Net;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using NAudio.Wave;
using Renci.SshNet;

namespace RadLogProfessional
{
    partial class RadLog
    {
        private void exportMinimumDataToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            SaveFileDialog ProfileSaveDialog = new SaveFileDialog();
            ProfileSaveDialog.Filter = "XML file|*.xml";
            ProfileSaveDialog.Title = "Save an xml file";
            ProfileSaveDialog.ShowDialog();

            // If the file name is not an empty string open it for saving.
            if (ProfileSaveDialog.FileName != "")
            {
                // OpenFile creates or truncates the chosen file before the export is tried, so a
                // failed export still leaves an empty file behind.
                System.IO.FileStream fs =
                    (System.IO.FileStream)ProfileSaveDialog.OpenFile();
                DataSet ds;
                // FilterIndex counts from 1 and there is one filter, so case 1 is the XML export.
                switch (ProfileSaveDialog.FilterIndex)
                {
                    case 1:
                        try
                        {
                            // The first control in the panel must be a Chart. Any other control,
                            // or an empty panel, throws here and is reported below.
                            Chart chart = (Chart)splitContainer2.Panel2.Controls[0];
                            // The series name is the selected item plus " min" and must match an
                            // existing series. With no item selected, SelectedItem is null and the
                            // call throws.
                            ds = chart.DataManipulator.ExportSeriesValues(comboBox2.SelectedItem.ToString() + " min");
                            // WriteSchema stores the column types with the data so the file can be
                            // read back into a DataSet.
                            ds.WriteXml(fs, XmlWriteMode.WriteSchema);
                            SendMessage("Exported graph data to xml file from long term log on shared");
                        }
                        catch (Exception excep)
                        {
                            SendMessage("Error saving graph data from long term log on shared: " + excep.Message);
                        }
                        break;
                    default:
                        break;
                }

                // Closed after the try block, so the file is released whether or not the export
                // succeeded.
                fs.Close();
            }
        }

        private void exportDataToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            SaveFileDialog ProfileSaveDialog = new SaveFileDialog();
            ProfileSaveDialog.Filter = "XML file|*.xml";
            ProfileSaveDialog.Title = "Save an xml file";
            ProfileSaveDialog.ShowDialog();


            // If the file name is not an empty string open it for saving.
            if (ProfileSaveDialog.FileName != "")
            {
                System.IO.FileStream fs =
                    (System.IO.FileStream)ProfileSaveDialog.OpenFile();
                DataSet ds;
                switch (ProfileSaveDialog.FilterIndex)
                {
                    case 1:
                        try
                        {
                            Chart chart = (Chart)splitContainer2.Panel2.Controls[0];
                            // Unlike the minimum export, the selected name is used as the series
                            // name unchanged.
                            ds = chart.DataManipulator.ExportSeriesValues(comboBox2.SelectedItem.ToString());
                            ds.WriteXml(fs, XmlWriteMode.WriteSchema);
                            SendMessage("Exported distribution plot data");
                        }
                        catch (Exception excep)
                        {
                            SendMessage("Error saving distribution plot data: " + excep.Message);
                        }
                        break;
                    default:
                        break;
                }

                fs.Close();
            }
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            SaveFileDialog PictureSaveDialog = new SaveFileDialog();
            // FilterIndex follows the order of this list: 1 JPEG, 2 BMP, 3 GIF. The format comes
            // from the chosen filter, not from the extension typed.
            PictureSaveDialog.Filter = "JPeg Image|*.jpg|Bitmap Image|*.bmp|Gif Image|*.gif";
            PictureSaveDialog.Title = "Save an Image File";
            PictureSaveDialog.ShowDialog();

            // If the file name is not an empty string open it for saving.
            if (PictureSaveDialog.FileName != "")
            {
                System.IO.FileStream fs =
                    (System.IO.FileStream)PictureSaveDialog.OpenFile();

                // Saves the Image via a FileStream created by the OpenFile method.
                try
                {
                    // Fails the same way as the data export when the panel's first control is not
                    // a Chart.
                    Chart chart = (Chart)splitContainer2.Panel2.Controls[0];

                    switch (PictureSaveDialog.FilterIndex)
                    {
                        case 1:
                            chart.SaveImage(fs, System.Drawing.Imaging.ImageFormat.Jpeg);
                            break;

                        case 2:
                            chart.SaveImage(fs, System.Drawing.Imaging.ImageFormat.Bmp);
                            break;

                        case 3:
                            chart.SaveImage(fs, System.Drawing.Imaging.ImageFormat.Gif);
                            break;
                    }
                    SendMessage("Exported image of distribution plot from shared");
                }
                catch (Exception excep)
                {
                    SendMessage("Error saving distribution plot from shared: " + excep.Message);
                }

                fs.Close();
            }
        }

        private void exportGraphAsImageToolStripMenuItem4_Click(object sender, EventArgs e)
        {
            SaveFileDialog PictureSaveDialog = new SaveFileDialog();
            PictureSaveDialog.Filter = "JPeg Image|*.jpg|Bitmap Image|*.bmp|Gif Image|*.gif";
            PictureSaveDialog.Title = "Save an Image File";
            PictureSaveDialog.ShowDialog();

            // If the file name is not an empty string open it for saving.
            if (PictureSaveDialog.FileName != "")
            {
                System.IO.FileStream fs =
                    (System.IO.FileStream)PictureSaveDialog.OpenFile();

                // Saves the Image via a FileStream created by the OpenFile method.
                try
                {

                    switch (PictureSaveDialog.FilterIndex)
                    {
                        case 1:
                            chart2.SaveImage(fs, System.Drawing.Imaging.ImageFormat.Jpeg);
                            break;

                        case 2:
                            chart2.SaveImage(fs, System.Drawing.Imaging.ImageFormat.Bmp);
                            break;

                        case 3:
                            chart2.SaveImage(fs, System.Drawing.Imaging.ImageFormat.Gif);
                            break;
                    }
                    SendMessage("Exported image of distribution plot from shared");
                }
                catch (Exception excep)
                {
                    SendMessage("Error saving distribution plot from shared: " + excep.Message);
                }

                fs.Close();
            }
        }

        private void saveAmplitudeDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog ProfileSaveDialog = new SaveFileDialog();
            ProfileSaveDialog.Filter = "XML file|*.xml";
            ProfileSaveDialog.Title = "Save an xml file";
            ProfileSaveDialog.ShowDialog();


            // If the file name is not an empty string open it for saving.
            if (ProfileSaveDialog.FileName != "")
            {
                System.IO.FileStream fs =
                    (System.IO.FileStream)ProfileSaveDialog.OpenFile();
                DataSet ds;
                switch (ProfileSaveDialog.FilterIndex)
                {
                    case 1:
                        try
                        {
                            // The series "Envelope 1" must exist in chart2, or the export throws
                            // and the error is reported.
                            ds = chart2.DataManipulator.ExportSeriesValues("Envelope 1");
                            ds.WriteXml(fs, XmlWriteMode.WriteSchema);
                            SendMessage("Exported envelope data");
                        }
                        catch (Exception excep)
                        {
                            SendMessage("Error saving envelope data: " + excep.Message);
                        }
                        break;
                    default:
                        break;
                }

                fs.Close();
            }
        }

        private void checkBox21_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox21.Checked)
            {
                // The indexer looks the setting up by name. A name that is not defined in the
                // settings throws instead of creating a new entry.
                Properties.Settings.Default["plotondetect"] = true;
                Properties.Settings.Default.Save();
            }
            else
            {
                Properties.Settings.Default["plotondetect"] = false;
                Properties.Settings.Default.Save();
            }
        }

        private void RadLog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Confirmation is only asked while serial or audio logging is open.
            if (portopen | audioopen)
            {
                DialogResult result = MessageBox.Show("Are you sure you want to close RadLog? Logging is active!", "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

                if (result == DialogResult.OK)
                {
                    // The flag is set before button2_Click runs, so it is already true inside that
                    // handler. That handler is called with a null sender and null arguments.
                    mainform_closing = true;
                    button2_Click(null, null);
                }
                else
                {
                    // Cancelling the close keeps the form open and logging running.
                    e.Cancel = true;
                }
            }
            else
            {
                // Set here too so the flag is true on every path that lets the form close.
                mainform_closing = true;
            }
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            // Saved on each text change, so typing a name writes the settings once per character.
            Properties.Settings.Default["ftpfilename"] = textBox1.Text;
            Properties.Settings.Default.Save();
        }

        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default["warn"] = (int)numericUpDown1.Value;
            Properties.Settings.Default.Save();
        }

        private void numericUpDown2_ValueChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default["alert"] = (int)numericUpDown2.Value;
            Properties.Settings.Default.Save();
        }
        private void button44_Click(object sender, EventArgs e)
        {
            // Both fields are tested with the non-short-circuit &; if either is empty, the error
            // box is shown.
            if (!textBox2.Text.Equals("") & !textBox3.Text.Equals(""))
            {
                DialogResult result = MessageBox.Show("Are you sure you want to update your station coordinates?", "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

                if (result == DialogResult.OK)
                {
                    String request = String.Format("https://radmon.org/radmon.php" + "?user={0}&password={1}&function=setlatitudelongitude&latitude={2}&longitude={3}",
                        Uri.EscapeDataString(textBox2.Text), Uri.EscapeDataString(textBox3.Text), numericUpDown29.Value.ToString("0.######", new System.Globalization.CultureInfo("en-US")),
                        numericUpDown30.Value.ToString("0.######", new System.Globalization.CultureInfo("en-US")));
                    // Coordinates use en-US with up to six decimals and no trailing zeros, so 51.5
                    // is sent as 51.5 and -0.12751234 as -0.127512.
                    WebRequest req = WebRequest.Create(request);
                    // Same 15 s timeout as the conversion factor request.
                    req.Timeout = 15000;

                    try
                    {
                        // The response body is not read; disposing it releases the connection.
                        using (var resp = req.GetResponse())
                        {
                        }
                        SendMessage("Updated coordinates on radmon.org");
                    }
                    catch (Exception ex)
                    {
                        SendMessage("Error updating station description: " + ex.Message);
                    }
                }
            }
            else
            {
                MessageBox.Show("You cannot update your coordinates with an empty username or password.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void numericUpDown23_ValueChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default["attack"] = (float)numericUpDown23.Value;
            Properties.Settings.Default.Save();
        }

        private void numericUpDown22_ValueChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default["release"] = (float)numericUpDown22.Value;
            Properties.Settings.Default.Save();
        }

        private void comboBox6_SelectedIndexChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default["serialformat"] = comboBox6.SelectedItem.ToString();
            Properties.Settings.Default.Save();
            SendMessage("Serial data format " + comboBox6.SelectedItem.ToString() + " selected.");
        }

        private void button17_Click(object sender, EventArgs e)
        {
            MessageBox.Show("For custom filenames use tags <time> <localtime> <date> <localdate> <version>", "Tag information", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void textBox16_TextChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default["ftpfilename2"] = textBox16.Text;
            Properties.Settings.Default.Save();
        }

        private void checkBox22_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox22.Checked)
            {
                Properties.Settings.Default["uploadanother"] = true;
                Properties.Settings.Default.Save();
            }
            else
            {
                Properties.Settings.Default["uploadanother"] = false;
                Properties.Settings.Default.Save();
            }

        }

        private void checkBox23_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox23.Checked)
            {
                Properties.Settings.Default["uploadlongterm"] = true;
                Properties.Settings.Default.Save();
            }
            else
            {
                Properties.Settings.Default["uploadlongterm"] = false;
                Properties.Settings.Default.Save();
            }
        }

        private void checkBox24_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox24.Checked)
            {
                Properties.Settings.Default["uploaddistribution"] = true;
                Properties.Settings.Default.Save();
            }
            else
            {
                Properties.Settings.Default["uploaddistribution"] = false;
                Properties.Settings.Default.Save();
            }
        }

        private void textBox17_TextChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default["longtermfilename"] = textBox17.Text;
            Properties.Settings.Default.Save();
        }

        private void textBox18_TextChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default["distributionfilename"] = textBox18.Text;
            Properties.Settings.Default.Save();
        }

        private void checkBox25_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox25.Checked)
            {
                Properties.Settings.Default["uploadrawdata"] = true;
                Properties.Settings.Default.Save();
            }
            else
            {
                Properties.Settings.Default["uploadrawdata"] = false;
                Properties.Settings.Default.Save();
            }
        }

        private void textBox19_TextChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default["rawdatafilename"] = textBox19.Text;
            Properties.Settings.Default.Save();
        }

        private void checkBox26_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox26.Checked)
            {
                Properties.Settings.Default["coincidencemode"] = true;
                Properties.Settings.Default.Save();
            }
            else
            {
                Properties.Settings.Default["coincidencemode"] = false;
                Properties.Settings.Default.Save();
            }

        }

        private void numericUpDown24_ValueChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default["coincidencewindow"] = (float)numericUpDown24.Value;
            Properties.Settings.Default.Save();

        }
        private void exportCoincidenceLogToolStripMenuItem_Click(object sender, EventArgs e)
        {

            SaveFileDialog ProfileSaveDialog = new SaveFileDialog();
            ProfileSaveDialog.Filter = "Text file|*.txt";
            ProfileSaveDialog.Title = "Save a text file";
            ProfileSaveDialog.ShowDialog();


            // If the file name is not an empty string open it for saving.
            if (ProfileSaveDialog.FileName != "")
            {
                System.IO.FileStream fs =
                    (System.IO.FileStream)ProfileSaveDialog.OpenFile();
                RichTextBox notes;
                switch (ProfileSaveDialog.FilterIndex)
                {
                    case 1:
                        try
                        {
                            notes = (RichTextBox)splitContainer1.Panel2.Controls[0];
                            notes.SaveFile(fs, RichTextBoxStreamType.PlainText);
                            SendMessage("Exported coincidences log file");
                        }
                        catch (Exception excep)
                        {
                            SendMessage("Error saving coincidence log: " + excep.Message);
                        }
                        break;
                    default:
                        break;
                }

                fs.Close();
            }
        }
        private void clearCoincidenceLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show("Are you sure you want to delete the coincidence data?", "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

            if (result == DialogResult.OK)
            {
                // Clearing the panel removes the log view without disposing it. The export
                // handlers then find no control at index 0 and report an error.
                splitContainer1.Panel2.Controls.Clear();
                try
                {
                    // File.Delete does not throw when the file is already absent.
                    System.IO.File.Delete(path + "\\coincidences.txt");
                    SendMessage("Deleted coincidences log file");
                }
                catch (Exception ex)
                {
                    SendMessage("Error deleting coincidences log file: " + ex.Message);
                }
            }
        }

        private void exportCoincidenceLogToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            SaveFileDialog ProfileSaveDialog = new SaveFileDialog();
            ProfileSaveDialog.Filter = "Text file|*.txt";
            ProfileSaveDialog.Title = "Save an text file";
            ProfileSaveDialog.ShowDialog();


            // If the file name is not an empty string open it for saving.
            if (ProfileSaveDialog.FileName != "")
            {
                System.IO.FileStream fs =
                    (System.IO.FileStream)ProfileSaveDialog.OpenFile();
                RichTextBox notes;
                switch (ProfileSaveDialog.FilterIndex)
                {
                    case 1:
                        try
                        {
                            notes = (RichTextBox)splitContainer1.Panel2.Controls[0];
                            notes.SaveFile(fs, RichTextBoxStreamType.PlainText);
                            SendMessage("Exported coincidences log file");
                        }
                        catch (Exception excep)
                        {
                            SendMessage("Error saving coincidences log file: " + excep.Message);
                        }
                        break;
                    default:
                        break;
                }

                fs.Close();
            }
        }

        private void checkBox30_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox30.Checked)
            {
                Properties.Settings.Default["reportcoincidences"] = true;
                Properties.Settings.Default.Save();
            }
            else
            {
                Properties.Settings.Default["reportcoincidences"] = false;
                Properties.Settings.Default.Save();
            }

        }

        private void checkBox27_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox27.Checked)
            {
                Properties.Settings.Default["reportaprs"] = true;
                Properties.Settings.Default.Save();
            }
            else
            {
                Properties.Settings.Default["reportaprs"] = false;
                Properties.Settings.Default.Save();
            }
        }

        private void textBox20_TextChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default["callsign"] = textBox20.Text;
            Properties.Settings.Default.Save();
        }

        private void textBox21_TextChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default["aprskey"] = textBox21.Text;
            Properties.Settings.Default.Save();
        }

        private void textBox22_TextChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default["aprstext"] = textBox22.Text;
            Properties.Settings.Default.Save();
        }

        private void checkBox32_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox32.Checked)
            {
                Properties.Settings.Default["sendcounterfailureemail"] = true;
                Properties.Settings.Default.Save();
            }
            else
            {
                Properties.Settings.Default["sendcounterfailureemail"] = false;
                Properties.Settings.Default.Save();
            }
        }

        private void checkBox28_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox28.Checked)
            {
                Properties.Settings.Default["beaconenable"] = true;
                Properties.Settings.Default.Save();
            }
            else
            {
                Properties.Settings.Default["beaconenable"] = false;
                Properties.Settings.Default.Save();
            }
        }

        private void radioButton2_QRSSModeChanged(object sender, EventArgs e)
        {

            if (radioButton2.Checked)
            {
                Properties.Settings.Default["qrssmode"] = true;
                Properties.Settings.Default.Save();
                numericUpDown25.Enabled = false;
                // While this mode is on, the preset for the chosen QRSS or HELL type replaces the
                // manual speed.
                setQRSSspeed();
            }
            else
            {
                Properties.Settings.Default["qrssmode"] = false;
                Properties.Settings.Default.Save();
                numericUpDown25.Enabled = true;
                // With no cw_provider, only the setting changes.
                if (cw_provider != null)
                {
                    cw_provider.Speed = (float)numericUpDown25.Value;
                }

            }
        }

        private void checkBox31_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox31.Checked)
            {
                Properties.Settings.Default["lockonhour"] = true;
                Properties.Settings.Default.Save();
            }
            else
            {
                Properties.Settings.Default["lockonhour"] = false;
                Properties.Settings.Default.Save();
            }
        }

        private void numericUpDown25_ValueChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default["beaconspeed"] = (int)numericUpDown25.Value;
            Properties.Settings.Default.Save();
            if (cw_provider != null)
            {
                // A running provider takes the new speed at once.
                cw_provider.Speed = (float)numericUpDown25.Value;
            }
        }

        private void numericUpDown26_ValueChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default["sendevery"] = (int)numericUpDown26.Value;
            Properties.Settings.Default.Save();
            if (cw_provider != null)
            {
                cw_provider.SendEvery = (float)numericUpDown26.Value;
            }
        }



        /// <summary>
        /// Expands the upper-case tags in a beacon text. Replace is case-sensitive, so lower-case
        /// tags stay as typed. &lt;TIME&gt; cannot match inside &lt;LOCALTIME&gt;, because the &lt;
        /// comes before LOCAL, and the same holds for the date tags.
        /// </summary>
        private string parse_txstring(string txstring)
        {
            txstring = txstring.Replace("<CPM>", submitted_cpm.ToString("0"));
            // <TIME> and <DATE> are UTC, while the LOCAL tags use local time. All of them are
            // formatted with the current culture.
            txstring = txstring.Replace("<TIME>", DateTime.UtcNow.ToLongTimeString());
            txstring = txstring.Replace("<LOCALTIME>", DateTime.Now.ToLongTimeString());
            txstring = txstring.Replace("<DATE>", DateTime.UtcNow.ToShortDateString());
            txstring = txstring.Replace("<LOCALDATE>", DateTime.Now.ToLocalTime().ToShortDateString());
            // CPM times the conversion factor, to two decimals: 20 CPM × 0.0057 gives 0.114,
            // written as 0.11.
            txstring = txstring.Replace("<USV>", ((float)submitted_cpm * (float)numericUpDown15.Value).ToString("0.00"));
            // CPM times numericUpDown16's factor, to three decimals: 20 CPM × 0.0005 gives 0.010.
            txstring = txstring.Replace("<MR>", ((float)submitted_cpm * (float)numericUpDown16.Value).ToString("0.000"));
            txstring = txstring.Replace("<VERSION>", version.ToUpper());
            txstring = txstring.Replace("<CALL>", textBox20.Text.ToUpper());
            txstring = txstring.Replace("<LOCATION>", textBox7.Text.ToUpper());

            return txstring;
        }


        private void textBox23_TextChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default["beacontext"] = textBox23.Text;
            Properties.Settings.Default.Save();
            if (cw_provider != null)
            {
                // The text is expanded when it is entered, so values such as <CPM> and <TIME> are
                // those of that moment.
                cw_provider.TXString = parse_txstring(textBox23.Text);
                cw_provider.generate_hell_bitmap(parse_txstring(textBox23.Text));
                // The preview shows the bitmap built from the expanded text.
                pictureBox3.Image = cw_provider.txbitmap_scaled;
            }
        }

        private void comboBox7_SelectedIndexChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default["audiooutput"] = comboBox7.SelectedItem.ToString();
            Properties.Settings.Default.Save();
        }

        private void button45_Click(object sender, EventArgs e)
        {
            comboBox7.Items.Clear();
            // Device numbers run from 0 to DeviceCount - 1. Each entry starts with its two-digit
            // number, e.g. "03 " for device 3.
            for (int n = 0; n < WaveOut.DeviceCount; n++)
            {
                WaveOutCapabilities caps = WaveOut.GetCapabilities(n);
                comboBox7.Items.Add(n.ToString("00") + " " + caps.ProductName);
            }
            // The saved entry includes the device number. If that device now has a different
            // number, nothing matches and the list stays unselected after the clear above.
            comboBox7.SelectedItem = (String)Properties.Settings.Default["audiooutput"];
        }

        private void exportNotesAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog ProfileSaveDialog = new SaveFileDialog();
            ProfileSaveDialog.Filter = "Text file|*.txt";
            ProfileSaveDialog.Title = "Save an text file";
            ProfileSaveDialog.ShowDialog();


            // If the file name is not an empty string open it for saving.
            if (ProfileSaveDialog.FileName != "")
            {
                System.IO.FileStream fs =
                    (System.IO.FileStream)ProfileSaveDialog.OpenFile();
                RichTextBox notes;
                switch (ProfileSaveDialog.FilterIndex)
                {
                    case 1:
                        try
                        {
                            // Notes come from splitContainer1 when tabPage3 is showing, otherwise
                            // from splitContainer2.
                            notes = (RichTextBox)(tabControl1.SelectedTab == tabPage3 ? splitContainer1 : splitContainer2).Panel2.Controls[0];
                            notes.SaveFile(fs, RichTextBoxStreamType.PlainText);
                            SendMessage("Exported notes file");
                        }
                        catch (Exception excep)
                        {
                            SendMessage("Error saving notes file: " + excep.Message);
                        }
                        break;
                    default:
                        break;
                }

                fs.Close();
            }
        }

        private void rtb_stationsynopsis_TextChanged(object sender, EventArgs e)
        {
            // The sender must be a RichTextBox.
            RichTextBox textbox = (RichTextBox)sender;

            try
            {
                // Runs on each text change and rewrites the whole file each time. Delete does not
                // throw when the file is missing.
                System.IO.File.Delete(path + "\\stationsynopsis.txt");
                System.IO.File.WriteAllText(path + "\\stationsynopsis.txt", textbox.Text);
            }
            catch (Exception ex)
            {
                SendMessage("Failed to save station synopsis : " + ex.Message);
            }
        }

        private void rtb_notes_TextChanged(object sender, EventArgs e)
        {

            RichTextBox textbox = (RichTextBox)sender;

            try
            {
                // The parent of the selected node holds a timestamp, parsed with the current
                // culture. A top-level node has no parent, and the resulting exception is reported
                // below.
                DateTime timestamp = DateTime.Parse(treeView1.SelectedNode.Parent.Text);
                // The folder is "RadLog " plus yyyyMMdd HHmmss; a time of 14:05:09 gives the
                // suffix 140509.
                String thefilename = timestamp.Year.ToString("0000") + timestamp.Month.ToString("00") + timestamp.Day.ToString("00") + " " + timestamp.Hour.ToString("00") + timestamp.Minute.ToString("00") + timestamp.Second.ToString("00");
                System.IO.File.Delete(path + "\\RadLog " + thefilename + "\\notes.txt");
                System.IO.File.WriteAllText(path + "\\RadLog " + thefilename + "\\notes.txt", textbox.Text);
            }
            catch (Exception ex)
            {
                SendMessage("Failed to save datapoint notes : " + ex.Message);
            }
        }


        private void rtb_sharednotes_TextChanged(object sender, EventArgs e)
        {
            RichTextBox textbox;
            DateTime timestamp;
            String thestationcall;
            String thefilename;
            SftpClient fsclient = null;

            try
            {
                textbox = (RichTextBox)sender;

                // This node is replaced by the current selection below. With nothing selected it
                // becomes null, and the Parent access throws into the catch.
                TreeNode selectednode = new TreeNode();

                // The selection is read on treeView2's thread; on that thread Invoke runs the
                // delegate at once.
                treeView2.Invoke(new MethodInvoker(delegate
                {
                    selectednode = treeView2.SelectedNode;
                }));

                timestamp = DateTime.Parse(selectednode.Parent.Text);
                // The node levels are station call, then timestamp, then the selected node.
                thestationcall = selectednode.Parent.Parent.Text;
                thefilename = timestamp.Year.ToString("0000") + timestamp.Month.ToString("00") + timestamp.Day.ToString("00") + " " + timestamp.Hour.ToString("00") + timestamp.Minute.ToString("00") + timestamp.Second.ToString("00");


                // temp.txt is a staging copy for the upload and is removed on both success and
                // failure.
                if (System.IO.File.Exists(path + "\\temp.txt"))
                {
                    System.IO.File.Delete(path + "\\temp.txt");
                }
                System.IO.File.WriteAllText(path + "\\temp.txt", textbox.Text);
                SendMessage(thestationcall + " " + thefilename + " " + textbox.Text);

                // A new connection is opened for each text change and closed once the file is
                // sent.
                fsclient = new SftpClient(EncryptDecrypt(SharedDataHost(), 213893473), SFTP_port_shareddata, EncryptDecrypt(SharedDataUser(), 628974474), EncryptDecrypt(SharedDataPassword(), 829734296));
                fsclient.Connect();
                // The remote path is user name / station call / yyyyMMdd HHmmss / notes.txt.
                ftpTransferSSH_nonew(fsclient, path + "\\temp.txt", textBox2.Text + "/" + thestationcall + "/" + thefilename + "/notes.txt", false);
                fsclient.Disconnect();
                fsclient.Dispose();
                if (System.IO.File.Exists(path + "\\temp.txt"))
                {
                    System.IO.File.Delete(path + "\\temp.txt");
                }
            }
            catch (Exception ex)
            {
                SendMessage("Failed to save station synopsis on shared data : " + ex.Message);
                // The client is disposed on failure too, so a failed connect or transfer does not
                // keep it open.
                if (fsclient != null) fsclient.Dispose();
                if (System.IO.File.Exists(path + "\\temp.txt"))
                {
                    System.IO.File.Delete(path + "\\temp.txt");
                }

            }
        }

        private void numericUpDown27_ValueChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default["aprsssid"] = (int)numericUpDown27.Value;
            Properties.Settings.Default.Save();
        }

        private void numericUpDown28_ValueChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default["beaconfrequency"] = (float)numericUpDown28.Value;
            Properties.Settings.Default.Save();
            if (cw_provider != null)
            {
                cw_provider.Frequency = (float)numericUpDown28.Value;
            }
        }

        private void textBox24_TextChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default["aprsserver"] = textBox24.Text;
            Properties.Settings.Default.Save();
        }

        private void tabPage1_Click(object sender, EventArgs e)
        {

        }

        private void checkBox33_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox33.Checked)
            {
                Properties.Settings.Default["usegps"] = true;
                Properties.Settings.Default.Save();
            }
            else
            {
                Properties.Settings.Default["usegps"] = false;
                Properties.Settings.Default.Save();
            }

        }

        private void comboBox8_SelectedIndexChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default["gpscomport"] = comboBox8.SelectedItem.ToString();
            Properties.Settings.Default.Save();
        }

        private void button36_Click(object sender, EventArgs e)
        {
            comboBox8.Items.Clear();
            // Lists the ports present now; the previous list is dropped.
            comboBox8.Items.AddRange(SerialPort.GetPortNames());
        }

        private void numericUpDown29_ValueChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default["latitude"] = (double)numericUpDown29.Value;
            Properties.Settings.Default.Save();
        }

        private void numericUpDown30_ValueChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default["longitude"] = (double)numericUpDown30.Value;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Sets speed and modulation from the selected type. Every QRSS preset gives speed × number
        /// = 1.2, e.g. QRSS10: 0.12 × 10. HELL types use their number as speed, with modulation 2.
        /// An unlisted type leaves both unchanged, and with no provider nothing happens.
        /// </summary>
        private void setQRSSspeed()
        {
            if (cw_provider != null)
            {
                // Requires a selected item, because a null SelectedItem throws here.
                switch (comboBox9.SelectedItem.ToString())
                {
                    case "QRSS3":
                        cw_provider.Speed = 0.4;
                        cw_provider.Modulation = 0;
                        break;
                    case "QRSS6":
                        cw_provider.Speed = 0.2;
                        cw_provider.Modulation = 0;
                        break;
                    case "QRSS10":
                        cw_provider.Speed = 0.12;
                        cw_provider.Modulation = 0;
                        break;
                    case "QRSS30":
                        cw_provider.Speed = 0.04;
                        cw_provider.Modulation = 0;
                        break;
                    case "HELL3":
                        cw_provider.Speed = 3;
                        cw_provider.Modulation = 2;
                        break;
                    case "HELL6":
                        cw_provider.Speed = 6;
                        cw_provider.Modulation = 2;
                        break;
                }
            }
        }
        private void comboBox9_SelectedIndexChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default["qrsstype"] = comboBox9.SelectedItem.ToString();
            Properties.Settings.Default.Save();
            // Outside QRSS mode the manual speed is restored, so changing the type never leaves a
            // preset in effect.
            if (radioButton2.Checked)
            {
                setQRSSspeed();
            }
            else
            {
                if (cw_provider != null)
                {
                    cw_provider.Speed = (float)numericUpDown25.Value;
                }
            }
        }

        private void checkBox34_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox34.Checked)
            {
                Properties.Settings.Default["userigptt"] = true;
                Properties.Settings.Default.Save();
            }
            else
            {
                Properties.Settings.Default["userigptt"] = false;
                Properties.Settings.Default.Save();
            }
        }
    }
}
