/*
 * Restores the stored user settings into the form's controls at start, and writes each control
 * back to Settings.Default as the user edits it. InitSettingsFromConfigFile copies every value
 * from Settings.Default into its control, then applies what the change handlers would otherwise
 * apply: timer intervals, and chart fonts and colours. Each handler below it stores one value and
 * calls Save at once. Some handlers also reset a timer interval, redraw the graph, or add and
 * remove the map tab. UserConfigPath finds the file those saves land in. The remaining handlers
 * move the window to and from the tray, open the site, save the chart as an image and clear the
 * graph data.
 */
namespace RadLogProfessional
{
    using RadLogProfessional.Properties;
    using System;
    using System.ComponentModel;
    using System.Configuration;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;

    public partial class RadLog : System.Windows.Forms.Form
    {
        // Puts every stored setting back into its control. A control's handler runs (and saves the
        // same value again) only when the value differs from the designer's, so what the handlers
        // do besides saving (fields, timer intervals, chart fonts and colours, labels) is done here
        // too. Order: submissionperiod before serialaudioperiod (clamped to it), graphfont before
        // the title sizes, sendevery before beaconmode (packet mode raises it). Timers are not
        // started here, only their intervals set (checkBox5 runs timerFTP).
        private void InitSettingsFromConfigFile()
        {
            // Mono's provider saves a setting not set in this run as an empty value, and holds it
            // so: the first handler below that saves would blank beacontext or a colour. Each
            // setting is set to itself here, before any handler saves.
            foreach (SettingsProperty property in Settings.Default.Properties)
                Settings.Default[property.Name] = Settings.Default[property.Name];
            // Settings tab
            switch ((int)Settings.Default["kittype"])
            {
                // The stored number picks one of the five kit buttons, and 0 or any value outside
                // 1 to 4 falls to kitButton. button1_Click opens the sound input only for
                // audioButton, and a serial port for the other four.
                case 1: gqaudioButton.Checked = true; break;
                case 2: gqserialButton.Checked = true; break;
                case 3: usbaudioButton.Checked = true; break;
                case 4: audioButton.Checked = true; break;
                default: kitButton.Checked = true; break;
            }
            // The baud rate is kept as text and nothing checks it here. button1_Click parses it
            // with int.Parse, so a stored value that is not a number shows up only as an "Error
            // opening COM port" message when logging starts.
            textBox4.Text = (string)Settings.Default["baudrate"];
            comboBox4.SelectedItem = (string)Settings.Default["comport"];
            checkBox8.Checked = (bool)Settings.Default["usinghc05"];
            comboBox6.SelectedItem = (string)Settings.Default["serialformat"];
            comboBox5.SelectedItem = (string)Settings.Default["audiodevicename"];
            // Setting a NumericUpDown's Value outside its Minimum to Maximum range throws
            // ArgumentOutOfRangeException. A stored value that the control's range does not allow
            // therefore stops initialisation at this point.
            numericUpDown13.Value = (int)Settings.Default["submissionperiod"];
            numericUpDown14.Value = (int)Settings.Default["serialaudioperiod"];
            // The periods are kept in seconds and the timers count milliseconds, so a submission
            // period of 30 gives an Interval of 30000.
            timer30s.Interval = (int)numericUpDown13.Value * 1000;
            timerSerialAudio.Interval = (int)numericUpDown14.Value * 1000;
            textBox13.Text = (string)Settings.Default["numericalreadout"];
            checkBox17.Checked = (bool)Settings.Default["startwithwindows"];
            checkBox11.Checked = (bool)Settings.Default["sharedata"];
            checkBox26.Checked = (bool)Settings.Default["coincidencemode"];
            checkBox33.Checked = (bool)Settings.Default["usegps"];
            comboBox8.SelectedItem = (string)Settings.Default["gpscomport"];
            checkBox2.Checked = (bool)Settings.Default["autostart"];
            checkBox3.Checked = (bool)Settings.Default["startminimised"];
            // Map tab: webBrowser1 fills it, and shows the site unless UnBloat removes the tab.
            webBrowser1.Dock = DockStyle.Fill;
            tabPage7.Controls.Add(webBrowser1);
            // SendToBack puts the browser behind the tab's other controls, so any control it would
            // cover is still drawn in front of it.
            webBrowser1.SendToBack();
            // If this box starts checked, its handler removes the map tab. The page is loaded here
            // only when the tab stays; checkBox4_CheckedChanged loads it later if the tab is put
            // back.
            checkBox4.Checked = (bool)Settings.Default["unbloat"];
            if (!checkBox4.Checked)
                webBrowser1.Navigate("https://radmon.org/");

            // Server tab
            textBox2.Text = (string)Settings.Default["username"];
            textBox3.Text = (string)Settings.Default["password"];
            numericUpDown1.Value = (int)Settings.Default["warn"];
            numericUpDown2.Value = (int)Settings.Default["alert"];
            // The setting holds a boxed float, and a boxed value unboxes only to its exact type.
            // So it is unboxed as float before the conversion to decimal. Latitude and longitude
            // below are stored as double and are unboxed the same way.
            numericUpDown15.Value = (decimal)(float)Settings.Default["conversionfactor"];
            numericUpDown16.Value = (decimal)(float)Settings.Default["conversionfactormR"];
            // checkBox10's handler returns while initialising, so its label is set here.
            checkBox10.Checked = (bool)Settings.Default["sendtoradmon"];
            // With sendtoradmon off, the label names the last graph data instead of the last
            // submission.
            label9.Text = checkBox10.Checked ? "Last submission" : "Last graph data";
            textBox7.Text = (string)Settings.Default["location"];
            textBox6.Text = (string)Settings.Default["description"];
            numericUpDown29.Value = (decimal)(double)Settings.Default["latitude"];
            numericUpDown30.Value = (decimal)(double)Settings.Default["longitude"];
            checkBox30.Checked = (bool)Settings.Default["reportcoincidences"];
            checkBox1.Checked = (bool)Settings.Default["stationalerts"];

            // Graph tab
            comboBox1.SelectedItem = (string)Settings.Default["graphunit"];
            textBox12.Text = (string)Settings.Default["titletext"];
            textBox10.Text = (string)Settings.Default["subtitletext"];
            checkBox19.Checked = (bool)Settings.Default["xaxisutc"];
            checkBox12.Checked = (bool)Settings.Default["drawmean"];
            checkBox13.Checked = (bool)Settings.Default["drawgridlines"];
            checkBox16.Checked = (bool)Settings.Default["drawmovingavg"];
            checkBox15.Checked = (bool)Settings.Default["drawsubtitletext"];
            checkBox14.Checked = (bool)Settings.Default["drawtitle"];
            checkBox7.Checked = (bool)Settings.Default["drawmaxmin"];
            numericUpDown12.Value = (int)Settings.Default["averagesamples"];
            numericUpDown5.Value = (int)Settings.Default["loghours"];
            numericUpDown6.Value = (int)Settings.Default["logminutes"];
            // Hours and minutes become one count of minutes. For example, 1 h 30 min gives 90 and
            // an Interval of 5,400,000 ms, while 0 h 0 min gives Math.Max(1, 0) = 1 and so 60,000
            // ms.
            timerLog.Interval = Math.Max(1, (int)numericUpDown5.Value * 60 + (int)numericUpDown6.Value) * 60000;
            // fontDialog1 opens on the stored font. The same font goes to both axes' labels and
            // titles, the legend, and the label of every Y strip line.
            Font font = (Font)Settings.Default["graphfont"];
            fontDialog1.Font = font;
            chart1.ChartAreas[0].Axes[0].LabelStyle.Font = chart1.ChartAreas[0].Axes[1].LabelStyle.Font = font;
            chart1.ChartAreas[0].Axes[0].TitleFont = chart1.ChartAreas[0].Axes[1].TitleFont = font;
            chart1.Legends[0].Font = font;
            foreach (StripLine line in chart1.ChartAreas[0].AxisY.StripLines)
                line.Font = font;
            numericUpDown17.Value = (decimal)(float)Settings.Default["titlesize"];
            numericUpDown18.Value = (decimal)(float)Settings.Default["subtitlesize"];
            // The titles use only the graph font's name, taking their sizes from numericUpDown17
            // and numericUpDown18, with the title bold and the subtitle regular. A 9 pt graph font
            // with a title size of 16 therefore draws a 16 pt bold title.
            chart1.Titles[0].Font = new Font(font.Name, (float)numericUpDown17.Value, FontStyle.Bold);
            chart1.Titles[1].Font = new Font(font.Name, (float)numericUpDown18.Value, FontStyle.Regular);
            // The colours go where button23-32 put them (RadLog.11.cs).
            button23.BackColor = chart1.Series["CPM"].Color = chart1.Series["µSv/hr"].Color = chart1.Series["mR/hr"].Color = (Color)Settings.Default["cpmcolour"];
            button24.BackColor = chart1.Series["CPM average"].Color = chart1.Series["µSv/hr average"].Color = chart1.Series["mR/hr average"].Color = (Color)Settings.Default["cpmavcolour"];
            button25.BackColor = chart1.ChartAreas[0].AxisY.StripLines[0].ForeColor = chart1.ChartAreas[0].AxisY.StripLines[0].BackColor = (Color)Settings.Default["meancolour"];
            button26.BackColor = chart1.ChartAreas[0].AxisY.StripLines[2].ForeColor = chart1.ChartAreas[0].AxisY.StripLines[2].BackColor = (Color)Settings.Default["mincolour"];
            button27.BackColor = chart1.ChartAreas[0].AxisY.StripLines[1].ForeColor = chart1.ChartAreas[0].AxisY.StripLines[1].BackColor = (Color)Settings.Default["maxcolour"];
            // Axes[0] and Axes[1] are the primary X and Y axes, and the grid colour is set on the
            // major grid of both.
            button30.BackColor = chart1.ChartAreas[0].Axes[0].MajorGrid.LineColor = chart1.ChartAreas[0].Axes[1].MajorGrid.LineColor = (Color)Settings.Default["gridlinecolour"];
            button28.BackColor = chart1.Titles[1].ForeColor = (Color)Settings.Default["subtitlecolour"];
            button29.BackColor = chart1.Titles[0].ForeColor = (Color)Settings.Default["titlecolour"];
            // The foreground colour is read once. It goes to the chart text, the area border and
            // the legend text, and the loop then gives it to both axes' titles, lines, tick marks
            // and labels.
            Color fore = (Color)Settings.Default["foregroundcolour"];
            button32.BackColor = chart1.ForeColor = chart1.ChartAreas[0].BorderColor = chart1.Legends[0].ForeColor = fore;
            foreach (Axis axis in new[] { chart1.ChartAreas[0].Axes[0], chart1.ChartAreas[0].Axes[1] })
                axis.TitleForeColor = axis.LineColor = axis.MajorTickMark.LineColor = axis.LabelStyle.ForeColor = fore;
            // One background colour fills the chart, its plotting area and the legend.
            button31.BackColor = chart1.BackColor = chart1.ChartAreas[0].BackColor = chart1.Legends[0].BackColor = (Color)Settings.Default["backgroundcolour"];

            // Log and shared data views
            comboBox3.SelectedItem = (string)Settings.Default["logunit"];
            comboBox2.SelectedItem = (string)Settings.Default["sharedunit"];

            // FTP / e-mail tab
            textBox5.Text = (string)Settings.Default["ftpaddress"];
            textBox8.Text = (string)Settings.Default["ftpusername"];
            textBox9.Text = (string)Settings.Default["ftppassword"];
            numericUpDown9.Value = (int)Settings.Default["ftpperiod"];
            // The FTP period is in minutes, so 15 gives an Interval of 900,000 ms. It is set
            // before checkBox5, so a timer that checkBox5's handler enables runs at the stored
            // period from its first tick.
            timerFTP.Interval = (int)numericUpDown9.Value * 60000;
            checkBox5.Checked = (bool)Settings.Default["ftpenabled"];
            numericUpDown10.Value = (int)Settings.Default["ftpimagewidth"];
            numericUpDown11.Value = (int)Settings.Default["ftpimageheight"];
            checkBox6.Checked = (bool)Settings.Default["suppressftperrors"];
            checkBox18.Checked = (bool)Settings.Default["reportftpsuccess"];
            richTextBox4.Text = (string)Settings.Default["customemailtext"];
            checkBox9.Checked = (bool)Settings.Default["sendemailalerts"];
            textBox11.Text = (string)Settings.Default["emailaddress"];
            textBox1.Text = (string)Settings.Default["ftpfilename"];
            textBox16.Text = (string)Settings.Default["ftpfilename2"];
            checkBox22.Checked = (bool)Settings.Default["uploadanother"];
            checkBox23.Checked = (bool)Settings.Default["uploadlongterm"];
            checkBox24.Checked = (bool)Settings.Default["uploaddistribution"];
            textBox17.Text = (string)Settings.Default["longtermfilename"];
            textBox18.Text = (string)Settings.Default["distributionfilename"];
            checkBox25.Checked = (bool)Settings.Default["uploadrawdata"];
            textBox19.Text = (string)Settings.Default["rawdatafilename"];
            checkBox32.Checked = (bool)Settings.Default["sendcounterfailureemail"];
            checkBox35.Checked = (bool)Settings.Default["usesftp"];

            // Audio tab: the detector reads the fields, which only the handlers set.
            numericUpDown19.Value = (decimal)(float)Settings.Default["audiodetectlevel"];
            numericUpDown20.Value = (decimal)(float)Settings.Default["audiominpulsewidth"];
            numericUpDown21.Value = (decimal)(float)Settings.Default["audiodeadtime"];
            numUDdetectlevel = numericUpDown19.Value;
            numUDpulsewidth = numericUpDown20.Value;
            numUDdeadtime = numericUpDown21.Value;
            checkBox20.Checked = (bool)Settings.Default["pulsezoom"];
            checkBox21.Checked = (bool)Settings.Default["plotondetect"];
            numericUpDown23.Value = (decimal)(float)Settings.Default["attack"];
            numericUpDown22.Value = (decimal)(float)Settings.Default["release"];
            numericUpDown24.Value = (decimal)(float)Settings.Default["coincidencewindow"];

            // Radio tab (cw_provider is made after this and takes the tab's values at Start)
            checkBox27.Checked = (bool)Settings.Default["reportaprs"];
            textBox20.Text = (string)Settings.Default["callsign"];
            textBox21.Text = (string)Settings.Default["aprskey"];
            textBox22.Text = (string)Settings.Default["aprstext"];
            numericUpDown27.Value = (int)Settings.Default["aprsssid"];
            textBox24.Text = (string)Settings.Default["aprsserver"];
            checkBox28.Checked = (bool)Settings.Default["beaconenable"];
            checkBox31.Checked = (bool)Settings.Default["lockonhour"];
            numericUpDown25.Value = (int)Settings.Default["beaconspeed"];
            numericUpDown26.Value = (int)Settings.Default["sendevery"];
            switch ((int)Settings.Default["beaconmode"])
            {
                // Mode 0, and any value other than 1 or 2, selects radioButton1.
                case 1: radioButton2.Checked = true; break;
                case 2: radioButton3.Checked = true; break;
                default: radioButton1.Checked = true; break;
            }
            textBox23.Text = (string)Settings.Default["beacontext"];
            comboBox7.SelectedItem = (string)Settings.Default["audiooutput"];
            numericUpDown28.Value = (decimal)(float)Settings.Default["beaconfrequency"];
            comboBox9.SelectedItem = (string)Settings.Default["qrsstype"];
            checkBox34.Checked = (bool)Settings.Default["userigptt"];
            comboBox10.SelectedItem = (string)Settings.Default["pttcomport"];
            comboBox11.SelectedItem = (string)Settings.Default["packetbaudrate"];
        }

