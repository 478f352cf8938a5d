/*
 * Handles the options controls: each change is written to the application settings and saved at
 * once, and some changes also reset the serial/audio timer, redraw the graph, or check credentials
 * with radmon.org. On each tick, the timer either asks a GQ GMC serial counter for its CPM or
 * turns the audio pulses counted since the last tick into counts per minute, which it adds to a
 * running total. Chart images are made at a chosen size: the chart is resized for a moment, drawn
 * into a bitmap, set back to its old size, and saved as PNG. A DataTable can also be written out
 * as plain text in fixed-width columns.
 */
using System;
using System.Net;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Media;
using System.Globalization;
using System.Data.SqlTypes;
using Renci.SshNet;
using System.Windows.Forms.DataVisualization.Charting;
using System.Data.SqlClient;
using NAudio.Wave;
using System.Data;
using System.IO.Ports;
using System.Runtime.CompilerServices;

namespace RadLogProfessional
{
    public partial class RadLog : Form
    {
        /// <summary>
        /// Keeps the counting period no larger than the submission period in numericUpDown13.
        /// Setting Value here raises this handler again, and on that pass the two values are equal,
        /// so it only stores them.
        /// </summary>
        private void numericUpDown14_ValueChanged(object sender, EventArgs e)
        {
            if (numericUpDown14.Value > numericUpDown13.Value)
            {
                numericUpDown14.Value = numericUpDown13.Value;
                MessageBox.Show("Counting period cannot be greater than the submission period.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            Properties.Settings.Default.serialaudioperiod = (int)numericUpDown14.Value;
            Properties.Settings.Default.Save();
            // The period is in seconds and Interval is in milliseconds, so 30 s becomes 30000 ms.
            // The CPM scaling in the tick handler depends on this Interval.
            timerSerialAudio.Interval = (int)numericUpDown14.Value * 1000 ;
        }

        private void timerSerialAudio_Tick(object sender, EventArgs e)
        {
            // Polls the counter only while the port is open and the GQ serial source is selected.
            // The reply is not read in this handler.
            if (portopen & gqserialButton.Checked)
            {
                // it's a GQ GMC
                serialport.Write("<GETCPM>>");
            }
            // for audio methods we do the ADC here (simpler this way)
            if (gqaudioButton.Checked | usbaudioButton.Checked | audioButton.Checked)
            {
                // Scales the pulses from one interval up to a minute. With a 10000 ms interval the
                // factor is 60000/10000 = 6, so 25 pulses give 150 CPM.
                float cpm = gqaudio_count * (60000f / timerSerialAudio.Interval);
                cpm.ToString("0.#");
                // The cast drops the fraction, so 150.9 is shown as 150.
                SetTextLastReading((int)cpm);
                // cpmtotal and cpm_acnt hold the sum of the readings and how many readings were
                // taken.
                cpmtotal += cpm;
                cpm_acnt++;
                // Cleared so the next interval counts only its own pulses.
                gqaudio_count = 0;
            }
        }

        private void numericUpDown15_ValueChanged(object sender, EventArgs e)
        {
            // Stores the factor locally only; button7 is what sends it to radmon.org.
            Properties.Settings.Default.conversionfactor = (float)numericUpDown15.Value;
            Properties.Settings.Default.Save();
        }

        private void button7_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to update the conversion factor?", "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
            {
                return;
            }
            // need a username and password
            WebRequest request = WebRequest.Create("https://radmon.org/radmon.php?user=" + Uri.EscapeDataString(textBox2.Text) + "&password=" + Uri.EscapeDataString(textBox3.Text) + "&function=setconversionfactor" + "&value=" + numericUpDown15.Value.ToString("0.000000", new CultureInfo("en-US")));
            // wew - they are slow and have a >10s timeout!
            request.Timeout = 15000;
            try
            {
                // The response body is ignored: success means only that no exception was thrown,
                // and disposing the response releases the connection.
                using (request.GetResponse())
                {
                }
                SendMessage("Updated conversion factor on radmon.org");
            }
            catch (Exception error)
            {
                SendMessage("Error setting conversion factor: " + error.Message);
            }
        }

        private void checkBox7_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox7.Checked)
            {
                Properties.Settings.Default.drawmaxmin = true;
                Properties.Settings.Default.Save();
            }
            else
            {
                Properties.Settings.Default.drawmaxmin = false;
                Properties.Settings.Default.Save();
            }
            
            // Redraws at once so the max/min choice shows without waiting for new data.
            Redraw_Graph();
        }

