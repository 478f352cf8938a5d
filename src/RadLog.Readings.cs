/*
 * Handles each new radiation reading in the main form: averaging counts, submitting them, plotting
 * them, logging them, and sending alert e-mails and station updates to the radmon.org server.
 * timer30s_Tick averages the counts gathered since the last tick and hands that figure to
 * SubmitReading, SetTextLastSubmission and AddToChart. AddToChart appends the reading to the raw
 * and moving-average series, trims the oldest points once they fall outside the user's time
 * window, calls Redraw_Graph, then writes the log file and saves the chart. Redraw_Graph sets the
 * shared unit field and the mean, min and max fields that the series names, strip lines and title
 * templates depend on. Calls that may come from worker threads are marshalled onto the UI thread
 * with Invoke before they touch any controls.
 */
namespace RadLogProfessional
{
    using NAudio.Wave;
    using RadLogProfessional.Properties;
    using Renci.SshNet;
    using System;
    using System.Drawing;
    using System.IO;
    using System.IO.Ports;
    using System.Media;
    using System.Net;
    using System.Net.Mail;
    using System.Net.Security;
    using System.Reflection;
    using System.Security.Cryptography.X509Certificates;
    using System.Text;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;
	using System.Threading;

    public partial class RadLog : System.Windows.Forms.Form
    {
        // email-alerts. Store when they were last done, so as not
        // to send too many
        private void sendAlertEmail(string alerttype, float cpm)
        {
            // Shifts the previous call time into lastalert, so span measures the time since the
            // previous call to this method, whether or not that call actually sent mail.
            lastalert = thisalert;
            thisalert = System.DateTime.Now;
            System.TimeSpan span = thisalert.Subtract(lastalert);
            MailMessage mail = new MailMessage();

            mail.From = new MailAddress("radlog-alerts@radmon.org");
            // Recipients are a semicolon-separated list; empty entries from doubled or trailing
            // semicolons are dropped, so "a@x;;b@y;" yields two addresses.
            var recipients = textBox11.Text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string recipient in recipients)
            {
                mail.To.Add(recipient);
            }
            mail.Subject = alerttype + " from radmon.org RadLog!";
            string messagetext = "";
            // The template is read through Invoke so that the rich text box is only accessed on
            // its UI thread, even when this method runs on a worker thread.
            richTextBox4.Invoke(new MethodInvoker(delegate { messagetext = richTextBox4.Text; }));
            // substitute keywords with data
            messagetext = messagetext.Replace("<cpm>", cpm.ToString("0.0"));
            messagetext = messagetext.Replace("<time>", System.DateTime.UtcNow.ToLongTimeString());
            messagetext = messagetext.Replace("<localtime>", System.DateTime.Now.ToLongTimeString());
            messagetext = messagetext.Replace("<date>", System.DateTime.UtcNow.ToShortDateString());
            messagetext = messagetext.Replace("<localdate>", System.DateTime.Now.ToLocalTime().ToShortDateString());
            // Dose tags are the averaged CPM times the user's conversion factors; for example, 20
            // CPM with a factor of 0.01 gives "0.20" for <usv>.
            messagetext = messagetext.Replace("<usv>", ((float)cpm * (float)numericUpDown15.Value).ToString("0.00"));
            messagetext = messagetext.Replace("<mr>", ((float)cpm * (float)numericUpDown16.Value).ToString("0.000"));
            messagetext = messagetext.Replace("<version>", version);
            mail.Body = messagetext;
            mail.BodyEncoding = Encoding.UTF8;
            mail.DeliveryNotificationOptions = DeliveryNotificationOptions.OnFailure;

            // prepare the SMTP client
            SmtpClient client = new System.Net.Mail.SmtpClient("radmon.org", 587);

            // email server has STARTTLS enabled
            client.EnableSsl = true;


            // set email server timeout to 9 seconds
            client.Timeout = 9000;

            // Setup Smtp authentication
            client.DeliveryMethod = System.Net.Mail.SmtpDeliveryMethod.Network;
            client.UseDefaultCredentials = false;
            // the username and encrypted password for the radmon email account
            client.Credentials = new System.Net.NetworkCredential("radlog-alerts", EncryptDecrypt(EmbeddedPassword(), 341294879));

            // send the message
            client.SendCompleted += (s, ep) => {
                // The client and message are disposed only once the asynchronous send has
                // finished, because disposing them earlier would cut the send short.
                client.Dispose();
				mail.Dispose();
			};

            // Mail goes out only if at least 9 seconds have passed since the previous call;
            // otherwise both objects are disposed straight away, because no SendCompleted event
            // will arrive to dispose them.
            if (span.CompareTo(new TimeSpan(0, 0, 9)) >= 0)
            {
				client.SendAsync(mail, null);
            }
            else
            {
                client.Dispose();
                mail.Dispose();
            }
        }