        // The user.config that Settings.Default reads and saves (button34 copies it, button35
        // replaces it). Mono's settings provider keeps it elsewhere than ConfigurationManager says.
        private string UserConfigPath()
        {
            // The provider type is looked up by name in the System.Configuration assembly. GetType
            // returns null when no such type exists there, and the path then comes from
            // ConfigurationManager.
            Type mono = typeof(SettingsProvider).Assembly.GetType("System.Configuration.CustomizableFileSettingsProvider");
            if (mono == null)
                return ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath;
            // Under Mono, the provider's two static properties give the folder and the file name,
            // read through reflection and joined with Path.Combine.
            return Path.Combine((string)mono.GetProperty("UserLocalPath").GetValue(null), (string)mono.GetProperty("UserLocalName").GetValue(null));
        }

        /// <summary>
        /// Every handler below that stores a value saves on each change, so each keystroke in a
        /// text box writes the settings file again.
        /// </summary>
        private void textBox2_TextChanged(object sender, EventArgs e)
        {
            Settings.Default["username"] = textBox2.Text;
            Settings.Default.Save();
        }

        private void textBox3_TextChanged(object sender, EventArgs e)
        {
            Settings.Default["password"] = textBox3.Text;
            Settings.Default.Save();
        }

        /// <summary>
        /// The baud rate is stored as typed, even when it is not a number.
        /// </summary>
        private void textBox4_TextChanged(object sender, EventArgs e)
        {
            Settings.Default["baudrate"] = textBox4.Text;
            Settings.Default.Save();
        }

