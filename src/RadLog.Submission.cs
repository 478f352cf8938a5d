/*
 * Sends each counter reading onward from a background worker. It posts the CPM to radmon.org,
 * appends warnings and alerts to a local log and e-mails them, counts zero readings in a row to
 * e-mail a counter failure, and posts an APRS-IS position report at most every ten minutes. The
 * text boxes are copied on the UI thread through Invoke before any network call. Two button
 * handlers delete the user's alerts or high data points on radmon.org after asking for
 * confirmation. The HTTP, file and APRS steps catch their errors and report them through
 * SendMessage.
 */
namespace RadLogProfessional
{
    using RadLogProfessional.Properties;
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Windows.Forms;

    public partial class RadLog : System.Windows.Forms.Form
    {
        // backgroundworker5, started by SubmitReading with the reading: submits it to radmon.org,
        // records warnings and alerts, sends the alert and counter-failure e-mails and reports
        // to APRS-IS. Errors are reported through SendMessage.
        private void Submit_Background(object sender, DoWorkEventArgs e)
        {
            // The argument must be a boxed float: unboxing a boxed double or int here throws
            // InvalidCastException.
            float cpm = (float)e.Argument;
            submitted_cpm = cpm;
            // en-US gives a '.' decimal point in the URL and the APRS packet whatever the PC's
            // locale is; the status messages use the current culture instead.
            CultureInfo en = CultureInfo.GetCultureInfo("en-US");
            string user = "", password = "", aprsserver = "", callsign = "", aprskey = "", aprstext = "";

            // refresh the beacon text and Hell preview as textBox23_TextChanged does, and read the texts
            this.Invoke(new MethodInvoker(delegate
            {
                cw_provider.TXString = parse_txstring(textBox23.Text);
                cw_provider.generate_hell_bitmap(parse_txstring(textBox23.Text));
                pictureBox3.Image = cw_provider.txbitmap_scaled;
                user = textBox2.Text;
                password = textBox3.Text;
                aprsserver = textBox24.Text;
                callsign = textBox20.Text.ToUpper();
                aprskey = textBox21.Text;
                aprstext = textBox22.Text;
            }));

            if (checkBox10.Checked & !user.Equals("") & !password.Equals(""))
            {
                // "0.##" keeps at most two decimals, e.g. 23.456 is sent as "23.46" and 20 as
                // "20".
                WebRequest request = WebRequest.Create("https://radmon.org/radmon.php?user=" + Uri.EscapeDataString(user) + "&password=" + Uri.EscapeDataString(password) +
                    "&function=submit&value=" + cpm.ToString("0.##", en) + "&unit=CPM");
                request.Timeout = 15000;
                try
                {
                    // The reply body is never read; only an exception (an HTTP error status, a
                    // timeout or no connection) counts as a failure.
                    using (WebResponse response = request.GetResponse())
                    {
                    }
                    SendMessage("Submitted " + cpm.ToString("0.##") + " CPM to radmon.org");
                }
                catch (Exception ex)
                {
                    SendMessage("Error submitting reading: " + ex.Message);
                }
            }

            // warnings and alerts
            string alerttype = "";
            // The alert level is tested first, so a reading above both levels is recorded once, as
            // an Alert; e.g. with warning 50 and alert 100, 120 CPM gives Alert, 70 gives Warning
            // and exactly 50 gives nothing, since both tests are strict.
            if (checkBox1.Checked & cpm > (float)numericUpDown2.Value)
            {
                alerttype = "Alert";
            }
            else if (checkBox1.Checked & cpm > (float)numericUpDown1.Value)
            {
                alerttype = "Warning";
            }
            if (alerttype != "")
            {
                try
                {
                    // AppendText creates the file if it is missing; each event adds one line.
                    using (StreamWriter outputFile = File.AppendText(path + "\\alertsandwarnings.txt"))
                    {
                        // E.g. 120 CPM with a conversion factor of 0.0057 writes "…, Alert,
                        // 120.000 CPM, 0.684 µSv/hr, …".
                        outputFile.WriteLine(DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss") + ", " + alerttype + ", " + cpm.ToString("0.000")
                            + " CPM, " + (cpm * (double)numericUpDown15.Value).ToString("0.000") + " µSv/hr, " + (cpm * (double)numericUpDown16.Value).ToString("0.0000") + " mR/hr");
                    }
                    // The e-mail shares the try with the log write, so a failed write also skips
                    // the e-mail.
                    if (checkBox9.Checked)
                    {
                        sendAlertEmail(alerttype, cpm);
                    }
                }
                catch (Exception ex)
                {
                    SendMessage("Error recording " + alerttype.ToLower() + ": " + ex.Message);
                }
            }

            // counter failure: failure_counter submissions of 0 CPM in a row send one e-mail
            if (cpm > 0)
            {
                // A positive reading re-arms the count to 5; then the fifth zero in a row takes it
                // to 0 and sends the e-mail once. Later zeros take it below 0, so nothing more is
                // sent until a positive reading resets it, and if the box is unticked when it
                // reaches 0 that run sends nothing.
                failure_counter = 5;
            }
            else if (--failure_counter == 0 && checkBox32.Checked)
            {
                try
                {
                    sendAlertEmail("Counter failure", 0);
                }
                catch (Exception ex)
                {
                    SendMessage("Error sending counter failure email: " + ex.Message);
                }
            }

            // APRS-IS position report, at most once every 10 minutes
            if (checkBox27.Checked && DateTime.UtcNow.Subtract(lastaprstime).TotalMinutes >= 10)
            {
                // The time is taken before the attempt, so a failed report also waits the full ten
                // minutes.
                lastaprstime = DateTime.UtcNow;
                // checkBox33 chooses the stored position over the values typed in the two boxes.
                double latitude = checkBox33.Checked ? latitude_store : (double)numericUpDown29.Value;
                double longitude = checkBox33.Checked ? longitude_store : (double)numericUpDown30.Value;
                // hundredths of a minute, so that rounding carries into the degrees
                int lat = (int)Math.Round(Math.Abs(latitude) * 6000), lon = (int)Math.Round(Math.Abs(longitude) * 6000);
                // The SSID is added only when it is nonzero, e.g. CALL with 7 gives "CALL-7".
                string call = callsign + (numericUpDown27.Value != 0 ? "-" + numericUpDown27.Value : "");
                try
                {
                    // The server text is "host:port"; without a colon the port is 14580, and a
                    // port that is not a number throws and is reported below.
                    string[] server = aprsserver.Split(':');
                    using (TcpClient client = new TcpClient(server[0], server.Length > 1 ? int.Parse(server[1]) : 14580))
                    using (StreamReader reader = new StreamReader(client.GetStream()))
                    using (StreamWriter writer = new StreamWriter(client.GetStream()))
                    {
                        // This limits each of the two ReadLine waits to 15 seconds.
                        client.ReceiveTimeout = 15000;
                        // The server's first line is read and discarded; the reply to the login
                        // line is read and discarded the same way at the second ReadLine.
                        reader.ReadLine();
                        writer.Write("user " + call + " pass " + aprskey + " vers RadLog " + version + "\r\n");
                        writer.Flush();
                        reader.ReadLine();
                        // E.g. latitude 51.5 gives lat 309000: 309000 / 6000 = 51 and 309000 %
                        // 6000 / 100 = 30.00, so "5130.00N"; longitude -0.1275 gives lon 765, so
                        // "00007.65W". The hemisphere letters come from the sign of the unrounded
                        // value, and the CPM is rounded to a whole number.
                        writer.Write(call + ">APRS,TCPIP*:!" + (lat / 6000).ToString("00") + (lat % 6000 / 100.0).ToString("00.00", en) + (latitude < 0 ? "S" : "N")
                            + "/" + (lon / 6000).ToString("000") + (lon % 6000 / 100.0).ToString("00.00", en) + (longitude < 0 ? "W" : "E")
                            + "-" + aprstext + " " + cpm.ToString("0") + " CPM\r\n");
                        writer.Flush();
                    }
                    SendMessage("Reported to APRS-IS");
                }
                catch (Exception ex)
                {
                    SendMessage("Error reporting to APRS: " + ex.Message);
                }
            }
        }