        /// <summary>
        /// Signature used to re-enter AddToChart on the UI thread when a reading arrives from
        /// another thread.
        /// </summary>
        private delegate void AddToChartCallback(System.DateTime datetime, float number);

        private void AddToChart(DateTime datetime, float number)
        {
            // Yellow is not "worse" than Red, Amber would be a better choice from a UI point-of-view

            if (chart1.InvokeRequired)
            {
                // Invoke is synchronous, so the calling thread waits until the UI thread has
                // plotted, logged and saved the reading.
                AddToChartCallback datetimecallback = new AddToChartCallback(AddToChart);
                this.Invoke(datetimecallback, new object[] { datetime, number });
            }
            else
            {
                string unitpointer = comboBox1.SelectedItem.ToString();

                DateTime timeinLocalTZ = datetime;
                // With checkBox19 checked, times are plotted as given (UTC from timer30s_Tick);
                // otherwise they are converted to local time first. Redraw_Graph relies on this
                // same flag when it fills in the title times.
                if (!checkBox19.Checked)
                {
                    timeinLocalTZ = datetime.ToLocalTime();
                }

                // The three raw series always get a point together, so they keep equal lengths and
                // matching indexes, and the trimming below depends on that.
                chart1.Series["CPM"].Points.AddXY(timeinLocalTZ, number);
                chart1.Series["µSv/hr"].Points.AddXY(timeinLocalTZ, number * (float)numericUpDown15.Value);
                chart1.Series["mR/hr"].Points.AddXY(timeinLocalTZ, number * (float)numericUpDown16.Value);


                // delta is the span from the oldest CPM point to this new one; it is measured
                // before any trimming and decides whether the oldest point is removed.
                DateTime firstdatetime = (DateTime.FromOADate(chart1.Series["CPM"].Points[0].XValue));
                TimeSpan delta = timeinLocalTZ.Subtract(firstdatetime);


                DateTime mintime = DateTime.FromOADate(chart1.Series["CPM"].Points[0].XValue);
                // The X axis is first fitted to the oldest and newest points; Redraw_Graph later
                // moves the minimum back to cover the whole time window.
                chart1.ChartAreas[0].AxisX.Minimum = mintime.ToOADate();

                DateTime maxtime = DateTime.FromOADate(chart1.Series["CPM"].Points[chart1.Series["CPM"].Points.Count - 1].XValue);

                chart1.ChartAreas[0].AxisX.Maximum = maxtime.ToOADate();

                // moving average
                int taken = (int)numericUpDown12.Value + 1;
                // taken is the number of samples in the average (numericUpDown12 plus one); no
                // average point is added until the CPM series holds more than taken points.
                if (chart1.Series["CPM"].Points.Count > taken)
                {
                    // step back $taken samples and get average
                    int sample = chart1.Series["CPM"].Points.Count - 1;
                    // The new reading, already stored as the last point, is counted here, and the
                    // loop adds the taken-1 points before it. With taken 3 and readings 10, 20,
                    // 30, the average is 30/3 + 20/3 + 10/3 = 20.
                    float avgsample = number / taken;
                    for (int k = 0; k < (taken - 1); k++)
                    {
                        // sample-1-k walks back from the second-to-last point, so the indexes run
                        // from Count-2 down to Count-taken, which is why more than taken points
                        // are required.
                        avgsample += (float)(chart1.Series["CPM"].Points[sample - 1 - k].YValues[0]) / taken;
                    }
                    chart1.Series["CPM average"].Points.AddXY(timeinLocalTZ, avgsample);
                    chart1.Series["µSv/hr average"].Points.AddXY(timeinLocalTZ, avgsample * (float)numericUpDown15.Value);
                    chart1.Series["mR/hr average"].Points.AddXY(timeinLocalTZ, avgsample * (float)numericUpDown16.Value);
                }

                // remove older data
                if ((chart1.Series["CPM"].Points.Count > 4) & (delta.CompareTo(new TimeSpan((int)numericUpDown5.Value, (int)numericUpDown6.Value, 0)) == 1))
                {
                    // delete series of averages
                    if (chart1.Series["CPM average"].Points.Count >= chart1.Series["CPM"].Points.Count)
                    {
                        // The average series is shorter than the raw series until enough points
                        // exist, so its head is removed only once it is at least as long, which
                        // keeps both series covering the same span.
                        chart1.Series["CPM average"].Points.RemoveAt(0);
                        chart1.Series["µSv/hr average"].Points.RemoveAt(0);
                        chart1.Series["mR/hr average"].Points.RemoveAt(0);
                    }
                    // Removal happens only when there are more than 4 points and the span is
                    // longer than numericUpDown5 hours plus numericUpDown6 minutes. Only one point
                    // is dropped per reading, so the window shrinks gradually rather than in a
                    // single step.
                    chart1.Series["CPM"].Points.RemoveAt(0);
                    chart1.Series["µSv/hr"].Points.RemoveAt(0);
                    chart1.Series["mR/hr"].Points.RemoveAt(0);
                }
                Redraw_Graph();

                // log this reading to the log file every time
                try
                {
                    // Each reading is appended to log.txt under path, using the original time
                    // argument rather than the plotted one, in the form "yyyy-MM-dd HH:mm:ss, cpm
                    // CPM, µSv/hr, mR/hr".
                    using (StreamWriter outputFile = File.AppendText(path + "\\log.txt"))
                    {
                        outputFile.WriteLine(datetime.ToString("yyyy-MM-dd HH:mm:ss") + ", " + number.ToString("0.000")
                            + " CPM, " + (number * (double)numericUpDown15.Value).ToString("0.000") + " µSv/hr, " + (number * (double)numericUpDown16.Value).ToString("0.0000") + " mR/hr");
                    }
                }
                catch (Exception logfileexception)
                {
                    // A log write failure is reported and then ignored, so the level bar update
                    // and the chart save still go ahead.
                    SendMessage("Error writing to logfile : " + logfileexception.Message);
                }

                // The level bar takes the raw averaged CPM, whichever unit the chart is showing.
                ShowLevel(progressBar2, number);



                // Save the graph (must be after the graph has been updated!)
                var serializername = "\\Current graph";
                try
                {
                    // CreateDirectory does nothing if the folder already exists, so calling it for
                    // every reading only costs a check.
                    System.IO.Directory.CreateDirectory(path + serializername);
                }
                catch (Exception)
                {
                    // ignore
                }
                try
                {
                    // The whole chart, including its series data, is serialized as XML, so the
                    // saved file always reflects the trimming and redraw done above.
                    chart1.Serializer.Save(path + serializername + "\\graphdata.xml");
                }
                catch (Exception)
                {
                    // ignore
                }

            } // end the else after the invoke is required
        }