        private void textBox5_TextChanged(object sender, EventArgs e)
        {
            Settings.Default["ftpaddress"] = textBox5.Text;
            Settings.Default.Save();
        }

        private void textBox8_TextChanged(object sender, EventArgs e)
        {
            Settings.Default["ftpusername"] = textBox8.Text;
            Settings.Default.Save();
        }

        private void textBox9_TextChanged(object sender, EventArgs e)
        {
            Settings.Default["ftppassword"] = textBox9.Text;
            Settings.Default.Save();
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            Settings.Default["stationalerts"] = checkBox1.Checked;
            Settings.Default.Save();
        }

        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            Settings.Default["autostart"] = checkBox2.Checked;
            Settings.Default.Save();
        }

        private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {
            Settings.Default["startminimised"] = checkBox3.Checked;
            Settings.Default.Save();
        }

        private void checkBox4_CheckedChanged(object sender, EventArgs e) //UnBloat: removes the map tab
        {
            Settings.Default["unbloat"] = checkBox4.Checked;
            Settings.Default.Save();
            // When the box is checked, the map tab is removed from tabControl1, together with the
            // browser it holds.
            if (checkBox4.Checked)
            {
                tabControl1.TabPages.Remove(map);
            }
            else if (!tabControl1.TabPages.Contains(map))
            {
                // The Contains test above keeps the tab from being inserted a second time if it is
                // already present. The tab goes back at index 2, as the third tab. It is navigated
                // here because initialisation skipped loading the page while unbloat was on.
                tabControl1.TabPages.Insert(2, map);
                webBrowser1.Navigate("https://radmon.org/");
            }
        }

