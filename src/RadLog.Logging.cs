/*
 * On each tick of the log timer, the main chart is snapshotted into a new folder under path, named
 * from the current UTC time. The tick exports the interval data and saves a distribution plot and
 * an empty notes file. It then appends the period's mean, max and min to a long-term trend chart
 * and a text log, and writes a trend report, a summary line and a station info file. Finally it
 * adds a tree node for the datapoint and starts background uploads. Each stage sits in its own
 * try/catch that reports through SendMessage and returns, so a failure skips every later stage.
 * The context menu handlers reload a saved graph into chart1 or delete the alerts file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using NAudio.Wave;



namespace RadLogProfessional
{
    public partial class RadLog : Form
    {
        /// <summary>
        /// Runs on the UI thread. It reads shared form state set elsewhere: path, the nine
        /// cpm_/usv_/mr_ mean, max and min values, selected_* and unit. It writes the shared lognow
        /// field, whose value is reused for every timestamp, file name and tree node in this tick.
        /// </summary>
        private void timerLog_Tick(object sender, EventArgs e)
        {
            //called for the log timer.
            //writes the current visible graph to auto
            //generates a daily report in log directory

            SendMessage("Creating new log datapoint");
           
            //get the date time from UTC
            lognow = DateTime.UtcNow;

            //generate datetime string
            string lognow_string = lognow.Year.ToString("0000") + lognow.Month.ToString("00") + lognow.Day.ToString("00") + " " + lognow.Hour.ToString("00") + lognow.Minute.ToString("00") + lognow.Second.ToString("00");

            // Builds "\RadLog " followed by a four-digit year, two-digit month and day, a space,
            // then two-digit hour, minute and second. The leading backslash lets it be appended
            // straight onto path. moveThisDataToMainGraphToolStripMenuItem_Click rebuilds the same
            // name from the tree node text, so both formats must change together.
            string filename = "\\RadLog " + lognow_string;

            SendMessage("Creating new log datapoint " + filename +" : ");

            //Create directory for this data point
            try {
                // Directory.CreateDirectory does not fail when the folder already exists. A second
                // tick in the same UTC second therefore reuses the folder and overwrites its
                // files.
                Directory.CreateDirectory(path + filename);
                SendMessage("Created new datapoint directory.");
            }
            catch(Exception ex)
            {

                SendMessage("Error creating log directory: " + ex.Message);
                // Without the datapoint folder none of the later files have a home, so the whole
                // tick is abandoned, including the long-term trend update and the uploads.
                return;
            }

            //Now save chart of observations and spark lines to this directory
            //save chart information
            try
            {
                //save chart1 configuration info to new file xml file in log directory
                chart1.Serializer.Save(path + filename + "\\graphdata.xml");
                SendMessage("Saved graph data.");

                //also save chart1 as image
                saveChartImageInRadLogFolder(chart1, "maingraph.png");
                // saveChartImageInRadLogFolder is given only a file name, not the dated folder.
                // Where the image lands is decided inside that method.
                SendMessage("Saved chart image.");
                
                //export the nominal points only, no statistics info etc. to this dated folder and single file
                //this is the same standard as the radmon probe sends normally to be uploaded via this remote software probe
                var dt = chart1.DataManipulator.ExportSeriesValues("CPM");
                // Only the "CPM" series is exported. The first two columns of its table are
                // renamed before the table is written out, so the file carries these names rather
                // than the exporter's defaults.
                dt.Tables[0].Columns[0].ColumnName = "Datetime";
                dt.Tables[0].Columns[1].ColumnName = "CPM";

                //delete existing datafile if it exists. If create fails we will have no data
                File.Delete(path + "\\intervaldata.txt");
                // intervaldata.txt lives in the root log path, not in the dated folder. Each tick
                // replaces it with the current chart's CPM points. File.Delete does nothing when
                // the file is missing, so the first tick does not fail here.
                WriteTextFileFromDataTable(dt.Tables[0], path + "\\intervaldata.txt");
                SendMessage("Exported interval log.");
            }
            catch(Exception ex)
            {
                SendMessage("Error saving graph data to file: " + ex.Message);
                return;
            }


            //Now save distribution plot too
            try
            {
                System.Windows.Forms.DataVisualization.Charting.Chart distribution;
                // CreateDistributionChart builds a separate chart from chart1's data. This
                // temporary chart is disposed once its XML and image are saved.
                distribution = CreateDistributionChart(chart1);
                distribution.Serializer.Save(path + filename + "\\distributionplotdata.xml");
                SendMessage("Saved distribution plot data.");
                
                //also save distribution plot as image
                saveChartImageInRadLogFolder(distribution, "distributiongraph.png");
                distribution.Dispose();
            }
            catch(Exception ex)
            {
                SendMessage("Error creating and saving distribution plot: " + ex.Message);
                return;
            }


            //Now create an empty user notes file if it doesn't already exist
            try
            {
                // The check keeps notes a user has already typed into this folder when a
                // same-second tick reuses it.
                if (!File.Exists(path + filename + "\\notes.txt"))
                {
                    //Create the file in the per datapoint folder
                    StreamWriter notefile = new StreamWriter(File.Create(path + filename + "\\notes.txt"));
                    // Closing straight away leaves a zero-length file for the user to edit later.
                    notefile.Close();
                }
            }
            catch(Exception ex)
            {
                SendMessage("Error creating notes file: " + ex.Message);
                return;
            }


            // Now create the long term trend data file


            System.Windows.Forms.DataVisualization.Charting.Chart longterm = new System.Windows.Forms.DataVisualization.Charting.Chart();
         
            //look for existing longtermtrend file
            try
            {
                // longtermtrenddata.xml is the single trend store for all ticks, holding one point
                // per tick in each of nine series. On the first tick it is created from
                // CreateTrendChart and saved empty, then falls through to the append below.
                // Otherwise it is loaded into a fresh Chart, so the saved XML must contain every
                // series name used below or the indexer throws.
                if (!File.Exists(path + "\\longtermtrenddata.xml"))
                {

                    //No longterm trend data file yet...
                    //Make a new one for our first point 
                    longterm = CreateTrendChart();
                    longterm.Serializer.Save(path + "\\longtermtrenddata.xml");
                    


                }
                else
                {
                    //Found longterm trend files. Load the config up
                    longterm.Serializer.Load(path + "\\longtermtrenddata.xml");
                    
                }
                
                //append this points mean, max and mins
                longterm.Series["CPM mean"].Points.AddXY(lognow.ToOADate(), cpm_mean);
                // All nine series receive a point with the same X in the same order. The point
                // index therefore refers to the same tick in every series. The previous-value
                // lookup below and CalculateChangeForPeriod find an index in "CPM mean" and read
                // the other series at that same index.
                longterm.Series["µSv/hr mean"].Points.AddXY(lognow.ToOADate(), usv_mean);
                longterm.Series["mR/hr mean"].Points.AddXY(lognow.ToOADate(), mr_mean);
                longterm.Series["CPM max"].Points.AddXY(lognow.ToOADate(), cpm_max);
                longterm.Series["µSv/hr max"].Points.AddXY(lognow.ToOADate(), usv_max);
                longterm.Series["mR/hr max"].Points.AddXY(lognow.ToOADate(), mr_max);
                longterm.Series["CPM min"].Points.AddXY(lognow.ToOADate(), cpm_min);
                longterm.Series["µSv/hr min"].Points.AddXY(lognow.ToOADate(), usv_min);
                longterm.Series["mR/hr min"].Points.AddXY(lognow.ToOADate(), mr_min);
                
                //Update the X axis min and max
                DateTime vmin = DateTime.FromOADate(longterm.Series["CPM mean"].Points[0].XValue);              
                // Because points are only ever appended, point 0 is the oldest tick and the last
                // point is the newest. The axis therefore spans the whole history. With a single
                // point the minimum equals the maximum.
                longterm.ChartAreas[0].AxisX.Minimum = vmin.ToOADate();

                DateTime vmax = DateTime.FromOADate(longterm.Series["CPM mean"].Points[longterm.Series["CPM mean"].Points.Count-1].XValue);
                longterm.ChartAreas[0].AxisX.Maximum = vmax.ToOADate();
                

                //Because its xml we want to delete the old file first. If we don't we will leave coordinates lines on the graph
                if (File.Exists(path + "\\longtermtrenddata.xml"))
                {
                    File.Delete(path + "\\longtermtrenddata.xml");                   
                }
                // Saved only after the new points are added. If anything above throws, the file on
                // disk keeps its previous contents. The delete just above still runs first,
                // though.
                longterm.Serializer.Save(path + "\\longtermtrenddata.xml");
                SendMessage("Updated long term trend graph");

                //Save this chart as an image also
                saveChartImageInRadLogFolder(longterm, "longtermgraph.png");
            }
            catch (Exception ex)
            {
                SendMessage("Error appending data to long term trend graph: " + ex.Message);
                // The trend chart is disposed on every early return from here on, because it is
                // not a form control and nothing else would release it.
                longterm.Dispose();
                return;
            }


            //Now create write trend database file
            try
            {
                //Create text file if it doesn't exist
                if (!File.Exists(path + "\\longtermtrenddata.txt"))
                {

                    //Create the file in the log folder
                    StreamWriter longtermtextfile = new StreamWriter(File.Create(path + "\\longtermtrenddata.txt"));

                    //Firstly add information about generation of the file and configuration information
                    longtermtextfile.WriteLine("Date, CPM mean, CPM max, CPM min, µSv/hr mean, µSv/hr max, µSv/hr min, mR/hr mean, mR/hr max, mR/hr min");
                    // The header is written only when the file is created, so existing history is
                    // kept. The line appended next follows the same column order: CPM with 2/1/1
                    // decimals, µSv/hr with 3 decimals, mR/hr with 4. Its period label subtracts
                    // numericUpDown5 hours and numericUpDown6 minutes from lognow. For example, 1
                    // hour 30 minutes gives a range starting 1:30 before lognow.
                    longtermtextfile.Close();

                }


                //append new CPM lines mean, max, min
                File.AppendAllLines(path + "\\longtermtrenddata.txt", new [] { lognow.Subtract(new TimeSpan((int)numericUpDown5.Value, (int)numericUpDown6.Value, 0)).ToString() + " to " + lognow.ToString() +", " + cpm_mean.ToString("0.00") + ", " + cpm_max.ToString("0.0") + ", " + cpm_min.ToString("0.0") + ", " + usv_mean.ToString("0.000") + ", " + usv_max.ToString("0.000") + ", " + usv_min.ToString("0.000") + ", " + mr_mean.ToString("0.0000") + ", " + mr_max.ToString("0.0000") + ", " + mr_min.ToString("0.0000") });

            }
            catch(Exception ex)
            {
                SendMessage("Error adding to long term trend logfile: " + ex.Message);
                longterm.Dispose();
                return;
            }

            try
            {
                
                //also calculate the change in trend level since last log for writing to trend report file
                double trend_cpm_mean_previous = 0;
                double trend_cpm_max_previous = 0;
                double trend_cpm_min_previous = 0;

                double trend_usv_mean_previous = 0;
                double trend_usv_max_previous = 0;
                double trend_usv_min_previous = 0;

                double trend_mr_mean_previous = 0;
                double trend_mr_max_previous = 0;
                double trend_mr_min_previous = 0;

                //grab the last trend value from the long term chart
                
                if (longterm.Series["CPM mean"].Points.Count >= 2)
                {

                    // Count - 2 is the point from the previous tick, because this tick's point was
                    // just appended as the last one. With fewer than two points the previous
                    // values stay 0, so each diff equals the current value. Those diffs are only
                    // printed under the same Count >= 2 check.
                    trend_cpm_mean_previous = longterm.Series["CPM mean"].Points[longterm.Series["CPM mean"].Points.Count - 2].YValues[0];
                    trend_cpm_max_previous = longterm.Series["CPM max"].Points[longterm.Series["CPM max"].Points.Count - 2].YValues[0];
                    trend_cpm_min_previous = longterm.Series["CPM min"].Points[longterm.Series["CPM min"].Points.Count - 2].YValues[0];

                    trend_usv_mean_previous = longterm.Series["µSv/hr mean"].Points[longterm.Series["µSv/hr mean"].Points.Count - 2].YValues[0];
                    trend_usv_max_previous = longterm.Series["µSv/hr max"].Points[longterm.Series["µSv/hr max"].Points.Count - 2].YValues[0];
                    trend_usv_min_previous = longterm.Series["µSv/hr min"].Points[longterm.Series["µSv/hr min"].Points.Count - 2].YValues[0];

                    trend_mr_mean_previous = longterm.Series["mR/hr mean"].Points[longterm.Series["mR/hr mean"].Points.Count - 2].YValues[0];
                    trend_mr_max_previous = longterm.Series["mR/hr max"].Points[longterm.Series["mR/hr max"].Points.Count - 2].YValues[0];
                    trend_mr_min_previous = longterm.Series["mR/hr min"].Points[longterm.Series["mR/hr min"].Points.Count - 2].YValues[0];

                }
                
                //Calculate the trend difference
                double cpm_mean_diff = cpm_mean - trend_cpm_mean_previous;
                double cpm_max_diff = cpm_max - trend_cpm_max_previous;
                double cpm_min_diff = cpm_min - trend_cpm_min_previous;

                double usv_mean_diff  = usv_mean - trend_usv_mean_previous;
                double usv_max_diff = usv_max - trend_usv_max_previous;
                double usv_min_diff = usv_min - trend_usv_min_previous;

                double mr_mean_diff = mr_mean - trend_mr_mean_previous;
                double mr_max_diff = mr_max - trend_mr_max_previous;
                double mr_min_diff = mr_min - trend_mr_min_previous;

                // This is double division. A previous mean of 0 gives Infinity (or NaN when the
                // diff is also 0) instead of throwing. For example, a previous mean of 20 and a
                // current mean of 22 give 2 / 20 * 100 = 10.
                double percentageChange = cpm_mean_diff/trend_cpm_mean_previous*100;

                string cpm_mean_UpDown = "    ";
                string cpm_max_UpDown = "    ";
                string cpm_min_UpDown = "    ";

                // Exactly one of the three tests matches a non-NaN diff. Every label is four
                // characters wide, like the blank default, so the report columns stay aligned.
                if (Math.Sign(cpm_mean_diff) == 1) { cpm_mean_UpDown = " Up "; }
                if (Math.Sign(cpm_mean_diff) == 0) { cpm_mean_UpDown = "NoCh"; }
                if (Math.Sign(cpm_mean_diff) == -1) { cpm_mean_UpDown = "Down"; }

                if (Math.Sign(cpm_max_diff) == 1) { cpm_max_UpDown = " Up "; }
                if (Math.Sign(cpm_max_diff) == 0) { cpm_max_UpDown = "NoCh"; }
                if (Math.Sign(cpm_max_diff) == -1) { cpm_max_UpDown = "Down"; }

                if (Math.Sign(cpm_min_diff) == 1) { cpm_min_UpDown = " Up "; }
                if (Math.Sign(cpm_min_diff) == 0) { cpm_min_UpDown = "NoCh"; }
                if (Math.Sign(cpm_min_diff) == -1) { cpm_min_UpDown = "Down"; }

                //Now get daily, weekly, monthly and yearly trends
                //Calculate
                double cpmavgdaily, usvdaily, mrdaily, cpmavgweekly, usvweekly, mrweekly, cpmavgmonthly, usvmonthly, mrmonthly, cpmavgyearly, usvavgyearly, mravgyearly;
                double percent_change_daily, percent_change_weekly, percent_change_monthly, percent_change_yearly;

                string updowndaily, updownweekly, updownmonthly, updownyearly;
        


                bool error_daily;
                bool error_weekly;
                bool error_monthly;
                bool error_yearly;


  

                // Each call returns true when the history does not yet span two full windows of
                // the given length. The month uses 30.42 days, about a twelfth of 365.
                error_daily = CalculateChangeForPeriod(longterm, TimeSpan.FromHours(24), out cpmavgdaily, out usvdaily, out mrdaily, out updowndaily, out percent_change_daily);
                error_weekly =  CalculateChangeForPeriod(longterm, TimeSpan.FromDays(7), out cpmavgweekly, out usvweekly, out mrweekly, out updownweekly, out percent_change_weekly);
                error_monthly = CalculateChangeForPeriod(longterm, TimeSpan.FromDays(30.42), out cpmavgmonthly, out usvmonthly, out mrmonthly,  out updownmonthly, out percent_change_monthly);
                error_yearly = CalculateChangeForPeriod(longterm, TimeSpan.FromDays(365), out cpmavgyearly, out usvavgyearly, out mravgyearly,  out updownyearly, out percent_change_yearly);
                

                // The report goes into the dated folder. This StreamWriter constructor replaces
                // any existing trendreport.txt.
                StreamWriter trendreportfile = new StreamWriter(path + filename + "\\trendreport.txt");
                // Uses the same period range as the line appended to longtermtrenddata.txt.
                trendreportfile.WriteLine("Trend report " + lognow.Subtract(new TimeSpan((int)numericUpDown5.Value, (int)numericUpDown6.Value, 0)).ToString() + " to " + lognow.ToString());
                trendreportfile.WriteLine();
                trendreportfile.WriteLine("Average        : " + cpm_mean.ToString("0.#") + " CPM, " + usv_mean.ToString("0.##") + "uSv/hr, " + mr_mean.ToString("0.###") + "mR/hr");
                trendreportfile.WriteLine("Maximum        : " + cpm_max.ToString("0.#") + " CPM, " + usv_max.ToString("0.##") + "uSv/hr, " + mr_max.ToString("0.###") + "mR/hr");
                trendreportfile.WriteLine("Minimum        : " + cpm_min.ToString("0.#") + " CPM, " + usv_min.ToString("0.##") + "uSv/hr, " + mr_min.ToString("0.###") + "mR/hr");
                trendreportfile.WriteLine();
                trendreportfile.WriteLine("Change since last period");

                // Only the previous-tick comparison depends on the point count. The daily to
                // yearly sections below are gated by their own error flags instead.
                if (longterm.Series["CPM mean"].Points.Count >= 2) //at least 2 long term points to compute trend
                {
                    trendreportfile.WriteLine("Average        : " + cpm_mean_UpDown + " " + percentageChange.ToString("0.##") + "%, " + cpm_mean_diff.ToString("0.#") + " CPM, " + usv_mean_diff.ToString("0.##") + "uSv/hr, " + mr_mean_diff.ToString("0.###") + "mR/hr");
                    trendreportfile.WriteLine("Maximum        : " + cpm_max_UpDown + " " + cpm_max_diff.ToString("0.#") + " CPM, " + usv_max_diff.ToString("0.##") + "uSv/hr, " + mr_max_diff.ToString("0.###") + "mR/hr");
                    trendreportfile.WriteLine("Minimum        : " + cpm_min_UpDown + " " + cpm_min_diff.ToString("0.#") + " CPM, " + usv_min_diff.ToString("0.##") + "uSv/hr, " + mr_min_diff.ToString("0.###") + "mR/hr");
                    trendreportfile.WriteLine();
                }
                else
                {
                    trendreportfile.WriteLine("Not enough data available.");
                    trendreportfile.WriteLine();
                }

                // The daily figures compare the mean of the last 24 hours with the 24 hours before
                // that, not with several earlier days.
                trendreportfile.WriteLine("Change of last day to previous days average");
                if (error_daily == false)
                {
                    trendreportfile.WriteLine("Average        : " + updowndaily + " " + percent_change_daily.ToString("0.##")   + "%, " + cpmavgdaily.ToString("0.#")   + " CPM, " + usvdaily.ToString("0.##")   + "uSv/hr, " + mrdaily.ToString("0.###")  + "mR/hr");
                    trendreportfile.WriteLine();
                }
                else
                {
                    trendreportfile.WriteLine("Not enough data available.");
                    trendreportfile.WriteLine();
                }

                trendreportfile.WriteLine("Change of last week to previous weeks average");
                if (error_weekly == false)
                {
                    trendreportfile.WriteLine("Average        : " + updownweekly + " " + percent_change_weekly.ToString("0.##") + "%, " + cpmavgweekly.ToString("0.#") + " CPM, " + usvweekly.ToString("0.##") + "uSv/hr, " + mrweekly.ToString("0.###") + "mR/hr");
                    trendreportfile.WriteLine();
                }
                else
                {
                    trendreportfile.WriteLine("Not enough data available.");
                    trendreportfile.WriteLine();
                }

                trendreportfile.WriteLine("Change of last month to previous months average");
                if (error_monthly == false)
                {
                    trendreportfile.WriteLine("Average        : " + updownmonthly + " " + percent_change_monthly.ToString("0.##") + "%, " + cpmavgmonthly.ToString("0.#") + " CPM, " + usvmonthly.ToString("0.##") + "uSv/hr, " + mrmonthly.ToString("0.###") + "mR/hr");
                    trendreportfile.WriteLine();
                }
                else
                {
                    trendreportfile.WriteLine("Not enough data available.");
                    trendreportfile.WriteLine();
                }

                trendreportfile.WriteLine("Change of last year to previous years average");
                if (error_yearly == false)
                {
                    trendreportfile.WriteLine("Average        : " + updownyearly + " " + percent_change_yearly.ToString("0.##") + "%, " + cpmavgyearly.ToString("0.#") + " CPM, " + usvavgyearly.ToString("0.##") + "uSv/hr, " + mravgyearly.ToString("0.###") + "mR/hr");
                    trendreportfile.WriteLine();
                }
                else
                {
                    trendreportfile.WriteLine("Not enough data available.");
                    trendreportfile.WriteLine();
                }


                // The report is only flushed to disk here. An exception above leaves it
                // incomplete.
                trendreportfile.Close();

                SendMessage("Saved trend report");

                try
                {
                    //create a trendsummary file if it does not exist
                    if (!File.Exists(path + "\\trendreportsummary.txt"))
                    {

                        //No trend summary file yet...
                        //Create first one
                        StreamWriter trendsummaryfile = new StreamWriter(File.Create(path + "\\trendreportsummary.txt"));
                        // The header is written once when the summary file is created. Each later
                        // tick adds one tab-separated line below it.
                        trendsummaryfile.WriteLine("Date       Time\t\tPeriod\tDaily\t\tWeekly\tMonthly");
                        trendsummaryfile.Close();

                    }

                    string line_to_add = "";

                    // Sections without enough data are left out rather than padded, so early lines
                    // have fewer fields than the header. With fewer than two trend points the line
                    // does not even start with the date. The yearly figure never appears in this
                    // summary.
                    if (longterm.Series["CPM mean"].Points.Count >= 2) //at least 2 long term points to compute trend
                    {
                        line_to_add = lognow.ToShortDateString() + " " + lognow.ToLongTimeString() + "\t" + cpm_mean_UpDown + " " + percentageChange.ToString("0.##") + "%\t";
                        }

                    if (error_daily == false)
                        {
                        line_to_add = line_to_add + updowndaily + " " + percent_change_daily.ToString("0.##") + "%\t" ;
                        }

                    if (error_weekly == false)
                    {
                        line_to_add = line_to_add + updownweekly + " " + percent_change_weekly.ToString("0.##") + "%\t";
                    }

                    if (error_monthly == false)
                    {
                        line_to_add = line_to_add + updownmonthly + " " + percent_change_monthly.ToString("0.##") + "%";
                    }

                    File.AppendAllLines(path + "\\trendreportsummary.txt", new[] { line_to_add });
                }
                catch (Exception ex)
                {
                    // A failed summary write also abandons the station info file, the tree node
                    // and both uploads.
                    SendMessage("Error adding to long term trend summary log file: " + ex.Message);
                    longterm.Dispose();
                    return;
                }


                //Delete the station info file and lets write a new one with all the station configuration information and latest trend report
                if (File.Exists(path + "\\stationinfo.txt"))
                {
                    File.Delete(path + "\\stationinfo.txt");
                }


                // version is a form field and is not set in this method.
                string softwarename = "RadLog Professional V" + version;

                List<string> lines = new List<string>();
                // The station details come straight from the form's text boxes and numeric
                // controls at the moment of the tick.
                lines.Add("Information for station " + textBox2.Text);
                lines.Add("");
                lines.Add("Location                  : " + textBox7.Text);
                lines.Add("Description               : " + textBox6.Text);
                lines.Add("Warning level             : " + numericUpDown1.Value.ToString());
                lines.Add("Alert level               : " + numericUpDown2.Value.ToString());
                lines.Add("Conversion factor µSv/hr  : " + numericUpDown15.Value.ToString());
                lines.Add("Conversion factor mR/hr   : " + numericUpDown16.Value.ToString());
                // The upload period shown here is the same numericUpDown5/numericUpDown6 pair used
                // for the report's time range.
                lines.Add("Upload period             : " + numericUpDown5.Value.ToString() + " hours " + numericUpDown6.Value.ToString() + " minutes");
                lines.Add("Software                  : " + softwarename);
                lines.Add("");
                lines.Add("For the last upload period");
                // These use the selected_* values and unit, not the cpm/usv/mr trio used elsewhere
                // in this tick.
                lines.Add("Average reading           : " + selected_mean.ToString("0.###") + " " + unit);
                lines.Add("Maximum reading           : " + selected_max.ToString("0.###") + " " + unit);
                lines.Add("Minimum reading           : " + selected_min.ToString("0.###") + " " + unit);

                lines.Add("");
                lines.Add("Change since last period");
                // The trend sections repeat the text of trendreport.txt line for line, using the
                // same values and gating.
                if (longterm.Series["CPM mean"].Points.Count >= 2) //at least 2 long term points to compute trend
                {
                    lines.Add("Average        : " + cpm_mean_UpDown + " " + percentageChange.ToString("0.##") + "%, " + cpm_mean_diff.ToString("0.#") + " CPM, " + usv_mean_diff.ToString("0.##") + "uSv/hr, " + mr_mean_diff.ToString("0.###") + "mR/hr");
                    lines.Add("Maximum        : " + cpm_max_UpDown + " " + cpm_max_diff.ToString("0.#") + " CPM, " + usv_max_diff.ToString("0.##") + "uSv/hr, " + mr_max_diff.ToString("0.###") + "mR/hr");
                    lines.Add("Minimum        : " + cpm_min_UpDown + " " + cpm_min_diff.ToString("0.#") + " CPM, " + usv_min_diff.ToString("0.##") + "uSv/hr, " + mr_min_diff.ToString("0.###") + "mR/hr");
                    lines.Add("");
                }
                else
                {
                    lines.Add("Not enough data available.");
                    lines.Add("");
                }

                lines.Add("Change of last day to previous days average");
                if (error_daily == false)
                {
                    lines.Add("Average        : " + updowndaily + " " + percent_change_daily.ToString("0.##") + "%, " + cpmavgdaily.ToString("0.#") + " CPM, " + usvdaily.ToString("0.##") + "uSv/hr, " + mrdaily.ToString("0.###") + "mR/hr");
                    lines.Add("");
                }
                else
                {
                    lines.Add("Not enough data available.");
                    lines.Add("");
                }

                lines.Add("Change of last week to previous weeks average");
                if (error_weekly == false)
                {
                    lines.Add("Average        : " + updownweekly + " " + percent_change_weekly.ToString("0.##") + "%, " + cpmavgweekly.ToString("0.#") + " CPM, " + usvweekly.ToString("0.##") + "uSv/hr, " + mrweekly.ToString("0.###") + "mR/hr");
                    lines.Add("");
                }
                else
                {
                    lines.Add("Not enough data available.");
                    lines.Add("");
                }
                lines.Add("Change of last month to previous months average");
                if (error_monthly == false)
                {
                    lines.Add("Average        : " + updownmonthly + " " + percent_change_monthly.ToString("0.##") + "%, " + cpmavgmonthly.ToString("0.#") + " CPM, " + usvmonthly.ToString("0.##") + "uSv/hr, " + mrmonthly.ToString("0.###") + "mR/hr");
                    lines.Add("");
                }
                else
                {
                    lines.Add("Not enough data available.");
                    lines.Add("");
                }
                lines.Add("Change of last year to previous years average");
                if (error_yearly == false)
                {
                    lines.Add("Average        : " + updownyearly + " " + percent_change_yearly.ToString("0.##") + "%, " + cpmavgyearly.ToString("0.#") + " CPM, " + usvavgyearly.ToString("0.##") + "uSv/hr, " + mravgyearly.ToString("0.###") + "mR/hr");
                    lines.Add("");
                }
                else
                {
                    lines.Add("Not enough data available.");
                    lines.Add("");
                }

                // File.WriteAllLines writes the whole list in one call, so stationinfo.txt is
                // never left half-written by this step.
                File.WriteAllLines(path + "\\stationinfo.txt", lines.ToArray());
                lines.Clear();
            }
            catch (Exception ex)
            {

                SendMessage("Error calculating/creating trend report: " + ex.Message);
                longterm.Dispose();
                return;
            }

            //Get rid of the long term chart
            longterm.Dispose();

            //Close and open the COM port to prevent comms failure during long texmate packet uploads
            //with the HC05 modules
            if (portopen)
            {
                // The reconnect runs only when a port is open and checkBox8 is ticked. From the
                // messages, button2_Click closes the connection and button1_Click opens it again.
                if (checkBox8.Checked)
                {
                    SendMessage("Using bluetooth HC05 module. Closing and opening connection to prevent comms hangups.");
                    button2_Click(null, null);

                    SendMessage("Sleeping for 10 seconds to allow bluetooth status to settle...");
                    // Waits 100 × 100 ms = 10 s. Application.DoEvents between sleeps keeps the
                    // form painting and handling input, because this handler runs on the UI
                    // thread.
                    for (int i = 0; i < 100; i++)
                    {
                        System.Threading.Thread.Sleep(100);
                        Application.DoEvents();
                    }
                    
                    button1_Click(null, null);
                }
            }

            //Add this new log item to the view
            TreeNode tn_logitem = new TreeNode(lognow.ToString());
            // The datapoint and its four views get the menus that UpdateLogView gives them.
            tn_logitem.ContextMenuStrip = contextMenuStrip2;

            // The node texts "Radiation data", "Trend report", "Distribution plot" and "Notes" are
            // what the context menu handlers see as SelectedNode.Text.
            TreeNode tn_logitem_rad = new TreeNode("Radiation data");
            TreeNode tn_logitem_report = new TreeNode("Trend report");
            TreeNode tn_logitem_distribution = new TreeNode("Distribution plot");
            TreeNode tn_logitem_notes = new TreeNode("Notes");
            tn_logitem_rad.ContextMenuStrip = contextMenuStrip2;
            tn_logitem_report.ContextMenuStrip = contextMenuStrip8;
            tn_logitem_distribution.ContextMenuStrip = contextMenuStrip7;
            tn_logitem_notes.ContextMenuStrip = contextMenuStrip17;

            tn_logitem.Nodes.Add(tn_logitem_rad);
            tn_logitem.Nodes.Add(tn_logitem_report);
            tn_logitem.Nodes.Add(tn_logitem_distribution);
            tn_logitem.Nodes.Add(tn_logitem_notes);

            // Inserting directly after tn_messagelog places the newest datapoint first among the
            // log items. If tn_messagelog is not in the root nodes, IndexOf returns -1 and the
            // node goes in at position 0.
            treeView1.Nodes.Insert(treeView1.Nodes.IndexOf(tn_messagelog) + 1, tn_logitem);
            
            SendMessage("New log datapoint complete.");

            //Upload new files to server
            if (backgroundworker6.IsBusy != true)
            {
                // Start the asynchronous operation.
                backgroundworker6.DoWork -= new DoWorkEventHandler(userlogftpUpload_Background);
                // Removing the handler before adding it keeps exactly one subscription, even
                // though this code runs on every tick. If the worker is still busy from an earlier
                // tick, this tick starts no upload of its own.
                backgroundworker6.DoWork += new DoWorkEventHandler(userlogftpUpload_Background);
                backgroundworker6.RunWorkerAsync(path);
            }


            //Upload new files to server
            if (checkBox11.Checked)
            {
                if (backgroundworker3.IsBusy != true)
                {
                    // Start the asynchronous operation.
                    backgroundworker3.DoWork -= new DoWorkEventHandler(logftpUpload_Background);
                    backgroundworker3.DoWork += new DoWorkEventHandler(logftpUpload_Background);
                    // This upload runs only when checkBox11 is ticked. It receives just the dated
                    // folder, while backgroundworker6 receives the whole log path.
                    backgroundworker3.RunWorkerAsync(path + filename); ;
                }
            }
        }


        
        private void CreateStationInfoFile()
        {




        }

        
        #region calculations
        /// <summary>
        /// Compares two back-to-back windows of length period, ending at the newest trend point.
        /// Walking backwards, the first loop averages the "mean" series until it reaches the first
        /// point at least period older than the newest one, including that point. The second loop
        /// starts again at that boundary point, so it is counted in both windows, and averages back
        /// to a point at least period older than the boundary. The tick calls this only after
        /// appending, so "CPM mean" is never empty here.
        /// </summary>
        private bool CalculateChangeForPeriod(System.Windows.Forms.DataVisualization.Charting.Chart longterm, TimeSpan period, out double cpm_change, out double usv_change, out double mr_change, out string updown, out double percent_change)
        {
            //go through the longterm trend data to compute the average of the given period of interest
            //return:
            // 0 is direction of up, down or nochange based on cpm (mean?) change
            // 1 is out parameter with total change in cpm mean over this period
            // 2 is out parameter with total change in usv mean over this period
            // 3 is out parameter with total change in mr mean over this period
            // 4 is error of true if not enough data to calculate trend
            // 5 is out parameter of % change in mean

            double cpm_mean_total = 0;
            // The same totals and counter serve both windows and are reset to zero once the first
            // window's average is taken.
            double usv_mean_total = 0;
            double mr_mean_total = 0;
            int total_counter = 0;



            double cpm_mean_previous = 0;
            double usv_mean_previous = 0;
            double mr_mean_previous = 0;

            double cpm_mean_earlier = 0;
            double usv_mean_earlier = 0;
            double mr_mean_earlier = 0;

           

            bool firstsamplenoterror = false;


            // Points are only ever appended in time order, so the last point is the newest and
            // indices decrease with age.
            DateTime latestsample = DateTime.FromOADate(longterm.Series["CPM mean"].Points[longterm.Series["CPM mean"].Points.Count - 1].XValue);
            DateTime latest_lesserperiod;

            //compute first average
            int starting_index = longterm.Series["CPM mean"].Points.Count - 1;
            for (int i = starting_index; i >= 0; i--)
            {
                cpm_mean_total = cpm_mean_total + longterm.Series["CPM mean"].Points[i].YValues[0];
                usv_mean_total = usv_mean_total + longterm.Series["µSv/hr mean"].Points[i].YValues[0];
                mr_mean_total = mr_mean_total + longterm.Series["mR/hr mean"].Points[i].YValues[0];

                total_counter = total_counter + 1;

                // period.CompareTo(x) <= 0 means the age x of point i relative to the newest point
                // is at least period. For example, with hourly points from 0 h to 48 h and a 24 h
                // period, the loop stops at the 24 h point after summing 25 points (48 h down to
                // 24 h).
                if ((period.CompareTo(latestsample.Subtract(DateTime.FromOADate(longterm.Series["CPM mean"].Points[i].XValue))) <= 0) && (firstsamplenoterror == false))
                {
                    //this point is less recent than period
                    //use it as part of our average
                    cpm_mean_previous = cpm_mean_total / total_counter;
                    usv_mean_previous = usv_mean_total / total_counter;
                    mr_mean_previous = mr_mean_total / total_counter;
                    firstsamplenoterror = true;

                    cpm_mean_total = 0;
                    usv_mean_total = 0;
                    mr_mean_total = 0;
                    total_counter = 0;

                    //save the last point
                    starting_index = i;
                    // starting_index now holds the boundary, so the second window begins there.
                    break;


                }
            }


            // The loop ran out of points before any was a full period older than the newest one. A
            // single point never qualifies for a positive period, because its own age is zero.
            if (firstsamplenoterror == false)
            {
                //not enough points to compute average
                cpm_change = 0;
                usv_change = 0;
                mr_change = 0;
                updown = "    ";
                percent_change = 0;
                return true;
            }

            //compute second average
            bool secondsamplenoterror = false;
            if (firstsamplenoterror != false)
            {
                // The boundary point becomes the reference time for the second window. Continuing
                // the example, the walk goes from 24 h back to 0 h and also averages 25 points.
                latest_lesserperiod = DateTime.FromOADate(longterm.Series["CPM mean"].Points[starting_index].XValue);
                for (int i = starting_index; i >= 0; i--)
                {
                    cpm_mean_total = cpm_mean_total + longterm.Series["CPM mean"].Points[i].YValues[0];
                    usv_mean_total = usv_mean_total + longterm.Series["µSv/hr mean"].Points[i].YValues[0];
                    mr_mean_total = mr_mean_total + longterm.Series["mR/hr mean"].Points[i].YValues[0];

                    total_counter = total_counter + 1;

                    if ((period.CompareTo(latest_lesserperiod.Subtract(DateTime.FromOADate(longterm.Series["CPM mean"].Points[i].XValue))) <= 0) && (secondsamplenoterror == false))
                    {

                        //this point is less recent than period
                        //use it as part of our average
                        cpm_mean_earlier = cpm_mean_total / total_counter;
                        usv_mean_earlier = usv_mean_total / total_counter;
                        mr_mean_earlier = mr_mean_total / total_counter;
                        secondsamplenoterror = true;

                        cpm_mean_total = 0;
                        usv_mean_total = 0;
                        mr_mean_total = 0;
                        total_counter = 0;
                        starting_index = i;
                        break;

                    }

                }
            }



            // Not enough history before the boundary. All outputs are zeroed and the label is left
            // blank, as in the first failure case.
            if (secondsamplenoterror == false)
            {
                //not enough points to compute average
                cpm_change = 0;
                usv_change = 0;
                mr_change = 0;
                updown = "    ";
                percent_change = 0;
                return true;
            }

            //Calculate the trend difference
            double cpm_mean_diff = cpm_mean_previous - cpm_mean_earlier;
            double usv_mean_diff = usv_mean_previous - usv_mean_earlier;
            double mr_mean_diff = mr_mean_previous - mr_mean_earlier;

            // The percentage is relative to the earlier window. For example, an earlier average of
            // 20 CPM and a later one of 22 give a diff of 2, 10% and " Up ". An earlier average of
            // 0 gives Infinity or NaN rather than an exception.
            double percentageChange = cpm_mean_diff / cpm_mean_earlier * 100;

            string cpm_mean_UpDown = "    ";

            if (Math.Sign(cpm_mean_diff) == 1) { cpm_mean_UpDown = " Up "; }
            if (Math.Sign(cpm_mean_diff) == 0) { cpm_mean_UpDown = "NoCh"; }
            if (Math.Sign(cpm_mean_diff) == -1) { cpm_mean_UpDown = "Down"; }
          

            cpm_change = cpm_mean_diff;
            usv_change = usv_mean_diff;
            mr_change = mr_mean_diff;
            percent_change = percentageChange;
            updown = cpm_mean_UpDown;

            // false means success, the reverse of the usual convention. Callers print the figures
            // only when the result is false.
            return false;

        }

        #endregion


        #region contextmenus

        /// <summary>
        /// "Current graph" maps to a fixed subfolder. Any other selected node's text is parsed back
        /// to a DateTime and formatted exactly as timerLog_Tick built the folder name. The round
        /// trip relies on DateTime.Parse reading the same culture format that lognow.ToString()
        /// wrote. A parse or load failure is caught and reported, and chart1 stays as it was.
        /// </summary>
        private void moveThisDataToMainGraphToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (treeView1.SelectedNode.Text == "Current graph")
                {
                    chart1.Serializer.Load(path + "\\Current graph\\graphdata.xml");
                    SendMessage("Moved current chart data to main chart");
                }
                else
                {
                    //log point time
                    DateTime logtime = DateTime.Parse(treeView1.SelectedNode.Text);
                    string filename = logtime.Year.ToString("0000") + logtime.Month.ToString("00") + logtime.Day.ToString("00") + " " + logtime.Hour.ToString("00") + logtime.Minute.ToString("00") + logtime.Second.ToString("00");
                    chart1.Serializer.Load(path + "\\RadLog " + filename + "\\graphdata.xml");
                    SendMessage("Moved log datapoint " + filename + " to main chart");
                }
            }
            catch(Exception ex)
            {
                SendMessage("Error restoring graph data: " + ex.Message);
            }


        }

        
        

        /// <summary>
        /// Nothing is touched unless the user answers OK in the confirmation dialog.
        /// </summary>
        private void clearLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //get confirmation
            if (MessageBox.Show("Are you sure you want to delete the alert data?", "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                // The displayed contents of the right panel are cleared before the file delete is
                // attempted, so they disappear even when the delete fails.
                splitContainer1.Panel2.Controls.Clear();

                //try and delete the alert and warning file
                try
                {
                    // This only deletes the file. If it is missing, File.Delete returns quietly
                    // and the success message is still sent.
                    File.Delete(path + "\\alertsandwarnings.txt");
                    SendMessage("Deleted alerts and warning log file");
                }
                catch (Exception ex)
                {

                    SendMessage("Error deleting alert and warning log file: " + ex.Message);
                }

            }
        }

        


        #endregion


    }
}