        // Redraw the graph - changes axis scales, plots specific series, changes title, etc
        void Redraw_Graph()
        {
            // don't redraw if we're starting up
            if (initialising)
                return;

            // don't redraw unless there are some points
            if (chart1.Series["CPM"].Points.Count == 0)
                return;

            // the time and CPM of the last point
            DateTime finaldatetime = DateTime.FromOADate(chart1.Series["CPM"].Points[chart1.Series["CPM"].Points.Count - 1].XValue);
            // The newest point's time and CPM feed the title tags; its X value was stored as UTC
            // or local time according to checkBox19.
            double finalcpm = chart1.Series["CPM"].Points[chart1.Series["CPM"].Points.Count - 1].YValues[0];

            //make all visible or invisible according to user choice
            switch (comboBox1.SelectedItem.ToString())
            {
                // Only one unit's raw and average series stay enabled; the hidden series still
                // receive points in AddToChart, so switching units later shows full data.
                case "CPM":
                    chart1.Series["CPM"].Enabled = true;
                    chart1.Series["µSv/hr"].Enabled = false;
                    chart1.Series["mR/hr"].Enabled = false;

                    chart1.Series["CPM average"].Enabled = true;
                    chart1.Series["µSv/hr average"].Enabled = false;
                    chart1.Series["mR/hr average"].Enabled = false;

                    chart1.ChartAreas[0].AxisY.Title = "Counts per minute (CPM)";
                    // unit is shared state: it names the average series toggled below and picks
                    // the statistics shown in the strip lines and titles. It keeps its old value
                    // if the selection matches none of the three cases.
                    unit = "CPM";
                    break;

                case "µSv/hr":
                    chart1.Series["CPM"].Enabled = false;
                    chart1.Series["µSv/hr"].Enabled = true;
                    chart1.Series["mR/hr"].Enabled = false;

                    chart1.Series["CPM average"].Enabled = false;
                    chart1.Series["µSv/hr average"].Enabled = true;
                    chart1.Series["mR/hr average"].Enabled = false;

                    chart1.ChartAreas[0].AxisY.Title = "microSieverts per hour (µSv/hr)";
                    chart1.ChartAreas[0].AxisX.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Hours;
                    unit = "µSv/hr";
                    break;

                case "mR/hr":
                    chart1.Series["CPM"].Enabled = false;
                    chart1.Series["µSv/hr"].Enabled = false;
                    chart1.Series["mR/hr"].Enabled = true;

                    chart1.Series["CPM average"].Enabled = false;
                    chart1.Series["µSv/hr average"].Enabled = false;
                    chart1.Series["mR/hr average"].Enabled = true;

                    chart1.ChartAreas[0].AxisY.Title = "milliRoentgens per hour (mR/hr)";
                    unit = "mR/hr";
                    break;
            }



            // time periods, in points 0 equals earliest, (chart1.Series[0].Points.Count - 1) equals latest
            DateTime mintime = DateTime.FromOADate(chart1.Series["CPM"].Points[0].XValue);
            // The X axis is reset to the data range here, and then widened to the full time window
            // near the end of this method.
            chart1.ChartAreas[0].AxisX.Minimum = mintime.ToOADate();

            DateTime maxtime = DateTime.FromOADate(chart1.Series["CPM"].Points[chart1.Series["CPM"].Points.Count - 1].XValue);
            chart1.ChartAreas[0].AxisX.Maximum = maxtime.ToOADate();

            if (checkBox16.Checked)
            {
                // The average series name is built from unit, so "CPM" becomes "CPM average"; this
                // only works while the series names follow that pattern.
                chart1.Series[unit + " average"].Enabled = true;
            }
            else
            {
                chart1.Series[unit + " average"].Enabled = false;
            }

            if (checkBox13.Checked)
            {
                chart1.ChartAreas[0].AxisX.MajorGrid.Enabled = true;
                chart1.ChartAreas[0].AxisY.MajorGrid.Enabled = true;
            }
            else
            {
                chart1.ChartAreas[0].AxisX.MajorGrid.Enabled = false;
                chart1.ChartAreas[0].AxisY.MajorGrid.Enabled = false;
            }

            if (checkBox19.Checked)
            {
                // The X axis title follows the same checkBox19 flag that decided in AddToChart
                // whether points were stored in UTC or converted to local time.
                chart1.ChartAreas[0].AxisX.Title = "Time UTC";
            }
            else
            {
                chart1.ChartAreas[0].AxisX.Title = "Local time";
            }

            chart1.ChartAreas[0].AxisX.LabelStyle.Format = "HH:mm";

            // calculate mean, max, min, of each series, and use them for titles and the min-max strips
            cpm_mean = chart1.DataManipulator.Statistics.Mean("CPM");
            // Statistics are taken for all three series on every redraw, whichever unit is shown,
            // using the Y value of each point.
            cpm_max = chart1.Series["CPM"].Points.FindMaxByValue().YValues[0];
            cpm_min = chart1.Series["CPM"].Points.FindMinByValue().YValues[0];

            usv_mean = chart1.DataManipulator.Statistics.Mean("µSv/hr");
            usv_max = chart1.Series["µSv/hr"].Points.FindMaxByValue().YValues[0];
            usv_min = chart1.Series["µSv/hr"].Points.FindMinByValue().YValues[0];

            mr_mean = chart1.DataManipulator.Statistics.Mean("mR/hr");
            mr_max = chart1.Series["mR/hr"].Points.FindMaxByValue().YValues[0];
            mr_min = chart1.Series["mR/hr"].Points.FindMinByValue().YValues[0];

            // set selected max, min, mean
            switch (unit)
            {
                case "CPM":
                    // The selected figures are shared fields, read both by the strip lines and by
                    // the <mean>, <min> and <max> title tags.
                    selected_mean = cpm_mean;
                    selected_max = cpm_max;
                    selected_min = cpm_min;
                    break;
                case "µSv/hr":
                    selected_mean = usv_mean;
                    selected_max = usv_max;
                    selected_min = usv_min;
                    break;
                case "mR/hr":
                    selected_mean = mr_mean;
                    selected_max = mr_max;
                    selected_min = mr_min;
                    break;
            }

            if (checkBox12.Checked)
            {
                chart1.ChartAreas[0].AxisY.StripLines[0].IntervalOffset = selected_mean;
                chart1.ChartAreas[0].AxisY.StripLines[0].Text = "Mean " + selected_mean.ToString("0.###");
            }
            else
            {
                // When its option is off, a strip line is moved to -10 and its label cleared
                // instead of being removed, so the same three indexes stay valid.
                chart1.ChartAreas[0].AxisY.StripLines[0].IntervalOffset = -10;
                chart1.ChartAreas[0].AxisY.StripLines[0].Text = "";
            }

            if (checkBox7.Checked)
            {
                chart1.ChartAreas[0].AxisY.StripLines[1].IntervalOffset = selected_max;
                chart1.ChartAreas[0].AxisY.StripLines[1].Text = "Max " + selected_max.ToString("0.###");
                chart1.ChartAreas[0].AxisY.StripLines[2].IntervalOffset = selected_min;
                chart1.ChartAreas[0].AxisY.StripLines[2].Text = "Min " + selected_min.ToString("0.###");
            }
            else
            {
                chart1.ChartAreas[0].AxisY.StripLines[1].IntervalOffset = -10;
                chart1.ChartAreas[0].AxisY.StripLines[1].Text = "";
                chart1.ChartAreas[0].AxisY.StripLines[2].IntervalOffset = -10;
                chart1.ChartAreas[0].AxisY.StripLines[2].Text = "";
            }

            // Set whether title is visible or not
            if (checkBox14.Checked)
            {
                chart1.Titles[0].Visible = true;
            }
            else
            {
                chart1.Titles[0].Visible = false;
            }

            // update the chart's title text
            string chartTitle = textBox12.Text;
            // The title is rebuilt from the textBox12 template on every redraw, and tags are
            // replaced in turn; any tag missing from the template is simply left out.
            chartTitle = chartTitle.Replace("<station>", textBox2.Text);
            chartTitle = chartTitle.Replace("<location>", textBox7.Text);
            chartTitle = chartTitle.Replace("<description>", textBox6.Text);
            if (checkBox19.Checked == true)
            {
                // Axis values come back from FromOADate with an unspecified kind, which
                // ToLocalTime treats as UTC and ToUniversalTime treats as local time. So when
                // times are stored in UTC, <time> uses them directly and <localtime> converts
                // them.
                chartTitle = chartTitle.Replace("<time>", finaldatetime.ToLongTimeString());
                chartTitle = chartTitle.Replace("<localtime>", finaldatetime.ToLocalTime().ToLongTimeString());
                chartTitle = chartTitle.Replace("<date>", finaldatetime.ToShortDateString());
                chartTitle = chartTitle.Replace("<localdate>", finaldatetime.ToLocalTime().ToShortDateString());
            }
            else
            {
                // Points here are stored in local time, so <time> is converted to UTC while
                // <localtime> uses the stored value.
                chartTitle = chartTitle.Replace("<time>", finaldatetime.ToUniversalTime().ToLongTimeString());
                chartTitle = chartTitle.Replace("<localtime>", finaldatetime.ToLongTimeString());
                chartTitle = chartTitle.Replace("<date>", finaldatetime.ToUniversalTime().ToShortDateString());
                chartTitle = chartTitle.Replace("<localdate>", finaldatetime.ToShortDateString());
            }
            // The formats drop trailing zeros: 23.0 CPM shows as "23", and 23.46 shows as "23.5".
            chartTitle = chartTitle.Replace("<cpm>", finalcpm.ToString("0.#"));
            chartTitle = chartTitle.Replace("<usv>", (finalcpm * (float)numericUpDown15.Value).ToString("0.##"));
            chartTitle = chartTitle.Replace("<mr>", (finalcpm * (float)numericUpDown16.Value).ToString("0.###"));
            chartTitle = chartTitle.Replace("<version>", version);
            chartTitle = chartTitle.Replace("<mean>", selected_mean.ToString("0.###"));
            chartTitle = chartTitle.Replace("<min>", selected_min.ToString("0.###"));
            chartTitle = chartTitle.Replace("<max>", selected_max.ToString("0.###"));
            chartTitle = chartTitle.Replace("<unit>", unit);
            chartTitle = chartTitle.Replace("<xtimeh>", numericUpDown5.Value.ToString());
            chartTitle = chartTitle.Replace("<xtimem>", numericUpDown6.Value.ToString());
            chart1.Titles[0].Text = chartTitle;


            // The subtitle, similar to the main title but always over the X axis
            // update the chart's title text
            if (checkBox15.Checked)
            {
                // The subtitle goes through the same tag substitution as the main title, but uses
                // the textBox10 template and Titles[1].
                chart1.Titles[1].Visible = true;
            }
            else
            {
                chart1.Titles[1].Visible = false;
            }

            chartTitle = textBox10.Text;
            chartTitle = chartTitle.Replace("<station>", textBox2.Text);
            chartTitle = chartTitle.Replace("<location>", textBox7.Text);
            chartTitle = chartTitle.Replace("<description>", textBox6.Text);
            if (checkBox19.Checked == true)
            {
                chartTitle = chartTitle.Replace("<time>", finaldatetime.ToLongTimeString());
                chartTitle = chartTitle.Replace("<localtime>", finaldatetime.ToLocalTime().ToLongTimeString());
                chartTitle = chartTitle.Replace("<date>", finaldatetime.ToShortDateString());
                chartTitle = chartTitle.Replace("<localdate>", finaldatetime.ToLocalTime().ToShortDateString());
            }
            else
            {
                chartTitle = chartTitle.Replace("<time>", finaldatetime.ToUniversalTime().ToLongTimeString());
                chartTitle = chartTitle.Replace("<localtime>", finaldatetime.ToLongTimeString());
                chartTitle = chartTitle.Replace("<date>", finaldatetime.ToUniversalTime().ToShortDateString());
                chartTitle = chartTitle.Replace("<localdate>", finaldatetime.ToShortDateString());
            }
            chartTitle = chartTitle.Replace("<cpm>", finalcpm.ToString("0.#"));
            chartTitle = chartTitle.Replace("<usv>", (finalcpm * (float)numericUpDown15.Value).ToString("0.##"));
            chartTitle = chartTitle.Replace("<mr>", (finalcpm * (float)numericUpDown16.Value).ToString("0.###"));
            chartTitle = chartTitle.Replace("<version>", version);
            chartTitle = chartTitle.Replace("<mean>", selected_mean.ToString("0.###"));
            chartTitle = chartTitle.Replace("<min>", selected_min.ToString("0.###"));
            chartTitle = chartTitle.Replace("<max>", selected_max.ToString("0.###"));
            chartTitle = chartTitle.Replace("<unit>", unit);
            chartTitle = chartTitle.Replace("<xtimeh>", numericUpDown5.Value.ToString());
            chartTitle = chartTitle.Replace("<xtimem>", numericUpDown6.Value.ToString());
            chart1.Titles[1].Text = chartTitle;


            // Having done all this formatting, we now trim the data, which also forced the X scales to min and max of the data
            // yet we want them to reflect the time-span so first set to the earliest and latest times
            // The newly chosen earliest time is the now-time minus user-entered time-span
            TimeSpan xtime = new TimeSpan((int)numericUpDown5.Value, (int)numericUpDown6.Value, 0);
            // The axis starts one window before the newest point whether or not data reaches back
            // that far; with a window of 2 h 30 min and a last point at 14:00, the axis starts at
            // 11:30.
            mintime = finaldatetime.Subtract(xtime);
            chart1.ChartAreas[0].AxisX.Minimum = mintime.ToOADate();

            maxtime = DateTime.FromOADate(chart1.Series["CPM"].Points[chart1.Series["CPM"].Points.Count - 1].XValue);
            chart1.ChartAreas[0].AxisX.Maximum = maxtime.ToOADate();


            // We must force the graph to re-calculate, otherwise the axes that will have changed (eg the X axis)
            // will not be updated until another property changes
            chart1.ResetAutoValues();
        }