        private void checkBox5_CheckedChanged(object sender, EventArgs e) //Save graph to ftp every N minutes
        {
            Settings.Default["ftpenabled"] = checkBox5.Checked;
            Settings.Default.Save();
            // Enabled follows the box at once, starting or stopping timerFTP whether or not
            // logging is running.
            timerFTP.Enabled = checkBox5.Checked;
        }

        private void checkBox6_CheckedChanged(object sender, EventArgs e)
        {
            Settings.Default["suppressftperrors"] = checkBox6.Checked;
            Settings.Default.Save();
        }

        private void numericUpDown5_ValueChanged(object sender, EventArgs e)
        {
            Settings.Default["loghours"] = (int)numericUpDown5.Value;
            Settings.Default.Save();
            // Both may be 0, and an Interval of 0 throws: the shortest log interval is one minute.
            timerLog.Interval = Math.Max(1, (int)numericUpDown5.Value * 60 + (int)numericUpDown6.Value) * 60000;
            Redraw_Graph();
        }

        /// <summary>
        /// This mirrors numericUpDown5_ValueChanged for the minutes. For example, 0 h 45 min gives
        /// 45 and an Interval of 2,700,000 ms, and the graph is redrawn as well.
        /// </summary>
        private void numericUpDown6_ValueChanged(object sender, EventArgs e)
        {
            Settings.Default["logminutes"] = (int)numericUpDown6.Value;
            Settings.Default.Save();
            timerLog.Interval = Math.Max(1, (int)numericUpDown5.Value * 60 + (int)numericUpDown6.Value) * 60000;
            Redraw_Graph();
        }

