namespace RadLogProfessional
{
    using RadLogProfessional.Properties;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.IO.Ports;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows.Forms;

    public partial class RadLog : System.Windows.Forms.Form
    {
		private delegate void ExtinguishLEDCallback();
		private delegate void LightLEDCallback();
		private delegate void SetTextLastReadingCallback(float cpm);
        // Start logging: opens the counter (serial port for kit types 0-3, sound input for 4), the GPS,
        // the beacon, and starts the submission, counting and log timers.
        // Also called with null arguments (autostart, HC05 reconnect), so a second call does nothing.
        private void button1_Click(object sender, EventArgs e)
        {
            if (portopen | audioopen)
            {
                SendMessage("Already logging.");
                return;
            }
            cpmtotal = 0;
            cpm_acnt = 0;
            gqaudio_count = 0;
            if (audioButton.Checked)
            {
                OpenAudioCounter();
            }
            else
            {
                try
                {
                    serialport = new SerialPort(comboBox4.Text, int.Parse(textBox4.Text));
                    serialport.Open();
                    portopen = true;
                    if (kitButton.Checked)
                    {
                        // "MyGeiger, BroHogan, NetIO": the CPM is the first number of a line;
                        // MightyOhm: "CPS, n, CPM, n, uSv/hr, x, SLOW|FAST|INST"
                        string pattern = "MightyOhm".Equals(comboBox6.SelectedItem) ? @"CPM,\s*(\d+(\.\d+)?)" : @"(\d+(\.\d+)?)";
                        StartReader(serialport, LineReader(line =>
                        {
                            Match m = Regex.Match(line, pattern);
                            if (m.Success) AddReading(float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture));
                        }));
                    }
                    else if (gqserialButton.Checked)
                    {
                        // the answer to <GETCPM>> (sent by timerSerialAudio) is the CPM in two bytes, MSB first
                        List<byte> reply = new List<byte>();
                        StartReader(serialport, (buffer, n) =>
                        {
                            for (int i = 0; i < n; i++) reply.Add(buffer[i]);
                            for (; reply.Count >= 2; reply.RemoveRange(0, 2)) AddReading(reply[0] << 8 | reply[1]);
                        });
                    }
                    else
                    {
                        // serial-audio leads: each byte is one pulse, made into CPM by timerSerialAudio
                        StartReader(serialport, (buffer, n) =>
                        {
                            Interlocked.Add(ref gqaudio_count, n);
                            LightLED();
                        });
                    }
                    SendMessage("Opened " + serialport.PortName + " at " + serialport.BaudRate + " baud.");
                }
                catch (Exception ex)
                {
                    SendMessage("Error opening COM port: " + ex.Message);
                }
            }
            if (portopen | audioopen)
            {
                if (checkBox33.Checked)
                {
                    try
                    {
                        gpsserialport = new SerialPort(comboBox8.Text, 4800);
                        gpsserialport.Open();
                        StartReader(gpsserialport, LineReader(GPSSentence));
                        SendMessage("Opened GPS on " + gpsserialport.PortName + ".");
                    }
                    catch (Exception ex)
                    {
                        SendMessage("Error opening GPS port: " + ex.Message);
                    }
                }
                if (checkBox28.Checked)
                {
                    StartBeacon();
                }
                timer30s.Interval = (int)numericUpDown13.Value * 1000;
                timerSerialAudio.Interval = (int)numericUpDown14.Value * 1000;
                // the log interval (hours and minutes) may be set to 0, which a timer refuses
                timerLog.Interval = Math.Max(1, (int)numericUpDown5.Value * 60 + (int)numericUpDown6.Value) * 60000;
                timer30s.Start();
                timerSerialAudio.Start();
                timerLog.Start();
                toolStripStatusLabel1.Text = "Logging";
                SendMessage("Logging started.");
            }
        }

        // Stop logging; asks nothing, as timerLog_Tick calls it to reconnect the HC05
        private void button2_Click(object sender, EventArgs e)
        {
            timer30s.Stop();
            timerSerialAudio.Stop();
            timerLog.Stop();
            if (portopen)
            {
                lock (serialport) serialport.Close();
                portopen = false;
            }
            if (gpsserialport != null && gpsserialport.IsOpen)
            {
                lock (gpsserialport) gpsserialport.Close();
            }
            if (audioopen)
            {
                CloseAudioCounter();
            }
            StopBeacon();
            timerLED.Stop();
            ExtinguishLED();
            toolStripStatusLabel1.Text = "Stopped";
            SendMessage("Logging stopped.");
        }