        // Submit the readings to the radmon.org server

        delegate void SetTextLastSubmissionCallback(float cpm);

        // used to set the text of when the last submission was performed (threadsafe)
        private void SetTextLastSubmission(float cpm)
        {
            //Check if InvokeRequired information is correct or not 
            if (label8.InvokeRequired)
            {
                // Re-enters this method on the UI thread, passing the reading through unchanged.
                this.Invoke(new SetTextLastSubmissionCallback(SetTextLastSubmission), new object[] { cpm });
            }
            else
            {
                // The label shows the reading run through the same readout template as everywhere
                // else that uses ReadoutText.
                label8.Text = ReadoutText(cpm);
            }
        }

        // the numerical readout format (textBox13) with its tags filled in for this reading
        private string ReadoutText(float cpm)
        {
            // Tags are replaced in the textBox13 template; short time strings are used here,
            // whereas the alert e-mail uses long ones.
            string text = textBox13.Text;
            text = text.Replace("<cpm>", cpm.ToString("0.0"));
            // The time tags use the current clock, not the reading's timestamp.
            text = text.Replace("<time>", System.DateTime.UtcNow.ToShortTimeString());
            text = text.Replace("<localtime>", System.DateTime.Now.ToShortTimeString());
            text = text.Replace("<date>", System.DateTime.UtcNow.ToShortDateString());
            text = text.Replace("<localdate>", System.DateTime.Now.ToShortDateString());
            text = text.Replace("<usv>", ((float)cpm * (float)numericUpDown15.Value).ToString("0.00"));
            text = text.Replace("<mr>", ((float)cpm * (float)numericUpDown16.Value).ToString("0.000"));
            return text;
        }

