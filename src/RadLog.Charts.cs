/*
 * Builds the extra charts and refreshes the audio waveform view on the RadLog form.
 * CreateTrendChart and CreateDistributionChart each create a new Chart that fills its parent and
 * copy colors and fonts from a monitoring chart so the two look alike. Each adds one series per
 * unit and shows only the ones matching the unit chosen in comboBox3, which is read on the UI
 * thread through splitContainer2.Invoke. The trend chart is returned with no points, while the
 * histogram is filled by counting CPM values into bins one count wide. UpdateAudioSeries redraws
 * chart2 from the two amplitude buffers and moves its axis limits and strip lines to the last
 * detected pulse edges, which are fields shared with the rest of the form.
 */
using System;
using System.IO; //file operations
using System.IO.Ports;
using System.Linq;
using System.Media;
using System.Reflection;
using System.Threading; //delay
using System.Windows.Forms; //buttons etc.
using System.Windows.Forms.DataVisualization.Charting;
using Microsoft.Win32;

namespace RadLogProfessional
{
    public partial class RadLog : Form
    {
        #region Visual design and audio waveform.

        private Chart CreateTrendChart()
        {
            // The "CPM" default is overwritten by the Invoke below before it is used, because
            // Control.Invoke blocks until the delegate has run on the control's thread.
            string unit = "CPM";
            // Invoke marshals the read of comboBox3 to the thread that owns the controls, so this
            // method can be called from a worker thread.
            splitContainer2.Invoke(new MethodInvoker(() =>
            {
                unit = comboBox3.SelectedItem.ToString();
            }));

            Chart trendchart = new Chart();
            trendchart.Dock = DockStyle.Fill;
            // The area name "Main graph" is the key used by every later ChartAreas lookup in this
            // method, so the two must match.
            trendchart.ChartAreas.Add("Main graph");
            trendchart.Legends.Add("Legend");
            trendchart.Titles.Add("Long term trend");

            //Theme the trend chart according to monitoring chart.
            trendchart.Titles[0].ForeColor = chart1.Titles[0].ForeColor;
            trendchart.Titles[0].Font = chart1.Titles[0].Font;
            trendchart.BackColor = chart1.BackColor;
            trendchart.ChartAreas["Main graph"].BackColor = chart1.ChartAreas[0].BackColor;
            trendchart.Legends[0].BackColor = chart1.Legends[0].BackColor;
            trendchart.ForeColor = chart1.ForeColor;
            trendchart.Legends[0].ForeColor = chart1.Legends[0].ForeColor;

            trendchart.ChartAreas["Main graph"].AxisX.Title = "Date";
            // This raw unit text stays as the axis title only if the switch below matches none of
            // its cases.
            trendchart.ChartAreas["Main graph"].AxisY.Title = unit;
            trendchart.ChartAreas["Main graph"].AxisX.TitleForeColor = chart1.ChartAreas[0].AxisX.TitleForeColor;
            trendchart.ChartAreas["Main graph"].AxisY.TitleForeColor = chart1.ChartAreas[0].AxisY.TitleForeColor;
            trendchart.ChartAreas["Main graph"].AxisX.TitleFont = chart1.ChartAreas[0].AxisX.TitleFont;
            trendchart.ChartAreas["Main graph"].AxisY.TitleFont = chart1.ChartAreas[0].AxisY.TitleFont;
            trendchart.ChartAreas["Main graph"].AxisX.LabelStyle.ForeColor = chart1.ChartAreas[0].AxisX.LabelStyle.ForeColor;
            trendchart.ChartAreas["Main graph"].AxisY.LabelStyle.ForeColor = chart1.ChartAreas[0].AxisY.LabelStyle.ForeColor;
            trendchart.ChartAreas["Main graph"].AxisX.LabelStyle.Font = chart1.ChartAreas[0].AxisX.LabelStyle.Font;
            trendchart.ChartAreas["Main graph"].AxisY.LabelStyle.Font = chart1.ChartAreas[0].AxisY.LabelStyle.Font;
            // The "d" format shows the X labels as short dates, which works because every series
            // below stores its X values as DateTime.
            trendchart.ChartAreas["Main graph"].AxisX.LabelStyle.Format = "d";
            trendchart.ChartAreas["Main graph"].AxisX.MajorGrid.LineColor = chart1.ChartAreas[0].AxisX.MajorGrid.LineColor;
            trendchart.ChartAreas["Main graph"].AxisY.MajorGrid.LineColor = chart1.ChartAreas[0].AxisY.MajorGrid.LineColor;
            trendchart.ChartAreas["Main graph"].AxisX.MajorGrid.LineDashStyle = chart1.ChartAreas[0].AxisX.MajorGrid.LineDashStyle;
            trendchart.ChartAreas["Main graph"].AxisY.MajorGrid.LineDashStyle = chart1.ChartAreas[0].AxisY.MajorGrid.LineDashStyle;
            trendchart.ChartAreas["Main graph"].AxisX.MajorTickMark.LineColor = chart1.ChartAreas[0].AxisX.MajorTickMark.LineColor;
            trendchart.ChartAreas["Main graph"].AxisY.MajorTickMark.LineColor = chart1.ChartAreas[0].AxisY.MajorTickMark.LineColor;
            trendchart.ChartAreas["Main graph"].AxisX.LineColor = chart1.ChartAreas[0].AxisX.LineColor;
            trendchart.ChartAreas["Main graph"].AxisY.LineColor = chart1.ChartAreas[0].AxisY.LineColor;

            // Nine series are made, one for each pair of statistic (mean, max, min) and unit (CPM,
            // µSv/hr, mR/hr).
            Series mean_cmp = new Series("CPM mean");
            Series mean_usvh = new Series("µSv/hr mean");
            Series mean_mrh = new Series("mR/hr mean");

            Series max_cmp = new Series("CPM max");
            Series max_usvh = new Series("µSv/hr max");
            Series max_mrh = new Series("mR/hr max");

            Series min_cmp = new Series("CPM min");
            Series min_usvh = new Series("µSv/hr min");
            Series min_mrh = new Series("mR/hr min");

            // Colors come from the BackColor of three buttons, one per statistic, so the mean, max
            // and min lines keep the same colors whichever unit is shown.
            mean_cmp.Color = button25.BackColor;
            mean_usvh.Color = button25.BackColor;
            mean_mrh.Color = button25.BackColor;

            max_cmp.Color = button27.BackColor;
            max_usvh.Color = button27.BackColor;
            max_mrh.Color = button27.BackColor;

            min_cmp.Color = button26.BackColor;
            min_usvh.Color = button26.BackColor;
            min_mrh.Color = button26.BackColor;

            mean_cmp.ChartType = SeriesChartType.Line;
            mean_usvh.ChartType = SeriesChartType.Line;
            mean_mrh.ChartType = SeriesChartType.Line;

            max_cmp.ChartType = SeriesChartType.Line;
            max_usvh.ChartType = SeriesChartType.Line;
            max_mrh.ChartType = SeriesChartType.Line;

            min_cmp.ChartType = SeriesChartType.Line;
            min_usvh.ChartType = SeriesChartType.Line;
            min_mrh.ChartType = SeriesChartType.Line;

            // With DateTime X values, callers add points whose X is a date, which the short-date
            // label format above expects.
            mean_cmp.XValueType = ChartValueType.DateTime;
            mean_usvh.XValueType = ChartValueType.DateTime;
            mean_mrh.XValueType = ChartValueType.DateTime;

            max_cmp.XValueType = ChartValueType.DateTime;
            max_usvh.XValueType = ChartValueType.DateTime;
            max_mrh.XValueType = ChartValueType.DateTime;

            min_cmp.XValueType = ChartValueType.DateTime;
            min_usvh.XValueType = ChartValueType.DateTime;
            min_mrh.XValueType = ChartValueType.DateTime;

            // All nine series are added regardless of unit, so switching units only needs the
            // Enabled flags changed, not the series rebuilt.
            trendchart.Series.Add(mean_cmp);
            trendchart.Series.Add(mean_usvh);
            trendchart.Series.Add(mean_mrh);

            trendchart.Series.Add(max_cmp);
            trendchart.Series.Add(max_usvh);
            trendchart.Series.Add(max_mrh);

            trendchart.Series.Add(min_cmp);
            trendchart.Series.Add(min_usvh);
            trendchart.Series.Add(min_mrh);

            // Exactly one unit's three series stay enabled. If unit matches none of the three
            // strings, every series keeps its default Enabled value of true.
            switch (unit)
            {
                case "CPM":
                    mean_cmp.Enabled = true;
                    max_cmp.Enabled = true;
                    min_cmp.Enabled = true;

                    mean_usvh.Enabled = false;
                    max_usvh.Enabled = false;
                    min_usvh.Enabled = false;

                    mean_mrh.Enabled = false;
                    max_mrh.Enabled = false;
                    min_mrh.Enabled = false;

                    trendchart.ChartAreas["Main graph"].AxisY.Title = "CPM (Counts Per Minute)";
                    break;
                case "µSv/hr":
                    mean_usvh.Enabled = true;
                    max_usvh.Enabled = true;
                    min_usvh.Enabled = true;

                    mean_cmp.Enabled = false;
                    max_cmp.Enabled = false;
                    min_cmp.Enabled = false;

                    mean_mrh.Enabled = false;
                    max_mrh.Enabled = false;
                    min_mrh.Enabled = false;

                    trendchart.ChartAreas["Main graph"].AxisY.Title = "µSv/hr (microSieverts per hour)";
                    break;
                case "mR/hr":
                    mean_mrh.Enabled = true;
                    max_mrh.Enabled = true;
                    min_mrh.Enabled = true;

                    mean_cmp.Enabled = false;
                    max_cmp.Enabled = false;
                    min_cmp.Enabled = false;

                    mean_usvh.Enabled = false;
                    max_usvh.Enabled = false;
                    min_usvh.Enabled = false;

                    trendchart.ChartAreas["Main graph"].AxisY.Title = "mR/hr (milliRems per hour)";
                    break;
            }
            return trendchart;
        }

