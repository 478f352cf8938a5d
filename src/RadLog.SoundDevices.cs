namespace RadLogProfessional
{
    using RadLogProfessional.Properties;
    using System;
    using System.Windows.Forms;
    using NAudio.Wave;

    public partial class RadLog : System.Windows.Forms.Form
    {
        // One-shot timer for "Lock start to 10 minutes": it plays the beacon at the next whole ten minutes UTC.
        private System.Windows.Forms.Timer beaconstarttimer;

        // Opens wavein for the audio counter (kit type 4) and sets audioopen; reports through SendMessage.
        private void OpenAudioCounter()
        {
            try
            {
                // Only the function callback works under Mono; it raises DataAvailable on the
                // library's thread, so each buffer is copied and handed to the UI thread.
                wavein = new WaveIn(WaveCallbackInfo.FunctionCallback());
                wavein.DeviceNumber = int.Parse(comboBox5.Text.Substring(0, 2));
                wavein.WaveFormat = new WaveFormat((int)samplerate, 16, checkBox26.Checked ? 2 : 1);
                wavein.BufferMilliseconds = (int)(buffertime * 1000);
                amplitudebuffer = new float[(int)(samplerate * buffertime)];
                amplitudebuffer2 = new float[(int)(samplerate * buffertime)];
                numUDdetectlevel = numericUpDown19.Value;
                numUDpulsewidth = numericUpDown20.Value;
                numUDdeadtime = numericUpDown21.Value;
                wavein.DataAvailable += (s, e) => { if (!mainform_closing) BeginInvoke(new EventHandler<WaveInEventArgs>(WaveIn_SendCaptureSamples), s, new WaveInEventArgs((byte[])e.Buffer.Clone(), e.BytesRecorded)); };
                wavein.StartRecording();
                audioopen = true;
                SendMessage("Audio interface opened: " + comboBox5.Text);
            }
            catch (Exception ex)
            {
                SendMessage("Error opening audio interface: " + ex.Message);
            }
        }

        // Stops and disposes wavein and clears audioopen.
        private void CloseAudioCounter()
        {
            if (wavein != null)
            {
                wavein.StopRecording();
                wavein.Dispose();
                wavein = null;
                SendMessage("Audio interface closed.");
            }
            audioopen = false;
        }

        // Plays cw_provider through waveout when "Beacon mode" is ticked.
        private void StartBeacon()
        {
            try
            {
                // A new provider each start: it begins at time 0, where the rig is keyed, at the
                // start of its message, not silenced or left mid-message by the last run.
                cw_provider = new CWProvider32();
                cw_provider.Frequency = (float)numericUpDown28.Value;
                cw_provider.Speed = (float)numericUpDown25.Value;
                cw_provider.SendEvery = (float)numericUpDown26.Value;
                cw_provider.Modulation = radioButton3.Checked ? 1 : 0;
                if (radioButton2.Checked) setQRSSspeed();
                cw_provider.pttrig = checkBox34.Checked;
                cw_provider.pttcomport = comboBox10.Text;
                cw_provider.TXString = parse_txstring(textBox23.Text);
                cw_provider.generate_hell_bitmap(cw_provider.TXString);
                cw_provider.SetWaveFormat(gen_samplerate, 1);
                waveout = new WaveOut(WaveCallbackInfo.FunctionCallback());
                waveout.DeviceNumber = int.Parse(comboBox7.Text.Substring(0, 2));
                waveout.Init(cw_provider);
                if (checkBox31.Checked)
                {
                    DateTime now = DateTime.UtcNow;
                    beaconstarttimer = new System.Windows.Forms.Timer();
                    beaconstarttimer.Interval = 600000 - ((now.Minute % 10) * 60000 + now.Second * 1000 + now.Millisecond);
                    beaconstarttimer.Tick += (s, e) => { beaconstarttimer.Stop(); waveout.Play(); SendMessage("Beacon started."); };
                    beaconstarttimer.Start();
                    SendMessage("Beacon will start at " + now.AddMilliseconds(beaconstarttimer.Interval).ToLongTimeString() + " UTC.");
                }
                else
                {
                    waveout.Play();
                    SendMessage("Beacon started.");
                }
            }
            catch (Exception ex)
            {
                SendMessage("Error starting beacon: " + ex.Message);
            }
        }

        // Stops waveout and drops PTT.
        private void StopBeacon()
        {
            if (beaconstarttimer != null)
            {
                beaconstarttimer.Dispose();
                beaconstarttimer = null;
            }
            if (waveout != null)
            {
                waveout.Stop();
                waveout.Dispose();
                waveout = null;
                SendMessage("Beacon stopped.");
            }
            if (cw_provider.pttport != null && cw_provider.pttport.IsOpen)
                cw_provider.pttport.Close();
        }
    }
}