        // Mono never raises DataReceived: each open port is read on a thread of its own until it is
        // closed. Read and Close hold the port's lock: a Read on a just closed port would read
        // whatever file reopened its descriptor. The thread waits for bytes outside the lock, so
        // Close waits at most for one Read of bytes already there; on a closed port BytesToRead throws.
        private void StartReader(SerialPort port, Action<byte[], int> received)
        {
            port.ReadTimeout = 200;
            new Thread(() =>
            {
                byte[] buffer = new byte[1024];
                while (true)
                {
                    try
                    {
                        int n;
                        if (port.BytesToRead == 0)
                        {
                            Thread.Sleep(50);
                            continue;
                        }
                        lock (port)
                        {
                            if (!port.IsOpen) return;
                            n = port.Read(buffer, 0, buffer.Length);
                        }
                        received(buffer, n);
                    }
                    catch (TimeoutException)
                    {
                    }
                    catch (Exception)
                    {
                        return;
                    }
                }
            }) { IsBackground = true }.Start();
        }

        // Hands each complete text line to line
        private Action<byte[], int> LineReader(Action<string> line)
        {
            string pending = "";
            return (buffer, n) =>
            {
                pending += Encoding.ASCII.GetString(buffer, 0, n);
                for (int end; (end = pending.IndexOf('\n')) >= 0; pending = pending.Substring(end + 1))
                {
                    line(pending.Substring(0, end).Trim());
                }
            };
        }

        // One CPM reading of a serial counter: shown as the last reading and added to the average
        // that timer30s submits. BeginInvoke: an Invoke would deadlock with the port's Close.
        private void AddReading(float cpm)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new SetTextLastReadingCallback(AddReading), new object[] { cpm });
            }
            else
            {
                SetTextLastReading(cpm);
                cpmtotal += cpm;
                cpm_acnt++;
            }
        }

        // NMEA position fixes ($GPGGA, $GPRMC): the mean of every gpsnumtoaverage fixes is stored
        int gpsfixes = 0;

        private void GPSSentence(string line)
        {
            string[] f = line.Split(',');
            int at;
            if (f[0] == "$GPGGA" && f.Length > 6 && f[6] != "0" && f[6] != "")
                at = 2;
            else if (f[0] == "$GPRMC" && f.Length > 6 && f[2] == "A")
                at = 3;
            else
                return;
            double lat, lon;
            if (!double.TryParse(f[at], NumberStyles.Float, CultureInfo.InvariantCulture, out lat) ||
                !double.TryParse(f[at + 2], NumberStyles.Float, CultureInfo.InvariantCulture, out lon))
                return;
            // DDMM.mmmm and DDDMM.mmmm to degrees; south and west are negative
            lat = (Math.Floor(lat / 100) + lat % 100 / 60) * (f[at + 1] == "S" ? -1 : 1);
            lon = (Math.Floor(lon / 100) + lon % 100 / 60) * (f[at + 3] == "W" ? -1 : 1);
            latitude_accumulator += lat;
            longitude_accumulator += lon;
            if (++gpsfixes >= gpsnumtoaverage)
            {
                latitude_store = latitude_accumulator / gpsfixes;
                longitude_store = longitude_accumulator / gpsfixes;
                gpstime = DateTime.UtcNow;
                latitude_accumulator = 0;
                longitude_accumulator = 0;
                gpsfixes = 0;
            }
        }

        private void timerLED_Tick(object sender, EventArgs e)
        {
            timerLED.Stop();
            ExtinguishLED();
        }

        // used to set the text of the last reading (threadsafe), as SetTextLastSubmission does label8
        private void SetTextLastReading(float cpm)
        {
            if (InvokeRequired)
            {
                this.BeginInvoke(new SetTextLastReadingCallback(SetTextLastReading), new object[] { cpm });
            }
            else
            {
                label5.Text = ReadoutText(cpm);
                ShowLevel(progressBar1, cpm);
            }
        }

        // The LED beside "Count" lights on a pulse, and timerLED puts it out
        private void LightLED()
        {
            if (InvokeRequired)
            {
                this.BeginInvoke(new LightLEDCallback(LightLED));
            }
            else
            {
                pictureBox1.BackColor = Color.Lime;
                timerLED.Stop();
                timerLED.Start();
            }
        }

        private void ExtinguishLED()
        {
            if (InvokeRequired)
            {
                this.BeginInvoke(new ExtinguishLEDCallback(ExtinguishLED));
            }
            else
            {
                pictureBox1.BackColor = Color.Empty;
            }
        }
    }
}