        /// <summary>
        /// Styles are taken from radChart, the chart whose CPM series supplies the data, so the
        /// histogram matches that chart rather than always matching chart1.
        /// </summary>
        private Chart CreateDistributionChart(Chart radChart)
        {
            string unit = "CPM";
            splitContainer2.Invoke(new MethodInvoker(() =>
            {
                unit = comboBox3.SelectedItem.ToString();
            }));

            Chart histogram = new Chart();
            histogram.Dock = DockStyle.Fill;
            histogram.ChartAreas.Add("Main graph");
            histogram.Legends.Add("Legend");
            histogram.Titles.Add("Distribution plot of measured values");

            //Theme the histogram according to monitoring chart.
            histogram.Titles[0].ForeColor = radChart.Titles[0].ForeColor;
            histogram.Titles[0].Font = radChart.Titles[0].Font;
            histogram.BackColor = radChart.BackColor;
            histogram.ChartAreas["Main graph"].BackColor = radChart.ChartAreas[0].BackColor;
            histogram.Legends[0].BackColor = radChart.Legends[0].BackColor;
            histogram.ForeColor = radChart.ForeColor;
            histogram.Legends[0].ForeColor = radChart.Legends[0].ForeColor;

            // Here the unit is on the X axis because bins are laid out by measured value and the Y
            // axis holds the count in each bin.
            histogram.ChartAreas["Main graph"].AxisX.Title = unit;
            histogram.ChartAreas["Main graph"].AxisY.Title = "Frequency";
            histogram.ChartAreas["Main graph"].AxisX.TitleForeColor = radChart.ChartAreas[0].AxisX.TitleForeColor;
            histogram.ChartAreas["Main graph"].AxisY.TitleForeColor = radChart.ChartAreas[0].AxisY.TitleForeColor;
            histogram.ChartAreas["Main graph"].AxisX.TitleFont = radChart.ChartAreas[0].AxisX.TitleFont;
            histogram.ChartAreas["Main graph"].AxisY.TitleFont = radChart.ChartAreas[0].AxisY.TitleFont;
            histogram.ChartAreas["Main graph"].AxisX.LabelStyle.ForeColor = radChart.ChartAreas[0].AxisX.LabelStyle.ForeColor;
            histogram.ChartAreas["Main graph"].AxisY.LabelStyle.ForeColor = radChart.ChartAreas[0].AxisY.LabelStyle.ForeColor;
            histogram.ChartAreas["Main graph"].AxisX.LabelStyle.Font = radChart.ChartAreas[0].AxisX.LabelStyle.Font;
            histogram.ChartAreas["Main graph"].AxisY.LabelStyle.Font = radChart.ChartAreas[0].AxisY.LabelStyle.Font;
            histogram.ChartAreas["Main graph"].AxisX.MajorGrid.LineColor = radChart.ChartAreas[0].AxisX.MajorGrid.LineColor;
            histogram.ChartAreas["Main graph"].AxisY.MajorGrid.LineColor = radChart.ChartAreas[0].AxisY.MajorGrid.LineColor;
            histogram.ChartAreas["Main graph"].AxisX.MajorGrid.LineDashStyle = radChart.ChartAreas[0].AxisX.MajorGrid.LineDashStyle;
            histogram.ChartAreas["Main graph"].AxisY.MajorGrid.LineDashStyle = radChart.ChartAreas[0].AxisY.MajorGrid.LineDashStyle;
            histogram.ChartAreas["Main graph"].AxisX.MajorTickMark.LineColor = radChart.ChartAreas[0].AxisX.MajorTickMark.LineColor;
            histogram.ChartAreas["Main graph"].AxisY.MajorTickMark.LineColor = radChart.ChartAreas[0].AxisY.MajorTickMark.LineColor;
            histogram.ChartAreas["Main graph"].AxisX.LineColor = radChart.ChartAreas[0].AxisX.LineColor;
            histogram.ChartAreas["Main graph"].AxisY.LineColor = radChart.ChartAreas[0].AxisY.LineColor;
            // Up to three decimals are shown because the µSv/hr and mR/hr bin positions are CPM
            // bins multiplied by a factor and are seldom whole numbers.
            histogram.ChartAreas["Main graph"].AxisX.LabelStyle.Format = "0.###";

            Series cmp = new Series("CPM");
            Series usvh = new Series("µSv/hr");
            Series mrh = new Series("mR/hr");

            cmp.Color = chart1.Series["CPM"].Color;
            usvh.Color = chart1.Series["µSv/hr"].Color;
            mrh.Color = chart1.Series["mR/hr"].Color;

            cmp.ChartType = SeriesChartType.Column;
            usvh.ChartType = SeriesChartType.Column;
            mrh.ChartType = SeriesChartType.Column;

            // These radChart colors overwrite the chart1 colors set a few lines above, so the
            // final series colors match radChart.
            cmp.Color = radChart.Series["CPM"].Color;
            usvh.Color = radChart.Series["µSv/hr"].Color;
            mrh.Color = radChart.Series["mR/hr"].Color;

            cmp.ChartType = SeriesChartType.Column;
            usvh.ChartType = SeriesChartType.Column;
            mrh.ChartType = SeriesChartType.Column;

            // The bins are built from the CPM series only, and the other units are derived from
            // them. Rounding the minimum down makes the bins start on whole counts at or below it.
            double maxval = Math.Round(radChart.Series["CPM"].Points.FindMaxByValue().YValues[0]); //get max y value
            // Both lookups need at least one point in radChart's CPM series.
            double minval = Math.Floor(radChart.Series["CPM"].Points.FindMinByValue().YValues[0]); //get min y value
            // With a bin width of 1, each bin spans one whole count, starting at minval.
            double binsize = 1;
            double range = maxval - minval;
            int k = 0;

            // Walks the bin starts from minval up to and including maxval. Take CPM values 12.4,
            // 13.0 and 14.6: minval is 12, maxval is 15, so the bins start at 12, 13, 14 and 15
            // and get counts 1, 1, 1 and 0. A maximum that rounds down, such as 14.4 to 14, is
            // still counted because the bin starting at 14 covers values up to 15.
            for (var bin = minval; bin <= maxval;)
            {
                // k is reset for each bin, so every bin counts only its own points.
                k = 0;
                foreach (var point in radChart.Series["CPM"].Points)
                {
                    // Each bin is half-open, from bin up to but not including bin + binsize, so a
                    // value on a boundary such as 13.0 is counted only in the bin that starts at
                    // 13.
                    if (point.YValues[0] >= bin && point.YValues[0] < (bin + binsize))
                    {
                        k += 1;
                    }
                }
                cmp.Points.Add(new DataPoint(bin, k));
                // The converted series reuse the CPM counts and only scale the X position by the
                // factor in numericUpDown15 (numericUpDown16 on the next line). For example, a
                // factor of 0.01 places the CPM bin at 20 at 0.2.
                usvh.Points.Add(new DataPoint(bin * (double)numericUpDown15.Value, k));
                mrh.Points.Add(new DataPoint(bin * (double)numericUpDown16.Value, k));
                bin += binsize;
            }

            histogram.Series.Add(cmp);
            histogram.Series.Add(usvh);
            histogram.Series.Add(mrh);

            // As in the trend chart, only the selected unit's series is visible, and an unmatched
            // unit leaves all three enabled.
            switch (unit)
            {
                case "CPM":
                    cmp.Enabled = true;
                    usvh.Enabled = false;
                    mrh.Enabled = false;
                    break;
                case "µSv/hr":
                    cmp.Enabled = false;
                    usvh.Enabled = true;
                    mrh.Enabled = false;
                    break;
                case "mR/hr":
                    cmp.Enabled = false;
                    usvh.Enabled = false;
                    mrh.Enabled = true;
                    break;
            }

            return histogram;
        }