        private void checkBox8_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox8.Checked)
            {
                Properties.Settings.Default.usinghc05 = true;
                Properties.Settings.Default.Save();
                // Skipped while initialising, so loading saved settings does not prompt. textBox4
                // holds the baud rate.
                if (!initialising && textBox4.Text != "9600" && MessageBox.Show("The HC05 bluetooth module must run at 9600baud. Set this baud rate?", "HC05 module baud rate", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    textBox4.Text = "9600";
                }
                SendMessage("Using HC05 bluetooth module");
            }
            else
            {
                Properties.Settings.Default.usinghc05 = false;
                Properties.Settings.Default.Save();
                SendMessage("Not using HC05 bluetooth module");
            }

        }

        private void checkBox9_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox9.Checked)
            {
                Properties.Settings.Default.sendemailalerts = true;
                Properties.Settings.Default.Save();
            }
            else
            {
                Properties.Settings.Default.sendemailalerts = false;
                Properties.Settings.Default.Save();
            }

        }


        private void checkBox10_CheckedChanged(object sender, EventArgs e)
        {

            // Changes made while settings load are ignored, so startup does not check credentials
            // with the server.
            if (initialising)
            {
                return;
            }

            // check that there is a valid username/password
            if (checkBox10.Checked)
            {
                if (textBox2.Text.Equals("") | textBox3.Text.Equals(""))
                {
                    MessageBox.Show("You cannot submit radiation data without a username or password.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // The stored setting follows the result of the check. On failure the box is
                // unchecked, which enters this handler again through the else branch and sets the
                // label back.
                if (CheckRadLogUser(textBox2.Text, textBox3.Text) == true)
                {
                    Properties.Settings.Default.sendtoradmon = true;
                    Properties.Settings.Default.Save();
                    SendMessage("Valid user/password - data submission enabled.");
                    label9.Text = "Last submission";
                }
                else
                {
                    Properties.Settings.Default.sendtoradmon = false;
                    Properties.Settings.Default.Save();
                    checkBox10.Checked = false;
                    SendMessage("Invalid user/password - data submission disabled.");
                }
            }
            else
            {
                Properties.Settings.Default.sendtoradmon = false;
                Properties.Settings.Default.Save();
                label9.Text = "Last graph data";
            }
        }

        private void textBox11_TextChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.emailaddress = textBox11.Text;
            Properties.Settings.Default.Save();
        }


        private bool saveChartImageInRadLogFolder(Chart chart, string filename)
        {
            // Personal is the user's Documents folder. If the RadLog subfolder is missing,
            // File.Create throws, and saveChartImage reports the error and returns false.
            string path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\RadLog\\" + filename;
            return saveChartImage(chart, path);
        }


        private bool saveChartImage(Chart chart, string path)
        {

            // adjust graph image size to the selected output settings.
            int original_width = chart.Width;
            int original_height = chart.Height;

            // Resizes the chart first so that it lays itself out at the output size before
            // DrawToBitmap captures it. The on-screen size is put back straight after drawing.
            chart.Width = (int)numericUpDown10.Value;
            chart.Height = (int)numericUpDown11.Value;

            Bitmap bitmap = new Bitmap((int)numericUpDown10.Value, (int)numericUpDown11.Value);

            chart.DrawToBitmap(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height));

            chart.Width = original_width;
            chart.Height = original_height;


            try
            {
                // Any failure to write the file is reported and returns false. The finally block
                // disposes the bitmap in both cases.
                using (FileStream fs = File.Create(path)) bitmap.Save(fs, System.Drawing.Imaging.ImageFormat.Png);
                return true;
            }

            catch (Exception exception)
            {
                SendMessage("Error converting graph to image: " + exception.Message);
                return false;
            }
            finally
            {
                bitmap.Dispose();
            }
        }





        /// <summary>
        /// Works in two passes. The first finds the widest text in each column, header included;
        /// the second writes each cell padded to that width plus two spaces.
        /// </summary>
        private static void WriteTextFileFromDataTable(DataTable dt, string outputFilePath)
        {
            int[] maxLengths = new int[dt.Columns.Count];
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                // For example, a column named "CPM" with values "12" and "1045" gets width 4, so
                // every cell in it is padded to 6 characters.
                maxLengths[i] = dt.Columns[i].ColumnName.Length;

                foreach (DataRow row in dt.Rows)
                {
                    if (!row.IsNull(i))
                    {
                        int length = row[i].ToString().Length;
                        if (length > maxLengths[i])
                        {
                            maxLengths[i] = length;
                        }
                    }
                }
            }

            using (StreamWriter sw = new StreamWriter(outputFilePath, false))
            {
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    sw.Write(dt.Columns[i].ColumnName.PadRight(maxLengths[i] + 2));
                }
                sw.WriteLine();

                
                foreach (DataRow row in dt.Rows)
                {
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        if (!row.IsNull(i))
                        {
                            sw.Write(row[i].ToString().PadRight(maxLengths[i] + 2));
                        }
                        else
                        {
                            // Null cells are written as blanks of the same width so the later
                            // columns stay aligned.
                            sw.Write(string.Empty.PadRight(maxLengths[i] + 2));
                        }
                    }

                    sw.WriteLine();
                }
                sw.Close();
            }
        }
    }
}
