using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using NAudio.Wave;
using Xunit;

namespace RadLog.Tests
{
    public class SlipTests
    {
        [Fact]
        public void DatapointViewFollowsTheLogUnitBox()
        {
            var form = Ui.Start();
            try
            {
                var datapoint = ChartTests.LogDatapoint(form);
                var graph = (Chart)ChartTests.Open(form, Ui.Run(() => datapoint.Nodes[0]), "µSv/hr");
                Ui.Run(() =>
                {
                    Assert.True(graph.Series["µSv/hr"].Enabled);
                    Assert.False(graph.Series["CPM"].Enabled);
                    Assert.Equal("microSieverts per hour (µSv/hr)", graph.ChartAreas[0].AxisY.Title);
                    Assert.Equal("Mean 0.114", graph.ChartAreas[0].AxisY.StripLines[0].Text);
                });
            }
            finally { Ui.Close(form); }
        }

        [Fact]
        public void DistributionAndCoincidenceViewsCarryTheirOwnMenus()
        {
            var form = Ui.Start();
            try
            {
                var datapoint = ChartTests.LogDatapoint(form);
                // Without a saved distribution plot the view builds one from the datapoint's graph.
                File.Delete(Path.Combine(Ui.LogPath, "RadLog " + Ui.Get<DateTime>(form, "lognow").ToString("yyyyMMdd HHmmss"), "distributionplotdata.xml"));
                var distribution = (Chart)ChartTests.Open(form, Ui.Run(() => datapoint.Nodes[2]));
                Assert.Same(Ui.Get<ContextMenuStrip>(form, "contextMenuStrip7"), Ui.Run(() => distribution.ContextMenuStrip));
                var coincidences = ChartTests.Open(form, ChartTests.Node(form, "Coincidences"));
                Assert.Same(Ui.Get<ContextMenuStrip>(form, "contextMenuStrip15"), Ui.Run(() => coincidences.ContextMenuStrip));
            }
            finally { Ui.Close(form); }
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
                int frames = (int)(Ui.Get<float>(form, "samplerate") * Ui.Get<float>(form, "buffertime"));
                Ui.Set(form, "amplitudebuffer", new float[frames]);
                Ui.Set(form, "amplitudebuffer2", new float[frames]);
                Ui.Set(form, "numUDpulsewidth", Ui.Run(() => Ui.Get<NumericUpDown>(form, "numericUpDown20").Value));
                Ui.Set(form, "numUDdeadtime", Ui.Run(() => Ui.Get<NumericUpDown>(form, "numericUpDown21").Value));

                // 2.5 ms pulses at 8000 Hz: channel 1 at samples 100 and 800, channel 2 two samples
                // (0.25 ms) after the first and 40 samples (5 ms) after the second.
                byte[] buffer = new byte[frames * 4];
                foreach (var pulse in new[] { new[] { 0, 100 }, new[] { 0, 800 }, new[] { 2, 102 }, new[] { 2, 840 } })
                    for (int i = pulse[1]; i < pulse[1] + 20; i++)
                        BitConverter.GetBytes((short)30000).CopyTo(buffer, i * 4 + pulse[0]);
                string log = Path.Combine(Ui.LogPath, "coincidences.txt");
                int before = File.ReadAllLines(log).Length;
                Ui.Call(form, "WaveIn_SendCaptureSamples", null, new WaveInEventArgs(buffer, buffer.Length));

                Assert.Equal(1, Ui.Get<int>(form, "coincidences"));
                var lines = File.ReadAllLines(log).Skip(before).ToArray();
                Assert.Single(lines);
                Assert.Matches(@" within 1ms, actual difference 0\.2[45]\d*ms$", lines[0]);
            }
            finally { Ui.Close(form); }
        }
    }
}