        // the alert-level bar beside a reading: green, yellow above the warning level, red above the alert level
        private void ShowLevel(ProgressBar bar, float number)
        {
            // The levels are truncated to whole counts, and the reading is truncated too, so 49.9
            // CPM is compared as 49.
            int danger_cpm = (int)numericUpDown1.Value;
            int warn_cpm = (int)numericUpDown2.Value;

            // reset alert-level to green
            bar.Minimum = 0;
            // The bar's scale runs to 10% above the numericUpDown2 level; with 100 it becomes 110,
            // which leaves room to show readings just above that level.
            bar.Maximum = (int)(warn_cpm * 1.1f);
            bar.ForeColor = Color.Green;


            int numberint = (int)number;
            // Yellow applies only to readings strictly between the two levels; with levels of 50
            // and 100, a reading of 75 turns the bar yellow.
            if (numberint > danger_cpm & numberint < warn_cpm)
            {
                bar.ForeColor = Color.Yellow;
            }

            // This check runs after the yellow one, so red wins for any reading above the
            // numericUpDown2 level, for example 120 with levels 50 and 100.
            if (numberint > warn_cpm)
            {
                bar.ForeColor = Color.Red;
            }

            // The value is capped at Maximum because ProgressBar throws when Value goes past it; a
            // reading of 250 on a 110 scale shows a full bar.
            if (numberint <= bar.Maximum)
            {
                bar.Value = numberint;
            }
            else
            {
                bar.Value = bar.Maximum;
            }
        }