        private void numericUpDown9_ValueChanged(object sender, EventArgs e)
        {
            Settings.Default["ftpperiod"] = (int)numericUpDown9.Value;
            Settings.Default.Save();
            // The period is converted from minutes to milliseconds as in
            // InitSettingsFromConfigFile, so 5 minutes gives 300,000 ms.
            timerFTP.Interval = (int)numericUpDown9.Value * 60000;
        }

        /// <summary>
        /// The image size is only stored here; nothing in this code resizes chart1 with it.
        /// </summary>
        private void numericUpDown10_ValueChanged(object sender, EventArgs e)
        {
            Settings.Default["ftpimagewidth"] = (int)numericUpDown10.Value;
            Settings.Default.Save();
        }

        private void numericUpDown11_ValueChanged(object sender, EventArgs e)
        {
            Settings.Default["ftpimageheight"] = (int)numericUpDown11.Value;
            Settings.Default.Save();
        }

        private void RadLog_Resize(object sender, EventArgs e)
        {
            // Minimised, the window goes to the tray, as "Start minimised" does in the constructor.
            if (WindowState == FormWindowState.Minimized)
            {
                // The tray icon is made visible before the form hides, so the hidden window can
                // still be brought back through notifyIcon1_Click.
                notifyIcon1.Visible = true;
                this.Hide();
                ShowInTaskbar = false;
            }
        }

