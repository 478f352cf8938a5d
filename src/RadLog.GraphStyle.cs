/*
 * These event handlers on the main form tie the settings page's controls to persisted user
 * settings and to live properties of chart1. Most follow one pattern: write the control's value
 * into Settings.Default under a string key, call Save at once so each change is stored
 * immediately, then refresh the display with Redraw_Graph or by re-running a tree view click
 * handler. Colour buttons open colorDialog1 seeded from their own BackColor, and that BackColor
 * then acts as the visible swatch for the stored colour. Export and import copy the per-user
 * settings file at UserConfigPath as a whole, and import and reset both end by closing the form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;
using System.IO.Ports;
using System.IO;
using System.Configuration;
using System.Configuration.Provider;
using System.Security.Cryptography;

using RadLogProfessional.Properties;

namespace RadLogProfessional
{
    public partial class RadLog : Form
    {
        private void numericUpDown16_ValueChanged(object sender, System.EventArgs e)
        {
            // The decimal from the control is narrowed to float before storing. No redraw follows,
            // so the new factor shows only when something else redraws the chart.
            Settings.Default["conversionfactormR"] = (float)numericUpDown16.Value;
            Settings.Default.Save();
        }

        private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // SelectedItem is stored as an object, not as an index. The save happens before
            // Redraw_Graph, so the redraw runs with the new unit already stored.
            Settings.Default["graphunit"] = comboBox1.SelectedItem;
            Settings.Default.Save();
            Redraw_Graph();
        }

        private void textBox12_TextChanged(object sender, System.EventArgs e)
        {
            Settings.Default["titletext"] = textBox12.Text;
            Settings.Default.Save();
            Redraw_Graph();
        }

        private void comboBox2_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Settings.Default["sharedunit"] = comboBox2.SelectedItem;
            Settings.Default.Save();
            // Calls the tree view's click handler directly with null sender and args to refresh
            // the shared view in the new unit, so that handler must not dereference its
            // parameters.
            treeView2_MouseClick(null, null);
        }

        private void comboBox3_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Settings.Default["logunit"] = comboBox3.SelectedItem;
            Settings.Default.Save();
            // Same refresh trick as the shared unit, applied to the log view through treeView1's
            // click handler with null arguments.
            treeView1_MouseClick(null, null);
        }

        private void textBox13_TextChanged(object sender, System.EventArgs e)
        {
            // Holds the readout template text; the tags it may contain are the ones listed by
            // button40.
            Settings.Default["numericalreadout"] = textBox13.Text;
            Settings.Default.Save();
        }

        private void checkBox19_CheckedChanged(object sender, System.EventArgs e)
        {
            // Rewrites the X value of every point already in the chart in place, so the checkbox
            // state must match the time basis the points are currently in.
            if (checkBox19.Checked)
            {
                Settings.Default["xaxisutc"] = true;
                Settings.Default.Save();
                foreach (Series series in chart1.Series)
                {
                    foreach (DataPoint pt in series.Points)
                    {
                        // FromOADate gives a DateTime of unspecified kind, which ToUniversalTime
                        // treats as local time. For example, in a UTC+1 zone a point at 12:00
                        // becomes 11:00.
                        pt.XValue = DateTime.FromOADate(pt.XValue).ToUniversalTime().ToOADate();
                    }
                }
            }
            else
            {
                Settings.Default["xaxisutc"] = false;
                Settings.Default.Save();
                foreach (Series series in chart1.Series)
                {
                    foreach (DataPoint pt in series.Points)
                    {
                        // ToLocalTime treats the unspecified kind as UTC and shifts the other way.
                        // In a UTC+1 zone, 11:00 becomes 12:00, which undoes the conversion in the
                        // other branch.
                        pt.XValue = DateTime.FromOADate(pt.XValue).ToLocalTime().ToOADate();
                    }
                }
            }
            // Runs after either branch so the axis shows the shifted values.
            Redraw_Graph();
        }

        private void textBox7_TextChanged(object sender, System.EventArgs e)
        {
            Settings.Default["location"] = textBox7.Text;
            Settings.Default.Save();
        }

        private void textBox6_TextChanged(object sender, System.EventArgs e)
        {
            Settings.Default["description"] = textBox6.Text;
            Settings.Default.Save();
        }

        private void button22_Click(object sender, System.EventArgs e)
        {
            // Clearing first keeps repeated clicks from listing ports twice. The saved comport
            // setting stays unchanged until the user picks an item.
            comboBox4.Items.Clear();
            comboBox4.Items.AddRange(SerialPort.GetPortNames());
        }

        private void comboBox4_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Stores the chosen port name as the SelectedItem object.
            Settings.Default["comport"] = comboBox4.SelectedItem;
            Settings.Default.Save();
        }

        private void button23_Click(object sender, System.EventArgs e)
        {
            // Seeding the dialog with the swatch colour makes it open on the current colour.
            colorDialog1.Color = button23.BackColor;
            DialogResult result = colorDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                button23.BackColor = colorDialog1.Color;
                // One colour is shared by the raw series in all three units, so switching units
                // keeps the same look. These names must match series that already exist in chart1.
                chart1.Series["CPM"].Color = colorDialog1.Color;
                chart1.Series["µSv/hr"].Color = colorDialog1.Color;
                chart1.Series["mR/hr"].Color = colorDialog1.Color;
                Settings.Default["cpmcolour"] = colorDialog1.Color;
                Settings.Default.Save();
                Redraw_Graph();
            }
        }

        private void button24_Click(object sender, System.EventArgs e)
        {
            colorDialog1.Color = button24.BackColor;
            DialogResult result = colorDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                button24.BackColor = colorDialog1.Color;
                // The three average series share one colour in the same way the raw series do.
                chart1.Series["CPM average"].Color = colorDialog1.Color;
                chart1.Series["µSv/hr average"].Color = colorDialog1.Color;
                chart1.Series["mR/hr average"].Color = colorDialog1.Color;
                Settings.Default["cpmavcolour"] = colorDialog1.Color;
                Settings.Default.Save();
                Redraw_Graph();
            }
        }

        private void button25_Click(object sender, System.EventArgs e)
        {
            colorDialog1.Color = button25.BackColor;
            DialogResult result = colorDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                button25.BackColor = colorDialog1.Color;
                chart1.ChartAreas[0].AxisY.StripLines[0].ForeColor = colorDialog1.Color;
                chart1.ChartAreas[0].AxisY.StripLines[0].BackColor = colorDialog1.Color;
                Settings.Default["meancolour"] = colorDialog1.Color;
                Settings.Default.Save();
                Redraw_Graph();
            }
        }

        private void button26_Click(object sender, System.EventArgs e)
        {
            colorDialog1.Color = button26.BackColor;
            DialogResult result = colorDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                button26.BackColor = colorDialog1.Color;
                // Index 2 is the min line and index 1 is the max line, so the indices do not
                // follow the order the buttons are declared in.
                chart1.ChartAreas[0].AxisY.StripLines[2].ForeColor = colorDialog1.Color;
                chart1.ChartAreas[0].AxisY.StripLines[2].BackColor = colorDialog1.Color;
                Settings.Default["mincolour"] = colorDialog1.Color;
                Settings.Default.Save();
                Redraw_Graph();
            }
        }

        private void button27_Click(object sender, System.EventArgs e)
        {
            colorDialog1.Color = button27.BackColor;
            DialogResult result = colorDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                button27.BackColor = colorDialog1.Color;
                chart1.ChartAreas[0].AxisY.StripLines[1].ForeColor = colorDialog1.Color;
                chart1.ChartAreas[0].AxisY.StripLines[1].BackColor = colorDialog1.Color;
                Settings.Default["maxcolour"] = colorDialog1.Color;
                Settings.Default.Save();
                Redraw_Graph();
            }
        }

        private void button30_Click(object sender, System.EventArgs e)
        {
            colorDialog1.Color = button30.BackColor;
            DialogResult result = colorDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                button30.BackColor = colorDialog1.Color;
                // Axes[0] and Axes[1] are the chart area's primary X and Y axes, so gridlines in
                // both directions share one colour.
                chart1.ChartAreas[0].Axes[0].MajorGrid.LineColor = colorDialog1.Color;
                chart1.ChartAreas[0].Axes[1].MajorGrid.LineColor = colorDialog1.Color;
                Settings.Default["gridlinecolour"] = colorDialog1.Color;
                Settings.Default.Save();
                Redraw_Graph();
            }
        }

        private void button28_Click(object sender, System.EventArgs e)
        {
            colorDialog1.Color = button28.BackColor;
            DialogResult result = colorDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                button28.BackColor = colorDialog1.Color;
                // Titles[1] is the subtitle and Titles[0] is the main title, the same indices the
                // font size handlers use.
                chart1.Titles[1].ForeColor = colorDialog1.Color;
                Settings.Default["subtitlecolour"] = colorDialog1.Color;
                Settings.Default.Save();
                Redraw_Graph();
            }
        }

        private void button29_Click(object sender, System.EventArgs e)
        {
            colorDialog1.Color = button29.BackColor;
            DialogResult result = colorDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                button29.BackColor = colorDialog1.Color;
                // Only the main title's text colour changes; its font is handled by
                // numericUpDown17 and button41.
                chart1.Titles[0].ForeColor = colorDialog1.Color;
                Settings.Default["titlecolour"] = colorDialog1.Color;
                Settings.Default.Save();
                Redraw_Graph();
            }
        }
        private void button32_Click(object sender, System.EventArgs e)
        {
            colorDialog1.Color = button32.BackColor;
            DialogResult result = colorDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                button32.BackColor = colorDialog1.Color;
                // Setting the key before the chart updates is harmless because nothing is written
                // until Save runs after all the chart properties are set.
                Settings.Default["foregroundcolour"] = colorDialog1.Color;
                // The foreground colour covers the chart text, the area border, both axes' titles,
                // lines, tick marks and labels, and the legend text, but not the title, subtitle
                // or strip lines, which have their own colours.
                chart1.ForeColor = colorDialog1.Color;
                chart1.ChartAreas[0].BorderColor = colorDialog1.Color;
                chart1.ChartAreas[0].Axes[0].TitleForeColor = colorDialog1.Color;
                chart1.ChartAreas[0].Axes[1].TitleForeColor = colorDialog1.Color;
                chart1.ChartAreas[0].Axes[0].LineColor = colorDialog1.Color;
                chart1.ChartAreas[0].Axes[1].LineColor = colorDialog1.Color;
                chart1.ChartAreas[0].Axes[0].MajorTickMark.LineColor = colorDialog1.Color;
                chart1.ChartAreas[0].Axes[1].MajorTickMark.LineColor = colorDialog1.Color;
                chart1.ChartAreas[0].Axes[0].LabelStyle.ForeColor = colorDialog1.Color;
                chart1.ChartAreas[0].Axes[1].LabelStyle.ForeColor = colorDialog1.Color;
                chart1.Legends[0].ForeColor = colorDialog1.Color;
                Settings.Default.Save();
                Redraw_Graph();
            }
        }

        private void button31_Click(object sender, System.EventArgs e)
        {
            colorDialog1.Color = button31.BackColor;
            DialogResult result = colorDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                button31.BackColor = colorDialog1.Color;
                // The chart, its plot area and the legend are given the same background colour so
                // no region keeps the old one.
                chart1.BackColor = colorDialog1.Color;
                chart1.ChartAreas[0].BackColor = colorDialog1.Color;
                chart1.Legends[0].BackColor = colorDialog1.Color;
                Settings.Default["backgroundcolour"] = colorDialog1.Color;
                Settings.Default.Save();
                Redraw_Graph();
            }
        }

        private void button33_Click(object sender, System.EventArgs e)
        {
            DialogResult result = MessageBox.Show("Are you sure you want to reset all settings to default? You will have to re-enter all your settings and restart RadLog.",
                                                  "Confirm",
                                                  MessageBoxButtons.OKCancel,
                                                  MessageBoxIcon.Question);
            if (result == DialogResult.OK)
            {
                // Reset returns every setting to its default. The controls and chart on screen are
                // not updated from the defaults, so the form closes and the user is asked to
                // restart.
                Settings.Default.Reset();
                SendMessage("Reset all user settings");
                MessageBox.Show("RadLog will close. Restart Radlog. Lite version will be activated, enter your radmon.org username and password then click 'Check RadLog Professional status'.",
                                                  "Information",
                                                  MessageBoxButtons.OK,
                                                  MessageBoxIcon.Information);
                Close();
            }
        }

        private void button34_Click(object sender, System.EventArgs e)
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Filter = "XML file|*.xml";
            saveFileDialog1.Title = "Save an xml file";
            // The dialog result is not checked. Cancelling leaves FileName empty, which the next
            // test catches.
            saveFileDialog1.ShowDialog();
            if (saveFileDialog1.FileName != "")
            {
                // FilterIndex is 1-based and the filter string has a single entry, so case 1 is
                // the only one that does any work.
                switch (saveFileDialog1.FilterIndex)
                {
                    case 1:
                        {
                            try
                            {
                                // Saving first makes sure the file on disk holds the current
                                // values before it is copied.
                                Settings.Default.Save();
                                // File.Copy without the overwrite flag throws when the destination
                                // exists, so an existing file at the chosen path is deleted first.
                                if (System.IO.File.Exists(saveFileDialog1.FileName))
                                    System.IO.File.Delete(saveFileDialog1.FileName);
                                // UserConfigPath is the per-user user.config file that
                                // Settings.Default saves to.
                                System.IO.File.Copy(UserConfigPath(), saveFileDialog1.FileName);
                                SendMessage("Exported settings to xml file");
                            }
                            catch (Exception ex)
                            {
                                // Failures go to SendMessage rather than a dialog, and the export
                                // is simply abandoned.
                                SendMessage("Error exporting settings to xml file: " + ex.Message);
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        private void button35_Click(object sender, System.EventArgs e)
        {
            // Uses the designer's openFileDialog1, so its filter and title come from the form
            // setup rather than from this method.
            DialogResult result = openFileDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                String filePath = openFileDialog1.FileName;
                try
                {
                    // The current settings file is deleted first because File.Copy would throw if
                    // the destination already existed.
                    if (System.IO.File.Exists(UserConfigPath()))
                        System.IO.File.Delete(UserConfigPath());
                    System.IO.File.Copy(filePath, UserConfigPath());
                    SendMessage("Loaded settings from xml file");
                    // The copied file replaces the settings on disk, but the values already loaded
                    // in memory are the old ones, so the form closes and the user is told to
                    // restart.
                    MessageBox.Show("RadLog will close to complete the operation. Restart Radlog.",
                                                  "Information",
                                                  MessageBoxButtons.OK,
                                                  MessageBoxIcon.Information);
                    Close();
                }
                catch (Exception ex)
                {
                    // If the delete or the copy throws, the error is logged and the form stays
                    // open.
                    SendMessage("Error loading settings from xml file: " + ex.Message);
                }
            }
        }

        private void button37_Click(object sender, System.EventArgs e)
        {
            // Checks the credentials typed in textBox2 and textBox3 and only reports the result;
            // nothing is stored here.
            if (!CheckRadLogUser(textBox2.Text, textBox3.Text))
            {
                MessageBox.Show("Your username and/or password was incorrect.",
                                                  "Error",
                                                  MessageBoxButtons.OK,
                                                  MessageBoxIcon.Error);
                return;
            }
            MessageBox.Show("Your username and password was correct. Welcome to radmon.org!",
                                          "Information",
                                          MessageBoxButtons.OK,
                                          MessageBoxIcon.Information);
        }

        private void button38_Click(object sender, System.EventArgs e)
        {
            // Both title help buttons show the same tag list.
            MessageBox.Show("For custom graph titles use tags <station> <location> <description> <time> <localtime> <date> <localdate> <version> <cpm> <usv> <mr> <mean> <min> <max> <xtimeh> <xtimem> <unit>",
                                                  "Tag information",
                                                  MessageBoxButtons.OK,
                                                  MessageBoxIcon.Information);
        }

        private void button39_Click(object sender, System.EventArgs e)
        {
            MessageBox.Show("For custom graph titles use tags <station> <location> <description> <time> <localtime> <date> <localdate> <version> <cpm> <usv> <mr> <mean> <min> <max> <xtimeh> <xtimem> <unit>",
                                                  "Tag information",
                                                  MessageBoxButtons.OK,
                                                  MessageBoxIcon.Information);
        }

        private void button40_Click(object sender, System.EventArgs e)
        {
            // The readout accepts a smaller set of tags than the titles.
            MessageBox.Show("For numerical readout use tags <cpm> <usv> <mr> <time> <localtime> <date> <localdate>",
                                                  "Tag information",
                                                  MessageBoxButtons.OK,
                                                  MessageBoxIcon.Information);
        }

        private void numericUpDown17_ValueChanged(object sender, System.EventArgs e)
        {
            // Only the family name of the stored graph font is used. The size comes from this
            // control and the style is always bold; the subtitle handler below uses regular. The
            // cast requires the graphfont setting to hold a Font.
            chart1.Titles[0].Font = new Font(((Font)Settings.Default["graphfont"]).Name, (float)numericUpDown17.Value, FontStyle.Bold);
            Settings.Default["titlesize"] = (float)numericUpDown17.Value;
            Settings.Default.Save();
            Redraw_Graph();
        }

        private void numericUpDown18_ValueChanged(object sender, System.EventArgs e)
        {
            // The subtitle is rebuilt the same way from the stored font family, with its size from
            // numericUpDown18 and a regular style.
            chart1.Titles[1].Font = new Font(((Font)Settings.Default["graphfont"]).Name, (float)numericUpDown18.Value, FontStyle.Regular);
            Settings.Default["subtitlesize"] = (float)numericUpDown18.Value;
            Settings.Default.Save();
            Redraw_Graph();
        }

        private void button41_Click(object sender, System.EventArgs e)
        {
            // Reads the stored font so the dialog opens on the current choice.
            fontDialog1.Font = (Font)Settings.Default["graphfont"];
            DialogResult result = fontDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                try
                {
                    // The chosen font is saved before it is applied, so a later failure in the try
                    // block is what triggers the Verdana fallback. The two titles take only its
                    // family name and keep their own sizes and styles, while axis labels, axis
                    // titles, the legend and the three strip lines take the font exactly. For
                    // example, picking Arial 10 Italic with a title size of 14 gives an Arial 14
                    // Bold title and Arial 10 Italic axis labels.
                    Settings.Default["graphfont"] = fontDialog1.Font;
                    Settings.Default.Save();
                    chart1.Titles[0].Font = new Font(fontDialog1.Font.Name, (float)numericUpDown17.Value, FontStyle.Bold);
                    chart1.Titles[1].Font = new Font(fontDialog1.Font.Name, (float)numericUpDown18.Value, FontStyle.Regular);
                    chart1.ChartAreas[0].Axes[0].LabelStyle.Font = (Font)Settings.Default["graphfont"];
                    chart1.ChartAreas[0].Axes[1].LabelStyle.Font = (Font)Settings.Default["graphfont"];
                    chart1.ChartAreas[0].Axes[0].TitleFont = (Font)Settings.Default["graphfont"];
                    chart1.ChartAreas[0].Axes[1].TitleFont = (Font)Settings.Default["graphfont"];
                    chart1.Legends[0].Font = (Font)Settings.Default["graphfont"];
                    chart1.ChartAreas[0].AxisY.StripLines[0].Font = (Font)Settings.Default["graphfont"];
                    chart1.ChartAreas[0].AxisY.StripLines[1].Font = (Font)Settings.Default["graphfont"];
                    chart1.ChartAreas[0].AxisY.StripLines[2].Font = (Font)Settings.Default["graphfont"];
                    Redraw_Graph();
                }
                catch (Exception ex)
                {
                    // Any exception while applying the font is logged, then the font is replaced
                    // with Verdana 8 Regular, saved, and applied to every element the try block
                    // covers.
                    SendMessage("Error setting graph font, returning to default: " + ex.Message);
                    Settings.Default["graphfont"] = new Font("Verdana", 8, FontStyle.Regular);
                    // The dialog's font is reset too, so the titles below take the Verdana family
                    // from it and the next time the dialog opens it starts from Verdana.
                    fontDialog1.Font = new Font("Verdana", 8, FontStyle.Regular);
                    Settings.Default.Save();
                    chart1.Titles[0].Font = new Font(fontDialog1.Font.Name, (float)numericUpDown17.Value, FontStyle.Bold);
                    chart1.Titles[1].Font = new Font(fontDialog1.Font.Name, (float)numericUpDown18.Value, FontStyle.Regular);
                    chart1.ChartAreas[0].Axes[0].LabelStyle.Font = (Font)Settings.Default["graphfont"];
                    chart1.ChartAreas[0].Axes[1].LabelStyle.Font = (Font)Settings.Default["graphfont"];
                    chart1.ChartAreas[0].Axes[0].TitleFont = (Font)Settings.Default["graphfont"];
                    chart1.ChartAreas[0].Axes[1].TitleFont = (Font)Settings.Default["graphfont"];
                    chart1.Legends[0].Font = (Font)Settings.Default["graphfont"];
                    chart1.ChartAreas[0].AxisY.StripLines[0].Font = (Font)Settings.Default["graphfont"];
                    chart1.ChartAreas[0].AxisY.StripLines[1].Font = (Font)Settings.Default["graphfont"];
                    chart1.ChartAreas[0].AxisY.StripLines[2].Font = (Font)Settings.Default["graphfont"];
                    Redraw_Graph();
                }
            }
        }
    }
}