        private void SubmitReading(float reading, string unit)
        {
            // Only one submission runs at a time: if the worker is still busy, this reading is not
            // sent to the server at all.
            if (!backgroundworker5.IsBusy)
            {
                backgroundworker5.RunWorkerAsync(reading);
            }
        }

        // Set alert levels
        private void button3_Click(object sender, System.EventArgs e)
        {
            // Every server request below needs both a username (textBox2) and a password
            // (textBox3), so this is checked before the user is asked to confirm.
            if ((textBox2.Text.Equals("")) | (textBox3.Text.Equals("")))
            {
                MessageBox.Show("You cannot alter alert levels with an empty username or password.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                if ((MessageBox.Show("Are you sure you want to update your warning and alert levels?", "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.OK))
                {
                    // Sends a GET request whose query carries the credentials and both levels. The
                    // call is synchronous, so the form stays blocked until it answers or reaches
                    // the 15-second timeout.
                    WebRequest request2 = WebRequest.Create("https://radmon.org/radmon.php?user=" +
                        textBox2.Text + "&password=" + textBox3.Text + "&function=setwarnalert&warn=" + numericUpDown1.Value.ToString() + "&alert=" + numericUpDown2.Value.ToString());
                    request2.Timeout = 15000;
                    // tidy up using
                    try
                    {
                        // The response body is not read; the request counts as successful if
                        // GetResponse does not throw, and WebRequest throws on error statuses and
                        // timeouts.
                        using (WebResponse ep = request2.GetResponse())
                        {
                        }
                        // store in settings file
                        Settings.Default["warn"] = (int)numericUpDown1.Value;
                        // The levels are saved to settings only after the server has accepted the
                        // request, so a failed request leaves the stored levels unchanged.
                        Settings.Default["alert"] = (int)numericUpDown2.Value;
                        Settings.Default.Save();
                        SendMessage("Updated alert levels on radmon.org");
                    }
                    catch (Exception ep)
                    {
                        // Any failure, whether a network error, a timeout or an error status, is
                        // only reported in the message area.
                        SendMessage("Error setting warn and alert levels: " + ep.Message);
                    }
                }
            }
        }

        // Set description
        private void button5_Click(object sender, System.EventArgs e)
        {
            if ((textBox2.Text.Equals("")) | (textBox3.Text.Equals("")))
            {
                MessageBox.Show("You cannot update your description with an empty username or password.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                if ((MessageBox.Show("Are you sure you want to update your station description?", "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.OK))
                {
                    // The description is escaped with EscapeDataString, so spaces, ampersands and
                    // other reserved characters reach the server as part of the value.
                    WebRequest request2 = WebRequest.Create("https://radmon.org/radmon.php?user=" + textBox2.Text +
                        "&password=" + textBox3.Text + "&function=updatedescription&description=" + Uri.EscapeDataString(textBox6.Text));
                    request2.Timeout = 15000;
                    // tidy up after using
                    try
                    {
                        using (WebResponse ep = request2.GetResponse())
                        {
                        }
                        SendMessage("Updated description on radmon.org");
                    }
                    catch (Exception ep)
                    {
                        SendMessage("Error updating station description: " + ep.Message);
                    }
                }
            }
        }

        // Delete data
        private void button4_Click(object sender, System.EventArgs e)
        {
            if ((textBox2.Text.Equals("")) | (textBox3.Text.Equals("")))
            {
                MessageBox.Show("You cannot delete data with an empty username or password.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                if ((MessageBox.Show("Are you sure you want to delete this user data?", "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.OK))
                {
                    // Asks the server to delete the user's data for the number of hours set in
                    // numericUpDown3; like the other requests, it blocks the UI until it finishes
                    // or times out.
                    WebRequest request2 = WebRequest.Create("https://radmon.org/radmon.php?user=" + textBox2.Text + "&password=" + textBox3.Text + "&function=deleteuserdatahours&hours=" + numericUpDown3.Value.ToString());
                    request2.Timeout = 15000;
                    // tidy up using
                    try
                    {
                        using (WebResponse ep = request2.GetResponse())
                        {
                        }
                        SendMessage("Deleted user data on radmon.org");
                    }
                    catch (Exception ep)
                    {
                        SendMessage("Error deleting user data: " + ep.Message);
                    }
                }
            }
        }

        private void timer30s_Tick(object sender, System.EventArgs e)
        {

            // GQ PORT
            // instruct GQ not to sleep while it's connected, and to send an update
            // that should keep the port 'open'
            // https://www.gqelectronicsllc.com/download/GQ-RFC1201.txt
            if (portopen & checkBox8.Checked)
            {
                // The stay-alive command is sent only while the serial port is open and checkBox8
                // is set; any write error is ignored so that the reading still gets processed.
                try
                {
                    serialport.DiscardOutBuffer();
                    serialport.Write("StayAlive\r\n");

                }
                catch (Exception)
                {
                    // fail silently
                }
            }

            // submission count is the mean of the counts collected since the last submission
            float cpm = 0;
            // The submitted figure is the mean of all counts gathered since the last tick; for
            // example, a total of 90 over 3 counts gives 30. With no counts it stays 0 and avoids
            // a division by zero.
            if (cpm_acnt != 0)
            {
                cpm = cpmtotal / cpm_acnt;
            }
            // The accumulators are cleared before the slower submit and plot steps run, so the
            // next interval starts counting from zero.
            cpm_acnt = 0;
            cpmtotal = 0;
            SubmitReading(cpm, "CPM");
            lastone = System.DateTime.UtcNow;
            SetTextLastSubmission(cpm);
            // The chart receives UTC time, and AddToChart converts it to local time unless
            // checkBox19 is set.
            AddToChart(System.DateTime.UtcNow, cpm);
        }


        // change kits - if the kit type is switched, label30 is OFF for kittype-0
        private void kitButton_CheckedChanged(object sender, System.EventArgs e)
        {
            // CheckedChanged also fires when the control loses its check, so each handler acts
            // only when its own option becomes checked.
            if (kitButton.Checked)
            {
                label30.Visible = false;
                pictureBox1.Visible = false;
                // The stored kittype records the chosen interface: 0 for the serial kit, 1 for GQ
                // serial-audio, 2 for GQ serial and 3 for serial-audio.
                Settings.Default["kittype"] = 0;
                Settings.Default.Save();
                SendMessage("Kit with serial interface selected.");
            }
        }

        // BG04 kit with serial-audio - label30 is ON and baud rate is 38400 for GQ serial audio setup
        // and readings are in cpm
        private void gqaudioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (gqaudioButton.Checked)
            {
                // The baud-rate prompt is skipped while initialising, so restoring saved settings
                // at startup does not ask the user anything.
                if (!initialising)
                {
                    if (textBox4.Text != "38400")
                    {
                        if ((MessageBox.Show("The GQ serial-audio lead runs at 38400 baud. Set this baud rate?", "GQ serial-audio lead baud rate", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes))
                        {
                            // textBox4 holds the baud rate as text, and it is changed only if the
                            // user agrees.
                            textBox4.Text = "38400";
                        }
                    }
                }
                // label30 and pictureBox1 are shown for the serial-audio kit types (1 and 3) and
                // hidden for the serial ones (0 and 2).
                label30.Visible = true;
                pictureBox1.Visible = true;
                Settings.Default["kittype"] = 1;
                Settings.Default.Save();
                SendMessage("GQ counter with serial-audio interface selected.");
            }
        }

        // BG04 kit with serial interface - label30 is OFF and baud rate is 57600 for GQ serial setups
        private void gqserialButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (gqserialButton.Checked)
            {
                // As with the audio lead, the prompt appears only after startup and only when
                // textBox4 does not already hold the expected rate.
                if (!initialising)
                {
                    if (textBox4.Text != "57600")
                    {
                        if ((MessageBox.Show("The GQ serial interface runs at 57600 baud. Set this baud rate?", "GQ serial-audio lead baud rate", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes))
                        {
                            textBox4.Text = "57600";
                        }
                    }
                }
                label30.Visible = false;
                pictureBox1.Visible = false;
                Settings.Default["kittype"] = 2;
                Settings.Default.Save();
                SendMessage("GQ counter with serial interface selected.");
            }
        }


        private void usbaudioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            // Unlike the GQ options, this option changes no baud rate and shows no prompt.
            if (!usbaudioButton.Checked) return;
            label30.Visible = true;
            pictureBox1.Visible = true;
            Settings.Default["kittype"] = 3;
            Settings.Default.Save();
            SendMessage("Kit with serial-audio interface selected.");
        }

        // Update location
        private void button9_Click(object sender, System.EventArgs e)
        {
            if ((textBox2.Text.Equals("")) | (textBox3.Text.Equals("")))
            {
                MessageBox.Show("You cannot update your location with an empty username or password.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                if ((MessageBox.Show("Are you sure you want to update your location?", "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.OK))
                {
                    // The location text is escaped the same way as the description, and the same
                    // blocking 15-second request pattern is used.
                    WebRequest request2 = WebRequest.Create("https://radmon.org/radmon.php?user=" + textBox2.Text +
                        "&password=" + textBox3.Text + "&function=updatelocation&location=" + Uri.EscapeDataString(textBox7.Text));
                    request2.Timeout = 15000;
                    try
                    {
                        using (WebResponse ep = request2.GetResponse())
                        {
                        }
                        SendMessage("Updated location on radmon.org");
                    }
                    catch (Exception ep)
                    {
                        // On failure, the location stored on the server is left as it was and the
                        // error is only reported.
                        SendMessage("Error setting updating station location: " + ep.Message);
                    }

                }
            }
        }
    }
}
