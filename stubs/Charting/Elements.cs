// Stands in for the .NET Framework's System.Windows.Forms.DataVisualization.Charting, which Mono
// only has as NotImplementedException. Chart elements, their collections and enums: only the
// members the program uses.
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType { Line = 3, Column = 10 }
    public enum ChartValueType { Auto, Double, DateTime }
    public enum ChartDashStyle { Dash = 1, Solid = 5 }
    public enum DateTimeIntervalType { Auto, Hours }
    public enum TextOrientation { Auto, Horizontal }

    public class ChartNamedElement
    {
        public string Name { get; set; } = "";
        internal static Font DefaultFont() => new Font("Microsoft Sans Serif", 8f);
    }

    // List of elements that can also be looked up by name.
    public class ChartNamedElementCollection<T> : List<T> where T : ChartNamedElement, new()
    {
        public T this[string name]
        {
            get
            {
                foreach (T item in this)
                    if (item.Name == name) return item;
                throw new ArgumentException("A chart element with the name '" + name + "' could not be found in the '" + typeof(T).Name + "Collection'.");
            }
        }

        public T Add(string name)
        {
            T item = new T { Name = name };
            if (item is Title title) title.Text = name;
            // A name already in the collection is added again here, and the indexer then finds the
            // first match. The library's collection throws an ArgumentException for a duplicate
            // name.
            Add(item);
            return item;
        }
    }

    public class DataPoint
    {
        public DataPoint(double xValue, double yValue) { XValue = xValue; YValues = new[] { yValue }; }
        public double XValue { get; set; }
        public double[] YValues { get; set; }
    }

    public class DataPointCollection : List<DataPoint>
    {
        public int AddXY(double xValue, double yValue)
        {
            Add(new DataPoint(xValue, yValue));
            return Count - 1;
        }

        // X may be a DateTime, stored as an OLE Automation date.
        public int AddXY(object xValue, object yValue) => AddXY(ToDouble(xValue), ToDouble(yValue));

        static double ToDouble(object v) =>
            v is DateTime d ? d.ToOADate() : Convert.ToDouble(v, CultureInfo.InvariantCulture);

        public DataPoint FindMaxByValue() => Find(1);
        public DataPoint FindMinByValue() => Find(-1);

        // First point with the largest (sign 1) or smallest (sign -1) first Y value.
        DataPoint Find(int sign)
        {
            DataPoint best = null;
            foreach (DataPoint p in this)
                if (best == null || sign * p.YValues[0] > sign * best.YValues[0]) best = p;
            return best;
        }
    }

    public class Series : ChartNamedElement
    {
        public Series() { }
        public Series(string name) { Name = name; }
        public DataPointCollection Points { get; } = new DataPointCollection();
        public bool Enabled { get; set; } = true;
        public Color Color { get; set; }
        public SeriesChartType ChartType { get; set; } = SeriesChartType.Column;
        public ChartValueType XValueType { get; set; }
        public ChartValueType YValueType { get; set; }
        public string Legend { get; set; } = "";
        public string ChartArea { get; set; } = "";
        public Font Font { get; set; } = DefaultFont();
        public string LabelFormat { get; set; } = "";
    }

    public class ChartArea : ChartNamedElement
    {
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
        /// <summary>
        /// Only X and Y here; the library's Axes array also holds X2 and Y2.
        /// </summary>
        public Axis[] Axes => new[] { AxisX, AxisY };
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
    }

    public class Axis
    {
        public double Minimum { get; set; } = double.NaN;
        public double Maximum { get; set; } = double.NaN;
        public string Title { get; set; } = "";
        public Font TitleFont { get; set; } = ChartNamedElement.DefaultFont();
        public Color TitleForeColor { get; set; } = Color.Black;
        public Color LineColor { get; set; } = Color.Black;
        public DateTimeIntervalType IntervalType { get; set; }
        public bool IsLabelAutoFit { get; set; } = true;
        public LabelStyle LabelStyle { get; } = new LabelStyle();
        public Grid MajorGrid { get; } = new Grid();
        public TickMark MajorTickMark { get; } = new TickMark();
        public List<StripLine> StripLines { get; } = new List<StripLine>();
    }

    public class LabelStyle
    {
        public string Format { get; set; } = "";
        public Font Font { get; set; } = ChartNamedElement.DefaultFont();
        public Color ForeColor { get; set; } = Color.Black;
    }

    public class Grid
    {
        public bool Enabled { get; set; } = true;
        public Color LineColor { get; set; } = Color.Black;
        public ChartDashStyle LineDashStyle { get; set; } = ChartDashStyle.Solid;
    }

    public class TickMark
    {
        public Color LineColor { get; set; } = Color.Black;
    }

    public class StripLine
    {
        public double IntervalOffset { get; set; }
        public double StripWidth { get; set; }
        public string Text { get; set; } = "";
        public Font Font { get; set; } = ChartNamedElement.DefaultFont();
        public Color ForeColor { get; set; } = Color.Black;
        public Color BackColor { get; set; }
        public TextOrientation TextOrientation { get; set; }
        public StringAlignment TextLineAlignment { get; set; } = StringAlignment.Near;
    }

    public class Title : ChartNamedElement
    {
        public string Text { get; set; } = "";
        public Font Font { get; set; } = DefaultFont();
        public Color ForeColor { get; set; } = Color.Black;
        public bool Visible { get; set; } = true;
    }

    public class Legend : ChartNamedElement
    {
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; } = Color.Black;
        public Font Font { get; set; } = DefaultFont();
        public bool IsTextAutoFit { get; set; } = true;
    }
}
