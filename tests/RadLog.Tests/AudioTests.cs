/*
 * Tests of the RadLog window's audio counter and radio beacon, driven through the Ui helper, which
 * starts and closes the window, reads and sets its controls and private fields by name, and calls
 * its handlers by name, such as button1_Click to start and button2_Click to stop. Sound input
 * comes from a WAV file that WriteInput builds, whose path goes into WINMM_INPUT_WAV before the
 * start click. What is played lands in the file named by WINMM_OUTPUT_WAV, which ReadOutput
 * parses, often while playback is still going on. Several tests move the window's clocks by hand,
 * by setting the CW provider's time or calling a timer's tick handler, instead of waiting in real
 * time. Each test stops any run and closes the window in a finally block, clears the variable it
 * set and deletes its temporary files.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NAudio.Wave;
using Xunit;

namespace RadLog.Tests
{
    // The audio counter (kit type 4) and the radio beacon, on the stand-in sound device
    // (WINMM_INPUT_WAV is played into the input, WINMM_OUTPUT_WAV receives what is played).
    public class AudioTests
    {
        /// <summary>
        /// Sample rate of every input file, and the unit for pulse and hum positions: 100 ms is
        /// sample 800, and a 3 ms pulse is 24 samples.
        /// </summary>
        const int Rate = 8000;

        /// <summary>
        /// A fresh GUID in each name keeps the files of separate calls and tests apart in the
        /// shared temp folder.
        /// </summary>
        static string TempFile(string what) { return Path.Combine(Path.GetTempPath(), "radlog-audio-" + what + "-" + Guid.NewGuid().ToString("N") + ".wav"); }

        // 8000 Hz, 16-bit mono PCM.
        static string WriteInput(string what, short[] samples)
        {
            string name = TempFile(what);
            using (var w = new BinaryWriter(File.Create(name)))
            {
                // The RIFF size counts everything after its own field: 4 bytes of WAVE, the
                // 24-byte fmt chunk and the 8-byte data header make 36, plus 2 bytes a sample.
                // BinaryWriter writes these ASCII chars at one byte each.
                w.Write("RIFF".ToCharArray()); w.Write(36 + samples.Length * 2); w.Write("WAVE".ToCharArray());
                // fmt chunk of 16 bytes, format 1 (integer PCM), 1 channel.
                w.Write("fmt ".ToCharArray()); w.Write(16); w.Write((short)1); w.Write((short)1);
                // Byte rate is Rate times 2 bytes a frame, with block align 2 and 16 bits a
                // sample, so 1 s of 8000 samples is 16000 bytes.
                w.Write(Rate); w.Write(Rate * 2); w.Write((short)2); w.Write((short)16);
                w.Write("data".ToCharArray()); w.Write(samples.Length * 2);
                foreach (short s in samples) w.Write(s);
            }
            return name;
        }

        // The output file's sample rate and 32-bit float samples (none when it is missing).
        static float[] ReadOutput(string name, out int rate)
        {
            rate = 0;
            // A missing file reads as no samples with rate 0, so a poll made before playback
            // begins just sees length 0.
            if (!File.Exists(name)) return new float[0];
            byte[] b = File.ReadAllBytes(name);
            // Chunks start after the 12-byte RIFF header. Each has a 4-byte id and a 4-byte size,
            // and the next one begins 8 plus size bytes further on. The loop ends once fewer than
            // 8 bytes remain.
            for (int p = 12; p + 8 <= b.Length; p += 8 + BitConverter.ToInt32(b, p + 4))
            {
                string id = System.Text.Encoding.ASCII.GetString(b, p, 4);
                // The sample rate sits 4 bytes into the fmt body, after the 2-byte format tag and
                // the channel count. It stays 0 if the data chunk comes first.
                if (id == "fmt ") rate = BitConverter.ToInt32(b, p + 12);
                if (id == "data")
                {
                    // The declared size is capped by the bytes actually present, since a file
                    // still being written may hold fewer. Each sample is a 4-byte float, so 1000
                    // bytes past the header give 250 samples.
                    int n = Math.Min(BitConverter.ToInt32(b, p + 4), b.Length - p - 8) / 4;
                    var f = new float[n];
                    Buffer.BlockCopy(b, p + 8, f, 0, n * 4);
                    return f;
                }
            }
            return new float[0];
        }

        // Opens the window with the audio interface kit on the stand-in input device.
        static RadLogProfessional.RadLog StartAudioKit()
        {
            var form = Ui.Start();
            // Picks the audio interface kit, the first listed input and output device, and a
            // detect level of 0.5. The hum test relies on that level lying above its 0.3 peak.
            Ui.Run(() =>
            {
                Ui.Get<RadioButton>(form, "audioButton").Checked = true;
                Ui.Get<ComboBox>(form, "comboBox5").SelectedIndex = 0;
                Ui.Get<ComboBox>(form, "comboBox7").SelectedIndex = 0;
                Ui.Get<NumericUpDown>(form, "numericUpDown19").Value = 0.5m;   // detect level
            });
            return form;
        }

        /// <summary>
        /// Runs timerSerialAudio's handler once, with a null sender, instead of waiting for the
        /// timer. The pulse test measures what one tick adds to cpmtotal.
        /// </summary>
        static void Tick(RadLogProfessional.RadLog form) { Ui.Call(form, "timerSerialAudio_Tick", null, EventArgs.Empty); }

        // Runs a beacon test on the audio interface kit, what is played going to a new output file.
        static void WithBeaconOutput(string what, Action<RadLogProfessional.RadLog, string> test)
        {
            string output = TempFile(what);
            // Set before the window opens and cleared in finally, so that what this test plays
            // goes to its own file and later tests start without the variable.
            Environment.SetEnvironmentVariable("WINMM_OUTPUT_WAV", output);
            var form = StartAudioKit();
            try
            {
                test(form, output);
            }
            finally
            {
                // Stops the run before the window closes and before the output file is deleted.
                Ui.Click(form, "button2_Click");
                Ui.Close(form);
                Environment.SetEnvironmentVariable("WINMM_OUTPUT_WAV", null);
                File.Delete(output);
            }
        }

        [Fact]
        public void PulsesInTheInputAreCountedAsCpmAndAQuietInputGivesZero()
        {
            // 5 pulses of 3 ms at 0.8 of full scale, well apart, in 1 s; then silence.
            const int N = 5;
            var pulses = new short[Rate];
            // Pulse i starts at (100 + 170 i) ms, that is at samples 800, 2160, 3520, 4880 and
            // 6240. Each pulse is 24 samples of 26214, about 0.8 of 32768, so all five end well
            // inside the 8000 samples.
            for (int i = 0; i < N; i++)
                for (int k = 0; k < 24; k++) pulses[(100 + i * 170) * Rate / 1000 + k] = 26214;
            // A hum at 0.3 of full scale, under the detect level, for 3 s.
            var hum = new short[3 * Rate];
            // 9830 is about 0.3 of 32768. A 1000 Hz tone at 8000 Hz repeats every 8 samples and
            // reaches its peak at k = 2, so the drawn peak should come out near 0.3.
            for (int k = 0; k < hum.Length; k++) hum[k] = (short)(9830 * Math.Sin(2 * Math.PI * 1000 * k / Rate));
            string pulseFile = WriteInput("pulses", pulses), humFile = WriteInput("hum", hum);
            var form = StartAudioKit();
            try
            {
                // The window opened and lists the stand-in devices.
                Assert.StartsWith("00 ", Ui.Run(() => Ui.Get<ComboBox>(form, "comboBox5").Items[0].ToString()));
                Assert.StartsWith("00 ", Ui.Run(() => Ui.Get<ComboBox>(form, "comboBox7").Items[0].ToString()));

                // The input file is named before the start click opens the device.
                Environment.SetEnvironmentVariable("WINMM_INPUT_WAV", pulseFile);
                Ui.Click(form, "button1_Click");
                Assert.True(Ui.Get<bool>(form, "audioopen"));
                // Waits, within the limit given as 10, until all N pulses have been counted.
                Assert.True(Ui.WaitFor(() => Ui.Get<int>(form, "gqaudio_count") >= N, 10));
                Thread.Sleep(600);   // the rest of the file and some silence
                // Read after the input has run out, so nothing more is counted between this
                // reading and the tick.
                float before = Ui.Get<float>(form, "cpmtotal");
                Tick(form);
                int interval = Ui.Run(() => Ui.Get<System.Windows.Forms.Timer>(form, "timerSerialAudio").Interval);
                // One tick adds the pulses scaled to a minute over one timer interval. With a 1000
                // ms interval, 5 pulses add 5 × 60000 / 1000 = 300.
                Assert.Equal(N * 60000f / interval, Ui.Get<float>(form, "cpmtotal") - before);
                // The Audio tab draws each 200 ms buffer.
                Assert.Equal(Rate / 5, Ui.Run(() => Ui.Get<System.Windows.Forms.DataVisualization.Charting.Chart>(form, "chart2").Series[0].Points.Count));
                Ui.Click(form, "button2_Click");
                Assert.False(Ui.Get<bool>(form, "audioopen"));

                // A second run on the same window, now fed with the hum.
                Environment.SetEnvironmentVariable("WINMM_INPUT_WAV", humFile);
                Ui.Click(form, "button1_Click");
                Func<double> drawnPeak = () => Ui.Get<System.Windows.Forms.DataVisualization.Charting.Chart>(form, "chart2").Series[0].Points.Max(p => p.YValues[0]);
                // A drawn peak above 0.1 proves the hum was read in, so the zero count that
                // follows does not come from an empty input.
                Assert.True(Ui.WaitFor(() => drawnPeak() > 0.1, 10));
                Thread.Sleep(600);
                before = Ui.Get<float>(form, "cpmtotal");
                Tick(form);
                // The 0.3 hum stays under the 0.5 detect level, so the tick adds nothing.
                Assert.Equal(0f, Ui.Get<float>(form, "cpmtotal") - before);
                Assert.InRange(Ui.Run(drawnPeak), 0.1, 0.5);
            }
            finally
            {
                Ui.Click(form, "button2_Click");
                Ui.Close(form);
                Environment.SetEnvironmentVariable("WINMM_INPUT_WAV", null);
                File.Delete(pulseFile); File.Delete(humFile);
            }
        }

        [Fact]
        public void BeaconPlaysItsToneAtTheSetFrequency()
        {
            WithBeaconOutput("beacon", (form, output) =>
            {
                Ui.Run(() =>
                {
                    Ui.Get<CheckBox>(form, "checkBox28").Checked = true;                 // Beacon mode
                    Ui.Get<NumericUpDown>(form, "numericUpDown28").Value = 1234;         // Hz
                    Ui.Get<NumericUpDown>(form, "numericUpDown25").Value = 60;           // wpm
                    Ui.Get<TextBox>(form, "textBox23").Text = "TTT";
                });
                Ui.Click(form, "button1_Click");
                int rate;
                // Waits for more than 48000 output samples, enough tone for a steady frequency
                // count.
                Assert.True(Ui.WaitFor(() => ReadOutput(output, out rate).Length > 48000, 10));
                Ui.Click(form, "button2_Click");
                float[] a = ReadOutput(output, out rate);
                // Only nonzero samples count as tone, and a crossing counts only between two
                // nonzero samples of opposite sign, so the steps into and out of silence are left
                // out.
                int tone = a.Count(x => x != 0), crossings = 0;
                for (int i = 1; i < a.Length; i++)
                    if (a[i - 1] != 0 && a[i] != 0 && (a[i - 1] > 0) != (a[i] > 0)) crossings++;
                // The tone must last more than a twentieth of a second.
                Assert.True(tone > rate / 20, "tone samples: " + tone);
                // Two crossings make one cycle: 0.5 s of tone holding 1234 crossings gives 1234 /
                // 2 / 0.5 = 1234 Hz, which must fall within 2 percent of the set frequency.
                Assert.InRange(crossings / 2.0 / ((double)tone / rate), 1234 * 0.98, 1234 * 1.02);
            });
        }

        [Fact]
        public void BeaconWithSendEverySendsItsLastElementBeforeThePause()
        {
            WithBeaconOutput("whole", (form, output) =>
            {
                Ui.Run(() =>
                {
                    Ui.Get<CheckBox>(form, "checkBox28").Checked = true;
                    Ui.Get<NumericUpDown>(form, "numericUpDown25").Value = 60;           // wpm: a dit is 20 ms
                    Ui.Get<NumericUpDown>(form, "numericUpDown26").Value = 1;            // send every minute
                    // The assertion below expects the message <CALL> to be sent as this call,
                    // K1AB.
                    Ui.Get<TextBox>(form, "textBox20").Text = "K1AB";
                    Ui.Get<TextBox>(form, "textBox23").Text = "<CALL>";
                });
                Ui.Click(form, "button1_Click");
                var provider = Ui.Get<RadLogProfessional.CWProvider32>(form, "cw_provider");
                Assert.True(Ui.WaitFor(() => provider.disable, 10));                     // the first message is a space
                // Moves the provider's clock past the one-minute mark, so the next sending starts
                // without a minute's wait.
                provider.time = 61;
                // Done once the clock has passed 61.5 and the provider is back in its pause, so
                // the message has been sent.
                Assert.True(Ui.WaitFor(() => provider.time > 61.5 && provider.disable, 10));
                // Gives the sound of the last element time to reach the output file before the run
                // stops.
                Thread.Sleep(500);
                Ui.Click(form, "button2_Click");
                int rate;
                float[] a = ReadOutput(output, out rate);
                // Tones of 1 dit are dots, of 3 dits dashes; a silence over 2 dits ends a character.
                string marks = "";
                // At 60 wpm a dit is 20 ms, which is rate / 50 samples: 960 at 48000 Hz.
                int dit = rate / 50, run = 0, quiet = 0;
                // Three dits of silence are appended so that the last tone is closed and written
                // as a mark.
                foreach (float x in a.Concat(new float[3 * dit]))
                {
                    // A tone after more than 2 dits of silence starts a new character. No space is
                    // put before the first one.
                    if (x != 0) { if (quiet > 2 * dit && marks != "") marks += " "; quiet = 0; run++; continue; }
                    // A dash is 3 dits (60 ms) and a dot is 1 (20 ms), so a 2-dit threshold splits
                    // them.
                    if (run > 0) marks += run > 2 * dit ? "-" : ".";
                    run = 0; quiet++;
                }
                // D is listed because -.. is B without its last dot: a cut-off final element would
                // decode as K1AD and fail. Any other pattern decodes as ?.
                var letters = new System.Collections.Generic.Dictionary<string, string> { { "-.-", "K" }, { ".----", "1" }, { ".-", "A" }, { "-...", "B" }, { "-..", "D" } };
                Assert.Equal("K1AB", string.Concat(marks.Split(' ').Select(c => letters.ContainsKey(c) ? letters[c] : "?")));
            });
        }

        [Fact]
        public void LockedQrssBeaconWaitsForTheNextTenMinutesUtc()
        {
            WithBeaconOutput("locked", (form, output) =>
            {
                Ui.Run(() =>
                {
                    Ui.Get<CheckBox>(form, "checkBox28").Checked = true;
                    Ui.Get<CheckBox>(form, "checkBox31").Checked = true;                 // Lock start to 10 minutes
                    Ui.Get<ComboBox>(form, "comboBox9").SelectedItem = "QRSS3";
                    Ui.Get<RadioButton>(form, "radioButton2").Checked = true;            // QRSS mode
                });
                // In QRSS mode the wpm control is disabled.
                Assert.False(Ui.Run(() => Ui.Get<NumericUpDown>(form, "numericUpDown25").Enabled));
                // Milliseconds to the next ten-minute UTC boundary. At 12:34:56.789 this is 600000
                // − (4 × 60000 + 56789) = 303211.
                Func<int> toTenMinutes = () => { var t = DateTime.UtcNow; return 600000 - ((t.Minute % 10) * 60000 + t.Second * 1000 + t.Millisecond); };
                int early = toTenMinutes();
                Ui.Click(form, "button1_Click");
                int late = toTenMinutes();
                var timer = Ui.Get<System.Windows.Forms.Timer>(form, "beaconstarttimer");
                Assert.True(Ui.Run(() => timer.Enabled));
                // The interval must lie between the readings taken before and after the click. Min
                // and Max keep the range valid if a boundary passes between them, when early is
                // near 0 and late is near 600000.
                Assert.InRange(Ui.Run(() => timer.Interval), Math.Min(early, late), Math.Max(early, late));
                Assert.Equal(0.4, Ui.Get<RadLogProfessional.CWProvider32>(form, "cw_provider").Speed);   // QRSS3, not numericUpDown25
                // Until the timer fires, nothing is played, so the output file is missing or
                // empty.
                Thread.Sleep(500);
                int rate;
                Assert.Empty(ReadOutput(output, out rate));
                // The timer fires as it would at the ten minutes.
                Ui.Run(() => typeof(System.Windows.Forms.Timer).GetMethod("OnTick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(timer, new object[] { EventArgs.Empty }));
                Assert.True(Ui.WaitFor(() => ReadOutput(output, out rate).Length > 0, 10));
            });
        }

        [Fact]
        public void EnvelopeDataSavesChart2sEnvelope()
        {
            var form = Ui.Start();
            try
            {
                // A buffer as the sound input leaves it, drawn as the Audio tab draws it.
                var buffer = Enumerable.Range(0, 400).Select(i => i % 100 / 100f).ToArray();
                Ui.Set(form, "amplitudebuffer", buffer);
                // The second channel is zeros, of the same length as the first.
                Ui.Set(form, "amplitudebuffer2", new float[buffer.Length]);
                Ui.Call(form, "UpdateAudioSeries");
                var saved = new System.Data.DataSet();
                // The menu handler's export is read back as a DataSet, whose first table's Y
                // column holds the saved envelope.
                saved.ReadXml(new StringReader(SettingsTests.Export(form, "saveAmplitudeDataToolStripMenuItem_Click")));
                // Both sides are rounded to 6 places because the float values become doubles:
                // 0.01f, for example, is 0.009999999776 as a double.
                Assert.Equal(buffer.Select(v => Math.Round((double)v, 6)), saved.Tables[0].Rows.Cast<System.Data.DataRow>().Select(r => Math.Round((double)r["Y"], 6)));
                // Built again, chart2 keeps one title.
                Ui.Call(form, "CreateAudioChart");
                Assert.Single(Ui.Run(() => Ui.Get<System.Windows.Forms.DataVisualization.Charting.Chart>(form, "chart2").Titles.ToList()));
            }
            finally { Ui.Close(form); }
        }

        [Fact]
        public void BeaconSoundsAgainWhenStartedWithSendEveryZeroAfterARunWithAPause()
        {
            WithBeaconOutput("again", (form, output) =>
            {
                Ui.Run(() =>
                {
                    Ui.Get<CheckBox>(form, "checkBox28").Checked = true;
                    Ui.Get<NumericUpDown>(form, "numericUpDown25").Value = 100;          // wpm
                    Ui.Get<NumericUpDown>(form, "numericUpDown26").Value = 1;            // send every minute
                    Ui.Get<TextBox>(form, "textBox23").Text = "E";
                });
                Ui.Click(form, "button1_Click");
                var provider = Ui.Get<RadLogProfessional.CWProvider32>(form, "cw_provider");
                Assert.True(Ui.WaitFor(() => provider.disable, 10));                     // the pause after the message
                // A minute on: the message is sent again, then the pause until the next minute.
                provider.time = 61;
                Assert.True(Ui.WaitFor(() => provider.time > 61.5 && provider.disable, 10));
                Ui.Click(form, "button2_Click");
                // Removed so the next read sees only what the second start plays.
                File.Delete(output);
                // Send every is 0 for the second start, which follows a run that ended in its
                // pause.
                Ui.Run(() => Ui.Get<NumericUpDown>(form, "numericUpDown26").Value = 0);
                Ui.Click(form, "button1_Click");
                int rate;
                // More than 24000 samples, some of them nonzero, show the tone plays again rather
                // than staying in the earlier pause.
                Assert.True(Ui.WaitFor(() => ReadOutput(output, out rate).Length > 24000, 10));
                Assert.Contains(ReadOutput(output, out rate), x => x != 0);
            });
        }

        [Fact]
        public void OnlyTheCheckedInterfaceIsSelected()
        {
            var form = Ui.Start();
            try
            {
                Func<string> messages = () => Ui.Get<RichTextBox>(form, "richTextBox2").Text;
                // Each audio interface in turn is checked and then the serial kit is checked; only
                // the messages the switch writes are tested.
                foreach (string audio in new[] { "audioButton", "usbaudioButton" })
                {
                    // The message length before the switch, so that Substring keeps only the text
                    // the switch adds.
                    int before = Ui.Run(() => { Ui.Get<RadioButton>(form, audio).Checked = true; return messages().Length; });
                    Ui.Run(() => Ui.Get<RadioButton>(form, "kitButton").Checked = true);
                    string after = Ui.Run(() => messages().Substring(before));
                    Assert.Contains("Kit with serial interface selected.", after);
                    Assert.DoesNotContain("Audio interface selected.", after);
                    Assert.DoesNotContain("serial-audio interface selected.", after);
                    // kittype 0 is what gets stored for the serial kit.
                    Assert.Equal(0, Ui.Run(() => RadLogProfessional.Properties.Settings.Default.kittype));
                }
            }
            finally { Ui.Close(form); }
        }

        [Fact]
        public void PacketBeaconSendsItsFlagsNrziEncoded()
        {
            WithBeaconOutput("packet", (form, output) =>
            {
                Ui.Run(() =>
                {
                    Ui.Get<CheckBox>(form, "checkBox28").Checked = true;                 // Beacon mode
                    Ui.Get<RadioButton>(form, "radioButton3").Checked = true;            // APRS packet mode
                });
                Ui.Click(form, "button1_Click");
                int rate;
                // 48 flags of 8 bits, 384 bits in all.
                const int Bits = 48 * 8;                                                    // the flags before the frame
                // Bits × 40 samples is all 384 bits at 40 samples a bit, which holds for a 48000
                // Hz rate.
                Assert.True(Ui.WaitFor(() => ReadOutput(output, out rate).Length > Bits * 40, 10));
                float[] a = ReadOutput(output, out rate);
                // The tone of each 1200 baud bit: the nearer of 1200 and 2200 Hz.
                Func<int, double, double> power = (bit, hz) =>
                {
                    double re = 0, im = 0;
                    // Each bit's window leaves out 4 samples at both ends, where the tone may be
                    // changing.
                    for (int i = bit * rate / 1200 + 4; i < (bit + 1) * rate / 1200 - 4; i++)
                    {
                        // Correlates the samples with a cosine and a sine at hz. The squared
                        // length of the sum is the power at that frequency.
                        re += a[i] * Math.Cos(2 * Math.PI * hz * i / rate);
                        im += a[i] * Math.Sin(2 * Math.PI * hz * i / rate);
                    }
                    return re * re + im * im;
                };
                // True for each bit that is nearer 1200 Hz than 2200 Hz.
                bool[] low = Enumerable.Range(0, Bits).Select(bit => power(bit, 1200) > power(bit, 2200)).ToArray();
                var runs = new System.Collections.Generic.List<int> { 1 };
                // Lengths of the runs of bits sent on the same tone.
                for (int bit = 1; bit < Bits; bit++)
                {
                    if (low[bit] == low[bit - 1]) runs[runs.Count - 1]++;
                    else runs.Add(1);
                }
                // 01111110 sent least significant bit first, each 0 a change of tone: seven bits
                // of one tone, then one of the other.
                Assert.Equal(new[] { 1, 7 }, runs.Skip(1).Take(runs.Count - 2).Distinct().OrderBy(n => n));
            });
        }

        [Fact]
        public void CoincidenceWindowIsInMilliseconds()
        {
            var form = Ui.Start();
            try
            {
                // Coincidence mode, detect level 0.5, window 1 ms; the rest as Start sets them.
                Ui.Run(() =>
                {
                    Ui.Get<CheckBox>(form, "checkBox26").Checked = true;
                    Ui.Get<NumericUpDown>(form, "numericUpDown19").Value = 0.5m;
                    Ui.Get<NumericUpDown>(form, "numericUpDown24").Value = 1m;
                });
                // Frames in one capture buffer.
                int frames = (int)(Ui.Get<float>(form, "samplerate") * Ui.Get<float>(form, "buffertime"));
                Ui.Set(form, "amplitudebuffer", new float[frames]);
                Ui.Set(form, "amplitudebuffer2", new float[frames]);
                // The handler reads the pulse width and dead time from these fields, so they are
                // copied from their controls first.
                Ui.Set(form, "numUDpulsewidth", Ui.Run(() => Ui.Get<NumericUpDown>(form, "numericUpDown20").Value));
                Ui.Set(form, "numUDdeadtime", Ui.Run(() => Ui.Get<NumericUpDown>(form, "numericUpDown21").Value));

                // 2.5 ms pulses at 8000 Hz: channel 1 at samples 100 and 800, channel 2 two samples
                // (0.25 ms) after the first and 40 samples (5 ms) after the second.
                byte[] buffer = new byte[frames * 4];
                foreach (var pulse in new[] { new[] { 0, 100 }, new[] { 0, 800 }, new[] { 2, 102 }, new[] { 2, 840 } })
                    for (int i = pulse[1]; i < pulse[1] + 20; i++)
                        BitConverter.GetBytes((short)30000).CopyTo(buffer, i * 4 + pulse[0]);
                string log = Path.Combine(Ui.LogPath, "coincidences.txt");
                // Lines already in the log are skipped, so only those written by this call are
                // checked.
                int before = File.ReadAllLines(log).Length;
                // Calls the capture handler directly with the whole buffer, without any sound
                // device.
                Ui.Call(form, "WaveIn_SendCaptureSamples", null, new WaveInEventArgs(buffer, buffer.Length));

                // Only the first pair, 0.25 ms apart, falls within 1 ms; the 5 ms pair does not.
                Assert.Equal(1, Ui.Get<int>(form, "coincidences"));
                var lines = File.ReadAllLines(log).Skip(before).ToArray();
                Assert.Single(lines);
                // The logged difference may read 0.24… or 0.25… ms, so the pattern accepts both.
                Assert.Matches(@" within 1ms, actual difference 0\.2[45]\d*ms$", lines[0]);
            }
            finally { Ui.Close(form); }
        }
    }
}