        /// <summary>
        /// This undoes RadLog_Resize. Show comes first, because setting WindowState alone leaves a
        /// hidden form hidden. The normal state and the taskbar button follow, and the tray icon is
        /// hidden again.
        /// </summary>
        private void notifyIcon1_Click(object sender, EventArgs e)
        {
            this.Show();
            WindowState = FormWindowState.Normal;
            ShowInTaskbar = true;
            notifyIcon1.Visible = false;
        }

        private void button6_Click(object sender, EventArgs e) //Donate: the site in the system browser
        {
            try
            {
                // Process.Start hands the address to the system shell, which opens it in the
                // default browser. A failure, such as having no handler for web addresses, ends in
                // a message instead of an unhandled exception.
                Process.Start("https://radmon.org/");
            }
            catch (Exception ex)
            {
                SendMessage("Error opening the web site: " + ex.Message);
            }
        }

        private void button13_Click(object sender, EventArgs e) //Map refresh button
        {
            // Refresh reloads the page now shown, not the start page.
            webBrowser1.Refresh();
        }

        private void saveGraphAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog savefiledialog = new SaveFileDialog();
            savefiledialog.Filter = "JPeg Image|*.jpg|Bitmap Image|*.bmp|Gif Image|*.gif";
            savefiledialog.Title = "Save an Image File";
            // The dialog's result is not checked. A cancel leaves FileName empty, and the next
            // test catches that.
            savefiledialog.ShowDialog();
            if (savefiledialog.FileName != "")
            {
                System.IO.FileStream fs = (System.IO.FileStream)savefiledialog.OpenFile();
                try
                {
                    // FilterIndex counts from 1 in the order of the Filter string: 1 is JPEG, 2 is
                    // bitmap and 3 is GIF.
                    switch (savefiledialog.FilterIndex)
                    {
                        case 1:
                            chart1.SaveImage(fs, System.Drawing.Imaging.ImageFormat.Jpeg);
                            break;
                        case 2:
                            chart1.SaveImage(fs, System.Drawing.Imaging.ImageFormat.Bmp);
                            break;
                        case 3:
                            chart1.SaveImage(fs, System.Drawing.Imaging.ImageFormat.Gif);
                            break;
                    }
                    SendMessage("Saved image of graph");
                }
                catch (Exception ex)
                {
                    SendMessage("Error saving graph image: " + ex.Message);
                }
                // The stream is closed after the try and its catch, so it is closed even when
                // SaveImage fails.
                fs.Close();
            }
        }

        private void clearGraphDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to clear the graph data?", "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                // Every series is emptied, whichever unit is shown. The points stay cleared even
                // if deleting the saved file below fails.
                foreach (Series series in chart1.Series)
                    series.Points.Clear();
                try
                {
                    // AddToChart saves the graph here; deleted, it is not loaded again.
                    if (File.Exists(path + "\\Current graph\\graphdata.xml"))
                        File.Delete(path + "\\Current graph\\graphdata.xml");
                    SendMessage("Cleared graph data");
                }
                catch (Exception ex)
                {
                    SendMessage("Error deleting saved graph data: " + ex.Message);
                }
            }
        }

    }
}
