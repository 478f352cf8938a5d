/*
 * Builds and styles the audio pulse analysis chart, persists the audio input settings, and runs
 * the export and delete actions behind the long term graph, log and trend report menus.
 * CreateAudioChart copies colours and fonts from chart1's first title, chart area and legend onto
 * chart2, then adds two envelope series and five marker strip lines whose positions in their
 * collections identify them. The settings handlers write each change to Properties.Settings and
 * save at once; the three numeric ones also copy the decimal value into a form field. The export
 * handlers take whatever control sits first in splitContainer1 or splitContainer2's Panel2, cast
 * it to Chart or RichTextBox, and write it to a stream from a SaveFileDialog. The delete handlers
 * remove fixed file names under the path field, and every handler reports its outcome through
 * SendMessage instead of throwing.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net.Mail;
using System.Net.Sockets;
using System.Windows.Forms;
using NAudio.Wave;
using Renci.SshNet;
using System.Windows.Forms.DataVisualization.Charting;

namespace RadLogProfessional
{
    public partial class RadLog : Form
    {       
        /// <summary>
        /// Needs chart1 to have at least one title, chart area and legend, because each is read by
        /// index 0 and an empty collection throws. Colours and fonts are read from chart1 once, so
        /// a later restyle of chart1 reaches chart2 only when this method runs again.
        /// </summary>
        private void CreateAudioChart() {
			// Clearing first lets this method run again; adding "Main graph", "Legend" or the title
			// a second time would otherwise fail on the duplicate name.
			chart2.ChartAreas.Clear();
			chart2.Legends.Clear();
			chart2.Series.Clear();
			chart2.Titles.Clear();
            // The name "Main graph" is the key for every later ChartAreas lookup in this method,
            // so renaming it here means renaming it on each of those lines.
            chart2.ChartAreas.Add("Main graph");
            chart2.Legends.Add("Legend");
            chart2.Titles.Add("Audio pulse analysis");
            // Color is a struct, so chart2's title keeps this colour even if chart1's title colour
            // changes later; the Font is shared as a reference.
            chart2.Titles[0].ForeColor = chart1.Titles[0].ForeColor;
            chart2.Titles[0].Font = chart1.Titles[0].Font;
            chart2.BackColor = chart1.BackColor;
            chart2.ChartAreas["Main graph"].BackColor = chart1.ChartAreas[0].BackColor;
            chart2.Legends[0].BackColor = chart1.Legends[0].BackColor;
            chart2.ForeColor = chart1.ForeColor;
            chart2.Legends[0].ForeColor = chart1.Legends[0].ForeColor;
			chart2.ChartAreas["Main graph"].AxisX.Title = "Time (s)";
            chart2.ChartAreas["Main graph"].AxisY.Title = "Amplitude";
            chart2.ChartAreas["Main graph"].AxisX.TitleForeColor = chart1.ChartAreas[0].AxisX.TitleForeColor;
            chart2.ChartAreas["Main graph"].AxisY.TitleForeColor = chart1.ChartAreas[0].AxisY.TitleForeColor;
            chart2.ChartAreas["Main graph"].AxisX.TitleFont = chart1.ChartAreas[0].AxisX.TitleFont;
            chart2.ChartAreas["Main graph"].AxisY.TitleFont = chart1.ChartAreas[0].AxisY.TitleFont;
            chart2.ChartAreas["Main graph"].AxisX.LabelStyle.ForeColor = chart1.ChartAreas[0].AxisX.LabelStyle.ForeColor;
            chart2.ChartAreas["Main graph"].AxisY.LabelStyle.ForeColor = chart1.ChartAreas[0].AxisY.LabelStyle.ForeColor;
            chart2.ChartAreas["Main graph"].AxisX.LabelStyle.Font = chart1.ChartAreas[0].AxisX.LabelStyle.Font;
            chart2.ChartAreas["Main graph"].AxisY.LabelStyle.Font = chart1.ChartAreas[0].AxisY.LabelStyle.Font;
			// The format "0.###" prints up to three decimals and drops trailing zeros, so 0.12345
			// s shows as 0.123 and 2.0 s shows as 2.
			chart2.ChartAreas["Main graph"].AxisX.LabelStyle.Format = "0.###";
            chart2.ChartAreas["Main graph"].AxisX.MajorGrid.LineColor = chart1.ChartAreas[0].AxisX.MajorGrid.LineColor;
            chart2.ChartAreas["Main graph"].AxisY.MajorGrid.LineColor = chart1.ChartAreas[0].AxisY.MajorGrid.LineColor;
            chart2.ChartAreas["Main graph"].AxisX.MajorGrid.LineDashStyle = chart1.ChartAreas[0].AxisX.MajorGrid.LineDashStyle;
            chart2.ChartAreas["Main graph"].AxisY.MajorGrid.LineDashStyle = chart1.ChartAreas[0].AxisY.MajorGrid.LineDashStyle;
            chart2.ChartAreas["Main graph"].AxisX.MajorTickMark.LineColor = chart1.ChartAreas[0].AxisX.MajorTickMark.LineColor;
            chart2.ChartAreas["Main graph"].AxisY.MajorTickMark.LineColor = chart1.ChartAreas[0].AxisY.MajorTickMark.LineColor;
            chart2.ChartAreas["Main graph"].AxisX.LineColor = chart1.ChartAreas[0].AxisX.LineColor;
            chart2.ChartAreas["Main graph"].AxisY.LineColor = chart1.ChartAreas[0].AxisY.LineColor;
            //envelope data
            Series series = new Series("Envelope 1");
            // The series colour is read from button23's background at this moment; changing that
            // button's colour later has no effect on the series until the chart is rebuilt.
            series.Color = button23.BackColor;
            series.ChartType = SeriesChartType.Line;
            // Double X values hold fractional seconds, which the time axis and the "0.###" label
            // format need.
            series.XValueType = ChartValueType.Double;
            series.YValueType = ChartValueType.Double;
            chart2.Series.Add(series);
            // Envelope 2 takes its colour from button24, the same button that colours the Dead
            // time strip line below, so the two always start out matching.
            Series series2 = new Series("Envelope 2");
            series2.Color = button24.BackColor;
            series2.ChartType = SeriesChartType.Line;
            series2.XValueType = ChartValueType.Double;
            series2.YValueType = ChartValueType.Double;
            chart2.Series.Add(series2);
            //strip lines
            chart2.ChartAreas["Main graph"].AxisX.StripLines.Add(new StripLine());
            chart2.ChartAreas["Main graph"].AxisX.StripLines.Add(new StripLine());
            chart2.ChartAreas["Main graph"].AxisX.StripLines.Add(new StripLine());
            chart2.ChartAreas["Main graph"].AxisX.StripLines.Add(new StripLine());
            chart2.ChartAreas["Main graph"].AxisX.StripLines[0].BackColor = button27.BackColor;
            // A width of 0.0001 on the seconds axis draws the strip as a thin vertical marker
            // rather than a band. Its IntervalOffset is not set here, so the marker stays at the
            // default position until it is set.
            chart2.ChartAreas["Main graph"].AxisX.StripLines[0].StripWidth = 0.0001;
            chart2.ChartAreas["Main graph"].AxisX.StripLines[0].Text = "Rising edge";
            // Text colour matches the strip colour so each label reads as belonging to its marker.
            chart2.ChartAreas["Main graph"].AxisX.StripLines[0].ForeColor = button27.BackColor;
            chart2.ChartAreas["Main graph"].AxisX.StripLines[0].Font = chart1.ChartAreas[0].AxisX.LabelStyle.Font;
            chart2.ChartAreas["Main graph"].AxisX.StripLines[1].BackColor = button25.BackColor;
            chart2.ChartAreas["Main graph"].AxisX.StripLines[1].StripWidth = 0.0001;
            chart2.ChartAreas["Main graph"].AxisX.StripLines[1].Text = "Minimum width";
            chart2.ChartAreas["Main graph"].AxisX.StripLines[1].ForeColor = button25.BackColor;
            chart2.ChartAreas["Main graph"].AxisX.StripLines[1].Font = chart1.ChartAreas[0].AxisX.LabelStyle.Font;
            chart2.ChartAreas["Main graph"].AxisX.StripLines[2].BackColor = button26.BackColor;
            chart2.ChartAreas["Main graph"].AxisX.StripLines[2].StripWidth = 0.0001;
            chart2.ChartAreas["Main graph"].AxisX.StripLines[2].Text = "Falling edge";
            chart2.ChartAreas["Main graph"].AxisX.StripLines[2].ForeColor = button26.BackColor;
            chart2.ChartAreas["Main graph"].AxisX.StripLines[2].Font = chart1.ChartAreas[0].AxisX.LabelStyle.Font;
            // Dead time reuses button24's colour, the same one Envelope 2 uses.
            chart2.ChartAreas["Main graph"].AxisX.StripLines[3].BackColor = button24.BackColor;
            chart2.ChartAreas["Main graph"].AxisX.StripLines[3].StripWidth = 0.0001;
            chart2.ChartAreas["Main graph"].AxisX.StripLines[3].Text = "Dead time";
            chart2.ChartAreas["Main graph"].AxisX.StripLines[3].ForeColor = button24.BackColor;
            chart2.ChartAreas["Main graph"].AxisX.StripLines[3].Font = chart1.ChartAreas[0].AxisX.LabelStyle.Font;
            // The only Y strip line, index 0, is a horizontal marker for the detect threshold;
            // 0.0001 is in amplitude units. Unlike the X markers its colour is fixed black and its
            // label font and text colour are left at their defaults.
            chart2.ChartAreas["Main graph"].AxisY.StripLines.Add(new StripLine());
            chart2.ChartAreas["Main graph"].AxisY.StripLines[0].BackColor = Color.Black;
            chart2.ChartAreas["Main graph"].AxisY.StripLines[0].StripWidth = 0.0001;
            chart2.ChartAreas["Main graph"].AxisY.StripLines[0].Text = "Detect threshold";
            // Right-clicking the audio chart opens contextMenuStrip14.
            chart2.ContextMenuStrip = contextMenuStrip14;
        }

        /// <summary>
        /// Deletes the long term graph XML, the long term text log and the trend report summary
        /// after an OK/Cancel prompt. Each file is checked before deletion, so a missing file is
        /// skipped without error. A failure stops the remaining deletions and sends the error text.
        /// Points already plotted on the chart are not cleared here.
        /// </summary>
        private void button42_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to delete the long term data? This will remove the long term graph data, the log and the report summary.", "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                try
                {
                    // File names are joined to the path field with a backslash, so path must not
                    // already end in one.
                    if (File.Exists(path + "\\longtermtrenddata.xml"))
                    {
                        File.Delete(path + "\\longtermtrenddata.xml");
                    }
                    if (File.Exists(path + "\\longtermtrenddata.txt"))
                    {
                        File.Delete(path + "\\longtermtrenddata.txt");
                    }
                    if (File.Exists(path + "\\trendreportsummary.txt"))
                    {
                        File.Delete(path + "\\trendreportsummary.txt");
                    }
                    SendMessage("Deleted long term trend data");
                }
                catch (Exception ex)
                {
                    SendMessage("Error deleting long term trend data: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// CheckedChanged fires on both check and uncheck; the early return means only selecting
        /// the audio interface does anything.
        /// </summary>
        private void audioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (!audioButton.Checked) return;
            label30.Visible = true;
            pictureBox1.Visible = true;
            // The interface choice is stored as the integer 4 under "kittype", and Save writes it
            // to disk at once rather than at exit.
            Properties.Settings.Default["kittype"] = 4;
            Properties.Settings.Default.Save();
            SendMessage("Audio interface selected.");
        }

        private void comboBox5_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The stored name is the full item text built in button43_Click, including its
            // two-digit index prefix, e.g. device 1 is saved as "01 " followed by its product
            // name.
            Properties.Settings.Default["audiodevicename"] = comboBox5.SelectedItem.ToString();
            Properties.Settings.Default.Save();
        }

        private void numericUpDown19_ValueChanged(object sender, EventArgs e)
        {
            // The control's decimal Value is stored as a float in the settings, while
            // numUDdetectlevel keeps the exact decimal for use at run time.
            Properties.Settings.Default["audiodetectlevel"] = (float)numericUpDown19.Value;
            Properties.Settings.Default.Save();
            numUDdetectlevel = numericUpDown19.Value;
        }

        private void numericUpDown20_ValueChanged(object sender, EventArgs e)
        {
            // The setting is saved as a float; numUDpulsewidth keeps the unrounded decimal.
            Properties.Settings.Default["audiominpulsewidth"] = (float)numericUpDown20.Value;
            Properties.Settings.Default.Save();
            numUDpulsewidth = numericUpDown20.Value;
        }

        private void numericUpDown21_ValueChanged(object sender, EventArgs e)
        {
            // The setting is saved as a float; numUDdeadtime keeps the unrounded decimal.
            Properties.Settings.Default["audiodeadtime"] = (float)numericUpDown21.Value;
            Properties.Settings.Default.Save();
            numUDdeadtime = numericUpDown21.Value;
        }

        /// <summary>
        /// Rebuilds the device list from the current wave-in devices and tries to reselect the
        /// saved device by its exact item text.
        /// </summary>
        private void button43_Click(object sender, EventArgs e)
        {
            comboBox5.Items.Clear();
            for (int n = 0; n < WaveIn.DeviceCount; n++)
            {
                WaveInCapabilities caps = WaveIn.GetCapabilities(n);
                // The index is zero-padded to two digits, so device 3 becomes "03 " followed by
                // the product name.
                comboBox5.Items.Add(n.ToString("00") + " " + caps.ProductName);
            }
            // The saved text includes the index prefix, so it matches again only if the same
            // device keeps the same index and product name.
            comboBox5.SelectedItem = (string)Properties.Settings.Default["audiodevicename"];
        }

        private void checkBox20_CheckedChanged(object sender, EventArgs e)
        {
            // Both branches store the check box state in "pulsezoom" and save at once.
            if (checkBox20.Checked)
            {
                Properties.Settings.Default["pulsezoom"] = true;
                Properties.Settings.Default.Save();
            }
            else
            {
                Properties.Settings.Default["pulsezoom"] = false;
                Properties.Settings.Default.Save();
            }
        }
        #region Long Term Graphing
        /// <summary>
        /// Saves the chart in splitContainer1's Panel2 as an image. The dialog's return value is
        /// ignored; a cancelled fresh dialog leaves FileName empty, and the check below treats that
        /// as no action.
        /// </summary>
        private void exportGraphAsImageToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            SaveFileDialog savegraphimage1 = new SaveFileDialog();
            savegraphimage1.Filter = "JPeg Image|*.jpg|Bitmap Image|*.bmp|Gif Image|*.gif";
            savegraphimage1.Title = "Save an Image File";
            savegraphimage1.ShowDialog();
            if (savegraphimage1.FileName != "")
            {
                // OpenFile creates or truncates the chosen file before the chart is looked up, so
                // the file exists even when the cast below fails.
                FileStream fs = (FileStream)savegraphimage1.OpenFile();
                try
                {
                    // Whatever control is first in Panel2 is cast to Chart; if another kind of
                    // control is shown there, the cast throws and the catch reports it.
                    Chart dataChart = (Chart)splitContainer1.Panel2.Controls[0];
                    // FilterIndex is 1-based and follows the filter string's order: 1 JPEG, 2 BMP,
                    // 3 GIF.
                    switch (savegraphimage1.FilterIndex)
                    {
                        case 1:
                            dataChart.SaveImage(fs, System.Drawing.Imaging.ImageFormat.Jpeg);
                            break;
                        case 2:
                            dataChart.SaveImage(fs, System.Drawing.Imaging.ImageFormat.Bmp);
                            break;
                        case 3:
                            dataChart.SaveImage(fs, System.Drawing.Imaging.ImageFormat.Gif);
                            break;
                    }
                    SendMessage("Exported image of long term graph from log");
                }
                catch (Exception ex)
                {
                    SendMessage("Error saving graph image from long term log: " + ex.Message);
                }
                // Close runs after the catch, so the stream is closed whether or not the save
                // succeeded.
                fs.Close();
            }
        }

        /// <summary>
        /// Exports the mean series of the long term chart as XML. The series name is comboBox3's
        /// selected text plus " mean"; for a selection "X" it reads series "X mean". An empty
        /// selection or an unknown series name throws inside the try and is reported.
        /// </summary>
        private void exportMeanDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog savegraph = new SaveFileDialog();
            savegraph.Filter = "XML file|*.xml";
            savegraph.Title = "Save an xml file";
            savegraph.ShowDialog();
            if (savegraph.FileName != "")
            {
                FileStream fs = (FileStream)savegraph.OpenFile();
                int filterIndex = savegraph.FilterIndex;
                // The filter has one entry, so FilterIndex is 1 and case 1 is the only path that
                // writes anything.
                switch (filterIndex)
                {
                    case 1:
                        try
                        {
                            Chart longtermChart = (Chart)splitContainer1.Panel2.Controls[0];
                            DataSet ds = longtermChart.DataManipulator.ExportSeriesValues(comboBox3.SelectedItem.ToString() + " mean");
                            // WriteSchema puts the table schema in the file with the rows, so the
                            // column types survive a later read back into a DataSet.
                            ds.WriteXml(fs, XmlWriteMode.WriteSchema);
                            SendMessage("Exported graph data to xml file from long term log");
                        }
                        catch (Exception ex)
                        {
                            SendMessage("Error saving graph data from long term log: " + ex.Message);
                        }
                        break;
                }
                fs.Close();
            }
        }

        /// <summary>
        /// Same flow as the mean export, reading the series named with the " max" suffix.
        /// </summary>
        private void exportMaximumDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog savegraph = new SaveFileDialog();
            savegraph.Filter = "XML file|*.xml";
            savegraph.Title = "Save an xml file";
            savegraph.ShowDialog();
            if (savegraph.FileName != "")
            {
                FileStream fs = (FileStream)savegraph.OpenFile();
                int filterIndex = savegraph.FilterIndex;
                switch (filterIndex)
                {
                    case 1:
                        try
                        {
                            Chart longtermChart = (Chart)splitContainer1.Panel2.Controls[0];
                            DataSet ds = longtermChart.DataManipulator.ExportSeriesValues(comboBox3.SelectedItem.ToString() + " max");
                            ds.WriteXml(fs, XmlWriteMode.WriteSchema);
                            SendMessage("Exported graph data to xml file from long term log");
                        }
                        catch (Exception ex)
                        {
                            SendMessage("Error saving graph data from long term log: " + ex.Message);
                        }
                        break;
                }
                fs.Close();
            }
        }

        /// <summary>
        /// Same flow as the mean export, reading the series named with the " min" suffix.
        /// </summary>
        private void exportMinimumDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog savegraph = new SaveFileDialog();
            savegraph.Filter = "XML file|*.xml";
            savegraph.Title = "Save an xml file";
            savegraph.ShowDialog();
            if (savegraph.FileName != "")
            {
                FileStream fs = (FileStream)savegraph.OpenFile();
                int filterIndex = savegraph.FilterIndex;
                switch (filterIndex)
                {
                    case 1:
                        try
                        {
                            Chart longtermChart = (Chart)splitContainer1.Panel2.Controls[0];
                            DataSet ds = longtermChart.DataManipulator.ExportSeriesValues(comboBox3.SelectedItem.ToString() + " min");
                            ds.WriteXml(fs, XmlWriteMode.WriteSchema);
                            SendMessage("Exported graph data to xml file from long term log");
                        }
                        catch (Exception ex)
                        {
                            SendMessage("Error saving graph data from long term log: " + ex.Message);
                        }
                        break;
                }
                fs.Close();
            }
        }

        /// <summary>
        /// Empties every series on the chart in splitContainer1's Panel2, then deletes the saved
        /// long term graph XML. The long term text log and the trend report summary file are left
        /// in place.
        /// </summary>
        private void clearLongTermTrendDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to delete the long term graph data?", "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                try
                {
                    Chart dataChart = (Chart)splitContainer1.Panel2.Controls[0];
                    // Clearing the points keeps the series themselves, so names, colours and chart
                    // types stay set for new data.
                    foreach (Series ser in dataChart.Series)
                    {
                        ser.Points.Clear();
                    }
                    if (File.Exists(path + "\\longtermtrenddata.xml"))
                    {
                        File.Delete(path + "\\longtermtrenddata.xml");
                    }
                    SendMessage("Deleted long term trend chart data");
                }
                catch (Exception ex)
                {
                    SendMessage("Error deleting long term trend chart data: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Writes the RichTextBox in splitContainer1's Panel2 to a text file. PlainText drops
        /// formatting and writes only the characters.
        /// </summary>
        private void exportTrendReportSummaryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog savelog = new SaveFileDialog();
            savelog.Filter = "Text file|*.txt";
            savelog.Title = "Save a text file";
            savelog.ShowDialog();
            if (savelog.FileName != "")
            {
                FileStream fs = (FileStream)savelog.OpenFile();
                RichTextBox richTextBox;
                int filterIndex = savelog.FilterIndex;
                switch (filterIndex)
                {
                    case 1:
                        try
                        {
                            richTextBox = (RichTextBox)splitContainer1.Panel2.Controls[0];
                            richTextBox.SaveFile(fs, RichTextBoxStreamType.PlainText);
                            SendMessage("Exported trend summary log file");
                        }
                        catch (Exception ex)
                        {
                            SendMessage("Error exporting trend summary log file: " + ex.Message);
                        }
                        break;
                }
                fs.Close();
            }
        }

        /// <summary>
        /// Removes every control from splitContainer1's Panel2 before deleting the file, so the
        /// view is emptied even if the deletion then fails.
        /// </summary>
        private void clearTrendReportSummaryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to delete the trend report summary?", "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                splitContainer1.Panel2.Controls.Clear();
                try
                {
                    // File.Delete does not throw when the file is absent, so only path or access
                    // errors reach the catch.
                    File.Delete(path + "\\trendreportsummary.txt");
                    SendMessage("Deleted trend report summary log file");
                }
                catch (Exception ex)
                {
                    SendMessage("Error deleting trend report summary log file: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Same flow as the trend summary export; which text is saved depends only on what
        /// RichTextBox sits first in splitContainer1's Panel2.
        /// </summary>
        private void exportMessageLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog savelog = new SaveFileDialog();
            savelog.Filter = "Text file|*.txt";
            savelog.Title = "Save a text file";
            savelog.ShowDialog();
            if (savelog.FileName != "")
            {
                FileStream fs = (FileStream)savelog.OpenFile();
                RichTextBox richTextBox;
                int filterIndex = savelog.FilterIndex;
                switch (filterIndex)
                {
                    case 1:
                        try
                        {
                            richTextBox = (RichTextBox)splitContainer1.Panel2.Controls[0];
                            richTextBox.SaveFile(fs, RichTextBoxStreamType.PlainText);
                            SendMessage("Exported message log file");
                        }
                        catch (Exception ex)
                        {
                            SendMessage("Error exporting message log file: " + ex.Message);
                        }
                        break;
                }
                fs.Close();
            }
        }

        /// <summary>
        /// Empties splitContainer1's Panel2 and deletes messagelog.txt under path; a missing file
        /// raises no error.
        /// </summary>
        private void clearMessageLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to clear the message log file?", "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                splitContainer1.Panel2.Controls.Clear();
                try
                {
                    File.Delete(path + "\\messagelog.txt");
                    SendMessage("Deleted message log file");
                }
                catch (Exception ex)
                {
                    SendMessage("Error deleting message log file: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Reads the RichTextBox from splitContainer2's Panel2, not splitContainer1, and saves it
        /// as plain text.
        /// </summary>
        private void exportTrendSummaryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog savefiledialog2 = new SaveFileDialog();
            savefiledialog2.Filter = "Text file|*.txt";
            savefiledialog2.Title = "Save an text file";
            savefiledialog2.ShowDialog();
            if (savefiledialog2.FileName != "")
            {
                FileStream fs = (FileStream)savefiledialog2.OpenFile();
                RichTextBox richTextBox;
                int filterIndex = savefiledialog2.FilterIndex;
                switch (filterIndex)
                {
                    case 1:
                        try
                        {
                            richTextBox = (RichTextBox)splitContainer2.Panel2.Controls[0];
                            richTextBox.SaveFile(fs, RichTextBoxStreamType.PlainText);
                            SendMessage("Exported trend report summary file.");
                        }
                        catch (Exception ex)
                        {
                            SendMessage("Error exporting trend report summary file: " + ex.Message);
                        }
                        break;
                }
                fs.Close();
            }
        }

        /// <summary>
        /// Same steps as the handler above, also reading the RichTextBox in splitContainer2's
        /// Panel2; only the messages differ.
        /// </summary>
        private void exportTrendReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog savefiledialog2 = new SaveFileDialog();
            savefiledialog2.Filter = "Text file|*.txt";
            savefiledialog2.Title = "Save an text file";
            savefiledialog2.ShowDialog();
            if (savefiledialog2.FileName != "")
            {
                FileStream fs = (FileStream)savefiledialog2.OpenFile();
                RichTextBox richTextBox;
                int filterIndex = savefiledialog2.FilterIndex;
                switch (filterIndex)
                {
                    case 1:
                        try
                        {
                            richTextBox = (RichTextBox)splitContainer2.Panel2.Controls[0];
                            richTextBox.SaveFile(fs, RichTextBoxStreamType.PlainText);
                            SendMessage("Exported trend report file");
                        }
                        catch (Exception ex)
                        {
                            SendMessage("Error saving trend report file: " + ex.Message);
                        }
                        break;
                }
                fs.Close();
            }
        }
        #endregion
        #region Long Term Graphing from Sheared
        /// <summary>
        /// Takes the chart from splitContainer1's Panel2, the same container as the first image
        /// export; only the messages differ from that handler.
        /// </summary>
        private void exportGraphAsImageToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            SaveFileDialog savegraphimage1 = new SaveFileDialog();
            savegraphimage1.Filter = "JPeg Image|*.jpg|Bitmap Image|*.bmp|Gif Image|*.gif";
            savegraphimage1.Title = "Save an Image File";
            savegraphimage1.ShowDialog();
            if (savegraphimage1.FileName != "")
            {
                FileStream fs = (FileStream)savegraphimage1.OpenFile();
                try
                {
                    Chart dataChart = (Chart)splitContainer1.Panel2.Controls[0];
                    switch (savegraphimage1.FilterIndex)
                    {
                        case 1:
                            dataChart.SaveImage(fs, System.Drawing.Imaging.ImageFormat.Jpeg);
                            break;
                        case 2:
                            dataChart.SaveImage(fs, System.Drawing.Imaging.ImageFormat.Bmp);
                            break;
                        case 3:
                            dataChart.SaveImage(fs, System.Drawing.Imaging.ImageFormat.Gif);
                            break;
                    }
                    SendMessage("Exported image of distribution plot");
                }
                catch (Exception ex)
                {
                    SendMessage("Error saving distribution plot: " + ex.Message);
                }
                fs.Close();
            }
        }

        /// <summary>
        /// Exports the series whose name is exactly comboBox3's selected text, with no suffix, from
        /// the chart in splitContainer1's Panel2.
        /// </summary>
        private void exportDataToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            SaveFileDialog savegraph = new SaveFileDialog();
            savegraph.Filter = "XML file|*.xml";
            savegraph.Title = "Save an xml file";
            savegraph.ShowDialog();
            if (savegraph.FileName != "")
            {
                FileStream fs = (FileStream)savegraph.OpenFile();
                int filterIndex = savegraph.FilterIndex;
                switch (filterIndex)
                {
                    case 1:
                        try
                        {
                            Chart distributionplot = (Chart)splitContainer1.Panel2.Controls[0];
                            DataSet ds = distributionplot.DataManipulator.ExportSeriesValues(comboBox3.SelectedItem.ToString());
                            ds.WriteXml(fs, XmlWriteMode.WriteSchema);
                            SendMessage("Exported distribution plot data");
                        }
                        catch (Exception ex)
                        {
                            SendMessage("Error saving distribution plot data: " + ex.Message);
                        }
                        break;
                }
                fs.Close();
            }
        }

        /// <summary>
        /// Saves the chart from splitContainer2's Panel2 as an image, using the same FilterIndex to
        /// format mapping: 1 JPEG, 2 BMP, 3 GIF.
        /// </summary>
        private void exportGraphAsImageToolStripMenuItem3_Click(object sender, EventArgs e)
        {
            SaveFileDialog savegraphimage1 = new SaveFileDialog();
            savegraphimage1.Filter = "JPeg Image|*.jpg|Bitmap Image|*.bmp|Gif Image|*.gif";
            savegraphimage1.Title = "Save an Image File";
            savegraphimage1.ShowDialog();
            if (savegraphimage1.FileName != "")
            {
                FileStream fs = (FileStream)savegraphimage1.OpenFile();
                try
                {
                    Chart dataChart = (Chart)splitContainer2.Panel2.Controls[0];
                    switch (savegraphimage1.FilterIndex)
                    {
                        case 1:
                            dataChart.SaveImage(fs, System.Drawing.Imaging.ImageFormat.Jpeg);
                            break;
                        case 2:
                            dataChart.SaveImage(fs, System.Drawing.Imaging.ImageFormat.Bmp);
                            break;
                        case 3:
                            dataChart.SaveImage(fs, System.Drawing.Imaging.ImageFormat.Gif);
                            break;
                    }
                    SendMessage("Exported image of distribution plot from shared");
                }
                catch (Exception ex)
                {
                    SendMessage("Error saving distribution plot from shared: " + ex.Message);
                }
                fs.Close();
            }
        }

        /// <summary>
        /// Uses splitContainer2's chart and comboBox2's selection, so the series read is
        /// comboBox2's text plus " mean"; comboBox3 plays no part here.
        /// </summary>
        private void exportMeanDataToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            SaveFileDialog savegraph = new SaveFileDialog();
            savegraph.Filter = "XML file|*.xml";
            savegraph.Title = "Save an xml file";
            savegraph.ShowDialog();
            if (savegraph.FileName != "")
            {
                FileStream fs = (FileStream)savegraph.OpenFile();
                int filterIndex = savegraph.FilterIndex;
                switch (filterIndex)
                {
                    case 1:
                        try
                        {
                            // If splitContainer2's Panel2 is empty, Controls[0] throws inside the
                            // try and the error is reported.
                            Chart longtermChart = (Chart)splitContainer2.Panel2.Controls[0];
                            DataSet ds = longtermChart.DataManipulator.ExportSeriesValues(comboBox2.SelectedItem.ToString() + " mean");
                            ds.WriteXml(fs, XmlWriteMode.WriteSchema);
                            SendMessage("Exported graph data to xml file from long term log on shared");
                        }
                        catch (Exception ex)
                        {
                            SendMessage("Error saving graph data from long term log on shared: " + ex.Message);
                        }
                        break;
                }
                fs.Close();
            }
        }

        /// <summary>
        /// Same as the mean export on splitContainer2, reading the series named with comboBox2's
        /// text plus " max".
        /// </summary>
        private void exportMaximumDataToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            SaveFileDialog savegraph = new SaveFileDialog();
            savegraph.Filter = "XML file|*.xml";
            savegraph.Title = "Save an xml file";
            savegraph.ShowDialog();
            if (savegraph.FileName != "")
            {
                FileStream fs = (FileStream)savegraph.OpenFile();
                int filterIndex = savegraph.FilterIndex;
                switch (filterIndex)
                {
                    case 1:
                        try
                        {
                            Chart longtermChart = (Chart)splitContainer2.Panel2.Controls[0];
                            DataSet ds = longtermChart.DataManipulator.ExportSeriesValues(comboBox2.SelectedItem.ToString() + " max");
                            ds.WriteXml(fs, XmlWriteMode.WriteSchema);
                            SendMessage("Exported graph data to xml file from long term log on shared");
                        }
                        catch (Exception ex)
                        {
                            SendMessage("Error saving graph data from long term log on shared: " + ex.Message);
                        }
                        break;
                }
                fs.Close();
            }
        }
        #endregion
    }
}