        // Delete alerts
        private void button8_Click(object sender, EventArgs e)
        {
            if ((textBox2.Text.Equals("")) | (textBox3.Text.Equals("")))
            {
                MessageBox.Show("You cannot delete data with an empty username or password.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                // Nothing is sent unless the user presses OK.
                if ((MessageBox.Show("Are you sure you want to delete these alerts?", "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.OK))
                {
                    // The value of numericUpDown4 is sent as the hours parameter.
                    WebRequest request2 = WebRequest.Create("https://radmon.org/radmon.php?user=" + textBox2.Text + "&password=" + textBox3.Text + "&function=deleteuseralerthours&hours=" + numericUpDown4.Value.ToString());
                    // The request runs on the UI thread, so the form waits for the reply, up to
                    // this 15-second timeout.
                    request2.Timeout = 15000;
                    try
                    {
                        using (WebResponse ep = request2.GetResponse())
                        {
                        }
                        SendMessage("Deleted alerts on radmon.org");
                    }
                    catch (Exception ep)
                    {
                        SendMessage("Error deleting alerts: " + ep.Message);
                    }
                }
            }
        }

        // Delete data points above a level
        private void button12_Click(object sender, EventArgs e)
        {
            if ((textBox2.Text.Equals("")) | (textBox3.Text.Equals("")))
            {
                MessageBox.Show("You cannot delete data with an empty username or password.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                if ((MessageBox.Show("Are you sure you want to delete these data points?", "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.OK))
                {
                    // numericUpDown7 is sent as the hours and numericUpDown8 as the CPM level, and
                    // the request runs on the UI thread as it does in button8_Click.
                    WebRequest request2 = WebRequest.Create("https://radmon.org/radmon.php?user=" + textBox2.Text + "&password=" + textBox3.Text + "&function=deleteuserdatahoursabove&hours=" + numericUpDown7.Value.ToString() + "&cpm=" + numericUpDown8.Value.ToString());
                    request2.Timeout = 15000;
                    try
                    {
                        using (WebResponse ep = request2.GetResponse())
                        {
                        }
                        SendMessage("Deleted data points on radmon.org");
                    }
                    catch (Exception ep)
                    {
                        SendMessage("Error deleting data points: " + ep.Message);
                    }
                }
            }
        }

    }
}
