// Stands in for the .NET Framework's System.Windows.Forms.DataVisualization.Charting, which Mono
// only has as NotImplementedException. The Chart control: it draws its titles, legend, first chart
// area (axes, grid, strip lines) and its enabled Line and Column series.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Chart : Control, ISupportInitialize
    {
        static readonly Color[] Palette =
        {
            Color.FromArgb(65, 140, 240), Color.FromArgb(252, 180, 65), Color.FromArgb(224, 64, 10),
            Color.FromArgb(5, 100, 146), Color.FromArgb(191, 191, 191), Color.FromArgb(26, 59, 105),
        };

        // The elements hold plain data and do not report changes, so the chart repaints itself
        // once a second while it has a window.
        readonly Timer repaint = new Timer { Interval = 1000 };

        public Chart()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
            DataManipulator = new DataManipulator(this);
            Serializer = new ChartSerializer(this);
            repaint.Tick += (s, e) => { if (Visible) Invalidate(); };
        }

        public ChartNamedElementCollection<ChartArea> ChartAreas { get; } = new ChartNamedElementCollection<ChartArea>();
        public ChartNamedElementCollection<Series> Series { get; } = new ChartNamedElementCollection<Series>();
        public ChartNamedElementCollection<Title> Titles { get; } = new ChartNamedElementCollection<Title>();
        public ChartNamedElementCollection<Legend> Legends { get; } = new ChartNamedElementCollection<Legend>();
        public DataManipulator DataManipulator { get; }
        public ChartSerializer Serializer { get; }
        /// <summary>
        /// This class stores the value but never reads it; in .NET's Chart it makes non-critical
        /// exceptions be suppressed.
        /// </summary>
        public bool SuppressExceptions { get; set; }

        public void BeginInit() { }
        public void EndInit() { Invalidate(); }

        // Axis ranges are worked out afresh at every drawing, so there is nothing to reset.
        public void ResetAutoValues() { Invalidate(); }

        protected override Size DefaultSize => new Size(300, 300);

        public void SaveImage(Stream imageStream, ImageFormat format)
        {
            using (Bitmap bitmap = new Bitmap(Math.Max(1, Width), Math.Max(1, Height)))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                    Draw(g, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
                bitmap.Save(imageStream, format);
            }
        }

        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); repaint.Start(); }
        protected override void OnHandleDestroyed(EventArgs e) { repaint.Stop(); base.OnHandleDestroyed(e); }
        protected override void Dispose(bool disposing) { if (disposing) repaint.Dispose(); base.Dispose(disposing); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Draw(e.Graphics, ClientRectangle);
        }

        Color SeriesColor(Series s) => s.Color.IsEmpty ? Palette[Series.IndexOf(s) % Palette.Length] : s.Color;

        void Draw(Graphics g, Rectangle bounds)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (Brush b = new SolidBrush(BackColor)) g.FillRectangle(b, bounds);
            RectangleF area = new RectangleF(bounds.X + 6, bounds.Y + 6, bounds.Width - 12, bounds.Height - 12);

            // Every visible title is drawn centred at the top, one under another; .NET's Chart
            // places each title by its Docking and Alignment.
            foreach (Title t in Titles.Where(t => t.Visible && t.Text != ""))
            {
                SizeF size = g.MeasureString(t.Text, t.Font);
                using (Brush b = new SolidBrush(t.ForeColor))
                    g.DrawString(t.Text, t.Font, b, area.X + (area.Width - size.Width) / 2, area.Y);
                area.Y += size.Height + 2;
                area.Height -= size.Height + 2;
            }

            List<Series> shown = Series.Where(s => s.Enabled).ToList();
            if (Legends.Count > 0 && shown.Count > 0)
            {
                // Only the first legend is drawn, at the top right, listing every enabled series;
                // .NET's Chart draws each legend where its Docking puts it.
                Legend legend = Legends[0];
                float line = legend.Font.GetHeight(g) + 2;
                float width = shown.Max(s => g.MeasureString(s.Name, legend.Font).Width) + 30;
                RectangleF box = new RectangleF(area.Right - width, area.Y, width, shown.Count * line + 6);
                if (!legend.BackColor.IsEmpty)
                    using (Brush b = new SolidBrush(legend.BackColor)) g.FillRectangle(b, box);
                using (Brush text = new SolidBrush(legend.ForeColor))
                    for (int i = 0; i < shown.Count; i++)
                    {
                        float y = box.Y + 3 + i * line;
                        using (Brush b = new SolidBrush(SeriesColor(shown[i])))
                            g.FillRectangle(b, box.X + 4, y + line / 2 - 4, 16, 7);
                        g.DrawString(shown[i].Name, legend.Font, text, box.X + 24, y);
                    }
                area.Width -= width + 6;
            }

            // Only the first chart area is drawn, over the whole space left; .NET's Chart draws
            // every chart area.
            if (ChartAreas.Count > 0) DrawArea(g, ChartAreas[0], area, shown);
        }

        // Axis scale: its range, label step and how values turn into label text.
        class AxisScale
        {
            public double Min, Max, Step;
            public bool Dates;
            public string Format;

            public IEnumerable<double> Ticks()
            {
                double first = Math.Ceiling(Min / Step - 1e-9) * Step;
                for (int i = 0; first + i * Step <= Max + Step * 1e-9; i++) yield return first + i * Step;
            }

            public string Label(double v)
            {
                if (Dates) return DateTime.FromOADate(v).ToString(Format != "" ? Format : Step < 1 ? "HH:mm" : "d");
                return Math.Round(v, 10).ToString(Format);
            }
        }

        static double NiceStep(double range, int count)
        {
            double raw = range / count, mag = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            foreach (double m in new[] { 1.0, 2, 5 })
                if (m * mag >= raw) return m * mag;
            return 10 * mag;
        }

        static double DateStep(double range, int count, Axis axis)
        {
            double[] steps = { 1 / 1440.0, 2 / 1440.0, 5 / 1440.0, 10 / 1440.0, 15 / 1440.0, 30 / 1440.0,
                1 / 24.0, 2 / 24.0, 3 / 24.0, 6 / 24.0, 12 / 24.0, 1, 2, 7, 14, 30, 91, 365 };
            double min = axis.IntervalType == DateTimeIntervalType.Hours ? 1 / 24.0 : 0;
            foreach (double s in steps)
                if (s >= min && s >= range / count) return s;
            return 365 * Math.Ceiling(range / count / 365);
        }

        // Range from Minimum/Maximum where set, else from the data (padded and rounded to the step).
        // count: about how many labels the axis has room for.
        static AxisScale MakeScale(Axis axis, double lo, double hi, bool dates, bool fromZero, int count)
        {
            if (fromZero) { lo = Math.Min(lo, 0); hi = Math.Max(hi, 0); }
            if (!double.IsNaN(axis.Minimum)) lo = axis.Minimum;
            if (!double.IsNaN(axis.Maximum)) hi = axis.Maximum;
            if (hi <= lo) { double pad = dates ? 1 / 24.0 : Math.Max(1, Math.Abs(lo) / 10); lo -= pad; hi += pad; }
            AxisScale s = new AxisScale { Min = lo, Max = hi, Dates = dates, Format = axis.LabelStyle.Format };
            s.Step = dates ? DateStep(hi - lo, count, axis) : NiceStep(hi - lo, count);
            if (!dates && double.IsNaN(axis.Minimum)) s.Min = Math.Floor(lo / s.Step + 1e-9) * s.Step;
            if (!dates && double.IsNaN(axis.Maximum)) s.Max = Math.Ceiling(hi / s.Step - 1e-9) * s.Step;
            return s;
        }

        static Pen GridPen(Grid grid) =>
            new Pen(grid.LineColor) { DashStyle = grid.LineDashStyle == ChartDashStyle.Dash ? DashStyle.Dash : DashStyle.Solid };

        void DrawArea(Graphics g, ChartArea a, RectangleF area, List<Series> shown)
        {
            Axis ax = a.AxisX, ay = a.AxisY;
            List<DataPoint> all = shown.SelectMany(s => s.Points).ToList();
            bool dates = shown.Any(s => s.XValueType == ChartValueType.DateTime);
            double xlo = all.Count > 0 ? all.Min(p => p.XValue) : 0, xhi = all.Count > 0 ? all.Max(p => p.XValue) : 1;
            double ylo = all.Count > 0 ? all.Min(p => p.YValues[0]) : 0, yhi = all.Count > 0 ? all.Max(p => p.YValues[0]) : 1;

            // Columns are centred on their X values, so leave half a column's room at each end.
            List<double> columnXs = shown.Where(s => s.ChartType == SeriesChartType.Column)
                .SelectMany(s => s.Points.Select(p => p.XValue)).Distinct().OrderBy(x => x).ToList();
            double columnGap = columnXs.Count > 1 ? Enumerable.Range(1, columnXs.Count - 1).Min(i => columnXs[i] - columnXs[i - 1]) : 1;
            if (columnXs.Count > 0) { xlo -= columnGap / 2; xhi += columnGap / 2; }

            // About 5 labels on each axis, fewer where they would not fit; room for them and the
            // axis titles around the plot.
            float labelHeight = ax.LabelStyle.Font.GetHeight(g);
            AxisScale sy = MakeScale(ay, ylo, yhi, false, true, Math.Max(1, Math.Min(5, (int)(area.Height / (3 * labelHeight)))));
            float yLabelWidth = sy.Ticks().Select(v => g.MeasureString(sy.Label(v), ay.LabelStyle.Font).Width).DefaultIfEmpty(0).Max();
            float yTitle = ay.Title != "" ? ay.TitleFont.GetHeight(g) + 4 : 0;
            float xTitle = ax.Title != "" ? ax.TitleFont.GetHeight(g) + 4 : 0;
            float left = yTitle + yLabelWidth + 8, bottom = labelHeight + 8 + xTitle;
            AxisScale sx = MakeScale(ax, xlo, xhi, dates, false, 5);
            float xLabelWidth = sx.Ticks().Select(v => g.MeasureString(sx.Label(v), ax.LabelStyle.Font).Width).DefaultIfEmpty(0).Max();
            int fit = Math.Max(1, (int)((area.Width - left) / (xLabelWidth + 12)));
            if (sx.Ticks().Count() > fit) sx = MakeScale(ax, xlo, xhi, dates, false, fit);
            float top = ay.LabelStyle.Font.GetHeight(g) / 2, right = xLabelWidth / 2;
            RectangleF plot = new RectangleF(area.X + left, area.Y + top, area.Width - left - right, area.Height - top - bottom);
            if (plot.Width < 4 || plot.Height < 4) return;

            float X(double v) => (float)(plot.Left + (v - sx.Min) / (sx.Max - sx.Min) * plot.Width);
            float Y(double v) => (float)(plot.Bottom - (v - sy.Min) / (sy.Max - sy.Min) * plot.Height);

            if (!a.BackColor.IsEmpty)
                using (Brush b = new SolidBrush(a.BackColor)) g.FillRectangle(b, plot);

            using (Pen grid = GridPen(ay.MajorGrid))
            using (Pen tick = new Pen(ay.MajorTickMark.LineColor))
            using (Brush text = new SolidBrush(ay.LabelStyle.ForeColor))
                foreach (double v in sy.Ticks())
                {
                    float y = Y(v);
                    if (ay.MajorGrid.Enabled) g.DrawLine(grid, plot.Left, y, plot.Right, y);
                    g.DrawLine(tick, plot.Left - 4, y, plot.Left, y);
                    string s = sy.Label(v);
                    SizeF size = g.MeasureString(s, ay.LabelStyle.Font);
                    g.DrawString(s, ay.LabelStyle.Font, text, plot.Left - 6 - size.Width, y - size.Height / 2);
                }
            using (Pen grid = GridPen(ax.MajorGrid))
            using (Pen tick = new Pen(ax.MajorTickMark.LineColor))
            using (Brush text = new SolidBrush(ax.LabelStyle.ForeColor))
                foreach (double v in sx.Ticks())
                {
                    float x = X(v);
                    if (ax.MajorGrid.Enabled) g.DrawLine(grid, x, plot.Top, x, plot.Bottom);
                    g.DrawLine(tick, x, plot.Bottom, x, plot.Bottom + 4);
                    string s = sx.Label(v);
                    SizeF size = g.MeasureString(s, ax.LabelStyle.Font);
                    g.DrawString(s, ax.LabelStyle.Font, text, x - size.Width / 2, plot.Bottom + 6);
                }

            using (Pen line = new Pen(ax.LineColor)) g.DrawLine(line, plot.Left, plot.Bottom, plot.Right, plot.Bottom);
            using (Pen line = new Pen(ay.LineColor)) g.DrawLine(line, plot.Left, plot.Top, plot.Left, plot.Bottom);
            if (!a.BorderColor.IsEmpty)
                using (Pen border = new Pen(a.BorderColor)) g.DrawRectangle(border, plot.X, plot.Y, plot.Width, plot.Height);

            if (ax.Title != "")
                using (Brush b = new SolidBrush(ax.TitleForeColor))
                {
                    SizeF size = g.MeasureString(ax.Title, ax.TitleFont);
                    g.DrawString(ax.Title, ax.TitleFont, b, plot.X + (plot.Width - size.Width) / 2, area.Bottom - size.Height);
                }
            if (ay.Title != "")
                using (Brush b = new SolidBrush(ay.TitleForeColor))
                {
                    SizeF size = g.MeasureString(ay.Title, ay.TitleFont);
                    GraphicsState state = g.Save();
                    g.TranslateTransform(area.X, plot.Y + (plot.Height + size.Width) / 2);
                    g.RotateTransform(-90);
                    g.DrawString(ay.Title, ay.TitleFont, b, 0, 0);
                    g.Restore(state);
                }

            g.SetClip(plot);
            // Strip lines: a band from IntervalOffset to IntervalOffset + StripWidth (at least a
            // pixel) in BackColor, with Text beside it. Those off the scale are not drawn.
            foreach (StripLine strip in ay.StripLines.Where(st => st.IntervalOffset >= sy.Min && st.IntervalOffset <= sy.Max))
            {
                // Each strip line is drawn once, at its IntervalOffset; in .NET's Chart a strip
                // line with a nonzero Interval repeats along the axis.
                float y1 = Y(strip.IntervalOffset + strip.StripWidth), y2 = Y(strip.IntervalOffset);
                if (!strip.BackColor.IsEmpty)
                    using (Brush b = new SolidBrush(strip.BackColor)) g.FillRectangle(b, plot.X, y1, plot.Width, Math.Max(1, y2 - y1));
                if (strip.Text == "") continue;
                SizeF size = g.MeasureString(strip.Text, strip.Font);
                float ty = strip.TextLineAlignment == StringAlignment.Far ? y2 + 1
                    : strip.TextLineAlignment == StringAlignment.Center ? (y1 + y2 - size.Height) / 2 : y1 - size.Height - 1;
                using (Brush b = new SolidBrush(strip.ForeColor)) g.DrawString(strip.Text, strip.Font, b, plot.Right - size.Width - 2, ty);
            }
            foreach (StripLine strip in ax.StripLines.Where(st => st.IntervalOffset >= sx.Min && st.IntervalOffset <= sx.Max))
            {
                float x1 = X(strip.IntervalOffset), x2 = X(strip.IntervalOffset + strip.StripWidth);
                if (!strip.BackColor.IsEmpty)
                    using (Brush b = new SolidBrush(strip.BackColor)) g.FillRectangle(b, x1, plot.Y, Math.Max(1, x2 - x1), plot.Height);
                if (strip.Text != "")
                    using (Brush b = new SolidBrush(strip.ForeColor)) g.DrawString(strip.Text, strip.Font, b, x2 + 2, plot.Y + 2);
            }

            // Only Line and Column series are drawn and any other chart type is skipped, whereas
            // .NET's Chart draws each type.
            foreach (Series s in shown)
            {
                if (s.ChartType == SeriesChartType.Line && s.Points.Count > 1)
                    using (Pen pen = new Pen(SeriesColor(s), 1.5f))
                        g.DrawLines(pen, s.Points.Select(p => new PointF(X(p.XValue), Y(p.YValues[0]))).ToArray());
                if (s.ChartType == SeriesChartType.Column)
                {
                    float width = (float)(0.8 * columnGap / (sx.Max - sx.Min) * plot.Width);
                    float zero = Y(Math.Max(sy.Min, Math.Min(sy.Max, 0)));
                    using (Brush b = new SolidBrush(SeriesColor(s)))
                        foreach (DataPoint p in s.Points)
                        {
                            float x = X(p.XValue), y = Y(p.YValues[0]);
                            g.FillRectangle(b, x - width / 2, Math.Min(y, zero), width, Math.Abs(zero - y));
                        }
                }
            }
            g.ResetClip();
        }
    }
}