        void UpdateAudioSeries()
        {
            // Seconds per sample, used to turn each sample's index into a time on the X axis.
            double timestep = 1d / samplerate;
            // Both series are cleared first, so each call replaces the waveform rather than adding
            // to it.
            chart2.Series[0].Points.Clear();
            chart2.Series[1].Points.Clear();

            // checkBox26 only controls whether the second trace is visible. Its points are still
            // rebuilt below either way.
            if (checkBox26.Checked)
            {
                chart2.Series[1].Enabled = true;
            }
            else
            {
                chart2.Series[1].Enabled = false;
            }

            // The loop length comes from amplitudebuffer, so amplitudebuffer2 must hold at least
            // as many samples. Sample i is drawn at (i + 1) * timestep; with a sample rate of
            // 1000, sample 0 sits at 0.001 s.
            for (int i = 0; i < amplitudebuffer.Count(); i++)
            {
                chart2.Series[0].Points.AddXY((i + 1) * timestep, (double)amplitudebuffer[i]);
                chart2.Series[1].Points.AddXY((i + 1) * timestep, (double)amplitudebuffer2[i]);
            }

            if (checkBox20.Checked) //if zoom indicators is selected
            {
                if (onecaptured) //and we have found the edges of a count.
                {
                    chart2.ChartAreas["Main graph"].AxisX.Minimum = lastrisingedge - 0.002; //2 ms before first pulse
                    chart2.ChartAreas["Main graph"].AxisX.Maximum = lastdeadtimeedge + 0.002; //2 ms after the dead time edge
                }
                else //haven't found a full count yet.
                {
                    // Without a complete captured count there are no edges to zoom to, so the full
                    // buffer from 0 to buffertime is shown.
                    chart2.ChartAreas["Main graph"].AxisX.Minimum = 0;
                    chart2.ChartAreas["Main graph"].AxisX.Maximum = buffertime;
                }
            }
            else //zoom indicators not on
            {
                chart2.ChartAreas["Main graph"].AxisX.Minimum = 0;
                chart2.ChartAreas["Main graph"].AxisX.Maximum = buffertime;
            }

            // Four vertical strip lines mark the last rising edge, minimum-width edge, falling
            // edge and dead-time edge, positioned in seconds on the same time axis as the samples.
            // chart2 must already have at least four X strip lines and one Y strip line.
            chart2.ChartAreas["Main graph"].AxisX.StripLines[0].IntervalOffset = lastrisingedge;
            chart2.ChartAreas["Main graph"].AxisX.StripLines[1].IntervalOffset = lastminwidthedge;
            chart2.ChartAreas["Main graph"].AxisX.StripLines[2].IntervalOffset = lastfallingedge;
            chart2.ChartAreas["Main graph"].AxisX.StripLines[3].IntervalOffset = lastdeadtimeedge;
            // A width of one microsecond draws each strip as a thin marker line at its edge time
            // rather than a shaded band.
            chart2.ChartAreas["Main graph"].AxisX.StripLines[0].StripWidth = 0.000001;
            chart2.ChartAreas["Main graph"].AxisX.StripLines[1].StripWidth = 0.000001;
            chart2.ChartAreas["Main graph"].AxisX.StripLines[2].StripWidth = 0.000001;
            chart2.ChartAreas["Main graph"].AxisX.StripLines[3].StripWidth = 0.000001;
            // The single horizontal strip line is placed at the level set in numericUpDown19 and
            // is updated on every redraw.
            chart2.ChartAreas["Main graph"].AxisY.StripLines[0].IntervalOffset = (double)numericUpDown19.Value;
        }
        #endregion
    }
}
