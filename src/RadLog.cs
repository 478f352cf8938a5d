/*
 * Prepares the main window and decodes pulses from a sound card. The constructor sets up a RadLog
 * folder under the user's documents and creates its text files, fills the serial-port and
 * audio-device pickers, loads settings, and only then applies the start-minimised choice. It also
 * wires the background workers and prepares the audio chart and the CW/Hell preview.
 * WaveIn_SendCaptureSamples handles each recorded buffer: it normalises 16-bit samples, smooths
 * them with an attack/release envelope, and counts pulses that stay above the detect level for the
 * minimum width. In coincidence mode it does the same on a second channel and pairs pulses across
 * channels. Envelope, width counter, high/low flag and dead-time counter live in fields, so a
 * pulse that spans two buffers is still tracked.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net.Mail;
using System.Net.Sockets;
using System.Windows.Forms;
using NAudio.Wave;
using System.Windows.Forms.DataVisualization.Charting;
using Renci.SshNet;
using System.ComponentModel;

namespace RadLogProfessional
{
	public partial class RadLog: Form
	{
		WebBrowser webBrowser1 = new WebBrowser();
		BackgroundWorker backgroundworker = new BackgroundWorker();
		BackgroundWorker backgroundworker2 = new BackgroundWorker();
		BackgroundWorker backgroundworker3 = new BackgroundWorker();
		BackgroundWorker backgroundworker4 = new BackgroundWorker();
		BackgroundWorker backgroundworker5 = new BackgroundWorker();
		BackgroundWorker backgroundworker6 = new BackgroundWorker();

		/// <summary>
		/// Shown in the status bar and in the tray icon tooltip.
		/// </summary>
		string version = "0.43";

		bool initialising = true;

		
		int SFTP_port = 22;
		/// <summary>
		/// Matches the port that the sharing option in Settings asks users to open.
		/// </summary>
		int SFTP_port_shareddata = 28189;
	
		/// <summary>
		/// Sample rate in Hz used to turn sample positions into seconds; at 8000 each sample is
		/// 0.000125 s.
		/// </summary>
		float samplerate = 8000;
		float buffertime = 0.2f;
		int gen_samplerate = 48000;
		/// <summary>
		/// Persists across buffers so a dead-time countdown can finish in the next buffer.
		/// </summary>
		int deadticker = 1;
		int deadticker2 = 1;
		int gpsnumtoaverage = 20;
		int failure_counter = 5;
		
		public RadLog()
		{
			InitializeComponent();
			toolStripStatusLabel2.Text = "V" + version;
			notifyIcon1.Icon = new System.Drawing.Icon(Properties.Resources.radicon16x16, SystemInformation.SmallIconSize);
			notifyIcon1.Visible = false;
			notifyIcon1.Text = "RadLog V" + version;
			// All the text files below live in this folder; each creation failure shows a message
			// box but construction carries on.
			path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\RadLog";
			lastaprstime = DateTime.UtcNow;
			
			//Check if 'My Documents'\RadLog directory exists and create it if not
			if (!Directory.Exists(path))
			{
				try
				{
					Directory.CreateDirectory(path);
				}
				catch (Exception err)
				{
					MessageBox.Show("Error creating user folder: " + err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			
			//Check if alerts & warnings file exists and create it if not
			if (!File.Exists(path+ "\\alertsandwarnings.txt"))
			{
				try
				{
					System.IO.FileStream fs = System.IO.File.Create(path + "\\alertsandwarnings.txt");
					fs.Close();
				}
				catch (Exception err)
				{
					MessageBox.Show("Error creating alertsandwarnings.txt file: " + err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			
			//Check if Coincidences file exists and create it if not
			if (!File.Exists(path + "\\coincidences.txt"))
			{
				try
				{
					System.IO.FileStream fs = System.IO.File.Create(path + "\\coincidences.txt");
					fs.Close();
				}
				catch (Exception err)
				{
					MessageBox.Show("Error creating coincidences.txt file: " + err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			
			//Check if shared info file exits and create it if not
			if (!File.Exists(path + "\\stationsynopsis.txt"))
			{
				try
				{
					// Unlike the other files, which start empty, the synopsis starts with
					// placeholder instructions for the user.
					System.IO.File.WriteAllLines(path + "\\stationsynopsis.txt",new string[] {
							"Enter your detailed station information here.",
							"Tell us about yourself.",
							"Use this file to point out anything interesting about your data.",
							"",
							"To change this text, edit it in the",
							"Log and Analysis tab. It will migrate over to Shared Data",
							"the next time a data is uploaded.",
							"",
							"To edit the notes for a datapoint, again edit in the Log and",
							"Analysis tab. Then right click the datapoint and select",
							"'Copy datapoint to shared data'",
					});
				}
				catch (Exception err)
				{
					MessageBox.Show("Error creating stationsynopsis.txt file: " + err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			
			//check if message log file exits and create it if not
			if (!File.Exists(path + "\\messagelog.txt"))
			{
				try
				{
					System.IO.FileStream fs = System.IO.File.Create(path + "\\messagelog.txt");
					fs.Close();
				}
				catch (Exception err)
				{
					MessageBox.Show("Error creating messagelog.txt file: " + err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			
			//Align comboboxes under treeview
			comboBox3.Location = new Point(comboBox3.Location.X, treeView1.Size.Height - comboBox3.Size.Height - 2);
			// Puts each picker 2 px above the bottom of its tree view, matching the current tree
			// height.
			comboBox2.Location = new Point(comboBox2.Location.X, treeView2.Size.Height - comboBox2.Size.Height - 2);
			button18.Location = new Point(button18.Location.X, treeView2.Size.Height - button18.Size.Height - 1);

			//Define tabs
			map = tabControl1.TabPages["tabPage7"];
			// Keeps the Map and Log tabs by name so later code can refer to them directly.
			tabPage3s = tabControl1.TabPages["tabPage3"];
			
			//Audio Chart
			chart1.ChartAreas[0].AxisX.LabelStyle.Format = "hh:mm";
			
			//List serial ports
			comboBox4.Items.AddRange(System.IO.Ports.SerialPort.GetPortNames());
			// The same port list fills three pickers: counter, GPS and rig PTT.
			comboBox8.Items.AddRange(System.IO.Ports.SerialPort.GetPortNames());
			comboBox10.Items.AddRange(System.IO.Ports.SerialPort.GetPortNames());
			
			//List audio devices
			for (int i = 0; i < WaveIn.DeviceCount; i++)
			{
				var cap = WaveIn.GetCapabilities(i);
				// Prefixes the zero-padded device index, so device 3 appears as "03 " followed by
				// its product name.
				comboBox5.Items.Add(i.ToString("00") + " " + cap.ProductName);
			}
			for (int i = 0; i < WaveOut.DeviceCount; i++)
			{
				var cap = WaveOut.GetCapabilities(i);
				comboBox7.Items.Add(i.ToString("00") + " " + cap.ProductName);
			}
			
			//Load settings from config
			InitSettingsFromConfigFile();

			//Minimise to tray?
			if (checkBox3.Checked)
			{
				// Runs after InitSettingsFromConfigFile because checkBox3 only holds the saved
				// choice once settings are loaded.
				WindowState = FormWindowState.Minimized;
				notifyIcon1.Visible = true;
				this.Hide();
				ShowInTaskbar = false;
			}
			
			//Load Background Workers
			backgroundworker.DoWork += new DoWorkEventHandler(ftpUpload_Background);						//File Upload
			// Only three of the six workers get DoWork handlers in this constructor.
			backgroundworker2.DoWork += new DoWorkEventHandler(Init_TreeView_Background);					//Folder Tree View Initialisation
			backgroundworker5.DoWork += new DoWorkEventHandler(Submit_Background);							//Fieldsite submission background worker
			
			//Start Refresh Timer
			refreshTimer.Start();
			
			//Load Audio Chart
			CreateAudioChart();
			
			cw_provider = new CWProvider32();
			
			cw_provider.TXString = parse_txstring(textBox23.Text);
			// Renders the transmit text as a Hell bitmap and shows its scaled copy in the preview
			// box.
			cw_provider.generate_hell_bitmap(parse_txstring(textBox23.Text));
			pictureBox3.Image = cw_provider.txbitmap_scaled;

		}
		
		void WaveIn_SendCaptureSamples(object sender, WaveInEventArgs e)
		{
			try{
			
			DateTime curstamp = DateTime.UtcNow;

			// Lists are created on the first buffer and cleared afterwards, so each holds only
			// edges from the current buffer.
			if (risingedge == null)
			{
				risingedge = new List<float>();
				minwidthedge = new List<float>();
				fallingedge = new List<float>();
				deadtimeedge = new List<float>();
				risingedge2 = new List<float>();
				minwidthedge2 = new List<float>();
				fallingedge2 = new List<float>();
				deadtimeedge2 = new List<float>();
			}else
			{
				risingedge.Clear();
				minwidthedge.Clear();
				fallingedge.Clear();
				deadtimeedge.Clear();
				risingedge2.Clear();
				minwidthedge2.Clear();
				fallingedge2.Clear();
				deadtimeedge2.Clear();
			}
			
			int BytesRecorded = e.BytesRecorded;
			int bytesPerSample;
			// The value is really a channel count: the loop steps 2 bytes per frame in mono and 4
			// in stereo, with channel two at offsets 2 and 3.
			if(checkBox26.Checked) bytesPerSample = 2; else bytesPerSample = 1;
			float timeperbit = (1f/samplerate);
			float level = (float)numUDdetectlevel;
			// Converts milliseconds to samples; 1 ms at 8000 Hz gives 0.001 / 0.000125 = 8
			// samples.
			int widthbits = (int)Math.Round((float)numUDpulsewidth/1000f/timeperbit);
			int deadbits = (int)Math.Round((float)numUDdeadtime/1000f/timeperbit);
			int count = 0, count2 = 0;
			// -1 marks that no edge of that kind has been seen in this buffer.
			lastrisingedge=-1;
			lastfallingedge=-1;
			lastdeadtimeedge=-1;
			lastminwidthedge=-1;
			
			int pos = 0;
			float amplitude=0f, amplitude2=0f;
			float t1 = (float)numericUpDown23.Value, t2 = (float)numericUpDown22.Value;
		   	// Per-sample decay factor for a time constant t; t = 0.001 s at 8000 Hz gives
		   	// exp(-0.125) ≈ 0.882, so each sample moves the envelope about 12% toward the
		   	// amplitude.
		   	float rcEnvDecayPerSamplingPeriod1 = (float)Math.Exp(-1f / (samplerate * t1));	//fast
		   	float rcEnvDecayPerSamplingPeriod2 = (float)Math.Exp(-1f / (samplerate * t2));	//slow

			onecaptured = false;
			onecaptured2 = false;
			coincidences = 0;
			
			for (int index = 0; index < BytesRecorded; index += 2*bytesPerSample)
			{
			
				var sample1 = (short)((e.Buffer[index + 1] << 8) | e.Buffer[index + 0]);
				// Math.Abs throws on short.MinValue, so the one unrepresentable value is clamped
				// first.
				if(sample1==-32768) sample1 = -32767;
				if(sample1 > 0) amplitude = (Math.Abs(sample1)) / 32767.0f; else amplitude = (Math.Abs(sample1)) / 32768.0f;
				//envelope detect
				if (envelope < amplitude)
				{
					envelope *= rcEnvDecayPerSamplingPeriod1;
					envelope += ( 1f - rcEnvDecayPerSamplingPeriod1 ) * amplitude;
				}
				else 
				{
					envelope *= rcEnvDecayPerSamplingPeriod2;		
					envelope += ( 1f- rcEnvDecayPerSamplingPeriod2 ) * amplitude;		
				}
			
				amplitudebuffer[pos] = envelope; 
				
				
				
				if(bytesPerSample==2)
				{
				
					var sample2 = (short)((e.Buffer[index + 3] << 8) | e.Buffer[index + 2]);
					if(sample2==-32768) sample2 = -32767;
					if(sample2 > 0) amplitude2 = (Math.Abs(sample2)) / 32767.0f; else amplitude2 = (Math.Abs(sample2)) / 32768.0f;
					
					if (envelope2 < amplitude2) 
					{
						envelope2 *= rcEnvDecayPerSamplingPeriod1;
						envelope2 += ( 1f - rcEnvDecayPerSamplingPeriod1 ) * amplitude2;
					}else
					{
						envelope2 *= rcEnvDecayPerSamplingPeriod2;	
						envelope2 += ( 1f- rcEnvDecayPerSamplingPeriod2 ) * amplitude2;			
					}
					 		
				
					amplitudebuffer2[pos] = envelope2;
				}
			
				if(amplitudebuffer[pos] >= level)
				{
				
					// The counter is zero only on the first high sample after a low one, which
					// marks the rising edge.
					if(detectwidthcounter==0)
					{
						lastrisingedge = pos*timeperbit;
						risingedge.Add(lastrisingedge);
					}

					detectwidthcounter++;
					
					// Exact equality counts each pulse once, however long it stays above the
					// level.
					if(detectwidthcounter==widthbits)
					{
						count++;
						onecaptured = true;
						lastminwidthedge = pos*timeperbit;
						minwidthedge.Add(lastminwidthedge);
					}
					last = true; //high
				}else
				{
					if(last)
					{
						lastfallingedge = pos*timeperbit;
						fallingedge.Add(lastfallingedge);
						// The countdown is reloaded on the falling edge and decremented in the
						// same iteration.
						deadticker = deadbits;
					}
					detectwidthcounter=0;
					deadticker--;
					last = false; //low
				}
				// Fires once, on the deadbits-th low sample counting the falling one, then goes
				// negative until the next falling edge. Only the edge is recorded; counting above
				// does not consult deadticker.
				if(deadticker==0)
				{
					lastdeadtimeedge = pos*timeperbit;
					deadtimeedge.Add(lastdeadtimeedge);
				}
				
	
				if(bytesPerSample==2)
				{
					if(amplitudebuffer2[pos] >= level)
					{
					
						if(detectwidthcounter2==0)
						{
							lastrisingedge2 = pos*timeperbit;
							risingedge2.Add(lastrisingedge2);
						}

						detectwidthcounter2++;
						
						if(detectwidthcounter2==widthbits)
						{
							count2++;

							onecaptured2 = true;
							lastminwidthedge2 = pos*timeperbit;
							minwidthedge2.Add(lastminwidthedge2);
						}
						last2 = true; //high
					}else
					{
						if(last2)
						{
							lastfallingedge2 = pos*timeperbit;
							deadticker2 = deadbits;
							fallingedge2.Add(lastfallingedge2);
						}
						detectwidthcounter2=0;
						deadticker2--;
						last2 = false; //low
					}
					if(deadticker2==0)
					{
						lastdeadtimeedge2 = pos*timeperbit;
						deadtimeedge2.Add(lastdeadtimeedge2);
					}
				}
		
				pos++;
			}
			
			// Only channel-one pulses are added to the running count; count2 stays local.
			gqaudio_count+=count;
			
			//Coincidence checking

			float delta = (float)numericUpDown24.Value / 2000f;
			
			// Only pulses from the same buffer are paired. Each channel-1 and channel-2 pair
			// within half the numericUpDown24 window (ms) is a separate coincidence, so one pulse can
			// match several.
			if ( minwidthedge.Count!=0)
			{
				
				foreach(float testtime in minwidthedge)
				{
					float floattesttime = (float)testtime;
				
					foreach(float testtime2 in minwidthedge2 )
					{
						float floattesttime2 = (float)testtime2;
					
						
						if (floattesttime2 >= floattesttime - delta && floattesttime2 <= floattesttime + delta)
						{
							coincidences++;
				
							// The timestamp is the handler's start time plus the pulse's offset
							// within the buffer.
							DateTime stationcoincidence = curstamp.AddSeconds(floattesttime2);
							string coincidencestring = stationcoincidence.ToShortDateString() + " " + stationcoincidence.ToLongTimeString()+ "." +stationcoincidence.Millisecond.ToString()+ " within " + (delta*2000).ToString() + "ms, actual difference "  +  ((floattesttime2 - floattesttime)*1000).ToString() + "ms";
							SendMessage("Coincidence detected at " + coincidencestring);
							try
							{
								// A write failure is swallowed; the coincidence is still reported
								// through SendMessage.
								using (StreamWriter sw = File.AppendText(path + "\\coincidences.txt"))
								{
									sw.WriteLine(coincidencestring);
									sw.Close();
								}
					
							}catch(Exception){}
	
						}
					}		

				}
			}
		
			// With "Trigger plot on detect" ticked, the chart and LED update only when a pulse was
			// captured. Otherwise the LED lights on a pulse and the chart redraws every buffer.
			if ((onecaptured || onecaptured2) && checkBox21.Checked==true ) 
			{
				UpdateAudioSeries();
				LightLED();
			}else
			{
				if(checkBox21.Checked==true)
				{
					if(onecaptured || onecaptured2)
					{
						UpdateAudioSeries();
						LightLED();
					}
				}else
				{
					if(onecaptured || onecaptured2)
					{
						LightLED();
					}
					UpdateAudioSeries(); //Just draw chart on reload
				
				}
			}
			}catch(Exception err)
			{
				// Any failure ends processing of this buffer; only the message is reported and the
				// handler does not rethrow.
				SendMessage("Error processing audio: " + err.Message);
			}
		}  
	}
}
